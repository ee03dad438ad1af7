using System.Collections;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Account adjustments, loaded as rows of the adjustments grid.</summary>
	public interface IAdjustmentCollection
	{
		Result LoadAdjustmentDetails(ArrayList p_adjustmentKeys, out DataTable p_table);
	}
}
