<%@ Control Language="C#" Inherits="Welririx.Billing.LookupBill" AutoEventWireup="false" %>
<wx:GroupArea ID="gaBillLookup" runat="server" Caption="Bill lookup">
	<div><wx:EditBox ID="ebBillNo" runat="server" Caption="Bill number" Bind="Bill.BillNumber" PopupAction="OnClickBillNumberPopup" /></div>
	<div><wx:EditBox ID="ebBillRunNo" runat="server" Caption="Bill run number" Bind="Bill.BillRunKey" PopupAction="OnClickBillRunNumberPopup" /></div>
	<div><wx:EditBox ID="ebAccountNo" runat="server" Caption="Account number" Bind="Account.Number" PopupAction="OnClickAccountNumberPopup" /></div>
	<div><wx:EditBox ID="ebBillType" runat="server" Caption="Bill type" Bind="BillType.BillType" PopupAction="OnClickBillTypePopup" /></div>
	<div>Posted <wx:DropDownBox ID="ddbPosted" runat="server" Bind="Bill.IsPosted" /></div>
	<div>Paid <wx:DropDownBox ID="ddbPaidStatus" runat="server" Bind="Bill.IsPaid" /></div>
	<div>Date <wx:DropDownBox ID="ddbDate" runat="server" /> <wx:SearchRange ID="SearchRange_Date" runat="server" Caption="between" /></div>
	<wx:SearchRange ID="SearchRange1" runat="server" Visible="false" />
</wx:GroupArea>
<wx:GroupArea ID="gaBillGrid" runat="server" Caption="Bills">
	<wx:Grid ID="grdBillLookup" runat="server">
		<wx:GridColumn ID="gcBillKey" runat="server" HeaderText="Bill key" Bind="Bill.BillKey" ClickAction="Select" />
		<wx:GridColumn ID="gcBillNumber" runat="server" HeaderText="Bill number" Bind="Bill.BillNumber" ClickAction="Select" />
		<wx:GridColumn ID="gcAccountKey" runat="server" HeaderText="Account" Bind="Account.Number" ClickAction="Select" />
		<wx:GridColumn ID="gcBillType" runat="server" HeaderText="Bill type" Bind="BillType.BillType" ClickAction="Select" />
		<wx:GridColumn ID="gcBillDate" runat="server" HeaderText="Bill date" Bind="Bill.BillDate" Format="Date" ClickAction="Select" />
		<wx:GridColumn ID="gcDueDate" runat="server" HeaderText="Due date" Bind="Bill.DueDate" Format="Date" ClickAction="Select" />
		<wx:GridColumn ID="gcBillAmount" runat="server" HeaderText="Amount" Bind="Bill.BillAmount" Format="Currency" DecimalPlaces="2" ClickAction="Select" />
	</wx:Grid>
</wx:GroupArea>
