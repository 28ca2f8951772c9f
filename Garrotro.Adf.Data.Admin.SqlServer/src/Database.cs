/*
 * Wraps one database of a SqlServer, with lazily built user, role and role-membership collections
 * and four prepared stored-procedure commands that grant or revoke access and change role
 * membership. Each change runs through ExecuteNonQuery, which switches the server's shared
 * connection into this database and then back to master. Afterwards it invalidates the affected
 * collections, so their next read queries the server again. IsRoleMember, GetRoles and GetMembers
 * scan the cached RoleMembers list and compare objects through DbObject.Equals, which matches by
 * type and case-insensitive name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Garrotro.Adf.Data.Admin;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a Microsoft SQL Server database.
	/// </summary>
	public class Database : DbObject
	{
		UserCollection users;
		RoleCollection roles;
		RoleMemberCollection roleMembers;
		private int id;

		Guid guid = Guid.Empty;
		AdfCommand sp_grantdbaccess;
		AdfCommand sp_addrolemember;
		AdfCommand sp_droprolemember;
		AdfCommand sp_revokedbaccess;

		internal Database()
		{
			InitializeComponent();
		}

		internal Database(SqlServer parent, IDataRecord record) : base(parent, record)
		{
			InitializeComponent();
			// The sysdatabases dbid column is read as a 16-bit value and widened to int.
			int idOrdinal = record.GetOrdinal("dbid");
			id = record.GetInt16(idOrdinal);
		}	

		/// <summary>
		/// Each command is built once per instance on the server connection. Its parameter values
		/// are overwritten on each call and are not cleared afterwards.
		/// </summary>
		void InitializeComponent()
		{
			sp_grantdbaccess = new AdfCommand(@"dbo.[sp_grantdbaccess]", Server.Connection);
			sp_grantdbaccess.CommandType = CommandType.StoredProcedure;
			sp_grantdbaccess.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_grantdbaccess.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_grantdbaccess.Parameters.Add(new SqlParameter("@name_in_db", SqlDbType.NVarChar, 128));
			sp_grantdbaccess.UpdatedRowSource = UpdateRowSource.None;

			sp_revokedbaccess = new AdfCommand(@"dbo.[sp_revokedbaccess]", Server.Connection);
			sp_revokedbaccess.CommandType = CommandType.StoredProcedure;
			sp_revokedbaccess.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_revokedbaccess.Parameters.Add(new SqlParameter("@name_in_db", SqlDbType.NVarChar, 128));
			sp_revokedbaccess.UpdatedRowSource = UpdateRowSource.None;

			sp_addrolemember = new AdfCommand(@"dbo.[sp_addrolemember]", Server.Connection);
			sp_addrolemember.CommandType = CommandType.StoredProcedure;
			sp_addrolemember.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_addrolemember.Parameters.Add(new SqlParameter("@rolename", SqlDbType.NVarChar, 128));
			sp_addrolemember.Parameters.Add(new SqlParameter("@membername", SqlDbType.NVarChar, 128));			
			sp_addrolemember.UpdatedRowSource = UpdateRowSource.None;

			sp_droprolemember = new AdfCommand(@"dbo.[sp_droprolemember]", Server.Connection);
			sp_droprolemember.CommandType = CommandType.StoredProcedure;
			sp_droprolemember.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_droprolemember.Parameters.Add(new SqlParameter("@rolename", SqlDbType.NVarChar, 128));
			sp_droprolemember.Parameters.Add(new SqlParameter("@membername", SqlDbType.NVarChar, 128));
			sp_droprolemember.UpdatedRowSource = UpdateRowSource.None;
		}
		#region Public Properties
		/// <summary>
		/// Gets internal database id.
		/// </summary>
		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Gets UserCollection for Database. 
		/// </summary>
		public UserCollection Users
		{
			get
			{
				if (users == null)
				{
					users = new UserCollection(this);					
				}
				return users;
			}
		}

		/// <summary>
		/// Gets RoleCollection object for Database.
		/// </summary>
		public RoleCollection Roles
		{
			get 
			{				
				if (roles == null)
				{
					roles = new RoleCollection(this);					
				}
				return roles;
			}
		}        
		#endregion Public Properties

		#region Public Methods
		/// <summary>
		/// Determines whether the user is a member of the role.
		/// </summary>
		/// <param name="user">User whose role is checked.</param>
		/// <param name="role">The <see cref="Role"/> to which user belongs.</param>
		/// <returns><see langword="True"/> if <paramref name="user"/> is in <paramref name="role"/> and <see langword="false"/>
		/// otherwise.</returns>
		public bool IsRoleMember(User user, Role role)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}
			if (role == null)
			{
				throw new ArgumentNullException("role");
			}
			// Linear scan over all memberships, which returns true at the first entry that matches
			// both the role and the user.
			foreach (RoleMember roleMember in RoleMembers)
			{
				if (roleMember.Role.Equals(role) && roleMember.User.Equals(user))
				{
					return true;
				}
			}
			return false;
		}
		#endregion Public Methods

		internal void ExecuteNonQuery(AdfCommand command)
		{
			// Closing brackets are doubled so the name stays a single quoted identifier, e.g. a]b
			// becomes USE [a]]b];.
			string selectDb = String.Format(@"USE [{0}];", Name.Replace("]", "]]"));
			Server.ExecuteNonQuery(selectDb);
			try
			{
				// The finally block switches the connection back to master even if the procedure
				// throws, because every other command of the server shares this connection.
				Server.ExecuteNonQuery(command);
			}
			finally
			{
				Server.ExecuteNonQuery(@"USE [master];");
			}
		}

		internal void AddRoleMember(Role role, User user)
		{
			this.sp_addrolemember.Parameters["@rolename"].Value = role.Name;
			this.sp_addrolemember.Parameters["@membername"].Value = user.Name;
			ExecuteNonQuery(this.sp_addrolemember);
			// Invalidate drops the cached list, so the next enumeration re-reads sysmembers and
			// reflects the change.
			this.RoleMembers.Invalidate();
		}

		internal void DropRoleMember(Role role, User user)
		{
			this.sp_droprolemember.Parameters["@rolename"].Value = role.Name;
			this.sp_droprolemember.Parameters["@membername"].Value = user.Name;
			ExecuteNonQuery(this.sp_droprolemember);
			this.RoleMembers.Invalidate();
		}

		internal RoleMemberCollection RoleMembers
		{
			get 
			{				
				if (roleMembers == null)
				{
					roleMembers = new RoleMemberCollection(this);					
				}
				return roleMembers;
			}
		}

		/// <summary>
		/// Grants database access to Sql-login.
		/// </summary>
		/// <param name="login">Login to be granted access.</param>
		public void GrantAccess(Login login)
		{
			// Converter turns a null or blank login name into SQL NULL, and name_in_db is left
			// null.
			sp_grantdbaccess.Parameters["@loginame"].Value = Converter.Convert(login.Name);
			sp_grantdbaccess.Parameters["@name_in_db"].Value = null;
			ExecuteNonQuery(this.sp_grantdbaccess);
			this.Users.Invalidate();
		}

		/// <summary>
		/// Revokes database account for specified user.
		/// </summary>
		/// <param name="user">User for which database account should be revoked.</param>
		public void RevokeAccess(User user)
		{
			this.sp_revokedbaccess.Parameters["@name_in_db"].Value = user.Name;
			ExecuteNonQuery(this.sp_revokedbaccess);
			Users.Invalidate();
			// Revoking access also removes the user's role memberships, so both cached lists are
			// dropped.
			this.RoleMembers.Invalidate();
		}

		/// <summary>
		/// Accepting every instance keeps all rows the database list query returns.
		/// </summary>
		protected override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// Enumerates list of roles for given user.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <returns>List of roles for specified user.</returns>
		public ICollection GetRoles(User user)
		{
			// Collects the Role of each membership whose user equals the argument. A user with no
			// memberships gives an empty list.
			ArrayList ret = new ArrayList();
			foreach (RoleMember member in RoleMembers)
			{
				if (member.User.Equals(user))
				{
					ret.Add(member.Role);
				}
			}
			return ret;
		}

		/// <summary>
		/// Enumerates users for given role.
		/// </summary>
		/// <param name="role">The role.</param>
		/// <returns>List of users for <paramref name="role"/>.</returns>
		public ICollection GetMembers(Role role)
		{
			ArrayList ret = new ArrayList();
			foreach (RoleMember member in RoleMembers)
			{
				if (member.Role.Equals(role))
				{
					ret.Add(member.User);
				}
			}
			return ret;
		}
	}
}
