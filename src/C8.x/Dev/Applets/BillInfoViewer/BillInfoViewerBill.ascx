<%@ Control Language="C#" Inherits="Welririx.Billing.BillInfoViewerBill" AutoEventWireup="false" %>
<wx:GroupArea ID="gaBillInformationInTab" runat="server" Caption="Bill information" />
<wx:GroupArea ID="gaDueDate" runat="server" Caption="Dates" />
<wx:GroupArea ID="gaBudgetBilling" runat="server" Caption="Budget billing" />
<wx:GroupArea ID="gaBillBalancesInTab" runat="server" Caption="Balances">
	<table>
		<tr><th></th><th>Principal</th><th>Penalty</th><th>Deposit</th><th>Total</th></tr>
		<tr>
			<td><wx:Label ID="lblAssessed" runat="server" Text="Assessed" /><wx:Label ID="lblAssessedLine" runat="server" /></td>
			<td><wx:EditBox ID="ebPrincipalAssessed" runat="server" Bind="Bill.Principal" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebPenalty" runat="server" Bind="Bill.Penalty" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebDeposit" runat="server" Bind="Bill.Deposit" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebTotal" runat="server" Format="Currency" Enabled="false" /></td>
		</tr>
		<tr>
			<td><wx:Label ID="lblAdjustment" runat="server" Text="Adjustments" /><wx:Label ID="lblAdjustmentLine" runat="server" /></td>
			<td><wx:EditBox ID="ebPrincipalAdjustment" runat="server" Bind="Bill.PRAdjustment" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebPenaltyAdjustment" runat="server" Bind="Bill.PEAdjustment" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebDepositAdjustment" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebTotalAdjustment" runat="server" Format="Currency" Enabled="false" /></td>
		</tr>
		<tr>
			<td><wx:Label ID="lblPaid" runat="server" Text="Paid" /><wx:Label ID="lblPaidLine" runat="server" /></td>
			<td><wx:EditBox ID="ebPrincipalPaid" runat="server" Bind="Bill.PRPayment" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebPenaltyPaid" runat="server" Bind="Bill.PEPayment" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebDepositPaid" runat="server" Bind="Bill.DepositPayment" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebTotalPaid" runat="server" Format="Currency" Enabled="false" /></td>
		</tr>
		<tr>
			<td>Rebated</td>
			<td></td>
			<td><wx:EditBox ID="ebPenaltyRebated" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebDepositRebated" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebTotalRebated" runat="server" Format="Currency" Enabled="false" /></td>
		</tr>
		<tr>
			<td><wx:Label ID="lblOutstanding" runat="server" Text="Outstanding" /><wx:Label ID="lblOutstandingLine" runat="server" /></td>
			<td><wx:EditBox ID="ebPrincipalOutstanding" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebPenaltyOutstanding" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebDepositOutstanding" runat="server" Format="Currency" Enabled="false" /></td>
			<td><wx:EditBox ID="ebTotalOutstanding" runat="server" Format="Currency" Enabled="false" /></td>
		</tr>
	</table>
</wx:GroupArea>
<wx:GroupArea ID="gaPaymentinBillTab" runat="server" Caption="Payments">
	<wx:Grid ID="grdPayments" runat="server">
		<wx:GridColumn ID="gcPayKey" runat="server" HeaderText="Payment" Bind="gcPayKey" />
		<wx:GridColumn ID="gcBatchNumber" runat="server" HeaderText="Batch" Bind="gcBatchNumber" />
		<wx:GridColumn ID="gcTraceNumber" runat="server" HeaderText="Trace number" Bind="gcTraceNumber" ClickAction="OnClickTraceNumber" />
		<wx:GridColumn ID="gcPaymentDate" runat="server" HeaderText="Date" Bind="gcPaymentDate" Format="Date" />
		<wx:GridColumn ID="gcPaymentType" runat="server" HeaderText="Type" Bind="gcPaymentType" />
		<wx:GridColumn ID="gcPaidBy" runat="server" HeaderText="Paid by" Bind="gcPaidBy" />
		<wx:GridColumn ID="gcPaymentAmount" runat="server" HeaderText="Amount" Bind="gcPaymentAmount" Format="Currency" DecimalPlaces="2" />
		<wx:GridColumn ID="gcAppliedAmount" runat="server" HeaderText="Applied" Bind="gcAppliedAmount" Format="Currency" DecimalPlaces="2" />
		<wx:GridColumn ID="gcDisputeKey" runat="server" HeaderText="Dispute" Bind="gcDisputeKey" ClickAction="OnClickDisputeInfoviewer_PaymentGrid" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaAdjustments" runat="server" Caption="Adjustments">
	<wx:Grid ID="grdAdjustment" runat="server">
		<wx:GridColumn ID="gcAdjustmentKey" runat="server" HeaderText="Adjustment" Bind="gcAdjustmentKey" ClickAction="OnClickInfoviewer_AdjustmentGrid" />
		<wx:GridColumn ID="gcAdjustmentDate" runat="server" HeaderText="Date" Bind="gcAdjustmentDate" Format="Date" />
		<wx:GridColumn ID="gcAdjustmentReason" runat="server" HeaderText="Reason" Bind="gcAdjustmentReason" />
		<wx:GridColumn ID="gcAdjustmentAmount" runat="server" HeaderText="Amount" Bind="gcAdjustmentAmount" Format="Currency" DecimalPlaces="2" />
		<wx:GridColumn ID="gcAdjustmentTypeText" runat="server" HeaderText="Type" Bind="gcAdjustmentTypeText" />
		<wx:GridColumn ID="gcAppliedAdjustmentAmount" runat="server" HeaderText="Applied" Bind="gcAppliedAdjustmentAmount" Format="Currency" DecimalPlaces="2" />
	</wx:Grid>
</wx:GroupArea>
