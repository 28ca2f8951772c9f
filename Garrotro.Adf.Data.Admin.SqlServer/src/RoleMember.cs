using System.Data;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a member users for one or more role.
	/// </summary>
	public class RoleMember : DbObject
	{
		int userId;
		int roleId;
		string userName;
		string roleName;
		
		internal RoleMember(Database parent, IDataRecord record) : base(parent, record)
		{
			int uidOrgPos = record.GetOrdinal("uid");
			int gidOrgPos = record.GetOrdinal("gid");
			int userOrgPos = record.GetOrdinal("user");
			int roleOrgPos = record.GetOrdinal("role");
			userId = record.GetInt16(uidOrgPos);
			roleId = record.GetInt16(gidOrgPos);
			userName = record.GetString(userOrgPos);
			roleName = record.GetString(roleOrgPos);
		}	

		/// <summary>
		/// Gets the <see cref="Database"/> which this role which this user is a member.
		/// </summary>
		/// <value><see cref="Database"/> which this  which this user is a member.</value>
		public new Database Database
		{
			get{ return (Database)Parent; }
		}

		/// <summary>
		/// Gets the <see cref="Role"/> for this role member.
		/// </summary>
		/// <value><see cref="Role"/> for this role member.</value>
		public Role Role
		{
			// Resolved by name through the role collection on every access, so it returns null if
			// the role no longer appears there.
			get{ return this.Database.Roles[this.roleName];}
		}

		/// <summary>
		/// Gets the <see cref="User"/> for this role member.
		/// </summary>
		/// <value><see cref="User"/> for this role member.</value>
		public User User
		{
			// Resolved by user name in the same way; an unmatched name gives null and breaks the
			// Equals calls in Database.
			get {return this.Database.Users[this.userName];}
		}
	}
}
