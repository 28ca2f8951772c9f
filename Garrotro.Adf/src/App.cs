using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.Services;
using Garrotro.Adf.UI;

[assembly: InternalsVisibleTo("Garrotro.Tests")]

namespace Garrotro.Adf
{
	/// <summary>
	/// The application facade: starts the application from its configuration and hands out the
	/// session, the managers, the settings and the message boxes.
	/// </summary>
	public static class App
	{
		public enum RuntimeInfo
		{
			Adf,
			Permanent,
			Tampered,
			NoLicense,
			Expired,
			Trial
		}

		private static AppContext context;
		private static ArgumentDictionary arguments = new ArgumentDictionary(new string[0]);
		private static ApplicationSettings settings;
		private static readonly ExpressionService expressionService = new ExpressionService();
		private static PresenceManager presenceManager;
		private static AutoCorrect autoCorrect;
		private static OperatingSystemManager operatingSystemManager;
		private static License license;
		private static Uri baseUri;
		private static bool offline;
		private static CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
		private static readonly ManualResetEvent initializationComplete = new ManualResetEvent(false);

		public static event DocumentOperationEventHandler DocumentOperationCompleted;
		public static event CancelEventHandler ApplicationClosing;

		/// <summary>
		/// Reads the arguments (defaults from the program's "parameters" configuration section),
		/// loads the configuration file they name, creates the application context, initializes it
		/// and runs the message loop until the main window closes. Context stays null when the
		/// start stopped (another instance is running, no login, no licence, wrong version).
		/// </summary>
		public static void Start(string[] args)
		{
			try
			{
				arguments = new ArgumentDictionary(args);
				string config = arguments["config"];
				if (config == null)
					throw new ArgumentException("InvalidCommandLine");
				baseUri = Resolver.ResolveUri((Uri)null, config);
				XmlDocument document = Resolver.GetXmlDocument(baseUri);
				context = AppContext.CreateInstance(document);
				if (context == null)
					return;
				if (!context.Initialize())
				{
					context = null;
					return;
				}
				expressionService.Add(EvaluateScript);
				context.Events.InvokeOnStarted(EventArgs.Empty);
				// The user shows online to his colleagues while the program runs.
				PresenceManager.SetStatus(UserPresenceStatus.Online);
				Application.Run(context);
				PresenceManager.SetStatus(UserPresenceStatus.Offline);
			}
			catch (Exception ex)
			{
				if (context != null)
					context.RemoveSplash();
				ShowError(ex);
			}
		}

		#region Objects

		public static AppContext Context
		{
			get { return context; }
		}

		/// <summary>
		/// True once the application context exists.
		/// </summary>
		public static bool IsCreated
		{
			get { return context != null; }
		}

		internal static ArgumentDictionary Arguments
		{
			get { return arguments; }
		}

		public static Session Session
		{
			get { return context.Session; }
		}

		public static DocumentManager DocumentManager
		{
			get { return context.DocumentManager; }
		}

		public static DataManager DataManager
		{
			get { return context.DataManager; }
		}

		public static WindowManager WindowManager
		{
			get { return context.WindowManager; }
		}

		public static ComboDataSourceCollection ComboDataSources
		{
			get { return context.ComboDataSources; }
		}

		public static ExtensionManager ExtensionManager
		{
			get { return context == null ? null : context.ExtensionManager; }
		}

		public static ApplicationSettings Settings
		{
			get
			{
				if (settings == null)
					settings = new ApplicationSettings();
				return settings;
			}
		}

		public static ExpressionService ExpressionService
		{
			get { return expressionService; }
		}

		public static PresenceManager PresenceManager
		{
			get
			{
				if (presenceManager == null)
					presenceManager = new PresenceManager();
				return presenceManager;
			}
		}

		public static ShortcutMap Shortcuts
		{
			get { return ShortcutMap.Instance; }
		}

		public static AutoCorrect AutoCorrect
		{
			get
			{
				if (autoCorrect == null)
					autoCorrect = new AutoCorrect();
				return autoCorrect;
			}
		}

		public static OperatingSystemManager OperatingSystemManager
		{
			get
			{
				if (operatingSystemManager == null)
					operatingSystemManager = new OperatingSystemManager();
				return operatingSystemManager;
			}
		}

