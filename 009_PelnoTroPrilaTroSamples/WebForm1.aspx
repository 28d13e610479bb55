<%@ Page language="c#" AutoEventWireup="false" Inherits="PelnoTro.PrilaTro.Samples.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<html>
	<head>
		<title>WebForm1</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:DataGrid id="DataGrid1" runat="server" DataSource="<%# dataSet1 %>" CellPadding="3" BorderWidth="1px"></asp:DataGrid>
		</form>
	</body>
</html>
