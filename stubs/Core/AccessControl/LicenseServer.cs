// Stand-in for the Welririx framework (not the product): the licence server, which is not part of this installation.
namespace Welririx.Core.AccessControl
{
	public static class LicenseServer
	{
		#region Methods
		/// <summary>No licence server here: no feature is licensed.</summary>
		public static bool IsLicensed(string p_name)
		{
			return false;
		}
		#endregion
	}
}
