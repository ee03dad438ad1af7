// Stand-in for the Welririx framework (not the product): the components an applet keeps by id.
using System.Collections.Generic;

namespace Welririx.UI
{
	public class ComponentList
	{
		#region Fields
		private readonly Dictionary<string, object> m_components = new Dictionary<string, object>();
		#endregion

		#region Methods
		/// <summary>Keeps the component under the id, replacing an earlier one.</summary>
		public void Add(object p_component, string p_id)
		{
			m_components[p_id] = p_component;
		}

		/// <summary>The component kept under the id; null if none.</summary>
		public object GetByID(string p_id)
		{
			object component;
			return p_id != null && m_components.TryGetValue(p_id, out component) ? component : null;
		}
		#endregion
	}
}
