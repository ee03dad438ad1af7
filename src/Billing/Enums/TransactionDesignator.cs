namespace Welririx.Billing
{
	public enum TransactionDesignator
	{
		Transaction,
		/// <summary>Undoes the transaction it references.</summary>
		Reverse
	}
}
