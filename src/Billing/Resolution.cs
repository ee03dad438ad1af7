namespace Welririx.Billing
{
	/// <summary>Why a payment was reversed.</summary>
	public class Resolution
	{
		public string Code { get; set; } = "";
	}
}
