using System.Data;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	public class ServerCollection : DbObjectCollection
	{
		/// <summary>
		/// Has no owner or query; the list holds only servers registered in code.
		/// </summary>
		internal ServerCollection() : base(null)
		{

		}

		protected override DbObject CreateInstance(IDataRecord record)
		{
			return null;
		}

		protected override AdfCommand GetCommand()
		{
			return null;
		}

		/// <summary>
		/// Never reloads anything; it only creates an empty list, so an invalidated list comes back
		/// empty.
		/// </summary>
		public override void Refresh()
		{
			if (InternalList == null)
			{
				InternalList = CreateList();
			}
		}

		internal SqlServer RegisterServer(string instanceName, bool integrated, string userName, string password)
		{
			SqlServer server;
			if (integrated)
			{
				server = new SqlServer(instanceName);
			}
			else
			{
				server = new SqlServer(instanceName, userName, password);
			}
			// Connect throws before Add runs, so a failed server is never listed.
			server.Connect();
			if (InternalList == null)
			{
				InternalList = CreateList();
			}
			Add(server);
			return server;
		}

		/// <summary>
		/// Gets SqlServer by its index from collection.
		/// </summary>
		/// <param name="index">SqlServer index.</param>
		/// <returns>The SqlServer object specified by index.</returns>
		public new SqlServer this[int index]
		{
			get { return (SqlServer)base[index]; }
		}

		/// <summary>
		/// Gets SqlServer from collection by given name
		/// </summary>
		/// <param name="name">Name of SqlServer to be retrieved.</param>
		/// <returns>The <see cref="SqlServer"/> instance if it found in collection and <see langword="null"/> otherwise.</returns>
		public new SqlServer this[string name]
		{
			get { return (SqlServer)base[name]; }
		}
	}
}
