<%@ Control Language="C#" Inherits="Welririx.Billing.BillInfoViewerLineItem" AutoEventWireup="false" %>
<wx:GroupArea ID="gaLineItemMain" runat="server">
	<wx:GroupArea ID="gaAccountTransaction" runat="server" Caption="Line items">
		<wx:Grid ID="grdLineItem" runat="server" Bind="LineItemCollection">
			<wx:GridColumn ID="gcLineItem" runat="server" HeaderText="Line item" Bind="LineItemKey" />
			<wx:GridColumn ID="gcType" runat="server" HeaderText="Type" Bind="LineItemSetup.TypeIndicator" />
			<wx:GridColumn ID="gcServices" runat="server" HeaderText="Service" Bind="LineItemSetup.Description" />
			<wx:GridColumn ID="gcAmount" runat="server" HeaderText="Amount" Bind="LineItemAmount" Format="Currency" DecimalPlaces="2" />
			<wx:GridColumn ID="gcPaid" runat="server" HeaderText="Paid" Bind="PaidAmount" Format="Currency" DecimalPlaces="2" />
			<wx:GridColumn ID="gcLineItemCode" runat="server" HeaderText="Code" Bind="LineItemSetup.Code" ClickAction="OnClickLineItemCode" />
		</wx:Grid>
	</wx:GroupArea>
	<wx:GroupArea ID="gaDepositTransaction" runat="server" Caption="Deposit line items">
		<wx:Grid ID="grdDeptLineItem" runat="server" Bind="DepositLineItemCollection">
			<wx:GridColumn ID="gcDeptLineItem" runat="server" HeaderText="Line item" Bind="LineItemKey" />
			<wx:GridColumn ID="gcDeptType" runat="server" HeaderText="Type" Bind="LineItemSetup.TypeIndicator" />
			<wx:GridColumn ID="gcDeptServices" runat="server" HeaderText="Service" Bind="LineItemSetup.Description" />
			<wx:GridColumn ID="gcDeptAmount" runat="server" HeaderText="Amount" Bind="LineItemAmount" Format="Currency" DecimalPlaces="2" />
			<wx:GridColumn ID="gcDeptPaid" runat="server" HeaderText="Paid" Bind="PaidAmount" Format="Currency" DecimalPlaces="2" />
			<wx:GridColumn ID="gcDeptLineItemCode" runat="server" HeaderText="Code" Bind="LineItemSetup.Code" />
		</wx:Grid>
	</wx:GroupArea>
</wx:GroupArea>
