// Stand-in for the Welririx framework's CmdDownloadAttachment (not the product): sends bytes as the response.
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdDownloadAttachment : Command
	{
		#region Properties
		public string FileName { get; set; }
		public string ContentType { get; set; }

		/// <summary>The code sets false: the data is shown in the browser (inline).</summary>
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
			response.ContentType = ContentType;
			response.AddHeader("Content-Disposition", "inline; filename=\"" + FileName + "\"");
			response.BinaryWrite(Data);
			response.End();
		}
		#endregion
	}
}
