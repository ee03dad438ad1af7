// Stand-in for the Welririx framework (not the product): reads stored correspondence output (table CorrespondenceOutput).
using System.Data;
using System.IO;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Correspondence
{
	public static class CorrespondenceUtility
	{
		#region Fields
		public const long NOTFOUNDOutput = 1;
		#endregion

		#region Methods
		/// <summary>Writes the stored output of the correspondence into p_stream and gives its content type.</summary>
		public static Result ViewCorrespondenceImage(object p_setup, int p_billKey, int p_correspondenceKey, ref MemoryStream p_stream, ref string p_contentType)
		{
			Result result = Result.Success;
			DataTable table;
			result += Db.Fill("SELECT ContentType, Data FROM CorrespondenceOutput WHERE CorrespondenceKey = @p0 AND length(Data) > 0", out table, p_correspondenceKey);
			if (result.IsSuccess && table.Rows.Count == 0)
				result += new Result(typeof(CorrespondenceUtility), NOTFOUNDOutput, ResultSeverity.Error,
					"No correspondence output " + p_correspondenceKey + " for bill " + p_billKey + ".");
			if (result.IsSuccess)
			{
				byte[] data = (byte[])table.Rows[0]["Data"];
				p_stream.Write(data, 0, data.Length);
				p_contentType = Converter.CastToString(table.Rows[0]["ContentType"]);
			}
			return result;
		}
		#endregion
	}
}
