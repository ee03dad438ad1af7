// Stand-in for the Welririx framework (not the product): sign-in; the signed-in user is the one named in the configuration.
using System.Configuration;
using Welririx.Security.Authorization;

namespace Welririx.AccountInfo
{
	public static class SignIn
	{
		#region Properties
		/// <summary>The user named by appSettings "SignedInUser".</summary>
		public static User CurrentUser
		{
			get { return new User(ConfigurationManager.AppSettings["SignedInUser"]); }
		}
		#endregion
	}
}
