using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	/// <summary>The activities of a bill run (IBillRunActivity).</summary>
	public interface IBillRunActivityCollection
	{
		int Count { get; }
		IBillRunActivity this[int p_index] { get; }
		Result LoadBillRunActivities(int p_billRunKey, OrderByDirection p_direction, BillRunActivityType p_type);
	}
}
