// Stand-in for the Welririx framework (not the product): a signed-in user and the access rights stored for it.
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;

namespace Welririx.Security.Authorization
{
	public class User
	{
		#region Constructors
		public User(string p_name)
		{
			Name = p_name ?? string.Empty;
		}
		#endregion

		#region Properties
		public string Name { get; private set; }
		#endregion

		#region Methods
		/// <summary>Whether table UserAccess grants the user this access right.</summary>
		public bool HasAccess(int p_accessId)
		{
			object found;
			Result result = Db.Scalar("SELECT 1 FROM UserAccess WHERE UserName = @p0 AND AccessId = @p1", out found, Name, p_accessId);
			return result.IsSuccess && found != null;
		}

		public bool HasLicense(string p_name)
		{
			return LicenseServer.IsLicensed(p_name);
		}
		#endregion
	}
}
