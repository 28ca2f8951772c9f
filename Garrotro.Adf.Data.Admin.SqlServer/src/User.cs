using System;
using System.Data;
using System.Collections;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a database user.
	/// </summary>
	public class User : DbObject
	{
		int id;
		string loginName;

		internal User(Database parent, IDataRecord record) : base(parent, record)
		{			
			int userOrgPos = record.GetOrdinal("uid");
			int loginOrgPos = record.GetOrdinal("loginname");
			
			id = record.GetInt16(userOrgPos);
			// A NULL loginname means no login is linked, and Login then returns null.
			if (record.IsDBNull(loginOrgPos))
			{
				loginName = null;
			}
			else
			{
				loginName = record.GetString(loginOrgPos);
			}
		}

		/// <summary>
		/// Gets database for this user.
		/// </summary>
		public new Database Database
		{
			get
			{
				return (Database)Parent;
			}
		}

		/// <summary>
		/// Gets Sql-login for this user.
		/// </summary>
		public Login Login
		{
			get
			{
				if (loginName != null)
				{
					// Looked up by name in the server's login collection on every access, loading
					// it if needed.
					return Server.Logins[loginName];
				}
				return null;
			}
		}			

		/// <summary>
		/// Gets roles for this user.
		/// </summary>
		public ICollection Roles
		{
			get {return this.Database.GetRoles(this);}
		}

		/// <summary>
		/// Determines weather user is in specified role.
		/// </summary>
		/// <param name="role">Role to be checked.</param>
		/// <returns>True if this user is in given role, and false otherwise.</returns>
		public bool IsRoleMember(Role role)
		{
			return this.Database.IsRoleMember(this, role);
		}

		/// <summary>
		/// Adds user to role.
		/// </summary>
		/// <param name="role">The role to which user should be added.</param>
		public void AddRole(Role role)
		{
			if (role == null)
			{
				throw new ArgumentNullException("role");
			}
			this.Database.AddRoleMember(role, this);
		}


		/// <summary>
		/// Drops this user from given role.
		/// </summary>
		/// <param name="role">The role to which this user belong.</param>
		public void DropRole(Role role)
		{
			if (role == null)
			{
				throw new ArgumentNullException("role");
			}
			this.Database.DropRoleMember(role, this);
		}

		public override string ToString()
		{
			return String.Format("{{User: Name={0}, Login={1}}}", Name, Login);
		}
	}
}
