using System;
using System.Data;
using System.Collections;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a database role.
	/// </summary>
	public class Role : DbObject
	{
		int id;
		
		internal Role(Database parent, IDataRecord record) : base(parent, record)
		{
			int uidOrgPos = record.GetOrdinal("uid");
			// The sysusers uid column is read as a 16-bit value.
			id = record.GetInt16(uidOrgPos);
		}	

		/// <summary>
		/// Gets the <see cref="Database"/> which this role belongs to.
		/// </summary>
		/// <value><see cref="Database"/> which this role belongs to.</value>
		public new Database Database
		{
			get{ return (Database)Parent; }
		}

		/// <summary>
		/// Gets the internal role id. 
		/// </summary>
		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Adds user to this role.
		/// </summary>
		/// <param name="user">User to be added to this role.</param>
		public void AddMember(User user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}
			// Database.AddRoleMember reloads the membership cache after the change.
			this.Database.AddRoleMember(this, user);
		}

		/// <summary>
		/// Drops user from this role.
		/// </summary>
		/// <param name="user">User to be dropped from this role.</param>
		public void DropMember(User user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}
			this.Database.DropRoleMember(this, user);
		}

		/// <summary>
		/// Gets all member users for this role.
		/// </summary>
		/// <value>A collection of all member users for this role.</value>
		public ICollection Members
		{
			// A fresh list is built on every read from the database's cached memberships, so it
			// may query the server.
			get {return this.Database.GetMembers(this);}
		}
	}
}
