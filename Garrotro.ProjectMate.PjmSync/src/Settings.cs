/*
 * Keeps the sync tool's connection details and option flags in one shared object, filled from and
 * written back to values under a single per-user registry key. The Instance getter creates that
 * object once and calls Load. Load reads each value through typed helpers that fall back to the
 * field's current value, so the field initializers act as defaults. Save writes numbers as
 * invariant-culture strings and booleans and strings directly, in the forms the readers parse.
 * Validate builds a SQL Server connection string from the stored values and proves it by opening a
 * connection, and CanDoImport wraps that check with a wait cursor and a user message.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.SqlClient;
using Garrotro.ProjectMate.PjmSync.Properties;
using System.Globalization;

namespace Garrotro.ProjectMate.PjmSync
{
    public class Settings
    {
        /// <summary>
        /// Full path including the hive, which is the form Registry.GetValue and Registry.SetValue
        /// take. SetValue creates the key if it does not exist yet.
        /// </summary>
        internal const string keyName = @"HKEY_CURRENT_USER\Software\Garrotro Business Technologies\ProjectMate 5";
        private bool _cleanupComplete;
        /// <summary>
        /// The initial values below are the defaults Load returns when a registry value is absent
        /// or cannot be parsed.
        /// </summary>
        private int _contactSelector = 2;
        private bool _contact = true;
        private bool _calendar = true;
        private bool _task = true;
        private long _timeStampCompany;
        private long _timeStampEmployee;
        private long _timeStampTask;
        private long _timeStampCalendar;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private string _database = string.Empty;
        private string _server = string.Empty;
        private bool _createDeleted;
        /// <summary>
        /// Per-run overrides of Contact, Calendar and Task: null means no override, so the matching
        /// Current property falls back to the stored flag.
        /// </summary>
        private bool? _currentContact;
        private bool? _currentCalendar;
        private bool? _currentTask;
        private bool _exportTimeEntry;
        private int _daysBeforeToday = 14;
        private int _daysBeforeTodayTask = 14;
        private int _timeout = 30;
        private bool _autoImport;
        private bool _aiCalendar = true;
        private bool _aiTask = true;
        private bool _aiContact = true;
        private long _currentTimestamp;

        /// <summary>
        /// Created on first access to Instance and shared afterwards.
        /// </summary>
        private static Settings _instance;

        /// <summary>
        /// Private so that Instance is the only way to obtain an object, which guarantees Load has
        /// run on it.
        /// </summary>
        private Settings()
        {

        }

        public bool CleanupComplete
        {
            get { return _cleanupComplete; }
            set { _cleanupComplete = value; }
        }

        public bool AutoImport
        {
            get { return _autoImport; }
            set { _autoImport = value; }
        }

        public static Settings Instance
        {
            get
            {
                // Load runs only on the first access; later reads return the same object without
                // touching the registry, so external changes need an explicit Load call.
                if (_instance == null)
                {
                    _instance = new Settings();
                    _instance.Load();
                }
                return _instance;
            }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public int ContactSelector
        {
            get { return _contactSelector; }
            set { _contactSelector = value; }
        }

        /// <summary>
        /// Checks the shared instance rather than this one, opening a real database connection
        /// while the wait cursor is shown; the cursor is disposed before any message appears, and
        /// false comes with a prompt to set the connection parameters.
        /// </summary>
        public bool CanDoImport()
        {
            bool valid;
            using (new WaitCursor())
            {
                valid = Settings.Instance.Validate();
            }
            if (!valid)
            {
                Common.Message(Resources.SetConnectionParameters);
                return false;
            }
            return true;
        }

        public long TimeStampCompany
        {
            get { return _timeStampCompany; }
            set { _timeStampCompany = value; }
        }

        public long TimeStampEmployee
        {
            get { return _timeStampEmployee; }
            set { _timeStampEmployee = value; }
        }

        public long TimeStampTask
        {
            get { return _timeStampTask; }
            set { _timeStampTask = value; }
        }

        public long TimeStampCalendar
        {
            get { return _timeStampCalendar; }
            set { _timeStampCalendar = value; }
        }

        public int DaysBeforeTodayTask
        {
            get { return _daysBeforeTodayTask; }
            set { _daysBeforeTodayTask = value; }
        }

        public int DaysBeforeToday
        {
            get { return _daysBeforeToday; }
            set { _daysBeforeToday = value; }
        }

        /// <summary>
        /// Clears the per-run overrides so CurrentContact, CurrentCalendar and CurrentTask report
        /// the stored flags again.
        /// </summary>
        public void ResetCurrentSettings()
        {
            _currentCalendar = null;
            _currentContact = null;
            _currentTask = null;
        }

        /// <summary>
        /// The AI flags and CurrentTimeStamp are neither loaded nor saved, so they live only in
        /// memory; this puts the AI flags back to their initial true values.
        /// </summary>
        public void ResetAISettings()
        {
            _aiCalendar = true;
            _aiContact = true;
            _aiTask = true;
        }

        public bool CurrentContact
        {
            // Example: with Contact true and CurrentContact set to false this returns false; after
            // ResetCurrentSettings it returns true again.
            get { return (!_currentContact.HasValue) ? _contact : _currentContact.Value; }
            set { _currentContact = value; }
        }

        public bool CurrentTask
        {
            get { return (!_currentTask.HasValue) ? _task : _currentTask.Value; }
            set { _currentTask = value; }
        }

        public bool CurrentCalendar
        {
            get { return (!_currentCalendar.HasValue) ? _calendar : _currentCalendar.Value; }
            set { _currentCalendar = value; }
        }

        public bool ExportTimeEntry
        {
            get { return _exportTimeEntry; }
            set { _exportTimeEntry = value; }
        }

        public bool Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        public bool Task
        {
            get { return _task; }
            set { _task = value; }
        }

        public bool Calendar
        {
            get { return _calendar; }
            set { _calendar = value; }
        }

        public bool AITask
        {
            get { return _aiTask; }
            set { _aiTask = value; }
        }

        public bool AICalendar
        {
            get { return _aiCalendar; }
            set { _aiCalendar = value; }
        }

        public bool AIContact
        {
            get { return _aiContact; }
            set { _aiContact = value; }
        }

        public long CurrentTimeStamp
        {
            get { return _currentTimestamp; }
            set { _currentTimestamp = value; }
        }

        public string ConnectionString
        {
            // Each part is wrapped in double quotes, with any embedded quote doubled by
            // QuoteValue, so a password such as ab"c becomes Password="ab""c" and semicolons
            // inside values cannot split the string. Login uses SQL Server authentication with
            // User ID and Password.
            get { return String.Format(@"Data Source=""{0}"";Initial Catalog=""{1}"";User ID=""{2}"";Password=""{3}"";", QuoteValue(Server), QuoteValue(Database), QuoteValue(UserName), QuoteValue(Password)); }
        }

        private static string QuoteValue(string value)
        {
            // A null value becomes an empty quoted string instead of throwing.
            return (value ?? String.Empty).Replace("\"", "\"\"");
        }

        public bool CreateDeleted
        {
            get { return _createDeleted; }
            set { _createDeleted = value; }
        }

        public string Server
        {
            get { return _server; }
            // Null is stored as empty, so Server is never null and Save can write it without a
            // null check.
            set { _server = value ?? String.Empty; }
        }

        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Each read passes the field's current value as its fallback: on the first load that is
        /// the initializer, on later loads it is whatever is in memory. Returns this so the call
        /// can be chained, as Instance does.
        /// </summary>
        public Settings Load()
        {
            CleanupComplete = ReadBool(keyName, CleanupCompleteKey, _cleanupComplete);
            // If the whole key is missing, Registry.GetValue returns null rather than the default,
            // so UserName, Password and Database can become null here; Server's setter turns null
            // into empty.
            UserName = (string)Registry.GetValue(keyName, UserNameKey, string.Empty);
            Password = (string)Registry.GetValue(keyName, PasswordKey, string.Empty);
            Database = (string)Registry.GetValue(keyName, DatabaseKey, string.Empty);
            Server = (string)Registry.GetValue(keyName, ServerKey, string.Empty);
            CreateDeleted = ReadBool(keyName, CreateDeletedKey, _createDeleted);
            ExportTimeEntry = ReadBool(keyName, ExportTimeEntryKey, _exportTimeEntry);
            Contact = ReadBool(keyName, ContactKey, _contact);
            Calendar = ReadBool(keyName, CalendarKey, _calendar);
            Task = ReadBool(keyName, TaskKey, _task);
            ContactSelector = ReadInt32(keyName, ContactSelectorKey, _contactSelector);
            DaysBeforeToday = ReadInt32(keyName, DaysBeforeTodayKey, _daysBeforeToday);
            Timeout = ReadInt32(keyName, TimeoutKey, _timeout);
            DaysBeforeTodayTask = ReadInt32(keyName, DaysBeforeTodayTaskKey, _daysBeforeTodayTask);
            TimeStampCalendar = ReadLong(keyName, TimeStampCalendarKey, _timeStampCalendar);
            TimeStampCompany = ReadLong(keyName, TimeStampCompanyKey, _timeStampCompany);
            TimeStampEmployee = ReadLong(keyName, TimeStampEmployeeKey, _timeStampEmployee);
            TimeStampTask = ReadLong(keyName, TimeStampTaskKey, _timeStampTask);
            AutoImport = ReadBool(keyName, AutoImportKey, _autoImport);
            return this;
        }

        private bool ReadBool(string keyName, string valueName, bool defaultValue)
        {
            // A missing value comes back as the boxed bool default and is returned directly.
            // Values written by Save come back as the strings "True" or "False" and go through
            // Boolean.Parse. A missing key yields null, whose parse throws and falls back to the
            // default.
            object result = Registry.GetValue(keyName, valueName, defaultValue);
            if (result is Boolean)
            {
                return (bool)result;
            }
            try
            {
                return Boolean.Parse((string)result);
            }
            catch
            {
                return defaultValue;
            }            
        }

        private long ReadLong(string keyName, string valueName, long defaultValue)
        {
            // Only string values are parsed; a missing value returns the boxed long default, whose
            // string cast throws, so the catch also covers the ordinary missing case.
            object result = Registry.GetValue(keyName, valueName, defaultValue);
            try
            {
                return long.Parse((string)result);
            }
            catch
            {
                return defaultValue;
            }
        }

        private void WriteLong(string keyName, string valueName, long value)
        {
            // Stored as a string rather than a QWORD, because ReadLong only accepts string data.
            Registry.SetValue(keyName, valueName, value.ToString(CultureInfo.InvariantCulture));
        }

        private int ReadInt32(string keyName, string valueName, int defaultValue)
        {
            // As with ReadLong, a non-string result, including the boxed int default, fails the
            // cast and yields defaultValue; a DWORD written by other means would also fall back.
            object result = Registry.GetValue(keyName, valueName, defaultValue);
            try
            {
                return Int32.Parse((string)result, CultureInfo.InvariantCulture);
            }
            catch
            {
                return defaultValue;
            }
        }

        private void WriteInt32(string keyName, string valueName, int value)
        {
            Registry.SetValue(keyName, valueName, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Registry.SetValue stores the bool properties as their ToString text, "True" or "False",
        /// which ReadBool parses back. The null-coalescing on three strings matters because Load
        /// can leave them null.
        /// </summary>
        public void Save()
        {
            Registry.SetValue(keyName, CleanupCompleteKey, CleanupComplete);
            Registry.SetValue(keyName, UserNameKey, UserName ?? String.Empty);
            Registry.SetValue(keyName, PasswordKey, Password ?? String.Empty);
            Registry.SetValue(keyName, DatabaseKey, Database ?? String.Empty);
            Registry.SetValue(keyName, ServerKey, Server);
            Registry.SetValue(keyName, CreateDeletedKey, CreateDeleted);
            Registry.SetValue(keyName, ExportTimeEntryKey, ExportTimeEntry);
            Registry.SetValue(keyName, ContactKey, Contact);
            Registry.SetValue(keyName, CalendarKey, Calendar);
            Registry.SetValue(keyName, TaskKey, Task);
            WriteInt32(keyName, ContactSelectorKey, ContactSelector);
            WriteInt32(keyName, DaysBeforeTodayKey, DaysBeforeToday);
            WriteInt32(keyName, TimeoutKey, Timeout);
            WriteInt32(keyName, DaysBeforeTodayTaskKey, DaysBeforeTodayTask);
            WriteLong(keyName, TimeStampCalendarKey, TimeStampCalendar);
            WriteLong(keyName, TimeStampCompanyKey, TimeStampCompany);
            WriteLong(keyName, TimeStampEmployeeKey, TimeStampEmployee);
            WriteLong(keyName, TimeStampTaskKey, TimeStampTask);
            Registry.SetValue(keyName, AutoImportKey, AutoImport);
        }

        public bool Validate()
        {
            TextLog.LogSettingsInfo();
            // Password may be empty, but UserName, Database and Server must all be set before a
            // connection is attempted.
            bool inputMissing = string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Database) || string.IsNullOrEmpty(Server);
            if (!inputMissing)
            {
                try
                {
                    // The connection is opened only to prove the settings work and is disposed at
                    // once; any failure, such as an unreachable server or rejected login, is
                    // logged and reported as false.
                    using (SqlConnection conn = new SqlConnection(ConnectionString))
                    {
                        conn.Open();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    TextLog.LogError(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Value names under keyName; renaming one makes Load ignore the value already stored and
        /// fall back to the default.
        /// </summary>
        private const string CleanupCompleteKey = "CleanupComplete";
        private const string TimeStampCompanyKey = "TimeStampCompany";
        private const string TimeStampEmployeeKey = "TimeStampEmployee";
        private const string ContactSelectorKey = "ContactSelector";
        private const string TimeStampTaskKey = "TimeStampTask";
        private const string TimeStampCalendarKey = "TimeStampCalendar";
        private const string PasswordKey = "Password";
        private const string UserNameKey = "UserName";
        private const string DatabaseKey = "Database";
        private const string ServerKey = "Server";
        private const string CreateDeletedKey = "CreateDeleted";
        private const string ExportTimeEntryKey = "ExportTimeEntry";
        private const string ContactKey = "Contact";
        private const string CalendarKey = "Calendar";
        private const string TaskKey = "Task";
        private const string DaysBeforeTodayKey = "DaysBeforeToday";
        private const string DaysBeforeTodayTaskKey = "DaysBeforeTodayTask";
        private const string TimeoutKey = "Timeout";
        private const string AutoImportKey = "AutoImport";
    }
}
