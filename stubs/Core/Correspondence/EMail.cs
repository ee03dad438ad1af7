// Stand-in for the Welririx framework (not the product): mail helpers; here only the MIME type of stored output.
namespace Welririx.Core.Correspondence
{
	public static class EMail
	{
		#region Methods
		/// <summary>The stored MIME type; application/octet-stream if there is none.</summary>
		public static string GetMimeType(string p_contentType)
		{
			string type = (p_contentType ?? string.Empty).Trim();
			return type.Length > 0 ? type : "application/octet-stream";
		}
		#endregion
	}
}
