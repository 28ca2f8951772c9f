using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.Reminder {
    /// <summary>Сервис управления параметрами напоминаний.</summary>
    public class ReminderSettingService {
        readonly DataSet _dataSource = new DataSet ();
        readonly DataView _dv = new DataView ();

        /// <summary>Устанавливает условного фильтрования.</summary>
        public string RowFilter {
            // Before a table is attached the view is not initialised, so the getter returns an
            // empty string and the setter does nothing.
            get { return _dv.IsInitialized ? _dv.RowFilter : String.Empty; }
            set {
                if(_dv.IsInitialized)
                    _dv.RowFilter = value;
            }
        }

        /// <summary>Возвращает параметры напоминаний.</summary>
        /// <param name="parameter">Параметр.</param>
        public int this[string parameter] {
            // Only the first row of the filtered view is read; with no rows, or no table, the
            // result is 0. The column value must be boxed as int or the cast throws.
            get { return _dv.IsInitialized && _dv.Count > 0 ? (int)_dv[0][parameter] : 0; }
        }

        public ReminderSettingService () {
            LoadSettings ();
            // If loading failed or returned no tables, the view keeps no table and every lookup
            // gives 0.
            if (_dataSource.Tables.Count > 0)
            {
                _dv.Table = _dataSource.Tables[0];
            }
        }

        /// <summary>Воспроизводит звук.</summary>
        public static void PlayAlertSound() {
            if (App.Settings.AlertSoundState) {
                var file = App.Settings.AlertSoundFile;
                // Playback is asynchronous, so the call returns at once; a missing file is skipped
                // without any message.
                if(!String.IsNullOrEmpty(file) && File.Exists(file))
                {
                    PlaySoundGuarded(file);
                }
            }
        }

        /// <summary>Воспроизводит указанный файл.</summary>
        /// <param name="file">Имя файла.</param>
        public static void PlayAlertSound(string file) {
            if (File.Exists(file)) {
                PlaySoundGuarded(file);
            }
        }

        /// <summary>Without winmm (Mono) the sound is not played.</summary>
        static void PlaySoundGuarded(string file) {
            try {
                PlaySound(file, IntPtr.Zero, PlaySoundFlags.SndAsync);
            } catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) {
            }
        }

        void LoadSettings() {
            try {
                using (var command = App.DataManager.GetCommand("pjm7ReminderUserSettingsGet")) {
                    using (var connection = App.Session.CreateConnection ()) {
                        connection.Open();
                        command.Connection = connection;
                        using (DataAdapter dataAdapter = new AdfDataAdapter(command)) {
                            dataAdapter.Fill (_dataSource);
                        }
                    }
                }
            } catch (Exception ex) {
                // A load failure is only shown to the user, and the service keeps working with
                // empty settings.
                App.ShowError (ex);
            }
        }

        /// <summary>Воспроизводит или останавливает воспроизведение звука, заланируемого на воспроизведение в файле.</summary>
        /// <param name="szSound">Wave-файл, имя системного события, указанного в реестре, или NULL. Если параметр имеет значение NULL, останавливается любой воспроизводимый в данный момент звук.</param>
        /// <param name="flags">Флаги, регулирующие воспроизведение звука.</param>
        /// <param name="hMod">Описатель исполняемого файла, содержащего ресурс. Чаще всего этот параметр имеет значение NULL.</param>
        /// <returns>В случае неудачи возвращает значение FALSE. Причиной будет отсутствие звуковой карты, нужного оборудования или ресурсов.</returns>
        [DllImport ("winmm.dll", EntryPoint = "PlaySound")]
        static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);
    }
}
