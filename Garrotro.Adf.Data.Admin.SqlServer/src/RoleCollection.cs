using System;
using System.Data;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a <see cref="Role"/> collection.
	/// </summary>
	public class RoleCollection : DbObjectCollection
	{
		AdfCommand role_list;

		internal RoleCollection(Database owner) : base(owner)
		{
			Initialize();
		}

		void Initialize()
		{
			// Rows where uid equals gid are roles; uid 0 is excluded, so the CASE in ORDER BY
			// always yields 1 and the sort is by name alone.
			string commandText = 
				string.Format(@"
SELECT 
	u.[uid], u.[name], u.[sid] 
FROM 
	[{0}].dbo.[sysusers] as u
WHERE 
	u.[uid] = u.[gid] AND u.[uid] != 0
ORDER BY 
	(CASE WHEN u.[uid]=0 THEN 0 ELSE 1 END), u.[name];", Owner.Name.Replace("]", "]]"));
			role_list = new AdfCommand(commandText, Server.Connection);			
			role_list.UpdatedRowSource = UpdateRowSource.None;
		}

		/// <summary>
		/// Gets Role by its index from collection.
		/// </summary>
		/// <param name="index">Role index.</param>
		/// <returns>The Role object specified by index.</returns>
		public new Role this[int index]
		{
			get { return (Role)base[index]; }
		}

		/// <summary>
		/// Gets Role from collection by given name
		/// </summary>
		/// <param name="name">Name of Role to be retrieved.</param>
		/// <returns>The <see cref="Role"/> instance if it found in collection and <see langword="null"/> otherwise.</returns>
		public new Role this[string name]
		{
			get { return (Role)base[name]; }
		}

		protected override DbObject CreateInstance(IDataRecord record)
		{
			return new Role((Database)Owner, record);
		}

		protected override AdfCommand GetCommand()
		{						
			return role_list;
		}
	}
}
