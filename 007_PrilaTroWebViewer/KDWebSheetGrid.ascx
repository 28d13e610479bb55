<%@ Control Language="c#" AutoEventWireup="false" Inherits="PelnoTro.PrilaTro.Tools.KDWebSheetGrid" %>
<%-- Two leading columns: the Edit/Update/Cancel buttons and the row number. KDWebSheetGrid adds one template column per
     sheet column after them. --%>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1px">
	<Columns>
		<asp:EditCommandColumn ButtonType="LinkButton" EditText="Edit" UpdateText="Update" CancelText="Cancel"></asp:EditCommandColumn>
		<asp:TemplateColumn>
			<ItemTemplate><%# Container.ItemIndex + 1 %></ItemTemplate>
		</asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
