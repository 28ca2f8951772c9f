/*
 * Builds the application's global state from an XML configuration document and command-line
 * arguments. CreateInstance either signals an already running copy through a named event shared
 * between processes and returns null, or constructs the context; Initialize must then run to open
 * the session, check the license and database version, show a splash, and build the command
 * handler, managers and main window, in that order. ApplicationEvents binds configured start-up
 * methods and loads auto-load extensions, ApplicationExtension finds, verifies and creates one
 * extension on first use, and AppExternal exposes App members to COM.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.UI.Dock;

using Garrotro.Adf.Xml;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.WonderBar;
using Garrotro.Adf.UI.WonderBar.Design;
using Garrotro.Adf.Services;

namespace Garrotro.Adf
{
    /// <summary>
    /// Представляет глобальный контекст приложения.
    /// </summary>
	public class AppContext : ApplicationContext
	{
        /// <summary>
        /// Set only from the "database" argument in Initialize; there is no configuration fallback.
        /// </summary>
        private string defaultDatabase = string.Empty;
        private string defaultServer = string.Empty;
        /// <summary>
        /// Starts from the "persist-layout" attribute (default true) and can be turned off by the
        /// "nopersistlayout" argument.
        /// </summary>
        private bool persistLayout = true;
        private string productKey = string.Empty;
        private bool connectionPooling = true;
        /// <summary>
        /// Exposed unchanged as an IDictionary through Defaults.
        /// </summary>
        private Hashtable defaults = new Hashtable();

        private XmlDocument document;
		private XmlNode root;
        private bool integratedSecurity;
		private Version version;
		private string mainWindowClass;
		private Session session;
		private WindowManager windowManager;
        private DocumentManager documentManager;
        private ExtensionManager extensionManager;
		private DataManager dataManager;
        private string splashStyle = string.Empty;
        private ApplicationEvents events;
		private ICommandHandler commandHandler;
        private ScriptEngine scriptEngine;
        private ComboDataSourceCollection comboDataSourceCollection;
        private Uri aboutImageUri;
        private string helpPath;
        private string helpDefaultIndex;
        private CommandJobCollection jobs;
        /// <summary>
        /// Named manual-reset event shared between processes; created only when single-instance
        /// mode is on, otherwise stays null.
        /// </summary>
        private EventWaitHandle singleInstanceEvent;
        /// <summary>
        /// Set by OnMainFormClosed before the event is signalled, so the waiting loop breaks
        /// instead of activating a window.
        /// </summary>
        private bool exit;
        private string _genuineAdressType = string.Empty;
        /// <summary>
        /// Read from the optional texthandlers-class attribute of the infopanel node; null when
        /// absent.
        /// </summary>
        private string _infoPanelTextHandlersClass;

		/// <summary>
		/// Runs before Initialize, so the references registered here are in place before Initialize
		/// resolves any configured type.
		/// </summary>
		private AppContext(XmlDocument document, bool singleInstance)
		{
			this.document = document;
			this.root = document.DocumentElement;

            // The name joins product name and version, so only copies of the same version share
            // the event; a copy of another version opens no existing event and starts normally.
            string key = Application.ProductName + "_" + Application.ProductVersion;
            
            if (singleInstance)
            {
                try
                {
                    // Starts unsignalled; manual reset keeps it signalled until the loop below
                    // resets it.
                    singleInstanceEvent = new EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, key);
                    // Loop for the process lifetime: wait for a signal from a later launch, stop
                    // when exit is set, otherwise reset and bring the main frame forward.
                    WaitNewInstance ap = (AppContext context) =>
                    {
                        while (true)
                        {
                            context.singleInstanceEvent.WaitOne();

                            if (context.exit)
                                break;
                            else
                            {
                                // Resetting before activation lets the next launch wake the loop
                                // again; without it WaitOne would return at once and the loop
                                // would spin.
                                context.singleInstanceEvent.Reset();

                                // A launch that arrives while start-up is still running finds
                                // MainForm null or without a handle, and its signal is then
                                // consumed with no activation.
                                if ((context.MainForm != null) && context.MainForm.IsHandleCreated)
                                {
                                    if (typeof(MainFrame).IsAssignableFrom(context.MainForm.GetType()))
                                    {
                                        (context.MainForm as MainFrame).ActivateInstance();
                                    }
                                }
                            }
                        }
                    };
                    // Asynchronous delegate invocation runs the loop on a thread-pool thread, so
                    // the constructor returns at once.
                    ap.BeginInvoke(this, null, null);
                }
                catch (Exception exc)
                {
                    // Failure to create the event or start the loop is only logged; the context is
                    // still built, without single-instance activation.
                    App.LogError(exc);
                }
            }

            TypeResolutionService.Instance.Initialize(root.SelectNodes("references/reference"));
		}

		/// <summary>
		/// Returns null when a previous instance was activated, so callers must check before using
		/// the context. The "single-instance" attribute defaults to false; the "nosingleinstance"
		/// argument inverts, so nosingleinstance=true gives false. Non-boolean text in either makes
		/// bool.Parse throw FormatException.
		/// </summary>
		public static AppContext CreateInstance(XmlDocument document)
		{
			// необходимо определить главный класс, главное окно и параметры окон
			bool allowSingleInstance = bool.Parse(Utils.XmlAttributeValue(document.DocumentElement, "single-instance", "false"));

            if (App.Arguments["nosingleinstance"] != null)
                allowSingleInstance = !bool.Parse(App.Arguments["nosingleinstance"]);
			
			// The previous copy is looked for only when single-instance mode is on.
			if (allowSingleInstance && ActivatePreviousInstance(document.DocumentElement))
				return null;

			AppContext context = new AppContext(document, allowSingleInstance);
			
			return context;
		}

		#region Año nuevo año viejo

		/// <summary>
		/// Returns true only when an event with the same name already exists and has been
		/// signalled; any exception, including the one OpenExisting throws when no such event
		/// exists, yields false.
		/// </summary>
		private static bool ActivatePreviousInstance(XmlNode node)
		{
			try
			{
                string key = Application.ProductName + "_" + Application.ProductVersion;
                EventWaitHandle mutex = EventWaitHandle.OpenExisting(key);
				// Wakes the waiting loop in the running copy, which then activates its main frame.
				mutex.Set();
				
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

        public IDictionary Defaults
        {
            get { return defaults; }
        }

        /// <summary>
        /// Reads the static value that Initialize fills from the "support-email" attribute.
        /// </summary>
        public string SupportEmail
        {
            get { return Common.SupportEmail; }
        }

        public string InfoTextHandlersClass
        {
            get { return _infoPanelTextHandlersClass; }
        }

		/// <summary>
		/// Returns false when no session can be created, no license is found or the database
		/// version check fails; after that check, any exception stops the splash and is rethrown.
		/// Order matters: settings load before the session, the session before the license and
		/// version checks, and the command manager, which reads from the database, before the main
		/// window.
		/// </summary>
		internal bool Initialize()
		{
			XmlNode node = root;
			ArgumentDictionary args = App.Arguments;
            productKey = Utils.XmlAttributeValue(node, "key");
            // Attribute defaults to "true"; other text than a boolean throws FormatException.
            connectionPooling = bool.Parse(Utils.XmlAttributeValue(node, "connection-pooling", "true"));
			mainWindowClass = Utils.XmlAttributeValue(node, "main-window");

            if (args["database"] != null)
                defaultDatabase = args["database"];
            
            Common.SupportEmail = Utils.XmlAttributeValue(node, "support-email", string.Empty);

            if (args["datasource"] != null)
                defaultServer = args["datasource"];
			
			// Absent argument means false; a present one must parse as a boolean.
			string trusted = args["trusted"];
			if (trusted == null)
				integratedSecurity = false;
			else
				integratedSecurity = bool.Parse(trusted);

            string g = args["genuine"];

			persistLayout = bool.Parse(Utils.XmlAttributeValue(node, "persist-layout", "true"));
			// nopersistlayout=true turns layout persistence off; nopersistlayout=false leaves it
			// on.
			if (args["nopersistlayout"] != null)
				persistLayout = !bool.Parse(args["nopersistlayout"]);

			version = Utils.XmlParseVersion(node.SelectSingleNode("version"));
            CurrencyRatesServiceUrl = Utils.XmlAttributeValue(node, "currency-rates-service-url");
            RegistratorServiceUrl = Utils.XmlAttributeValue(node, "registrator-service-url");

            // Services are registered before application settings load and before the session is
            // created.
            InitializeServices(node);

			App.Settings.LoadApplicationSettings();
            
			// A null session ends initialization with false before any license or UI work.
			if ((session = Session.CreateInstance()) == null)
				return false;
			
            App.InitializeLicenses();
			if (App.License == null)
				return false;
			else
			{
				// noversioncheck=true skips the comparison between application and database
				// versions.
				bool noVersionCheck = false;
				if (args["noversioncheck"] != null)
					noVersionCheck = bool.Parse(args["noversioncheck"]);
				
                if (!noVersionCheck)
                {
                    bool failed = false;
                    if (!App.IsInternalApplication)
                    {
                        if (Session.User.DatabaseVersion != App.Version)
                            failed = true;
                    }
                    else if (Session.User.DatabaseVersion.Build != App.Version.Build)
                        failed = true;

                    if (failed)
                    {
                        string message;
                        // The resource text and the final version argument depend on which side is
                        // newer: TextDb with the application version when the application is
                        // newer, otherwise TextApp with the database version.
                        if (App.Version > Session.User.DatabaseVersion)
                            message = string.Format(Properties.Resources.DbVersionDiffersFromAppVersion,
                                App.Version, Session.User.DatabaseVersion, Properties.Resources.TextDb, App.Version);
                        else
                            message = string.Format(Properties.Resources.DbVersionDiffersFromAppVersion,
                                App.Version, Session.User.DatabaseVersion, Properties.Resources.TextApp, Session.User.DatabaseVersion);

                        App.ShowMessage(new MessageBoxParameters(message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error));
                        return false;
                    }
                }
			}

            bool nosplash = false;
		    if (args["nosplash"] != null)
				nosplash = bool.Parse(args["nosplash"]);

			// Shown before the managers are built; InitializeSplash also hooks the first idle
			// event, which stops the splash on success.
			InitializeSplash(nosplash, node.SelectSingleNode("splash"));

            // On any exception the splash is stopped here, since the idle handler may never run.
            try
            {
                // Иницилизация информации о приложении
                XmlNode aboutNode = node.SelectSingleNode("about");
                if (aboutNode != null)
                    aboutImageUri = Resolver.ResolveUri(new Uri(aboutNode.BaseURI), aboutNode.Attributes["image"].Value);

                // Иницилизация информации о справке.
                XmlNode helpNode = node.SelectSingleNode("help");
                if (helpNode != null)
                {
                    // Both path and defaultindex are required once a help node is present.
                    helpPath = helpNode.Attributes["path"].Value;
                    helpDefaultIndex = helpNode.Attributes["defaultindex"].Value;
                }

                XmlNode infoPanelNode = node.SelectSingleNode("infopanel");
                if (infoPanelNode != null && infoPanelNode.Attributes != null && infoPanelNode.Attributes["texthandlers-class"] != null)
                    _infoPanelTextHandlersClass = infoPanelNode.Attributes["texthandlers-class"].Value;

                // иницилизация обработчика команд
                XmlNode handlerNode = node.SelectSingleNode("command-handler");
                if (handlerNode != null)
                {
                    // The handler class is created through its parameterless constructor and its
                    // event child nodes bound; without a command-handler node ApplicationEvents
                    // has no handler and start-up methods are never invoked.
                    Type handlerType = Common.ResolveType(handlerNode.Attributes["class"].Value);
                    commandHandler = (ICommandHandler)Activator.CreateInstance(handlerType);
                    events = new ApplicationEvents(commandHandler, handlerNode.SelectNodes("event"));
                }
                else
                    events = new ApplicationEvents();

                // Иницилизировать данные для панелей инструментов
                Presentation.InitializeToolbarData(root.SelectSingleNode("toolbars"));

                // иницилизация менеджера команд
                InitializeCommandManager(node);

                // иницилизация менджера окон
                windowManager = new WindowManager(node.SelectSingleNode("window-manager"));

                // иницилизация менджера данных
                XmlNode dataNode = node.SelectSingleNode("data-manager");
                // Optional; without a data-manager node the DataManager property returns null.
                if (dataNode != null)
                    dataManager = new DataManager(dataNode);

                // иницилизация менеджера ссылочных объектов
                documentManager = new DocumentManager(node.SelectSingleNode("document-manager"));

                // Инициализация источников данных для выпадающих списков
                XmlNode offlineNode = node.SelectSingleNode("offline-data-manager");
                if (offlineNode != null)
                {
                    // Resolved relative to the root node's base URI; the local document shadows
                    // the field, which keeps the configuration document.
                    Uri uri = Resolver.ResolveUri(new Uri(node.BaseURI), offlineNode.Attributes["uri"].Value);
                    XmlDocument document = Resolver.GetXmlDocument(uri);
                    comboDataSourceCollection = new ComboDataSourceCollection(document.DocumentElement);
                }
                else
                    comboDataSourceCollection = new ComboDataSourceCollection(null);
                
                // The main window is created only after all managers exist; assigning MainForm
                // ties the message loop's end to closing it, which calls OnMainFormClosed.
                windowManager.CreateMainWindow(mainWindowClass);
                MainForm = (Form)windowManager.MainWindow;
                

                // Built after the main window; without an extension-manager node ExtensionManager
                // stays null and InvokeOnStarted skips extensions.
                XmlNode extensionsNode = node.SelectSingleNode("extension-manager");
                if (extensionsNode != null)
                    extensionManager = new ExtensionManager(extensionsNode);

                App.Session.UpdateConnectionString();
            }
            catch
            {
                RemoveSplash();
                throw;
            }
			
			return true;
		}
        
        /// <summary>
        /// For each services/service node, resolves the interface and implementation types, creates
        /// the implementation with its parameterless constructor and registers it under the
        /// interface. A node missing either attribute throws ArgumentException naming "node",
        /// stopping registration of the remaining services.
        /// </summary>
        private void InitializeServices(XmlNode node)
        {
            XmlNodeList serviceNodes = node.SelectNodes("services/service");
            
            foreach (XmlNode serviceNode in serviceNodes)
            {
                XmlAttribute attrInterface = serviceNode.Attributes["interface"];
                if (attrInterface == null)
                    throw new ArgumentException("attribute 'interface' must be defined", "node");
                string serviceInterfaceName = attrInterface.Value;

                XmlAttribute attrType = serviceNode.Attributes["type"];
                if (attrType == null)
                    throw new ArgumentException("attribute 'type' must be defined", "node");
                string serviceTypeName = attrType.Value;

                Type serviceInterfaceType = Common.ResolveType(serviceInterfaceName);
                Type serviceType = Common.ResolveType(serviceTypeName);

                ServiceManager.Add(serviceInterfaceType, Activator.CreateInstance(serviceType));
            }
        }

        /// <summary>
        /// Loads commands from the database first, then user-defined commands from the
        /// configuration, creates one job per jobs/job node through the factory, and reads per-user
        /// shortcuts.xml when it exists; SaveShortcuts writes the same path.
        /// </summary>
        private void InitializeCommandManager(XmlNode node)
		{
            InitializeDocumentCommands();
            ApplicationCommandCollection.Instance.InitializeUserDefinedCommands(node.SelectNodes("commands/command"));
			XmlNodeList jobNodes = node.SelectNodes("jobs/job");
			jobs = new CommandJobCollection();
			foreach (XmlNode jobNode in jobNodes)
			{
				CommandJobBase job = CommandJobFactory.CreateInstance(jobNode);
				jobs.Add(job);
			}

            string shortcutsPath = Path.Combine(App.UserAppDataPath, "shortcuts.xml");

            if (File.Exists(shortcutsPath))
                App.Shortcuts.ReadXml(shortcutsPath);
		}

        public static void SaveShortcuts()
        {
            App.Shortcuts.WriteXml(Path.Combine(App.UserAppDataPath, "shortcuts.xml"));
        }

        /// <summary>
        /// Runs the adfParameterGet procedure on its own connection and returns true when the
        /// output value is DBNull or a boolean true; for example, a parameter the database does not
        /// hold counts as enabled. A non-boolean, non-null value makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private bool GetParameterValue(string groupName, string parameterName)
        {
            SqlClientPermission perm = new SqlClientPermission(PermissionState.None);
            // The Persist Security Info keyword is listed with PreventUsage for the session's
            // connection string in this permission.
            perm.Add(App.Session.ConnectionString, "Persist Security Info=", KeyRestrictionBehavior.PreventUsage);
            SecurityPermission skipVerification = new SecurityPermission(SecurityPermissionFlag.SkipVerification);
            // Each Assert is paired with RevertAssert before the next one, because a stack frame
            // may hold only one active assertion and a second Assert without reverting throws.
            perm.Assert();
            using (AdfConnection conn = App.Session.CreateConnection())
            {
                conn.Open();
                CodeAccessPermission.RevertAssert();
                skipVerification.Assert();
                using (AdfCommand cmd = conn.CreateCommand("adfParameterGet"))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@Group", SqlDbType.VarChar, 256);
                    cmd.Parameters.Add("@Name", SqlDbType.VarChar, 256);
                    SqlParameter p = new SqlParameter("@Value", SqlDbType.Variant);
                    p.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(p);

                    cmd.Parameters["@Group"].Value = groupName;
                    cmd.Parameters["@Name"].Value = parameterName;
                    cmd.Parameters["@Value"].Value = DBNull.Value;

                    CodeAccessPermission.RevertAssert();
                    perm.Assert();
                    cmd.ExecuteNonQuery();
                    CodeAccessPermission.RevertAssert();
                    // DBNull is tested first, so the cast only sees a non-null value.
                    return cmd.Parameters["@Value"].Value == DBNull.Value || (bool)cmd.Parameters["@Value"].Value;
                }
            }
        }      
        
		/// <summary>
		/// Runs only for non-internal applications: reads three parameters on one shared
		/// connection, fills command settings, loads user and create commands from stored
		/// procedures, then reads create-command defaults from a file next to the configuration.
		/// </summary>
		private void InitializeDocumentCommands()
		{
            if (!App.IsInternalApplication)
            {
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();

                    object parameter;
                    GetParameter("Pjm5", "UsePhoneCalls", conn, out parameter);
                    // Cast to bool throws if the parameter comes back as DBNull.
                    bool usePhoneCalls = (bool)parameter;

                    GetParameter("Pjm7", "ShowFacture", conn, out parameter);
                    bool showFactures = (bool)parameter;
                    App.Settings["ShowFacture"] = showFactures;

                    GetParameter("CommonBusiness", "NationalCurrency", conn, out parameter);
                    // DBNull converts to an empty string, so both a missing and an empty parameter
                    // give "RUB".
                    App.Settings["NationalCurrency"] = (parameter.ToString() != "") ? parameter.ToString() : "RUB";

                    using (AdfCommand cmd = conn.CreateCommand("adfuiUserCommandsGet"))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (AdfDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            // Each GetParameterValue call opens its own connection while the
                            // reader on this one is still open; a disabled flag removes the
                            // command with that GUID before user commands are built.
                            if (!GetParameterValue("Pjm6", "EnabledTasks"))
                                ApplicationCommandCollection.Instance.WithOutGuid(new Guid("1b62b9f6-1e1c-4f4d-95bc-41484b45741c"));
                            if (!GetParameterValue("Pjm6", "EnabledServiceRequest"))
                                ApplicationCommandCollection.Instance.WithOutGuid(new Guid("47383A06-ED8C-4AEC-9468-4C4E4DA3BE29"));

                            ApplicationCommandCollection.Instance.InitializeUserDefinedCommands(reader, showFactures, usePhoneCalls);
                            reader.Close();
                        }
                    }

                    using (AdfCommand cmd = conn.CreateCommand("adfuiUserCreateCommandsGet"))
                    {
                        using (AdfDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            ApplicationCommandCollection.Instance.InitializeCreateCommands(reader);
                            reader.Close();
                        }
                    }

                    conn.Close();
                }

                // The file name is resolved relative to the "config" argument.
                XmlDocument document = Resolver.GetXmlDocument(Resolver.ResolveUri(App.Arguments["config"], ".\\CreateCommandsDefaults.xml"));
                ApplicationCommandCollection.Instance.CreateCommandsDefaults.Initialize(document.DocumentElement);
            }
		}

        /// <summary>
        /// Same procedure as GetParameterValue but on the caller's already open connection,
        /// returning the raw output value, which may be DBNull.
        /// </summary>
        private void GetParameter(string group, string name, AdfConnection connection, out object parameter)
        {
            using (AdfCommand command = connection.CreateCommand("adfParameterGet"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Group", group);
                command.Parameters.AddWithValue("@Name", name);
                command.Parameters.Add("@Value", SqlDbType.Variant);
                command.Parameters["@Value"].Direction = ParameterDirection.Output;
                command.Connection = connection;
                command.ExecuteNonQuery();
                parameter = command.Parameters["@Value"].Value;
            }
        }

		internal ApplicationEvents Events
		{
			get
			{
				return events;
			}
		}

		public CommandJobCollection Jobs
		{
			get
			{
				return jobs;
			}
		}
        
        public ComboDataSourceCollection ComboDataSources
        {
            get
            {
                return comboDataSourceCollection;
            }
        }

        /// <summary>
        /// Loads the bitmap again on each access; null when the configuration has no about node.
        /// </summary>
        internal Bitmap AboutImage
        {
            get
            {
                if (aboutImageUri != null)
                    return Resolver.GetBitmap(aboutImageUri);
                
                return null;
            }
        }

        /// <summary>
        /// Возвращает ключ продукта.
        /// </summary>
        /// <value>Ключ продукта.</value>
        /// <remarks>Ключ продукта является идентификатором приложения.</remarks>
        public string ProductKey
        {
            get { return productKey; }
        }

        /// <summary>
        /// Возвращает путь к файлам справочной системы управления проектам.
        /// </summary>
        /// <value>Путь к файлам справочной системы управления проектам.</value>
        internal string HelpPath
        {
            get { return helpPath; }
        }
        
        /// <summary>
        /// Возвращает начальный индекс справочной системы управления проектам.
        /// </summary>
        /// <value>Начальный индекс справочной системы управления проектам.</value>
        internal string HelpDefaultIndex
        {
            get { return helpDefaultIndex; }
        }

		/// <summary>
		/// The configured command handler sees the command first; the extension manager gets it
		/// only if the handler left it unhandled.
		/// </summary>
		internal void NotifyCommandExecuted(CommandEventArgs e)
		{
			if (!e.Handled && commandHandler != null)
			{
				commandHandler.OnCommandExecuted(e);
			}
			if (!e.Handled && extensionManager != null)
			{
				extensionManager.OnCommandExecuted(e);
			}
		}
        #region Propetrys

		/// <summary>
		/// Null is mapped to an empty string so callers never get null.
		/// </summary>
		public string DefaultDatabase
		{
            get
            {
                if (defaultDatabase == null)
                    return string.Empty;

                return defaultDatabase;
            }
		}

        public string DefaultServer
        {
            get
            {
                if (defaultServer == null)
                    return string.Empty;

                return defaultServer;
            }
        }

		public bool IntegratedSecurity
		{
			get
			{
				return integratedSecurity;
			}

            set
            {
                integratedSecurity = value;
            }
		}

		internal bool ConnectionPooling
		{
			get { return connectionPooling; }
		}

		public bool PersistLayout
		{
			get
			{
				return persistLayout;
			}
		}

		/// <summary>
		/// Throws until Initialize has created the session.
		/// </summary>
		public Session Session
		{
			get
			{
				if (session == null)
					throw new InvalidOperationException("session not initialized");
				return session;
			}
		}

        public WindowManager WindowManager
		{
            get { return windowManager; }
		}

		public DocumentManager DocumentManager
		{
			get
			{
				return documentManager;
			}
		}

        public DataManager DataManager
		{
            get { return dataManager; }
		}

        public ExtensionManager ExtensionManager
        {
            get
            {
                return extensionManager;
            }
        }

		/// <summary>
		/// Created on first access from the "script" node and reused afterwards.
		/// </summary>
		internal ScriptEngine ScriptEngine
		{
			get
			{
				if (scriptEngine == null)
				{
					scriptEngine = new ScriptEngine(root.SelectSingleNode("script"));
				}
				return scriptEngine;
			}
		}

		public Version Version
		{
			get { return version; }
		}

        public string GenuineAdressType
        {
            get
            {
                return _genuineAdressType;
            }
        }

		#endregion

		#region Splash

		/// <summary>
		/// The image is shown only when a splash node exists, nosplash is false and the bitmap
		/// resolves; the idle handler is attached in every case, so the first idle after the
		/// message loop starts stops the splash.
		/// </summary>
		private void InitializeSplash(bool nosplash, XmlNode node)
		{
			if (node != null && !nosplash)
			{
				Image image = Resolver.GetBitmap(node.BaseURI, Common.GetNodeUIValue(node, "image"));
				if (image != null)
					Dialogs.SplashEx.Start(image);
			}
			Application.Idle += new EventHandler(RemoveSplash);
		}

		/// <summary>
		/// Removing a new delegate instance works because delegates compare by target and method,
		/// so the handler runs only once.
		/// </summary>
		void RemoveSplash(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(RemoveSplash);
            Garrotro.Adf.Dialogs.SplashEx.Stop();
		}

		/// <summary>
		/// Stops the splash without detaching the idle handler; used on the Initialize error path.
		/// </summary>
		public void RemoveSplash()
		{
            Garrotro.Adf.Dialogs.SplashEx.Stop();
		}

		#endregion

		/// <summary>
		/// exit is set before the event is signalled so the waiting loop ends rather than
		/// activating the closing window; settings are saved and extensions serialized before the
		/// base class ends the message loop.
		/// </summary>
		protected override void OnMainFormClosed(object sender, EventArgs e)
		{
            exit = true;
            
            if (singleInstanceEvent != null)
                singleInstanceEvent.Set();
            
            App.SaveApplicationSettings();
            
            if (ExtensionManager != null)
                ExtensionManager.SerializeExtensions();

			base.OnMainFormClosed(sender, e);
		}

        /// <summary>
        /// Both set in Initialize from the currency-rates-service-url and registrator-service-url
        /// attributes.
        /// </summary>
        public string CurrencyRatesServiceUrl { get; private set; }
        public string RegistratorServiceUrl { get; private set; }
        
        /// <summary>
        /// Delegate type for the waiting loop, invoked asynchronously in the constructor.
        /// </summary>
        private delegate void WaitNewInstance(AppContext context);
	}

    /// <summary>
    /// COM-visible facade; each member reads App at call time and calls into it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AppExternal
    {
        public DocumentManager DocumentManager
        {
            get
            {
                return App.DocumentManager;
            }
        }

        public WindowManager WindowManager
        {
            get
            {
                return App.WindowManager;
            }
        }

        public DataManager DataManager
        {
            get
            {
                return App.DataManager;
            }
        }

        public Session Session
        {
            get
            {
                return App.Session;
            }
        }

        public ApplicationSettings Settings
        {
            get
            {
                return App.Settings;
            }
        }

        public string GetColor(int index)
        {
            // The integer is cast to ColorIndex without a range check; ColorTranslator returns a
            // name for named colors and a "#RRGGBB" string otherwise.
            Color color = SchemaManager.GetColor((ColorIndex)index);
            return ColorTranslator.ToHtml(color);
        }

        public void CreateDocument(string documentGuid)
        {
            // new Guid throws FormatException when the string is not a GUID.
            Garrotro.Adf.DocumentManager.CreateDocument(new Guid(documentGuid));
        }

        /// <summary>
        /// Does nothing when the active form is not a FrameWindowBase, the command is unknown or it
        /// is already checked, so repeated calls leave a checked command checked.
        /// </summary>
        public void CheckCommand(string commandName)
        {
            FrameWindowBase window = Form.ActiveForm as FrameWindowBase;
            if (window != null)
            {
                CommandID id = Command.GetCommandID(commandName);
                Command command = window.CommandManager.Commands[id];
                if (command != null && !command.Checked)
                    command.Execute();
            }
        }

        public void ExecuteCommand(string commandName)
        {
            // Does nothing when no FrameWindowBase form is active.
            FrameWindowBase window = Form.ActiveForm as FrameWindowBase;
            if (window != null)
            {
                window.ExecuteCommand(commandName);
            }
        }

        public void SelectLink(int index)
        {
            // Acts only when the main window's navigator is a WonderBar.
            UI.WonderBar.WonderBar bar = App.WindowManager.MainWindow.Navigator as UI.WonderBar.WonderBar;
            if (bar != null)
            {
                bar.SelectedButton.SelectLink(index);
            }
        }

        public void SelectLinkByTag(string tag)
        {
            UI.WonderBar.WonderBar bar = App.WindowManager.MainWindow.Navigator as UI.WonderBar.WonderBar;
            if (bar != null)
            {
                bar.SelectedButton.SelectLink(tag);
            }
        }

        public void SelectButton(int index)
        {
            UI.WonderBar.WonderBar bar = App.WindowManager.MainWindow.Navigator as UI.WonderBar.WonderBar;
            if (bar != null)
            {
                bar.SelectedIndex = index;
            }
        }

        public string GetUILanguage()
        {
            // Keeps the first two characters of the language tag, e.g. "ru-RU" gives "ru".
            return App.CurrentUICulture.IetfLanguageTag.Substring(0, 2);
        }

        public void OpenContact(short @class, int id)
        {
            // Failures are shown to the user instead of being thrown back to the COM caller.
            try
            {
                Document document = App.DocumentManager.Documents[@class];
                IDataItem item = document.GetByID(id);
                App.WindowManager.Open(item, null);
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        public void OpenAttachment(int id)
        {
            try
            {
                Attachment.Open(id, true);
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }
    }

	/// <summary>
	/// Maps configured event names to handler method names and invokes them by reflection;
	/// OnStarted is the only event type.
	/// </summary>
	internal class ApplicationEvents
	{
		private enum EventType
		{
			OnStarted
		}

		private Hashtable events;
        private object commandHandler;

        public ApplicationEvents()
            : this(null, null)
        {
        }

        /// <summary>
        /// The handler and table are kept only when at least one event node is given; otherwise
        /// both stay null. Names parse case-insensitively, so "onstarted" matches; an unknown name
        /// or a repeated one makes Enum.Parse or Hashtable.Add throw ArgumentException.
        /// </summary>
        public ApplicationEvents(object commandHandler, XmlNodeList nodes)
        {
            if (nodes != null && nodes.Count > 0)
            {
                this.commandHandler = commandHandler;
                events = new Hashtable();
                foreach (XmlNode node in nodes)
                {
                    string eventName = node.Attributes["name"].Value;
                    EventType eventType = (EventType)Enum.Parse(typeof(EventType), eventName, true);
                    string eventMethod = node.Attributes["method"].Value;
                    events.Add(eventType, eventMethod);
                }
            }
        }

        /// <summary>
        /// Loads each auto-load extension, reports each failure with the extension's type name,
        /// then fires OnStarted.
        /// </summary>
        public void InvokeOnStarted(EventArgs e)
        {
            if (App.ExtensionManager != null)
            {
                List<ApplicationExtension> extensionsForRemove = new List<ApplicationExtension>();

                foreach (ApplicationExtension extension in App.ExtensionManager.Extensions)
                {
                    if (extension.AutoLoad)
                    {
                        try
                        {
                            extension.Load();
                        }
                        catch (Exception ex)
                        {
                            string type = extension.ExtensionType.Name;
                            string message = string.Format(Properties.Resources.AddInError, type, App.ProductName);
                            App.ShowError(message, ex);

                            extensionsForRemove.Add(extension);
                            continue;
                        }
                    }
                }

                // Failed extensions are removed after the loop, so the collection being enumerated
                // is not changed during it.
                foreach (ApplicationExtension extension in extensionsForRemove)
                {
                    App.ExtensionManager.Remove(extension);
                }
            }

            InvokeEvent(EventType.OnStarted, e);
        }

		/// <summary>
		/// No-op without a handler or a method name for the event; the method is called with (null,
		/// e), so it must take two parameters. Exceptions, including reflection errors, are shown
		/// to the user rather than rethrown.
		/// </summary>
		private void InvokeEvent(EventType et, EventArgs e)
		{
			if (commandHandler != null)
			{
				string methodName = (string)events[et];
				if (methodName != null)
				{
					Type handlerType = commandHandler.GetType();
					try
					{
						handlerType.InvokeMember(methodName, BindingFlags.InvokeMethod, null, commandHandler, new object[] { null, e });
					}
					catch (Exception ex)
					{
						App.ShowError(ex);
					}
				}
			}
		}
	}

    /// <summary>
    /// Describes one extension from its configuration node: type and assembly attributes are
    /// required, auto-load defaults to false, code-base is resolved relative to the node's base
    /// URI, and version selects a cache folder.
    /// </summary>
    internal class ApplicationExtension
    {
        private Type extensionType;
        private string extensionTypeName;
        private IApplicationExtension extension;
        private bool autoLoad;
        private string assemblyName = string.Empty;
        private Uri codeBase;
        private Version version;

        public ApplicationExtension(XmlNode node)
        {
            extensionTypeName = node.Attributes["type"].Value;
            assemblyName = node.Attributes["assembly"].Value;

            XmlAttribute attr = node.Attributes["auto-load"];
            if (attr != null)
            {
                autoLoad = bool.Parse(attr.Value);
            }

            attr = node.Attributes["code-base"];
            if (attr != null)
            {
                codeBase = Resolver.ResolveUri(new Uri(node.BaseURI), attr.Value);
            }

            attr = node.Attributes["version"];
            if (attr != null)
            {
                version = new Version(attr.Value);
            }
        }

        /// <summary>
        /// Reads the whole code-base stream into a buffer sized from its length, loads the assembly
        /// from those bytes and caches them as Assemblies\&lt;assembly
        /// version&gt;\&lt;assemblyName&gt;.dll under the local user data path. Returns null
        /// without a code base.
        /// </summary>
        private Assembly LoadFromCodeBase()
        {
            if (codeBase != null)
            {
                using (Stream stream = Resolver.GetStream(codeBase))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);
                    Assembly assembly = Assembly.Load(buffer);

                    String fileName = Path.Combine(Application.LocalUserAppDataPath, "Assemblies");

                    fileName = Path.Combine(fileName, assembly.GetName().Version.ToString());
                    fileName = Path.Combine(fileName, assemblyName + ".dll");

                    SaveToFile(buffer, fileName);

                    return assembly;
                }
            }

            return null;
        }

        private Assembly LoadAssembly(string assemblyName)
        {
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            String fileName = Path.Combine(folder, this.assemblyName + ".dll");

            Assembly result = null;
            if (File.Exists(fileName))
            {
                result = Assembly.LoadFile(fileName);
            }
            else
            {
                fileName = Application.LocalUserAppDataPath;
                fileName = Path.Combine(fileName, "Assemblies");
                if (version != null)
                    fileName = Path.Combine(fileName, version.ToString());
                fileName = Path.Combine(fileName, this.assemblyName + ".dll");

                if (File.Exists(fileName))
                {
                    result = Assembly.LoadFile(fileName);
                }
            }

            if (result == null)
            {
                result = LoadFromCodeBase();
            }

            if (result == null)
                return null;

            byte[] token1 = result.GetName().GetPublicKeyToken();
            byte[] token2 = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

            // The loaded assembly's public key token must match the running assembly's byte for
            // byte, or SecurityException is thrown.
            if (!((IStructuralEquatable)token2).Equals(token1, StructuralComparisons.StructuralEqualityComparer))
                throw new System.Security.SecurityException();

            return result;
        }

        /// <summary>
        /// Creates the folder when needed; FileMode.Create overwrites an existing file.
        /// </summary>
        private void SaveToFile(byte[] buffer, string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
            }
        }

        /// <summary>
        /// First tries "type, assembly" case-insensitively without throwing, then falls back to the
        /// assembly search with throwOnError set. Returns null when no assembly is found; nothing
        /// is cached then, so the next access tries again.
        /// </summary>
        public Type ExtensionType
        {
            get
            {
                if (extensionType == null)
                {
                    extensionType = Type.GetType(string.Format("{0}, {1}", this.extensionTypeName, assemblyName), false, true);
                    LoadAssembly(assemblyName);
                    if (extensionType == null)
                    {
                        Assembly assembly = LoadAssembly(assemblyName);
                        if (assembly != null)
                            extensionType = assembly.GetType(extensionTypeName, true, true);
                    }
                }
                return extensionType;
            }
        }

        public IApplicationExtension Extension
        {
            get
            {
                EnsureLoaded();
                return extension;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return extension != null;
            }
        }

        public void Load()
        {
            EnsureLoaded();
        }

        /// <summary>
        /// Initialize and Deserialize both run before the field is assigned, so a failure in either
        /// leaves IsLoaded false and the next call starts over with a new instance.
        /// </summary>
        private void EnsureLoaded()
        {
            if (extension == null)
            {
                IApplicationExtension ext = (IApplicationExtension)Activator.CreateInstance(ExtensionType);
                ext.Initialize();
                ext.Deserialize();
                extension = ext;
            }
        }

        public bool AutoLoad
        {
            get
            {
                return autoLoad;
            }
        }
    }
}
