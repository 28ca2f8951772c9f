/*
 * Holds the single application-wide state object for the startup wizard: the session, the
 * dictionaries of values collected from pages, the synchronization and data-layer objects, and
 * helpers that parse stored values and show errors. Instance creates the object on first use. Its
 * constructor registers the message-box and resource services that ShowError later looks up
 * through ServiceManager. Pages write through SaveChangedKey and SaveExtraValue and read back
 * through the Get and Parse methods, which return fixed defaults for missing keys instead of
 * throwing. In import mode CountryID queries the database until it gets a value; otherwise it
 * re-reads the changed value on every call.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.StartupMaster.UserAccount;
namespace Garrotro.Adf.StartupMaster.Core
{
    using System.Collections.Generic;
    using Garrotro.Adf.Services;
    using System.Windows;
    using System.Data.SqlClient;
    using Garrotro.Adf.Data;
    using System.Data;
    using System.Diagnostics;

    public class StartupMasterApp
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static StartupMasterApp _classElement;
        private double _navigationButtonMaxWidth = 0;
        /// <summary>
        /// Chooses how CountryID gets its value: true queries the database, false reads the
        /// "CountryID" entry of ChangedKeys.
        /// </summary>
        public bool ImportMode = false;
        /// <summary>
        /// Values keyed by tag name, written by SaveChangedKey and read by GetChangedValue and
        /// ParseIntChanged; a missing key reads as "-1" or 0.
        /// </summary>
        public Dictionary<string, string> ChangedKeys;
        /// <summary>
        /// Values read by GetExtraValue, ParseIntExtra and ParseNumberExtra; a missing key reads as
        /// an empty string or 0.
        /// </summary>
        public Dictionary<string, string> ExtraValues;
        public StartupMasterSession Session;
        private MasterData dataLayer;
        private MasterSynchronization _masterSync;
        private IWin32Window _mainWindowHandler;
        private DomainInfo _domain;
        private DataSourceCollection _dataSources;
        /// <summary>
        /// -1 means no country index is known yet; in import mode any other value stops the
        /// database query from running again.
        /// </summary>
        private int _countryId = -1;
        public string RequiredPage = string.Empty;

        public int CountryID
        {
            get
            {
                if (ImportMode)
                {
                    // The query runs only while the cached value is -1, so a failed query leaves
                    // -1 and the query runs again on the next read.
                    if (_countryId == -1)
                    {
                        try
                        {
                            using (AdfConnection connection = new AdfConnection(StartupMasterApp.Instance.Session.ConnectionString))
                            {
                                connection.Open();
                                // Calls the adfParameterGet procedure with group and name inputs
                                // and a Variant output parameter that receives the stored value.
                                using (AdfCommand command = new AdfCommand("adfParameterGet", connection))
                                {
                                    command.CommandType = CommandType.StoredProcedure;
                                    command.Parameters.Add("@Group", SqlDbType.VarChar, 256);
                                    command.Parameters.Add("@Name", SqlDbType.VarChar, 256);
                                    SqlParameter paramValue = new SqlParameter("@Value", SqlDbType.Variant);
                                    paramValue.Direction = ParameterDirection.Output;
                                    command.Parameters.Add(paramValue);

                                    command.Parameters["@Group"].Value = "CommonBusiness";
                                    command.Parameters["@Name"].Value = "NationalCurrency";
                                    command.Parameters["@Value"].Value = DBNull.Value;
                                    command.ExecuteNonQuery();
                                    // Maps the returned text to an index: RUB gives 0, UAH 1, BYR
                                    // 2, KZT 3, and any other text 0.
                                    switch (command.Parameters["@Value"].Value.ToString())
                                    {
                                        case "RUB":
                                            _countryId = 0;
                                            break;
                                        case "UAH":
                                            _countryId = 1;
                                            break;
                                        case "BYR":
                                            _countryId = 2;
                                            break;
                                        case "KZT":
                                            _countryId = 3;
                                            break;
                                        default:
                                            _countryId = 0;
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // On any failure the error is shown, and the property returns what
                            // _countryId already held, normally -1.
                            StartupMasterApp.Instance.ShowError(ex);
                        }
                    }
                }
                else
                {
                    // Outside import mode the value is parsed again on every read and overwrites
                    // anything set through the setter; a missing key yields "-1" and therefore -1.
                    _countryId = int.Parse(StartupMasterApp.Instance.GetChangedValue("CountryID"));
                }
                return _countryId;
            }
            set
            {
                // In import mode a value other than -1 set here is returned as is and the query is
                // skipped.
                _countryId = value;
            }
        }
        /// <summary>
        /// Private so that the only instance is the one Instance creates; because the services are
        /// registered here, ShowError works from the first use of Instance.
        /// </summary>
        private StartupMasterApp()
        {
            Session = new StartupMasterSession();
            ExtraValues = new Dictionary<string, string>();
            ChangedKeys = new Dictionary<string, string>();
            ServiceManager.Add(typeof(IMessageBoxService), new MessageBoxService());
            ServiceManager.Add(typeof(IResourceService), new ResourceService());

        }
        static StartupMasterApp()
        {
        }

        public static StartupMasterApp Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (_classElement == null)
                {
                    _classElement = new StartupMasterApp();
                }
                return _classElement;
            }
        }
       
        /// <summary>
        /// Свойство используется при открытии модального окна в WPF, для задания Owner всегда основного окна
        /// </summary>
        public IWin32Window MainWindowHandler
        {
            get { return _mainWindowHandler; }
            set { _mainWindowHandler = value; }
        }

        public double NavigationButtonMaxWidth
        {
            get { return this._navigationButtonMaxWidth; }
            set { this._navigationButtonMaxWidth = value; }
        }

        /// <summary>
        /// Assigned by StartupMasterSession.AdfDocument when the document names an
        /// offline-data-manager source.
        /// </summary>
        public DataSourceCollection lmDataSources
        {
            get { return _dataSources; }
            set { _dataSources = value; }
        }
        public MasterSynchronization MasterSync
        {
            get { return _masterSync; }
            set
            {
                // Only the first assignment is stored; a later one reports an error through
                // ShowError and keeps the existing instance. Assigning null first leaves the slot
                // open for a later assignment.
                if (_masterSync == null)
                {
                    _masterSync = value;
                }
                else
                {
                    this.ShowError(new Exception("Экземпляр MasterSynchronization уже проинициализирован."));
                }
            }
        }

        /// <summary>
        /// Inserts the key or overwrites its value, so saving the same key twice does not throw.
        /// </summary>
        public void SaveExtraValue(string key, string value)
        {
            if(ExtraValues.ContainsKey(key))
            {
                ExtraValues[key] = value;
                return;
            }
            ExtraValues.Add(key, value);
        }

        /// <summary>
        /// Same insert-or-overwrite rule as SaveExtraValue, applied to ChangedKeys.
        /// </summary>
        public void SaveChangedKey(string key, string value)
        {
            if(ChangedKeys.ContainsKey(key))
            {
                ChangedKeys[key] = value;
                return;
            }
            ChangedKeys.Add(key, value);
        }

        public string GetChangedValue(string key)
        {
            if(ChangedKeys.ContainsKey(key))
            {
                return ChangedKeys[key];
            }
            // "-1" is the value for an unknown key, which CountryID then parses as -1.
            return "-1";
        }

        public string GetExtraValue(string key)
        {
            if (ExtraValues.ContainsKey(key))
            {
                return ExtraValues[key];
            }
            return "";
        }
        //В случае, если тэг ссылается на свойство в другом окне
        //без учета того, что приходит из модального окна!
        public int ParseIntExtra(string key, int count)
        {
            if (ExtraValues.ContainsKey(key))
            {
                // Goes through ParseInt, so a stored "-1" becomes 0 here, unlike ParseNumberExtra.
                return this.ParseInt(ExtraValues[key], count);
            }
            return 0;
        }
        //В случае, если тэг ссылается на свойство в другом окне
        public int ParseNumberExtra(string key, int count)
        {
            if (ExtraValues.ContainsKey(key))
            {
                // Goes through ParseNumber, which keeps -1 as a valid result.
                return ParseNumber(ExtraValues[key], count);
            }
            return 0;
        }
        /* По идее, не используется ссылка без модального окна, однако в модальном окне
         * не бывает комбобоксов и др, однако я делаю безопасную функцию
         * без учета выбора таблицы (может быть -1)
        */
        public int ParseNumber(string value, int count)
        {
            int result;
            if (Int32.TryParse(value, out result))
            {
                // Accepts values from -1 to count-1, or any integer when count is negative; text
                // that fails to parse or falls outside the range gives 0. With count 5, "-1" gives
                // -1, "4" gives 4 and "5" gives 0.
                if ((result < count && result >= -1) || count < 0)
                    return result;
            }
            return 0;
        }
        //Используется для раскрытия комбобоксов
        public int ParseInt(string value, int count)
        {
            int result;
            if (Int32.TryParse(value, out result))
            {
                // Same as ParseNumber except the lower bound is 0: with count 5, both "-1" and "5"
                // give 0, while with count -1, "7" gives 7.
                if ((result < count && result >= 0) || count < 0)
                    return result;
            }
            return 0;
        }

        public int ParseIntChanged(string key, int count)
        {
            if (ChangedKeys.ContainsKey(key))
            {
                return ParseInt(ChangedKeys[key], count);
            }
            return 0;
        }

        public string WindowTitle
        {
            get
            {
                // Empty until MasterSync has been assigned; after that the title comes from the
                // main form string "Title".
                if (MasterSync != null)
                {
                    return MasterSync.GetMainFormString("Title");
                }
                return string.Empty;
            }
        }

        public void ShowError(Exception ex)
        {
            // Depends on the IMessageBoxService registered in the constructor; the owner passed is
            // null.
            IMessageBoxService messageBoxService = ServiceManager.GetService<IMessageBoxService>();
            messageBoxService.ShowError(null, ex);
        }
        /// <summary>
        /// Метод для правильной отрисовки модального окна
        /// Адаптирован под WPF - нельзя прицепить родителя к WPF-окну без WPF32Window и WindowWrapper
        /// </summary>
        public IWin32Window GetIWin32Window(Window window)
        {
            // The process name is the application domain name without its last extension, so
            // "Master.exe" becomes "Master".
            string processName = System.AppDomain.CurrentDomain.FriendlyName;
            Process[] runningProcesses = Process.GetProcessesByName(processName.Substring(0, processName.LastIndexOf('.')));
            // The WPF window's handle is compared with the main window handle of each process that
            // has that name.
            IntPtr value = new Wpf32Window(window).Handle;
            foreach (var process in runningProcesses)
            {
                if (process.MainWindowHandle == value)
                {
                    return new WindowWrapper(process.MainWindowHandle);
                }
            }   //в случае, если не нашли - возвращаемся к первому в списке процессов
            // When no process matches, the main window of the first process in the list becomes
            // the owner.
            return new WindowWrapper(runningProcesses[0].MainWindowHandle);
        }

        public DomainInfo Domain
        {
            get
            {
                // Created on first read and reused afterwards.
                if (this._domain == null)
                {
                    this._domain = new DomainInfo();
                }
                return this._domain;
            }
        }
        /// <summary>
        /// Replaced by a new MasterData each time StartupMasterSession.ConnectionString is set.
        /// </summary>
        public MasterData DataLayer
        {
            get { return this.dataLayer; }
            set { this.dataLayer = value; }
        }
    }
}
