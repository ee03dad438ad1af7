// Stand-in for the Welririx framework (not the product): mail helpers; here only the MIME type of stored output.
using System;

namespace Welririx.Core.Correspondence
{
	public static class EMail
	{
		#region Methods
		/// <summary>A MIME type stays as it is; a file kind ("html", "pdf", "txt") gives its MIME type.</summary>
		public static string GetMimeType(string p_contentType)
		{
			string type = (p_contentType ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant();
			if (type.Contains("/"))
				return type;
			switch (type)
			{
				case "htm":
				case "html":
					return "text/html";
				case "txt":
				case "text":
					return "text/plain";
				case "pdf":
					return "application/pdf";
			}
			return "application/octet-stream";
		}
		#endregion
	}
}