		/// <summary>
		/// The tray icon of the main window, or null.
		/// </summary>
		public static Garrotro.Adf.CommandBars.NotifyIcon NotifyIcon
		{
			get
			{
				if (context == null || context.WindowManager == null || context.WindowManager.MainWindow == null)
					return null;
				return context.WindowManager.MainWindow.NotifyIcon;
			}
		}

		/// <summary>
		/// Set once the main window has been shown.
		/// </summary>
		public static ManualResetEvent InitializationComplete
		{
			get { return initializationComplete; }
		}

		#endregion

		#region Values

		public static string ProductName
		{
			get { return Application.ProductName; }
		}

		public static string ProductKey
		{
			get { return context.ProductKey; }
		}

		/// <summary>
		/// The version the configuration declares; the database must carry the same.
		/// </summary>
		public static Version Version
		{
			get { return context != null && context.Version != null ? context.Version : new Version(Application.ProductVersion); }
		}

		/// <summary>
		/// A configuration without a product key is the framework's own application: it keeps no
		/// user-defined commands and compares only the build number with the database.
		/// </summary>
		public static bool IsInternalApplication
		{
			get { return context != null && string.IsNullOrEmpty(context.ProductKey); }
		}

		public static bool UseConnectionPooling
		{
			get { return context == null || context.ConnectionPooling; }
		}

		/// <summary>
		/// The address of the configuration file; other configuration files are relative to it.
		/// </summary>
		public static Uri BaseUri
		{
			get { return baseUri; }
		}

		public static CultureInfo CurrentUICulture
		{
			get { return currentUICulture; }
		}

		public static string UserAppDataPath
		{
			get { return Application.UserAppDataPath; }
		}

