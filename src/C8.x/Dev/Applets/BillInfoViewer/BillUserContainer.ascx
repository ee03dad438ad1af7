<%@ Control Language="C#" Inherits="Welririx.Billing.BillUserContainer" AutoEventWireup="false" %>
<wx:UserControlContainer ID="UserControlContainer1" runat="server" />
