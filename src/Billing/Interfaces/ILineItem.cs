using System;

namespace Welririx.Billing
{
	/// <summary>A charge of a bill, with the transactions made against it.</summary>
	public interface ILineItem
	{
		int LineItemKey { get; }
		LineItemSetup LineItemSetup { get; }
		decimal LineItemAmount { get; }
		/// <summary>
		/// LineItem gives zero for a line item of type Deposit, whose whole amount is then its
		/// deposit.
		/// </summary>
		decimal Principal { get; }
		decimal Penalty { get; }
		decimal PRAdjustment { get; }
		decimal PEAdjustment { get; }
		decimal DepositAdjustment { get; }
		bool IsFullyPenalized { get; }
		DateTime PenaltyDate { get; }
		LineItemPendingStatus PendingType { get; }
	}
}
