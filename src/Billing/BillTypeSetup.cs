namespace Welririx.Billing
{
	/// <summary>A bill type: how its bills are made and shown.</summary>
	public class BillTypeSetup
	{
		public int BillTypeKey { get; set; }
		public string BillType { get; set; } = "";
		public BillingFamily BillingFamily { get; set; }
		public Formula ViewBillImageFormula { get; set; } = new Formula();
		public LineItemSetup DiscountPenaltyLineItemSetup { get; set; } = new LineItemSetup();
		/// <summary>Null when the bill type has no correspondence process.</summary>
		public CorrespondenceProcessSetup CorrespondenceProcessSetup { get; set; }
	}
}
