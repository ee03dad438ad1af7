using System.Collections;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Deposit adjustments, added as rows of the adjustments grid.</summary>
	public interface IDepositAdjustmentCollection
	{
		Result LoadDepositAdjustmentDetails(ArrayList p_depositAdjustmentKeys, ref DataTable p_table);
	}
}
