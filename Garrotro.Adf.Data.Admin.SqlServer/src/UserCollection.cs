/*
 * Lists a database's users through one SQL query built per collection, which the base collection
 * runs, turning each returned row into a User through CreateInstance. Users can also be found by
 * index, name or Login.
 */
using System;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	public class UserCollection : DbObjectCollection
	{
		#region Fields
		AdfCommand user_list;
		#endregion

		#region Constructors
		internal UserCollection(Database owner) : base(owner)
		{
			Initialize();
		}
		#endregion

		#region Methods
		void Initialize()
		{
			// Doubling "]" keeps the database name valid inside the bracketed identifier, and a
			// null name becomes empty. The WHERE clause leaves out SQL roles, application roles
			// and uid values of 2 or less.
			user_list = new AdfCommand(String.Format(
				// We need a LEFT OUTER JOIN because the sysusers table in the database may contain 
				// users with login IDs that do not exist in the master database.
				@"
SELECT 
	u.[uid], u.[name], l.[loginname]
FROM 
	[{0}].dbo.[sysusers] as u LEFT OUTER JOIN [master].dbo.[syslogins] l 
		ON (u.[sid] = l.[sid])
WHERE 
	u.[uid] != u.[gid] and u.[issqlrole]=0 and u.[isapprole]=0 AND u.[uid] > 2
ORDER BY 
	u.[name]",
				(Owner.Name ?? String.Empty).Replace("]", "]]")), Server.Connection);
			user_list.UpdatedRowSource = System.Data.UpdateRowSource.None;
		}

		protected override DbObject CreateInstance(System.Data.IDataRecord record)
		{
			return new User((Database)Owner, record);
		}

		protected override AdfCommand GetCommand()
		{
			return user_list;
		}
		#endregion

		#region Properties
		public new User this[int index] { get { return (User)base[index]; } }
		public new User this[string name] { get { return (User)base[name]; } }
		public User this[Login login]
		{
			get
			{
				if(login == null)
					throw new ArgumentNullException("login");

				// Matching calls login.Equals on each user's Login, including users whose login is
				// missing from master after the outer join. Null comes back when nothing matches.
				EnsureCollection();
				foreach(User user in InternalList)
				{
					if(login.Equals(user.Login))
						return user;
				}

				return null;
			}
		}
		#endregion	
	}
}
