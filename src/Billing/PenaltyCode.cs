namespace Welririx.Billing
{
	/// <summary>The penalty of a line item setup; a blank code: never penalized.</summary>
	public class PenaltyCode
	{
		public string Code { get; set; } = "";
	}
}
