using System.Data;

namespace Welririx.Billing
{
	/// <summary>An employee who made a transaction or handles a dispute.</summary>
	public class Employee
	{
		#region Constructors
		public Employee()
		{
			Contact = new Contact();
		}

		/// <summary>Reads EmployeeID, FirstName and LastName of the row.</summary>
		internal Employee(DataRow p_row) : this()
		{
			EmployeeID = BillingData.Text(p_row, "EmployeeID");
			Contact.Identity.FirstName = BillingData.Text(p_row, "FirstName");
			Contact.Identity.LastName = BillingData.Text(p_row, "LastName");
		}
		#endregion

		#region Properties
		public string EmployeeID { get; set; } = "";
		public Contact Contact { get; set; }

		public string Name
		{
			get { return (Contact.Identity.FirstName + " " + Contact.Identity.LastName).Trim(); }
		}
		#endregion
	}
}
