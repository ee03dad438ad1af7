<%@ Control Language="C#" Inherits="Welririx.Billing.BillInfoViewerSummary" AutoEventWireup="false" %>
<wx:GroupArea ID="gaSummaryMain" runat="server">
	<wx:GroupArea ID="gaStatusInSummaryTab" runat="server" Caption="Status" />
	<wx:GroupArea ID="gaDueDate" runat="server" Caption="Dates" />
	<wx:GroupArea ID="gaBillCommon" runat="server">
		<wx:GroupArea ID="gaInformationInSummaryTab" runat="server" Caption="Charges">
			<div><wx:EditBox ID="ebPrincipal" runat="server" Caption="Principal" Bind="Bill.Principal" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebPanalty" runat="server" Caption="Penalty" Bind="Bill.Penalty" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebDeposit" runat="server" Caption="Deposit" Bind="Bill.Deposit" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebDiscount" runat="server" Caption="Discount" Bind="Bill.DiscountExpireAmount" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebAdjustments" runat="server" Caption="Adjustments" Bind="Bill.PRAdjustment" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebPayments" runat="server" Caption="Payments" Bind="Bill.PRPayment" Format="Currency" Enabled="false" /></div>
		</wx:GroupArea>
		<wx:GroupArea ID="GroupArea2" runat="server" Caption="Balances">
			<div><wx:EditBox ID="ebCurrentBalance" runat="server" Caption="Current" Bind="Bill.CurrentAmount" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebDeliquentbalance" runat="server" Caption="Delinquent" Bind="Bill.DelinquentBalance" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebPenaltyBalance" runat="server" Caption="Penalty" Bind="Bill.PenaltyBalance" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebAdjustmentBalance" runat="server" Caption="Adjustment" Bind="Bill.AdjustmentBalance" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebOverpaymentBalance" runat="server" Caption="Overpayment" Bind="Bill.OverpaymentBalance" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebInterestBalance" runat="server" Caption="Interest" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebDepositBalance" runat="server" Caption="Deposit due" Bind="Bill.DepositDueAmount" Format="Currency" Enabled="false" /></div>
			<div><wx:EditBox ID="ebArrangementBalance" runat="server" Caption="Arrangement" Bind="Bill.ArrangementPaymentAmount" Format="Currency" Enabled="false" /></div>
		</wx:GroupArea>
		<wx:GroupArea ID="gaPrintedAmountInSummaryTab" runat="server" Caption="Printed bill">
			<wx:Label ID="lblPrintedBillLine" runat="server" Text="Amount on the printed bill" />
			<div><wx:EditBox ID="ebBillAmount" runat="server" Caption="Bill amount" Format="Currency" Enabled="false" /></div>
		</wx:GroupArea>
	</wx:GroupArea>
</wx:GroupArea>
