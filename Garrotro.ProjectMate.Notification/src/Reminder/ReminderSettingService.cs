/*
 * Plays the configured alert sound through the Windows winmm PlaySound function and exposes
 * per-user reminder settings read from a stored procedure. Both static PlayAlertSound overloads
 * play only an existing file, play it asynchronously and quietly skip the sound when the native
 * library or entry point cannot be found. An instance fills its DataSet in the constructor and
 * binds the first result table to a DataView. Callers narrow that view with RowFilter and then
 * read an integer column of the first matching row through the indexer, so the filter must be set
 * before reading.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace Garrotro.ProjectMate.Notification.Reminder
{
    public class ReminderSettingService
    {
        /// <summary>
        /// Bit values passed to the native PlaySound call, combined with bitwise OR; in this class
        /// only SND_ASYNC is passed.
        /// </summary>
        [Flags]
        public enum PlaySoundFlags : int
        {
            SND_SYNC = 0x0000,
            SND_ASYNC = 0x0001,
            SND_NODEFAULT = 0x0002,
            SND_LOOP = 0x0008,
            SND_NOSTOP = 0x0010,
            SND_NOWAIT = 0x00002000,
            SND_FILENAME = 0x00020000,
            SND_RESOURCE = 0x00040004
        }

        /// <summary>
        /// Native entry point; when the library is absent the call throws DllNotFoundException or
        /// EntryPointNotFoundException, which both overloads catch.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);

        public static void PlayAlertSound()
        {
            // Plays only when the user setting is on and the configured path names an existing
            // file; otherwise nothing happens.
            if (Adf.App.Settings.AlertSoundState)
            {
                string file = Adf.App.Settings.AlertSoundFile;
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    try
                    {
                        // SND_ASYNC makes the call return without waiting for the sound to finish,
                        // so the caller's thread is not held for the length of the sound.
                        PlaySound(file, IntPtr.Zero, PlaySoundFlags.SND_ASYNC);
                    }
                    catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                    {
                        // Without winmm (Mono) the sound is not played.
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the AlertSoundState setting; File.Exists returns false for a null or empty path,
        /// so no separate null check is needed.
        /// </summary>
        public static void PlayAlertSound(string file)
        {
            if (File.Exists(file))
            {
                try
                {
                    PlaySound(file, IntPtr.Zero, PlaySoundFlags.SND_ASYNC);
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    // Without winmm (Mono) the sound is not played.
                }
            }
        }

        private DataSet dataSource = new DataSet();
        private DataView dv = new DataView();

        public ReminderSettingService()
        {
            // Settings are loaded before the view is bound; when loading fails the DataSet has no
            // tables and the view is left without a table.
            LoadSettings();
            if (dataSource.Tables.Count > 0)
                dv.Table = dataSource.Tables[0];
        }

        public string RowFilter 
        {
            get { return dv.IsInitialized ? dv.RowFilter : string.Empty; }
            set
            {
                if (dv.IsInitialized)
                    dv.RowFilter = value;
            }
        }

        public int this[string parameter]
        {
            get
            {
                // Returns 0 when no row matches the current filter; the unboxing cast requires the
                // column value to be a boxed int.
                if (dv.IsInitialized && dv.Count > 0)
                    return (int)dv[0][parameter];
                return 0;
            }
        }

        private void LoadSettings()
        {
            try
            {
                // Without table mappings the adapter fills default-named tables, and Tables[0] is
                // the first result set. Any exception is shown to the user and swallowed, so the
                // constructor still completes.
                using (Adf.Data.AdfCommand cmd = Adf.App.DataManager.GetCommand("pjm7ReminderUserSettingsGet"))
                {
                    using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection())
                    {
                        connection.Open();
                        cmd.Connection = connection;
                        using (Adf.Data.AdfDataAdapter adapter = new Adf.Data.AdfDataAdapter(cmd))
                        {
                            adapter.Fill(dataSource);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Adf.App.ShowError(e);
            }
        }
    }
}
