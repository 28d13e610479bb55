<%@ Application Inherits="PrilaTroWebViewer.Global" Language="C#" %>
