namespace Welririx.Billing
{
	/// <summary>The direct debit run that collects a bill; key 1: none.</summary>
	public class DirectDebitRun
	{
		public int DirectDebitRunKey { get; set; }
	}
}
