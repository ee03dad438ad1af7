// Stand-in for the Welririx framework's CmdDownloadAttachment (not the product): sends bytes as the response.
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdDownloadAttachment : Command
	{
		#region Constructors
		public CmdDownloadAttachment()
		{
			ShowOpenSaveDialog = true;
		}
		#endregion

		#region Properties
		public string FileName { get; set; }
		public string ContentType { get; set; }

		/// <summary>false shows the data in the browser (inline) instead of offering to save it.</summary>
		public bool ShowOpenSaveDialog { get; set; }
		public byte[] Data { get; set; }
		public int Height { get; set; }
		public int Width { get; set; }
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			HttpResponse response = p_page.Response;
			response.Clear();
			response.ContentType = ContentType ?? "application/octet-stream";
			response.AddHeader("Content-Disposition", (ShowOpenSaveDialog ? "attachment" : "inline") + "; filename=\"" + FileName + "\"");
			if (Data != null)
				response.BinaryWrite(Data);
			response.End();
		}
		#endregion
	}
}
