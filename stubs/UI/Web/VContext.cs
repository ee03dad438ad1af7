// Stand-in for the Welririx framework (not the product): the context of the event being handled.
using System;

namespace Welririx.UI.Web
{
	public static class VContext
	{
		#region Fields
		[ThreadStatic]
		private static string s_sourceId;
		#endregion

		#region Properties
		/// <summary>ClientID of the control that raised the event (for a child's close, the control that opened it).</summary>
		public static string SourceID
		{
			get { return s_sourceId; }
			set { s_sourceId = value; }
		}
		#endregion
	}
}
