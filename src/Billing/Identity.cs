/*
 * A first and last name, both starting as empty strings, not null.
 */
namespace Welririx.Billing
{
	/// <summary>A person's name.</summary>
	public class Identity
	{
		public string FirstName { get; set; } = "";
		public string LastName { get; set; } = "";
	}
}
