using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	#region LoginType Enumerator
	/// <summary>
	/// Holds the list of different types of logins that are available to the Microsoft SQL Server security model.
	/// </summary>
	public enum LoginType
	{
		/// <summary>
		/// Indicates that this login is for a Windows Authenticated User.
		/// </summary>
		NtUser,
		/// <summary>
		/// Indicates that this login is for a Windows Authenticated Group.
		/// </summary>
		NtGroup,
		/// <summary>
		/// Indicates that this login is for a Standard Microsoft SQL Server Authenticated User.
		/// </summary>
		Standard,
		SqlLogin = Standard,
		/// <summary>
		/// A Windows login that is neither a user nor a group.
		/// </summary>
		Unknown
	}
	#endregion
}
