<%@ Page Language="C#" Inherits="Welririx.Billing.BillInfoViewer" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>Bill Info Viewer</title>
</head>
<body>
	<form id="frmBillInfoViewer" runat="server">
		<wx:NavigationBar ID="navBarBill" runat="server">
			<wx:Button ID="btnPrevious" runat="server" Text="Previous" ClickAction="InfoPreviousButtonClicked" />
			<wx:Button ID="btnNext" runat="server" Text="Next" ClickAction="InfoNextButtonClicked" />
			<wx:Button ID="btnEdit" runat="server" Text="Edit" ClickAction="OnClickEdit" />
			<wx:Button ID="btnSave" runat="server" Text="Save" ClickAction="OnClickSave" />
			<wx:Button ID="button1" runat="server" Visible="false" />
			<wx:Button ID="button2" runat="server" Visible="false" />
		</wx:NavigationBar>
		<wx:GroupArea ID="gaAccountInformation" runat="server" Caption="Bill">
			<wx:TextTemplate ID="ttAccountNumber" runat="server">
				<wx:Label ID="lblAccountCaption" runat="server" Text="Account:" />
				<wx:Label ID="lblAccSpace" runat="server" Text="&nbsp;" />
				<wx:Label ID="lblAccountNumber" runat="server" Bind="Bill.Account.Number" ClickAction="OnClickAccountNoLink" />
				<wx:Label ID="lblspaceAccount" runat="server" />
			</wx:TextTemplate>
			<wx:TextTemplate ID="ttBillNo" runat="server">
				<wx:Label ID="lblBillNumberCaption" runat="server" Text="Bill number:" />
				<wx:Label ID="lblBillSpace" runat="server" Text="&nbsp;" />
				<wx:Label ID="lblBillNumber" runat="server" Bind="Bill.BillNumber" />
				<wx:Label ID="lblSpacebill" runat="server" />
			</wx:TextTemplate>
			<wx:TextTemplate ID="ttBillTo" runat="server">
				<wx:Label ID="lblBillToCaption" runat="server" Text="Bill to:" />
				<wx:Label ID="lblBillToSpace" runat="server" Text="&nbsp;" />
				<wx:Label ID="lblBillTo" runat="server" Bind="Bill.BillTo" />
			</wx:TextTemplate>
			<wx:TextTemplate ID="ttAddressLine1" runat="server">
				<wx:Label ID="lblAddressCaption" runat="server" Text="Address:" />
				<wx:Label ID="lblBillAddressSpace" runat="server" Text="&nbsp;" />
				<wx:Label ID="lblAddressLine1" runat="server" Bind="Bill.AddressLine1" />
				&nbsp;<wx:Label ID="lblCityStateZip" runat="server" />
			</wx:TextTemplate>
		</wx:GroupArea>
		<div>
			<wx:Label ID="Label1" runat="server" Text="Actions:" />
			<wx:Label ID="lblAdjustBillto0" runat="server" Text="Adjust bill to 0" ClickAction="OnClickAdjustBillZero" />
			<wx:Label ID="lblReverseBill" runat="server" Text="Reverse bill" ClickAction="OnClickReverseBill" />
			<wx:Label ID="lblViewBillImages" runat="server" Text="View bill image" ClickAction="OnClickViewBillImageLink" />
			<wx:Label ID="lblRePrintBill" runat="server" Text="Reprint bill" ClickAction="OnClickReprintBill" />
			<wx:Label ID="lblPenalizeBill" runat="server" Text="Penalize bill" ClickAction="OnClickPenalizeBill" />
			<wx:Label ID="lblProjectBillPenalty" runat="server" Text="Project bill penalty" ClickAction="OnClickProjectBillPenalty" />
			<wx:Label ID="lblWaivePenalty" runat="server" Text="Waive penalty" ClickAction="OnClickWaivePenalty" />
			<wx:Label ID="lblWriteOff" runat="server" Text="Write off" ClickAction="OnClickWriteOff" />
			<wx:Label ID="lblReversePenalty" runat="server" Text="Reverse penalty" Visible="false" />
			<wx:UserControlContainer ID="UCCDispute" runat="server" />
		</div>
		<wx:TabPane ID="tabPaneBill" runat="server">
			<wx:TabPage ID="tabPageSummary" runat="server" Caption="Summary" ClickAction="OnClickSummaryTab" />
			<wx:TabPage ID="tabPageBill" runat="server" Caption="Bill" ClickAction="OnClickBillTab" />
			<wx:TabPage ID="tabPageBillPrint" runat="server" Caption="Bill Print" ClickAction="OnClickBillPrintTab" />
			<wx:TabPage ID="tabPageLineItem" runat="server" Caption="Line Items" ClickAction="OnClickLineItemTab" />
		</wx:TabPane>
	</form>
</body>
</html>
