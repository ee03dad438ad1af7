/*
 * Holds the account fields that a bill load fills from the bill's joined account row.
 */
namespace Welririx.Billing
{
	/// <summary>The account a bill is for.</summary>
	public class Account
	{
		public int AccountKey { get; set; }
		public string Number { get; set; } = "";
		public AccountStatus Status { get; set; }
		public bool OnBudgetBilling { get; set; }
		public bool IsAccountOnDirectDebit { get; set; }
		public decimal UnpaidDepositDemand { get; set; }
	}
}
