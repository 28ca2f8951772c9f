using Garrotro.Adf;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	public class Application
	{
		/// <summary>
		/// Single process-wide instance; the registered server list lives here and is shared by
		/// every caller of the static members.
		/// </summary>
		static readonly Application instance = new Application();
		ServerCollection servers;

		Application() {}

		/// <summary>
		/// Создает экземпляр <see cref="SqlServer"/> на сервере с
		/// именем экземпляра сервера <paramref name="instanceName"/>
		/// и регистрирует этот экземпляр
		/// </summary>
		/// <param name="instanceName">
		///	Имя экземпляра сервера на котором регистрируется сервер
		/// </param>
		/// <param name="userName">
		///	Имя Sql-входа для регистрации сервера
		/// </param>
		/// <param name="password">
		///	Пароль Sql-входа для регистрации сервера
		/// </param>
		public static SqlServer RegisterServer(string instanceName, string userName, string password)
		{
			// Registers with a SQL login; the server is connected before it is added, so a failed
			// connection leaves the list unchanged.
			return instance.ServersInternal.RegisterServer(instanceName, false, userName, password);
		}

		/// <summary>
		/// Создает экземпляр <see cref="SqlServer"/> на сервере с
		/// именем экземпляра сервера <paramref name="instanceName"/>
		/// и регистрирует этот экземпляр
		/// </summary>
		/// <param name="instanceName">
		///	Имя экземпляра сервера на котором регистрируется сервер
		/// </param>
		public static SqlServer RegisterServer(string instanceName)
		{
			// Uses Windows authentication, so no user name or password is passed.
			return instance.ServersInternal.RegisterServer(instanceName, true, null, null);
		}

		/// <summary>
		/// Возвращает зарегистрированные экземпляры <see cref="SqlServer"/>
		/// </summary>
		/// <value>
		/// Возвращает зарегистрированные экземпляры <see cref="SqlServer"/>
		/// </value>	
		public static ServerCollection Servers
		{
			get	{ return Instance.ServersInternal; }
		}

		/// <summary>
		/// Created on first use so that an unused application never allocates the list.
		/// </summary>
		internal ServerCollection ServersInternal
		{
			get 
			{				
				if (servers == null)
				{
					servers = new ServerCollection();
				}
				return servers;
			}
		}

		internal static Application Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
