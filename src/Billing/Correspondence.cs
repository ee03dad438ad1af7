namespace Welririx.Billing
{
	/// <summary>The correspondence output of a bill.</summary>
	public class Correspondence
	{
		public int CorrespondenceKey { get; set; }
	}
}
