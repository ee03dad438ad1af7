<%@ Control Language="C#" Inherits="Welririx.Billing.BillInfoviewerDispute" AutoEventWireup="true" %>
<wx:Label ID="lblDisputeBill" runat="server" Text="Dispute bill" ClickAction="OnClickDisputeBill" />
<wx:Label ID="lblDisputeLineItems" runat="server" Text="Dispute line items" ClickAction="OnClickDisputeLineItems" />
