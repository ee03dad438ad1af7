// Stand-in for the Welririx framework's EditBox control (not the product): a text box with caption, pop-up link and validation message.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class EditBox : TextBox, IBindableControl
	{
		#region Types
		public enum TextFormats
		{
			Text,
			Date,
			Currency
		}
		#endregion

		#region Properties
		public string Bind
		{
			get { return (string)ViewState["Bind"] ?? string.Empty; }
			set { ViewState["Bind"] = value; }
		}

		public TextFormats Format
		{
			get { return (TextFormats)(ViewState["Format"] ?? TextFormats.Text); }
			set { ViewState["Format"] = value; }
		}

		/// <summary>Applet method posted by the "..." link beside the box.</summary>
		public string PopupAction
		{
			get { return (string)ViewState["PopupAction"] ?? string.Empty; }
			set { ViewState["PopupAction"] = value; }
		}

		public string Caption
		{
			get { return (string)ViewState["Caption"] ?? string.Empty; }
			set { ViewState["Caption"] = value; }
		}

		/// <summary>Shown after the box in this response only.</summary>
		public string ValidationMessage { get; set; }
		#endregion

		#region Methods
		/// <summary>The text of a value in a format: short date, or currency ("C") with p_decimalPlaces.</summary>
		public static string FormatValue(object p_value, TextFormats p_format, int p_decimalPlaces)
		{
			if (p_value == null || p_value is DBNull)
				return string.Empty;
			try
			{
				switch (p_format)
				{
					case TextFormats.Date:
						DateTime date = Convert.ToDateTime(p_value);
						return date == DateTime.MinValue ? string.Empty : date.ToShortDateString();
					case TextFormats.Currency:
						return Convert.ToDecimal(p_value).ToString("C" + p_decimalPlaces);
				}
			}
			catch (FormatException)
			{
			}
			catch (InvalidCastException)
			{
			}
			return Convert.ToString(p_value);
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_writer)
		{
			if (Caption.Length > 0)
				p_writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
			base.Render(p_writer);
			if (PopupAction.Length > 0)
				p_writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, PopupAction) + "\">...</a>");
			if (!string.IsNullOrEmpty(ValidationMessage))
				p_writer.Write("<span class=\"wxValidation\">" + HttpUtility.HtmlEncode(ValidationMessage) + "</span>");
		}
		#endregion
	}
}
