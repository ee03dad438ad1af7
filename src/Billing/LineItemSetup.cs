namespace Welririx.Billing
{
	/// <summary>The setup of a kind of line item.</summary>
	public class LineItemSetup
	{
		public string Code { get; set; } = "";
		public string Description { get; set; } = "";
		public LineItemSetupTypeIndicator TypeIndicator { get; set; }
		public PenaltyCode PenaltyCode { get; set; } = new PenaltyCode();
	}
}
