<%@ Control Language="c#" AutoEventWireup="false" Inherits="PrilaTroWebViewer.KDWebViewerControl" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<asp:Panel id="Panel1" runat="server">
	<iewc:TabStrip id="TabStrip1" runat="server" TargetID="MultiPage1"></iewc:TabStrip>
	<iewc:MultiPage id="MultiPage1" runat="server"></iewc:MultiPage>
</asp:Panel>
