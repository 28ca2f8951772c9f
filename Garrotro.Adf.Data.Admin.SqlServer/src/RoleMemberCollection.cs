/*
 * Lists role memberships of the owning database by joining sysmembers to sysusers twice: once for
 * the member, and once restricted to rows where uid equals gid, which supply the role. Each row
 * becomes a RoleMember named role:user, so role r and user u give r:u.
 */
using System;
using System.Data;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a <see cref="RoleMember"/> collection.
	/// </summary>
	public class RoleMemberCollection : DbObjectCollection
	{
		AdfCommand rolemember_list;

		internal RoleMemberCollection(Database owner) : base(owner)
		{
			Initialize();
		}

		void Initialize()
		{
			// The bracket-escaped database name fills every {0} placeholder.
			string commandText = string.Format(@"
SELECT 
	m.[memberuid] as [uid],
	m.[groupuid] as [gid],
	g.[name]+':'+u.[name] as [name],
	u.[name] as [user],
	g.[name] as [role]
FROM
	[{0}].[dbo].[sysmembers] as m INNER JOIN [{0}].[dbo].[sysusers] as u
		ON (m.[memberuid] = u.[uid])
	INNER JOIN (SELECT * FROM [{0}].[dbo].[sysusers] as t WHERE t.[uid]=t.[gid])  as g
		ON (m.[groupuid] = g.[uid]);", Owner.Name.Replace("]", "]]"));

			this.rolemember_list = new AdfCommand(commandText, Server.Connection);
			this.rolemember_list.UpdatedRowSource = UpdateRowSource.None;
		}

		protected override DbObject CreateInstance(IDataRecord record)
		{
			return new RoleMember((Database)Owner, record);
		}

		protected override AdfCommand GetCommand()
		{
			return rolemember_list;
		}		
	}
}