		public static string LocalizedUserAppDataPath
		{
			get
			{
				string path = Path.Combine(Application.UserAppDataPath, currentUICulture.Name);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// True while the database cannot be reached; lists then come from the local cache.
		/// </summary>
		public static bool Offline
		{
			get { return offline; }
			set { offline = value; }
		}

		/// <summary>
		/// Tries the database again; true (and online) when a connection opens.
		/// </summary>
		public static bool TrySetOnline()
		{
			try
			{
				using (AdfConnection connection = Session.CreateConnection())
					connection.Open();
				offline = false;
				return true;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				return false;
			}
		}

		#endregion

		#region Licence

		/// <summary>
		/// The licence the application runs under; null when it is not licensed. Only the test
		/// assembly sets it.
		/// </summary>
		public static License License
		{
			get { return license; }
			internal set { license = value; }
		}

		/// <summary>
		/// Keeps a licence already in force; otherwise offers product activation. No key can be
		/// checked here, so the application stays unlicensed.
		/// </summary>
		public static void InitializeLicenses()
		{
			if (license != null)
				return;
			using (ActivateProduct activator = new ActivateProduct())
				activator.ShowDialog();
		}

		public static RuntimeInfo GetRuntimeInfo()
		{
			if (license is AdfRuntimeLicense)
				return RuntimeInfo.Adf;
			RuntimeLicense runtime = license as RuntimeLicense;
			if (runtime == null)
				return RuntimeInfo.NoLicense;
			switch (runtime.SerialNumber.SerialNumberType)
			{
				case ProductKeyGenerator.SerialNumberType.Permanent:
					return RuntimeInfo.Permanent;
				case ProductKeyGenerator.SerialNumberType.Trial:
					return runtime.InstallDate.AddDays(30) <= DateTime.Today ? RuntimeInfo.Expired : RuntimeInfo.Trial;
				default:
					return RuntimeInfo.Tampered;
			}
		}

		/// <summary>
		/// True when the licence allows work (no activation needed, activated, or a running trial).
		/// </summary>
		public static bool ValidateRuntimeInfo()
		{
			RuntimeInfo info = GetRuntimeInfo();
			return info == RuntimeInfo.Adf || info == RuntimeInfo.Permanent || info == RuntimeInfo.Trial;
		}

		#endregion

		#region Messages

		private static IMessageBoxService MessageBoxService
		{
			get { return ServiceManager.GetService<IMessageBoxService>() ?? new MessageBoxService(); }
		}

		public static void ShowError(Exception ex)
		{
			MessageBoxService.ShowError(string.Empty, ex);
		}

		public static void ShowError(string text)
		{
			UIService.Instance.ShowError(text);
		}

		public static void ShowError(string text, Exception ex)
		{
			MessageBoxService.ShowError(text, ex);
		}

		public static void ShowError(string format, params object[] args)
		{
			ShowError(string.Format(format, args));
		}

		public static void ShowMessage(string text)
		{
			UIService.Instance.ShowMessage(text);
		}

		public static DialogResult ShowMessage(MessageBoxParameters parameters)
		{
			return UIService.Instance.ShowMessage(parameters);
		}

		public static void ShowMessageFormat(string format, params object[] args)
		{
			ShowMessage(string.Format(format, args));
		}

		public static DialogResult Question(string text)
		{
			return UIService.Instance.Question(text);
		}

		public static DialogResult Question(string text, MessageBoxDefaultButton defaultButton)
		{
			return UIService.Instance.Question(text, defaultButton);
		}

		public static DialogResult Question(string text, MessageBoxButtons buttons)
		{
			return UIService.Instance.Question(text, buttons);
		}

		public static DialogResult Question(string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
		{
			return UIService.Instance.Question(text, buttons, defaultButton);
		}

		/// <summary>
		/// A question with a "do not show this message again" box; once the box is ticked, the
		/// answer is kept under the key and returned without asking.
		/// </summary>
		public static DialogResult Question(string text, string optionText, bool optionChecked, string key, DialogResult defaultResult, MessageBoxButtons buttons)
		{
			DialogResult? stored = Settings.GetMessageAnswer(key);
			if (stored.HasValue)
				return stored.Value;
			MessageBoxDefaultButton defaultButton = defaultResult == DialogResult.Cancel ? MessageBoxDefaultButton.Button3
				: defaultResult == DialogResult.No ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
			MessageBoxParameters parameters = new MessageBoxParameters(text, ProductName, buttons, MessageBoxIcon.Question, defaultButton);
			parameters.OptionText = optionText;
			parameters.Checked = optionChecked;
			DialogResult result = ShowMessage(parameters);
			if (parameters.Checked && result != DialogResult.Cancel)
				Settings.SetMessageAnswer(key, result);
			return result;
		}

		public static DialogResult Question(string text, string optionText, bool optionChecked, string key)
		{
			return Question(text, optionText, optionChecked, key, DialogResult.Yes, MessageBoxButtons.YesNo);
		}

		public static void LogError(Exception ex)
		{
			TextLog.LogError(ex);
		}

		/// <summary>
		/// A text of the application's resources; a leading # (as in database error messages) is
		/// dropped, and an unknown name comes back as it is.
		/// </summary>
		public static string GetResourceString(string name)
		{
			return SR.GetString(name) ?? name;
		}

		#endregion

		#region Events and services

		public static void OnDocumentOperationCompleted(FrameWindowBase owner, IDataItem dataItem, Operation operation)
		{
			if (DocumentOperationCompleted != null)
				DocumentOperationCompleted(owner, new DocumentOperationEventArgs(owner, dataItem, operation));
		}

		public static void OnDocumentOperationCompleted(FrameWindowBase owner, string documentClassName, Operation operation)
		{
			if (DocumentOperationCompleted != null)
				DocumentOperationCompleted(owner, new DocumentOperationEventArgs(owner, DocumentManager.GetClassGuid(documentClassName), operation));
		}

		public static void RaiseApplicationClosing(object sender, CancelEventArgs e)
		{
			if (ApplicationClosing != null)
				ApplicationClosing(sender, e);
		}

		/// <summary>
		/// Expressions the configuration's script engine understands; the engine is made on the
		/// first evaluation.
		/// </summary>
		private static bool EvaluateScript(string expression, out object value)
		{
			return context.ScriptEngine.Evaluate(expression, out value);
		}

		public static object Eval(string expression)
		{
			return expressionService.Evaluate(expression);
		}

		public static void SaveApplicationSettings()
		{
			Settings.SaveApplicationSettings();
		}

		/// <summary>
		/// Lets the user change the password of the current login.
		/// </summary>
		public static void ChangePassword()
		{
			using (ChangePassword dialog = new ChangePassword(Security.User.Current.Name))
			{
				if (dialog.ShowDialog(Form.ActiveForm) == DialogResult.OK)
					ShowMessage(SR.GetString("PasswordChanged"));
			}
		}

		#endregion
	}
}
