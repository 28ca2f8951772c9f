/*
 * Polls the database on a background thread every five minutes while both the auto-import option
 * and the cradle flag are true. When the server reports pending changes, it runs the UI manager's
 * import on the form's thread. Assigning a new value to either property re-evaluates the pair and
 * starts or stops polling. Stop signals a manual-reset event, which ends the wait loop. Each check
 * writes the item kinds that need import into shared Settings flags, and DoImport then reads them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Менеджер авто-импорта
    /// </summary>
    internal class AutoImport
    {
        #region Constants
        /// <summary>
        /// Задержка проверки
        /// </summary>
        private const int Delay = 300000; // 5 минут
        #endregion

        #region Fields

        /// <summary>
        /// Параметр авто-импорта
        /// </summary>
        private bool _aiOption;

        /// <summary>
        /// Состояниом наличия кредла
        /// </summary>
        private bool _cradlePresent;

        /// <summary>
        /// Интерфейс
        /// </summary>
        private UIManager _manager;


        /// <summary>
        /// Обработка авторимпрота
        /// </summary>
        private ManualResetEvent _autoImportEvent = new ManualResetEvent(false);

        #endregion

        #region Properties

        /// <summary>
        /// Параметр авто-импорта
        /// </summary>
        public bool AutoImportOption
        {
            get { return _aiOption; }
            set
            {
                // Only a real change re-evaluates polling, so assigning the current value neither
                // starts another thread nor calls Stop again.
                if (_aiOption != value)
                {
                    _aiOption = value;
                    CheckThreadState();
                }
            }
        }

        /// <summary>
        /// Состояниом наличия кредла
        /// </summary>
        public bool CradlePresent
        {
            get { return _cradlePresent; }
            set
            {
                if (_cradlePresent != value)
                {
                    _cradlePresent = value;
                    CheckThreadState();
                }
            }
        }

        /// <summary>
        /// Interrupt Auto Import 
        /// </summary>
        public bool _interruptAutoImport;
        public bool InterruptAutoImport
        {
            get { return _interruptAutoImport; }
            set
            {
                // Interrupting also stores the inverse in Settings.AutoImport, which DoImport
                // reads to pick the form's final mode. The polling loop keeps running but skips
                // its checks while this is true.
                Settings.Instance.AutoImport = !value;
                _interruptAutoImport = value;
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="manager"></param>
        public AutoImport(UIManager manager)
        {
            _manager = manager;
            // Calls the same settings reset that Stop uses, before any check has run.
            Settings.Instance.ResetAISettings();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Корректирует состояния таймера
        /// </summary>
        private void CheckThreadState()
        {
            // Polling needs both flags. For example, removing the cradle while the option is on
            // calls Stop.
            if (_aiOption && _cradlePresent)
            {
                Start();
            }
            else
            {
                Stop();
            }
        }

        /// <summary>
        /// Запуск
        /// </summary>
        public void Start()
        {
            // The event must be reset before the thread starts. Otherwise an event still signalled
            // by an earlier Stop would make the first wait return true and end the loop at once.
            ResetAutoImportEvent();

            Thread t = new Thread(DoAutoImport);
            t.Priority = ThreadPriority.BelowNormal;
            t.Start();
        }

        /// <summary>
        /// Остановка
        /// </summary>
        public void Stop()
        {
            SetAutoImportEvent();
            Settings.Instance.ResetAISettings();
        }

        /// <summary>
        /// Проверка насхождимости авто-импорта
        /// </summary>
        protected void DoAutoImport()
        {
            try
            {
                // WaitOne returns false on timeout and true once Stop signals the event. So the
                // body runs after each five-minute timeout, the first check comes only after a
                // full delay, and the loop exits on Stop.
                while (!WaitAutoImportEvent(Delay))
                {
                    // Invoke blocks this thread until DoImport finishes on the UI thread, so this
                    // loop never starts a second import while one is still running.
                    if (!_interruptAutoImport && AutoImportCheck())
                    {
                        // Вызываем импорт в главном потоке 
                        ((Form)_manager.UIForm).Invoke(new AutoImportDelegate(_manager.DoImport));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the loop, including one from the invoked import, stops polling
                // and resets the settings before the error is shown.
                Stop();
                Common.ShowError(ex);
            }
        }

        private delegate void AutoImportDelegate();

        private delegate void ShowError(Exception ex);
        /// <summary>
        /// Проверка возможности авто-импорта
        /// </summary>
        /// <returns>истина если требуется импорт</returns>
        protected bool AutoImportCheck()
        {
            try
            {
                using (SqlConnection cn = Common.CreateConnection())
                {
                    using (SqlCommand cm = Common.CreateCommand("PjmSyncCheckAutoImport", cn))
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;

                        // The procedure receives the device id and the saved sync settings, and
                        // its verdict comes back only through @RequiredImport.
                        cm.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                        cm.Parameters.AddWithValue("@TimeStampCalendar", Settings.Instance.TimeStampCalendar);
                        cm.Parameters.AddWithValue("@TimeStampTask", Settings.Instance.TimeStampTask);
                        cm.Parameters.AddWithValue("@TimeStampCompany", Settings.Instance.TimeStampCompany);
                        cm.Parameters.AddWithValue("@TimeStampEmployee", Settings.Instance.TimeStampEmployee);
                        cm.Parameters.AddWithValue("@DaysBeforeThis", Settings.Instance.DaysBeforeToday);
                        cm.Parameters.AddWithValue("@DaysBeforeThisTask", Settings.Instance.DaysBeforeTodayTask);
                        cm.Parameters.AddWithValue("@ContactSelector", Settings.Instance.ContactSelector);

                        cm.Parameters.AddWithValue("@RequiredImport", 0);
                        // InputOutput sends 0 in and lets the procedure's value be read after
                        // ExecuteNonQuery.
                        cm.Parameters["@RequiredImport"].Direction = System.Data.ParameterDirection.InputOutput;

                        TextLog.LogSqlCommandBeforeExec(cm);

                        cm.ExecuteNonQuery();

                        // The output is a bit set. A returned 5 sets Calendar and Contact, clears
                        // Task and makes the method return true, while 0 clears all three and
                        // returns false. A DBNull output makes the int cast throw, and the catch
                        // counts that as a failure.
                        ItemsImport ImportFlags = (ItemsImport)(int)cm.Parameters["@RequiredImport"].Value;

                        Settings.Instance.AICalendar = ((ImportFlags & ItemsImport.Calendar) != 0);
                        Settings.Instance.AIContact = ((ImportFlags & ItemsImport.Contact) != 0);
                        Settings.Instance.AITask = ((ImportFlags & ItemsImport.Task) != 0);

                        // A successful check resets the failure counter, which re-enables error
                        // display.
                        _errorCount = 0;
                        return ImportFlags != ItemsImport.None;

                    }
                }
            }
            catch (Exception ex)
            {
                // Counts consecutive failures and shows the error on the UI thread at the fourth
                // one, then sets the counter to null. Because null++ stays null and null > 3 is
                // false, no further error is shown until a successful check sets it back to 0. A
                // failure always returns false, so no import follows.
                _errorCount++;
                if (_errorCount > 3)
                {
                    _errorCount = null;
                    ((Form)_manager.UIForm).Invoke(new ShowError(Common.ShowError), ex);
                }
                return false;
            }
        }

        private int? _errorCount = 0;


        [Flags]
        private enum ItemsImport
        {
            None = 0,
            Calendar = 0x01,
            Task = 0x02,
            Contact = 0x04
        }

        /// <summary>
        /// Устанавливает событие
        /// </summary>
        public void SetAutoImportEvent()
        {
            // A manual-reset event stays signalled until Reset, so the running wait and every
            // later wait see it.
            _autoImportEvent.Set();
        }

        /// <summary>
        /// Сбрасывает событие
        /// </summary>
        public void ResetAutoImportEvent()
        {
            _autoImportEvent.Reset();
        }

        /// <summary>
        /// Ждет события
        /// </summary>
        /// <param name="msec">Время ожидания</param>
        /// <returns></returns>
        public bool WaitAutoImportEvent(int msec)
        {
            // Returns true if the event is signalled within msec and false on timeout.
            return _autoImportEvent.WaitOne(msec, false);
        }
        #endregion
    }
}
