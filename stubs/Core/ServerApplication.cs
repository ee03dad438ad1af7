// Stand-in for the Welririx framework (not the product): the application services, the component factory and the formula-engine entry.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;
using System.Web.Hosting;
using Welririx.Resources;
using Welririx.Security.Authorization;

namespace Welririx.Core
{
	public static class ServerApplication
	{
		#region Fields
		public const long NOTRUNEvent = 1;
		private static readonly StringTable s_strings = new StringTable();
		#endregion

		#region Properties
		public static StringTable Strings
		{
			get { return s_strings; }
		}
		#endregion

		#region Methods
		public static DateTime GetDateNow()
		{
			return DateTime.Now;
		}

		public static DateTime GetDateToday()
		{
			return DateTime.Today;
		}

		/// <summary>A component of the class named like the interface without its leading I, in the interface's namespace.</summary>
		public static T NewComponent<T>()
		{
			Type face = typeof(T);
			string name = face.Name.StartsWith("I") ? face.Name.Substring(1) : face.Name;
			Type type = FindType(face.Namespace + "." + name);
			return type == null ? default(T) : (T)Activator.CreateInstance(type);
		}

		/// <summary>A new component of the class with this full name; null if there is none.</summary>
		public static object NewComponent(string p_moniker, User p_user)
		{
			Type type = FindType(p_moniker);
			return type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
		}

		/// <summary>The product's formula engine is not part of this installation: runs nothing and says so (a warning, still a success).</summary>
		public static Result InvokeSpecificEvent(int p_handlerKey, User p_user, out object p_result, params object[] p_args)
		{
			p_result = null;
			return new Result(typeof(ServerApplication), NOTRUNEvent, ResultSeverity.Warning,
				"Event " + p_handlerKey + " was not run: the formula engine is not part of this installation.");
		}

		/// <summary>The type of this full name in the loaded assemblies, or in the web application's bin folder.</summary>
		internal static Type FindType(string p_fullName)
		{
			if (string.IsNullOrEmpty(p_fullName))
				return null;
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(p_assembly => p_assembly.GetType(p_fullName, false)).FirstOrDefault(p_type => p_type != null);
			if (type == null && HostingEnvironment.IsHosted)
				type = BuildManager.GetReferencedAssemblies().Cast<Assembly>().Select(p_assembly => p_assembly.GetType(p_fullName, false)).FirstOrDefault(p_type => p_type != null);
			return type;
		}
		#endregion
	}
}
