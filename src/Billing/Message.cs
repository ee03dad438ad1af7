/*
 * A bill message's code and text, both starting as empty strings.
 */
namespace Welririx.Billing
{
	/// <summary>A bill message.</summary>
	public class Message
	{
		public string Code { get; set; } = "";
		public string Text { get; set; } = "";
	}
}
