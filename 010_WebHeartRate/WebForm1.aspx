<%@ Page language="c#" AutoEventWireup="false" Inherits="WebHeartRate.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<html>
	<head>
		<title>Heart Rate Calculator</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3><asp:Label id="Label9" runat="server">Target heart rate</asp:Label></h3>
			<p>
				<asp:Label id="Label2" runat="server">Age:</asp:Label>
				<asp:TextBox id="AgeTxtBox" runat="server" Columns="4"></asp:TextBox>
				<asp:ImageButton id="CalcBtn" runat="server" ImageUrl="CalcBtn.png" AlternateText="Calculate" OnClientClick="if (!Page_ClientValidate()) return false;"></asp:ImageButton>
				<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="AgeTxtBox"
					ValidationExpression="\d+" ErrorMessage="The age must be a whole number."></asp:RegularExpressionValidator>
			</p>
			<table border="1" cellpadding="3">
				<tr>
					<td></td>
					<td><asp:Label id="Label3" runat="server">Maximum</asp:Label></td>
					<td><asp:Label id="Label4" runat="server">Low activity</asp:Label></td>
					<td><asp:Label id="Label5" runat="server">Moderate activity</asp:Label></td>
					<td><asp:Label id="Label6" runat="server">High activity</asp:Label></td>
				</tr>
				<tr>
					<td><asp:Label id="Label7" runat="server">Beats per minute</asp:Label></td>
					<td><asp:Label id="MaxHRLbl" runat="server"></asp:Label></td>
					<td><asp:Label id="LActBPMLbl" runat="server"></asp:Label></td>
					<td><asp:Label id="MActBPMLbl" runat="server"></asp:Label></td>
					<td><asp:Label id="HActBPMLbl" runat="server"></asp:Label></td>
				</tr>
				<tr>
					<td><asp:Label id="Label8" runat="server">Beats per 10 seconds</asp:Label></td>
					<td><asp:Label id="MaxHRBP10Lbl" runat="server"></asp:Label></td>
					<td><asp:Label id="LActBP10Lbl" runat="server"></asp:Label></td>
					<td><asp:Label id="MActBP10Lbl" runat="server"></asp:Label></td>
					<td><asp:Label id="HActBP10Lbl" runat="server"></asp:Label></td>
				</tr>
			</table>
		</form>
	</body>
</html>
