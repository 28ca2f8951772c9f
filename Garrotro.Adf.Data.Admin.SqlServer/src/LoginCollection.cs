using System.Data;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a <see cref="Login"/> collection.
	/// </summary>
	public class LoginCollection : DbObjectCollection
	{
		AdfCommand login_list;

		internal LoginCollection(SqlServer owner) : base(owner)
		{
			Initialize();
		}

		void Initialize()
		{
			// The query derives the type text that Login parses, and ordering by type and then
			// name fixes the collection's index order.
			string commandText = @"
SELECT 
	[l].[sid],
	[l].[loginname] as [name],
	[l].[dbname],
	[l].[language],
	[l].[hasaccess],
	CASE 
	WHEN [l].[isntname] = 0
		THEN 'Standard'
	ELSE
		CASE WHEN [l].[isntgroup] = 1 THEN 'NtGroup'
		WHEN [l].[isntuser] = 1 THEN 'NtUser'
		ELSE
			'Unknown'
		END
	END as [logintype]
FROM
	[master].[dbo].[syslogins] as l
ORDER BY
	[logintype],
	[l].[loginname];";
			login_list = new AdfCommand(commandText, Server.Connection);			
			login_list.UpdatedRowSource = UpdateRowSource.None;
		}

		
		protected override AdfCommand GetCommand()
		{						
			return login_list;
		}

		protected override DbObject CreateInstance(IDataRecord record)
		{
			// Server is taken from the owner, which is the SqlServer passed to the constructor.
			return new Login(Server, record);
		}

		/// <summary>
		/// Gets Login by its index from collection.
		/// </summary>
		/// <param name="index">Login index.</param>
		/// <returns>The Login object specified by index.</returns>
		public new Login this[int index]
		{
			get { return (Login)base[index]; }
		}

		/// <summary>
		/// Gets Login from collection by given name
		/// </summary>
		/// <param name="name">Name of Login to be retrieved.</param>
		/// <returns>The <see cref="Login"/> instance if it found in collection and <see langword="null"/> otherwise.</returns>
		public new Login this[string name]
		{
			get { return (Login)base[name]; }
		}
	}
}
