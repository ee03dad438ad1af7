namespace Welririx.Billing
{
	public enum BillRunType
	{
		None,
		/// <summary>A cycle run.</summary>
		C
	}
}
