// Stand-in for the Welririx framework (not the product): the outcome of an operation.
namespace Welririx.Core
{
	/// <summary>
	/// Outcome of an operation. Results are never changed once made, so the shared
	/// Success stays a success; a += b keeps the first failure.
	/// </summary>
	public class Result
	{
		#region Fields
		public static readonly Result Success = new Result(null, 0, ResultSeverity.Information, string.Empty);

		private readonly long m_code;
		private readonly ResultSeverity m_severity;
		private readonly string m_message;
		#endregion

		#region Constructors
		/// <summary>p_source is not kept by this stand-in.</summary>
		public Result(object p_source, long p_code, ResultSeverity p_severity, string p_message)
		{
			m_code = p_code;
			m_severity = p_severity;
			m_message = p_message ?? string.Empty;
		}
		#endregion

		#region Properties
		public long Code { get { return m_code; } }
		public string Message { get { return m_message; } }
		public bool IsSuccess { get { return m_severity != ResultSeverity.Error; } }

		/// <summary>A load that found no rows.</summary>
		public bool IsNoDataFound { get; set; }
		#endregion

		#region Methods
		public static Result NoDataFound(object p_source, string p_message)
		{
			Result result = new Result(p_source, 0, ResultSeverity.Information, p_message);
			result.IsNoDataFound = true;
			return result;
		}

		/// <summary>Keeps the first failure; otherwise the later result, which carries its code.</summary>
		public static Result operator +(Result p_first, Result p_second)
		{
			if (p_first == null)
				return p_second ?? Success;
			if (p_second == null || !p_first.IsSuccess || ReferenceEquals(p_second, Success))
				return p_first;
			return p_second;
		}
		#endregion
	}
}
