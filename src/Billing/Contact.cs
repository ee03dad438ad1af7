namespace Welririx.Billing
{
	/// <summary>The contact details of an employee.</summary>
	public class Contact
	{
		public Identity Identity { get; set; } = new Identity();
	}
}
