<%@ Control Language="C#" Inherits="Welririx.Billing.BillInfoViewerBillPrint" AutoEventWireup="false" %>
<wx:GroupArea ID="gaBillPrintMain" runat="server">
	<wx:Label ID="label1" runat="server" Text="Bill as printed" />
	<wx:Label ID="lboutputGeneratedOn" runat="server" />
	<wx:GroupArea ID="gaBillTo" runat="server" Caption="Bill to">
		<div><wx:EditBox ID="ebBillTo" runat="server" Caption="Name" Bind="Bill.BillTo" Enabled="false" /></div>
		<div><wx:EditBox ID="ebAddressLine1" runat="server" Caption="Address" Bind="Bill.AddressLine1" Enabled="false" /></div>
		<wx:TextTemplate ID="ttBillToinPrintedBillTab" runat="server">
			<wx:EditBox ID="ebBillToCity" runat="server" Caption="City" Bind="Bill.City" Enabled="false" />
			<wx:Label ID="lblSpaceBIllto" runat="server" Text="&nbsp;" />
			<wx:EditBox ID="ebBillToState" runat="server" Caption="State" Bind="Bill.State" Enabled="false" />
			<wx:EditBox ID="ebBillToZip" runat="server" Caption="Zip" Bind="Bill.PostalCode" Enabled="false" />
		</wx:TextTemplate>
		<wx:Label ID="lblSendCopy" runat="server" Text="Send a copy" ClickAction="OnClickSendCopyLink" />
	</wx:GroupArea>
	<wx:GroupArea ID="gaCopiedto" runat="server" Caption="Copied to">
		<wx:TextTemplate ID="ttCopiedTo" runat="server">
			<div><wx:EditBox ID="ebCopiedTo" runat="server" Caption="Name" Enabled="false" /></div>
			<div><wx:EditBox ID="ebCopiedToAddressline1" runat="server" Caption="Address" Enabled="false" /></div>
			<wx:EditBox ID="ebCopiedToCity" runat="server" Caption="City" Enabled="false" />
			<wx:Label ID="lblCopedToSpace" runat="server" Text="&nbsp;" />
			<wx:EditBox ID="ebCopiedToState" runat="server" Caption="State" Enabled="false" />
			<wx:EditBox ID="ebCopiedToZip" runat="server" Caption="Zip" Enabled="false" />
		</wx:TextTemplate>
	</wx:GroupArea>
	<wx:GroupArea ID="gaMessage" runat="server" Caption="Messages">
		<wx:TextTemplate ID="ttMessage" runat="server">
			<wx:EditBox ID="ebMessage" runat="server" TextMode="MultiLine" Rows="4" Columns="60" Enabled="false" />
			<wx:Label ID="lblMessgaeSpace" runat="server" />
		</wx:TextTemplate>
		<wx:TextTemplate ID="ttInserts" runat="server">
			<wx:Label ID="lblInsertType" runat="server" Text="Inserts:" />
			<wx:Label ID="lblINsertpace" runat="server" Text="&nbsp;" />
		</wx:TextTemplate>
	</wx:GroupArea>
</wx:GroupArea>
