namespace Welririx.Billing
{
	/// <summary>The bill run that made a bill.</summary>
	public class BillRun
	{
		public int BillRunKey { get; set; }
		public BillRunType RunType { get; set; }
		public BillTypeSetup BillType { get; set; } = new BillTypeSetup();
	}
}
