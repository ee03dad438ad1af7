// Stand-in for the Welririx framework (not the product): the localized strings of a class, from the resources embedded beside it.
using System;
using System.Collections.Generic;
using System.Resources;
using Welririx.Core;

namespace Welririx.Resources
{
	public class StringTable
	{
		#region Fields
		public const long NOTFOUNDString = 1;
		private readonly Dictionary<Type, ResourceManager> m_managers = new Dictionary<Type, ResourceManager>();
		#endregion

		#region Methods
		/// <summary>Sets p_value to the owner's string p_id formatted with p_args; a missing string leaves it and fails.</summary>
		public Result LoadLocalString(ref string p_value, object p_owner, string p_id, params string[] p_args)
		{
			Result result = Result.Success;
			string text = Find(p_owner, p_id);
			if (text == null)
				result += new Result(p_owner, NOTFOUNDString, ResultSeverity.Error,
					"String " + p_id + " not found in the resources of " + (p_owner == null ? "(none)" : p_owner.GetType().FullName) + ".");
			else
				p_value = p_args != null && p_args.Length > 0 ? string.Format(text, p_args) : text;
			return result;
		}

		/// <summary>The owner's string p_id formatted with p_args; the ID itself if there is none.</summary>
		public string LoadLocalString(string p_id, object p_owner, params string[] p_args)
		{
			string value = p_id;
			LoadLocalString(ref value, p_owner, p_id, p_args);
			return value;
		}

		private string Find(object p_owner, string p_id)
		{
			if (p_owner == null || p_id == null)
				return null;
			Type type = p_owner.GetType();
			ResourceManager manager;
			lock (m_managers)
			{
				if (!m_managers.TryGetValue(type, out manager))
					m_managers[type] = manager = new ResourceManager(type.FullName, type.Assembly);
			}
			try
			{
				return manager.GetString(p_id);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}
		#endregion
	}
}
