namespace Welririx.Billing
{
	/// <summary>The reason of a dispute.</summary>
	public class DisputeCode
	{
		public string Code { get; set; } = "";
	}
}
