<%@ Page language="c#" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc1" TagName="KDWebViewerControl" Src="KDWebViewerControl.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<html>
	<head>
		<title>PrilaTro Web Viewer</title>
	</head>
	<body>
		<%-- The viewer takes the workbook from the query string, e.g. Default.aspx?fileName=TestBook.kdc --%>
		<form id="Form1" method="post" runat="server">
			<uc1:KDWebViewerControl id="KDWebViewerControl1" runat="server"></uc1:KDWebViewerControl>
		</form>
	</body>
</html>
