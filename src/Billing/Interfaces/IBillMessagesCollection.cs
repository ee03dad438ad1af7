using System.Collections;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>The messages of a bill (IBillMessages).</summary>
	public interface IBillMessagesCollection : IEnumerable
	{
		int Count { get; }
		Result LoadBillMessages(int p_billKey);
	}
}
