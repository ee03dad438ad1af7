/*
 * Holds one dispute and loads it by key. LoadByKey runs SELECT with the current DisputeKey, and
 * Fill copies the first row's key, code, dates and assigned employee over the properties. CopyFrom
 * copies another dispute's fields and shares its DisputeCode and Employee objects rather than
 * cloning them. The parameterless constructor creates an empty code and employee, so both exist
 * before any load.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>A dispute of a whole bill (payment key 1) or of a payment; unresolved while it has no resolved date.</summary>
	public class Dispute : IDispute
	{
		#region Constants
		public const long NOTFOUNDDispute = 3;

		/// <summary>
		/// Ends with AND, so a condition must be appended; disputes with a key of 1 or less are
		/// skipped.
		/// </summary>
		internal const string SELECT = "SELECT d.*, c.Code, e.EmployeeID, e.FirstName, e.LastName FROM Dispute d " +
			"LEFT JOIN DisputeCode c ON c.DisputeCodeKey = d.DisputeCodeKey " +
			"LEFT JOIN Employee e ON e.EmployeeKey = d.AssignedToKey WHERE d.DisputeKey > 1 AND ";
		#endregion

		#region Constructors
		public Dispute()
		{
			DisputeCode = new DisputeCode();
			AssignedTo = new Employee();
		}

		internal Dispute(DataRow p_row) : this()
		{
			Fill(p_row);
		}
		#endregion

		#region Properties
		public int DisputeKey { get; set; }
		public DisputeCode DisputeCode { get; private set; }
		public DateTime DisputeDateTime { get; private set; }
		public Employee AssignedTo { get; private set; }
		public DateTime AssignedDateTime { get; private set; }
		#endregion

		#region Methods
		public Result CopyFrom(IDispute p_dispute)
		{
			DisputeKey = p_dispute.DisputeKey;
			DisputeCode = p_dispute.DisputeCode;
			DisputeDateTime = p_dispute.DisputeDateTime;
			AssignedTo = p_dispute.AssignedTo;
			AssignedDateTime = p_dispute.AssignedDateTime;
			return Result.Success;
		}

		public Result LoadByKey()
		{
			Result result = Result.Success;
			DataTable table;
			result += Db.Fill(SELECT + "d.DisputeKey = @p0", out table, DisputeKey);
			if (result.IsSuccess)
			{
				// With no row, the properties stay as they were and a NOTFOUNDDispute error is
				// added.
				if (table.Rows.Count > 0)
					Fill(table.Rows[0]);
				else
					result += new Result(this, NOTFOUNDDispute, ResultSeverity.Error, "No dispute " + DisputeKey + ".");
			}
			return result;
		}

		private void Fill(DataRow p_row)
		{
			DisputeKey = BillingData.Int(p_row, "DisputeKey");
			DisputeCode = new DisputeCode { Code = BillingData.Text(p_row, "Code") };
			DisputeDateTime = BillingData.Date(p_row, "DisputeDateTime");
			AssignedTo = new Employee(p_row);
			AssignedDateTime = BillingData.Date(p_row, "AssignedDateTime");
		}
		#endregion
	}
}
