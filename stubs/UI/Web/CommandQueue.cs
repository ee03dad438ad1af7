// Stand-in for the Welririx framework (not the product): the page commands an applet queues during a request.
using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.UI.Web
{
	public class CommandQueue
	{
		#region Fields
		private readonly List<Command> m_commands = new List<Command>();
		#endregion

		#region Properties
		/// <summary>In the order they were added; the host runs them against the page before it renders.</summary>
		public IList<Command> Commands
		{
			get { return m_commands; }
		}
		#endregion

		#region Methods
		public Result AddCommand(Command p_command)
		{
			Result result = Result.Success;
			if (p_command != null)
				m_commands.Add(p_command);
			return result;
		}
		#endregion
	}
}
