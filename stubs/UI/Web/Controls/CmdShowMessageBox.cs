// Stand-in for the Welririx framework's CmdShowMessageBox (not the product): a message with OK or Yes/No buttons that post the answer.
using System.Text;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdShowMessageBox : Command
	{
		#region Types
		public enum MessageBoxType
		{
			ERR,
			MsgboxInformation,
			MsgboxYesNo,
			MsgboxOK
		}

		public enum MessageBoxButton
		{
			Yes,
			No,
			OK
		}
		#endregion

		#region Constructors
		/// <summary>The applet keeps the callback that gets the answer.</summary>
		public CmdShowMessageBox(string p_text, MessageBoxType p_type, MessageBoxButton p_defaultButton)
		{
			Text = p_text ?? string.Empty;
			Type = p_type;
			DefaultButton = p_defaultButton;
		}
		#endregion

		#region Properties
		public string Text { get; private set; }
		public MessageBoxType Type { get; private set; }
		public MessageBoxButton DefaultButton { get; private set; }
		#endregion

		#region Methods
		/// <summary>Adds the box to the page's form: a div "wxDialog" whose buttons post target "__dialog" with the answer.</summary>
		public override void Execute(Page p_page)
		{
			StringBuilder html = new StringBuilder("<div id=\"wxDialog\" class=\"" + Type + "\"><p>" + HttpUtility.HtmlEncode(Text).Replace("\n", "<br />") + "</p>");
			MessageBoxButton[] buttons = Type == MessageBoxType.MsgboxYesNo
				? new[] { MessageBoxButton.Yes, MessageBoxButton.No } : new[] { MessageBoxButton.OK };
			foreach (MessageBoxButton button in buttons)
				html.Append("<input type=\"button\" value=\"" + button + "\" onclick=\"__doPostBack('__dialog','" + button + "')\""
					+ (button == DefaultButton ? " autofocus=\"autofocus\" />" : " />"));
			html.Append("</div>");
			(p_page.Form ?? (Control)p_page).Controls.Add(new LiteralControl(html.ToString()));
		}
		#endregion
	}
}
