/*
 * Loads one bill by key, with its account, bill type, bill run and line items, and exposes stored
 * fields and amounts summed over the line items. LoadByKey is the entry point: it clears the
 * object, reads one joined row into m_row, copies the editable fields and loads the line items.
 * Most getters then read m_row or sum the line items. ReverseBill and AdjustBillToZero reload,
 * check stored state, run one multi-part statement and reload again. Update writes back only the
 * editable fields.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Xml;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>A bill of an account. Its amounts follow from its line items and their transactions:
	/// Unpaid = BillAmount + penalties + the account transactions other than the charges (payments and credit
	/// adjustments are negative) - the deposit-side payments + the reversals of deposit-side charges.</summary>
	public class Bill : IBill
	{
		#region Constants
		/// <summary>
		/// These codes are carried by the results the methods below add, so callers can tell the
		/// outcomes apart.
		/// </summary>
		public const long NOTFOUNDBill = 3;
		public const long FAILEDOperation = 4;
		public const long CANNOTReverse = 2519029;
		public const long EXCEEDSOneDollar = 2520996;
		public const long NOTFOUNDListNode = 2520998;
		public const long NOTFOUNDListFile = 47000;

		/// <summary>
		/// Left joins leave the related columns null when a related row is missing, and BillingData
		/// reads nulls as null defaults. IsMostCurrent compares date, then key. With bills 10 and
		/// 11 on one date, bill 10 is most current only once bill 11 is reversed. The variance sum
		/// includes same-date bills with higher keys. A null plan key matches nothing and gives 0.
		/// </summary>
		private const string SELECT = "SELECT b.*, a.Number, a.Status, a.OnBudgetBilling, a.IsAccountOnDirectDebit, " +
			"a.UnpaidDepositDemand, t.BillType, t.BillingFamily, t.ViewBillImageHandlerKey, " +
			"s.Code AS DiscountPenaltyCode, r.RunType, rt.CorrespondenceProcessSetupKey, " +
			"NOT EXISTS (SELECT 1 FROM Bill n WHERE n.AccountKey = b.AccountKey AND n.BillKey > 1 AND n.BillKey <> b.BillKey " +
			"AND NOT n.IsReversed AND (n.BillDate > b.BillDate OR (n.BillDate = b.BillDate AND n.BillKey > b.BillKey))) AS IsMostCurrent, " +
			"(SELECT COALESCE(SUM(v.BudgetedActualAmount - v.BudgetedAmount), 0) FROM Bill v WHERE v.AccountKey = b.AccountKey " +
			"AND v.BudgetBillingPlanKey = b.BudgetBillingPlanKey AND v.BillKey > 1 AND NOT v.IsReversed AND v.BillDate <= b.BillDate) " +
			"AS CumulativeVarianceAmount FROM Bill b " +
			"LEFT JOIN Account a ON a.AccountKey = b.AccountKey " +
			"LEFT JOIN BillType t ON t.BillTypeKey = b.BillTypeKey " +
			"LEFT JOIN LineItemSetup s ON s.LineItemSetupKey = t.DiscountPenaltyLineItemSetupKey " +
			"LEFT JOIN BillRun r ON r.BillRunKey = b.BillRunKey " +
			"LEFT JOIN BillType rt ON rt.BillTypeKey = r.BillTypeKey WHERE b.BillKey = @p0";

		// Adds an adjustment of @p2 and its account transaction on line item @p1, and marks bill @p0 paid.
		private const string ADJUSTToZero = "WITH a AS (INSERT INTO Adjustment (AdjustmentKey, AdjustmentDate, Reason, Amount) " +
			"SELECT COALESCE(MAX(AdjustmentKey), 1) + 1, LOCALTIMESTAMP, 'Bill adjusted to zero', @p2 FROM Adjustment " +
			"RETURNING AdjustmentKey), t AS (INSERT INTO AccountTransaction (AccountTransactionKey, LineItemKey, AdjustmentKey, " +
			"TransactionType, Amount, TransactionDateTime) SELECT (SELECT COALESCE(MAX(AccountTransactionKey), 1) + 1 " +
			"FROM AccountTransaction), @p1, a.AdjustmentKey, 'Adjustment', -@p2, LOCALTIMESTAMP FROM a) " +
			"UPDATE Bill SET IsPaid = true, PaidDateTime = COALESCE(PaidDateTime, LOCALTIMESTAMP) WHERE BillKey = @p0";

		// Marks bill @p0 reversed and reverses the charge of each line item (@p1: the deposit-side setup types).
		private const string REVERSE = "WITH b AS (UPDATE Bill SET IsReversed = true WHERE BillKey = @p0), " +
			"a AS (INSERT INTO AccountTransaction (AccountTransactionKey, LineItemKey, ReferenceTransactionKey, TransactionType, " +
			"TransactionDesignator, Amount, TransactionDateTime) SELECT m.k + ROW_NUMBER() OVER (ORDER BY li.LineItemKey), " +
			"li.LineItemKey, COALESCE((SELECT MIN(c.AccountTransactionKey) FROM AccountTransaction c WHERE c.LineItemKey = li.LineItemKey " +
			"AND c.AccountTransactionKey > 1 AND c.TransactionType = 'LineItem' AND c.TransactionDesignator = 'Transaction'), 1), " +
			"'LineItem', 'Reverse', -li.LineItemAmount, LOCALTIMESTAMP FROM LineItem li " +
			"JOIN LineItemSetup s ON s.LineItemSetupKey = li.LineItemSetupKey, " +
			"(SELECT COALESCE(MAX(AccountTransactionKey), 1) AS k FROM AccountTransaction) m " +
			"WHERE li.BillKey = @p0 AND li.LineItemKey > 1 AND NOT s.TypeIndicator = ANY(@p1)) " +
			"INSERT INTO DepositTransaction (DepositTransactionKey, LineItemKey, TransactionType, TransactionDesignator, " +
			"TransactionAmount, TransactionDateTime) SELECT m.k + ROW_NUMBER() OVER (ORDER BY li.LineItemKey), li.LineItemKey, " +
			"'LineItem', 'Reverse', -li.LineItemAmount, LOCALTIMESTAMP FROM LineItem li " +
			"JOIN LineItemSetup s ON s.LineItemSetupKey = li.LineItemSetupKey, " +
			"(SELECT COALESCE(MAX(DepositTransactionKey), 1) AS k FROM DepositTransaction) m " +
			"WHERE li.BillKey = @p0 AND li.LineItemKey > 1 AND s.TypeIndicator = ANY(@p1)";
		#endregion

		#region Fields
		/// <summary>
		/// This is null before the first load and after Clear, so every getter that reads it then
		/// returns BillingData's null defaults, such as false for the flags.
		/// </summary>
		private DataRow m_row;
		/// <summary>
		/// Because the field is readonly, the object handed out by LineItems is always this one
		/// instance, which loads and clears act on.
		/// </summary>
		private readonly LineItemCollection m_lineItems = new LineItemCollection();
		#endregion

		#region Constructors
		public Bill()
		{
			// Starting from the cleared state means Account, BillType, BillRun and the other
			// related objects are never null, which LoadByKey relies on when it writes into them.
			Clear();
		}
		#endregion

		#region Properties
		/// <summary>The list configuration file; when null, the appSettings "ListConfigFile" ("~/" path) is used.</summary>
		public static string ListConfigFilePath { get; set; }

		/// <summary>
		/// BillKey selects the row for loads and Update. The address and date properties below are
		/// settable copies that Update writes back, while the getters after them read only the
		/// loaded row.
		/// </summary>
		public int BillKey { get; set; }
		public string BillTo { get; set; }
		public string AddressLine1 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public DateTime DueDate { get; set; }
		public DateTime DelinquentDate { get; set; }

		public string BillNumber { get { return BillingData.Text(m_row, "BillNumber"); } }
		public DateTime BillDate { get { return BillingData.Date(m_row, "BillDate"); } }
		public DateTime PaidDateTime { get { return BillingData.Date(m_row, "PaidDateTime"); } }
		public DateTime BillingPeriodFromDate { get { return BillingData.Date(m_row, "BillingPeriodFromDate"); } }
		public DateTime BillingPeriodToDate { get { return BillingData.Date(m_row, "BillingPeriodToDate"); } }
		public DateTime DiscountExpireDate { get { return BillingData.Date(m_row, "DiscountExpireDate"); } }
		public DateTime DeferredPenaltyDate { get { return BillingData.Date(m_row, "DeferredPenaltyDate"); } }
		public DateTime ExtractDate { get { return BillingData.Date(m_row, "ExtractDate"); } }
		public bool IsPosted { get { return BillingData.Flag(m_row, "IsPosted"); } }
		public bool IsPaid { get { return BillingData.Flag(m_row, "IsPaid"); } }
		public bool IsReversed { get { return BillingData.Flag(m_row, "IsReversed"); } }
		public bool IsEstimated { get { return BillingData.Flag(m_row, "IsEstimated"); } }
		public bool IsFinalBill { get { return BillingData.Flag(m_row, "IsFinalBill"); } }
		/// <summary>No later bill of the account that is not reversed.</summary>
		public bool IsMostCurrent { get { return BillingData.Flag(m_row, "IsMostCurrent"); } }
		public int Collections { get { return BillingData.Int(m_row, "Collections"); } }
		public int Lien { get { return BillingData.Int(m_row, "Lien"); } }

		public decimal BillAmount { get { return BillingData.Money(m_row, "BillAmount"); } }
		public decimal CurrentAmount { get { return BillAmount; } }
		public decimal ArrangementPaymentAmount { get { return BillingData.Money(m_row, "ArrangementPaymentAmount"); } }
		public decimal CollectionsBalance { get { return BillingData.Money(m_row, "CollectionsBalance"); } }
		public decimal LienAmount { get { return BillingData.Money(m_row, "LienAmount"); } }
		public decimal DiscountExpireAmount { get { return BillingData.Money(m_row, "DiscountExpireAmount"); } }
		public decimal DeferredPenaltyAmount { get { return BillingData.Money(m_row, "DeferredPenaltyAmount"); } }
		public decimal BudgetedAmount { get { return BillingData.Money(m_row, "BudgetedAmount"); } }
		public decimal BudgetedActualAmount { get { return BillingData.Money(m_row, "BudgetedActualAmount"); } }
		/// <summary>
		/// For example, an actual of 120 against a budget of 100 gives 20, so an overrun is
		/// positive.
		/// </summary>
		public decimal VarianceAmount { get { return BudgetedActualAmount - BudgetedAmount; } }
		/// <summary>The variances of the account's bills on the same budget billing plan, up to this one.</summary>
		public decimal CumulativeVarianceAmount { get { return BillingData.Money(m_row, "CumulativeVarianceAmount"); } }
		public decimal DelinquentBalance { get { return BillingData.Money(m_row, "DelinquentBalance"); } }
		public decimal PenaltyBalance { get { return BillingData.Money(m_row, "PenaltyBalance"); } }
		public decimal AdjustmentBalance { get { return BillingData.Money(m_row, "AdjustmentBalance"); } }
		public decimal OverpaymentBalance { get { return BillingData.Money(m_row, "OverpaymentBalance"); } }
		public decimal DepositDueAmount { get { return BillingData.Money(m_row, "DepositDueAmount"); } }

		/// <summary>
		/// Charges are left out of each line item's part because BillAmount already counts them.
		/// With no line items loaded, this is just BillAmount.
		/// </summary>
		public decimal Unpaid { get { return BillAmount + m_lineItems.Items.Sum(item => item.BalanceBeyondCharge); } }
		/// <summary>The charges of the line items in dispute.</summary>
		public decimal DisputeAmount
		{
			// This sums the full charge of each disputed item, not its remaining balance.
			get { return m_lineItems.Items.Where(item => item.PendingType == LineItemPendingStatus.Disputed).Sum(item => item.LineItemAmount); }
		}
		/// <summary>
		/// Each of these totals sums one per-item amount, so all read 0 when no line items are
		/// loaded.
		/// </summary>
		public decimal Principal { get { return m_lineItems.Items.Sum(item => item.Principal); } }
		public decimal Deposit { get { return m_lineItems.Items.Sum(item => item.Deposit); } }
		public decimal Penalty { get { return m_lineItems.Items.Sum(item => item.Penalty); } }
		public decimal PRAdjustment { get { return m_lineItems.Items.Sum(item => item.PRAdjustment); } }
		public decimal PEAdjustment { get { return m_lineItems.Items.Sum(item => item.PEAdjustment); } }
		public decimal PRPayment { get { return m_lineItems.Items.Sum(item => item.PRPayment); } }
		public decimal PEPayment { get { return m_lineItems.Items.Sum(item => item.PEPayment); } }
		public decimal PRRebates { get { return m_lineItems.Items.Sum(item => item.PRRebates); } }
		public decimal DepositPayment { get { return m_lineItems.Items.Sum(item => item.DepositPayment); } }

		/// <summary>
		/// Clear replaces these with fresh instances, and LoadByKey fills only keys and a few
		/// joined fields in them.
		/// </summary>
		public Account Account { get; private set; }
		public BillTypeSetup BillType { get; private set; }
		public BillRun BillRun { get; private set; }
		public DirectDebitRun DirectDebitRun { get; private set; }
		public BudgetBillingPlan BudgetBillingPlan { get; private set; }
		public Correspondence CorrespondenceKey { get; private set; }

		public ILineItemCollection LineItems
		{
			get { return m_lineItems; }
		}
		#endregion

		#region Methods
		/// <summary>Loads the bill by BillKey with its account, bill type, bill run, line items and their transactions.</summary>
		public Result LoadByKey()
		{
			Result result = Result.Success;
			DataTable table;
			// Clear resets BillKey, so the requested key is saved and restored; a caller sets
			// BillKey and then calls this.
			int billKey = BillKey;
			result += Clear();
			BillKey = billKey;
			result += Db.Fill(SELECT, out table, billKey);
			// An empty result becomes the not-found error, so Rows[0] below is read only when a
			// row came back.
			if (result.IsSuccess && table.Rows.Count == 0)
				result += new Result(this, NOTFOUNDBill, ResultSeverity.Error, "No bill " + billKey + ".");
			if (result.IsSuccess)
			{
				DataRow row = table.Rows[0];
				m_row = row;
				BillTo = BillingData.Text(row, "BillTo");
				AddressLine1 = BillingData.Text(row, "AddressLine1");
				City = BillingData.Text(row, "City");
				State = BillingData.Text(row, "State");
				PostalCode = BillingData.Text(row, "PostalCode");
				DueDate = BillingData.Date(row, "DueDate");
				DelinquentDate = BillingData.Date(row, "DelinquentDate");
				Account = new Account
				{
					AccountKey = BillingData.Int(row, "AccountKey"),
					Number = BillingData.Text(row, "Number"),
					Status = BillingData.Enum<AccountStatus>(row, "Status"),
					OnBudgetBilling = BillingData.Flag(row, "OnBudgetBilling"),
					IsAccountOnDirectDebit = BillingData.Flag(row, "IsAccountOnDirectDebit"),
					UnpaidDepositDemand = BillingData.Money(row, "UnpaidDepositDemand")
				};
				// These writes go into the objects Clear just created; the nested formula and
				// setup exist because BillTypeSetup initializes them.
				BillType.BillTypeKey = BillingData.Int(row, "BillTypeKey");
				BillType.BillType = BillingData.Text(row, "BillType");
				BillType.BillingFamily = BillingData.Enum<BillingFamily>(row, "BillingFamily");
				BillType.ViewBillImageFormula.HandlerKey = BillingData.Int(row, "ViewBillImageHandlerKey");
				BillType.DiscountPenaltyLineItemSetup.Code = BillingData.Text(row, "DiscountPenaltyCode");
				BillRun.BillRunKey = BillingData.Int(row, "BillRunKey");
				BillRun.RunType = BillingData.Enum<BillRunType>(row, "RunType");
				// The setup is attached only for keys above 1. Otherwise it stays null, which
				// BillTypeSetup treats as having no correspondence process.
				int setupKey = BillingData.Int(row, "CorrespondenceProcessSetupKey");
				if (setupKey > 1)
					BillRun.BillType.CorrespondenceProcessSetup = new CorrespondenceProcessSetup { CorrespondenceProcessSetupKey = setupKey };
				DirectDebitRun.DirectDebitRunKey = BillingData.Int(row, "DirectDebitRunKey");
				BudgetBillingPlan.BudgetBillingPlanKey = BillingData.Int(row, "BudgetBillingPlanKey");
				CorrespondenceKey.CorrespondenceKey = BillingData.Int(row, "CorrespondenceKey");
				// The line items load only after the row is read, so the summed amounts belong to
				// the same bill.
				result += m_lineItems.LoadForBill(billKey);
			}
			return result;
		}

		public Result Load()
		{
			return LoadByKey();
		}

		public Result Clear()
		{
			// Every field goes back to its null default. The result returned is that of clearing
			// the line items.
			BillKey = NullDefault.IntDefault;
			m_row = null;
			BillTo = AddressLine1 = City = State = PostalCode = NullDefault.StringDefault;
			DueDate = DelinquentDate = NullDefault.DateTimeDefault;
			Account = new Account();
			BillType = new BillTypeSetup();
			BillRun = new BillRun();
			DirectDebitRun = new DirectDebitRun();
			BudgetBillingPlan = new BudgetBillingPlan();
			CorrespondenceKey = new Correspondence();
			return m_lineItems.Clear();
		}

		/// <summary>Stores the editable fields: due and delinquent dates, bill-to, address line, city, state and postal code.</summary>
		public Result Update()
		{
			Result result = Result.Success;
			int count;
			// Dates at the null default are stored as database nulls through BillingData.Stored.
			result += Db.Execute("UPDATE Bill SET DueDate = @p1, DelinquentDate = @p2, BillTo = @p3, AddressLine1 = @p4, City = @p5, " +
				"State = @p6, PostalCode = @p7 WHERE BillKey = @p0", out count, BillKey, BillingData.Stored(DueDate),
				BillingData.Stored(DelinquentDate), BillTo, AddressLine1, City, State, PostalCode);
			// A count of 0 means no bill has this key, and it is reported as not found instead of
			// succeeding silently.
			if (result.IsSuccess && count == 0)
				result += new Result(this, NOTFOUNDBill, ResultSeverity.Error, "No bill " + BillKey + ".");
			return result;
		}

		/// <summary>Reverses the bill: refused (2519029) when it is already reversed or is not the account's most current bill.</summary>
		public Result ReverseBill()
		{
			Result result = Result.Success;
			int count;
			// Reloading first makes the reversed and most-current checks use the stored state
			// rather than this object's.
			result += LoadByKey();
			if (result.IsSuccess)
			{
				if (IsReversed || !IsMostCurrent)
					result += new Result(this, CANNOTReverse, ResultSeverity.Error,
						"Bill " + BillNumber + " is reversed already or is not the account's most current bill.");
				else
				{
					// REVERSE flags the bill reversed. Each line item whose setup type is not
					// deposit-side gets a reversing transaction of minus its amount, referencing
					// its lowest-keyed charge transaction, or key 1 when it has none. Deposit-side
					// items get matching DepositTransaction rows. New keys are the table maximum
					// plus a row number by line item key, so a maximum of 50 and three items gives
					// 51, 52 and 53. PostgreSQL runs the unreferenced UPDATE in the WITH clause
					// too.
					result += Db.Execute(REVERSE, out count, BillKey, LineItem.DepositSideTypes);
					// Reloading makes IsReversed, IsMostCurrent and the amounts reflect the
					// reversal.
					result += LoadByKey();
				}
			}
			return result;
		}

		/// <summary>Records an adjustment that brings the unpaid amount to zero: refused (2520996) when it exceeds one dollar.
		/// The adjustment goes on the first line item that is not deposit-side, else on the first line item.</summary>
		public Result AdjustBillToZero()
		{
			Result result = Result.Success;
			int count;
			// Reloading makes Unpaid come from the stored line items and transactions.
			result += LoadByKey();
			if (result.IsSuccess)
			{
				decimal unpaid = Unpaid;
				// The line item is matched by setup type name. The result is null only when the
				// bill has no line items.
				LineItem lineItem = m_lineItems.Items.FirstOrDefault(item => !LineItem.DepositSideTypes.Contains(
					item.LineItemSetup.TypeIndicator.ToString())) ?? m_lineItems.Items.FirstOrDefault();
				// Only amounts strictly beyond one dollar either way are refused, so 1.00 is
				// adjusted and 1.01 is not. An unpaid amount of exactly 0 writes nothing and still
				// succeeds.
				if (Math.Abs(unpaid) > 1.00m)
					result += new Result(this, EXCEEDSOneDollar, ResultSeverity.Error,
						"The unpaid amount " + unpaid.ToString("C") + " exceeds one dollar.");
				else if (unpaid != 0m && lineItem == null)
					result += new Result(this, FAILEDOperation, ResultSeverity.Error, "Bill " + BillNumber + " has no line item to adjust.");
				else if (unpaid != 0m)
				{
					// ADJUSTToZero adds an adjustment of the unpaid amount and a transaction of
					// its negation, then marks the bill paid while keeping any existing paid time.
					// An unpaid 0.40 gives a transaction of -0.40, and an unpaid -0.30 gives
					// +0.30. Each new key is the table maximum plus one, or 2 when the table is
					// empty.
					result += Db.Execute(ADJUSTToZero, out count, BillKey, lineItem.LineItemKey, unpaid);
					result += LoadByKey();
				}
			}
			return result;
		}

		/// <summary>Counts the bill's line items that are not in dispute, the ones that can still be disputed.</summary>
		public Result GetDisputedLineItemsCount(out int p_count)
		{
			Result result = Result.Success;
			object value;
			// Rows with a null PendingStatus are not counted, since a SQL comparison with null is
			// not true.
			result += Db.Scalar("SELECT COUNT(*) FROM LineItem WHERE BillKey = @p0 AND LineItemKey > 1 AND PendingStatus <> 'Disputed'",
				out value, BillKey);
			// p_count is set from the converted scalar even when the query failed.
			p_count = Converter.CastToInt(value);
			return result;
		}

		/// <summary>Fills the table (columns id and value) with the rows of a node of the list configuration file:
		/// a failure (47000) when the file is missing, a success with code 2520998 when the node is.</summary>
		public Result GetListFromConfigFile(string p_nodeType, ref DataTable p_table)
		{
			Result result = Result.Success;
			// The path is null when neither ListConfigFilePath nor the setting is set.
			string path = GetListConfigFile();
			// The columns are added only if absent, so a table can be reused across calls; rows
			// are appended, not replaced.
			if (!p_table.Columns.Contains("id"))
				p_table.Columns.Add("id", typeof(string));
			if (!p_table.Columns.Contains("value"))
				p_table.Columns.Add("value", typeof(string));

			// File.Exists returns false for a null path, so a missing setting reports this error
			// as well.
			if (!File.Exists(path))
				result += new Result(this, NOTFOUNDListFile, ResultSeverity.Error, "The list configuration file " + path + " is missing.");
			else
			{
				XmlDocument document = new XmlDocument();
				try
				{
					document.Load(path);
					// The indexer returns the first direct child element of the root that has this
					// name.
					XmlElement node = document.DocumentElement[p_nodeType];
					if (node == null)
						result += new Result(this, NOTFOUNDListNode, ResultSeverity.Information,
							"The list " + p_nodeType + " is not in the list configuration file.");
					else
					{
						// Only element children become rows. An attribute missing from an item
						// gives an empty string.
						foreach (XmlElement item in node.ChildNodes.OfType<XmlElement>())
							p_table.Rows.Add(item.GetAttribute("id"), item.GetAttribute("value"));
					}
				}
				catch (XmlException e)
				{
					// Only XmlException is turned into a failure result here, carrying the
					// parser's message.
					result += new Result(this, FAILEDOperation, ResultSeverity.Error, e.Message);
				}
			}
			return result;
		}

		private static string GetListConfigFile()
		{
			string path = ConfigurationManager.AppSettings["ListConfigFile"];
			// ListConfigFilePath wins. Otherwise the setting's "~/" path is mapped by the hosting
			// environment, and an empty or absent setting gives null.
			return ListConfigFilePath ?? (string.IsNullOrEmpty(path) ? null : HostingEnvironment.MapPath(path));
		}
		#endregion
	}
}
