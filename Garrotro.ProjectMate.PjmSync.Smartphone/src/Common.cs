/*
 * Shared helpers for the sync app. They show message boxes captioned "PjmSync", build a
 * per-application device identifier through a native call, and create opened SQL connections and
 * stored-procedure commands configured from Settings.Instance. ShowError both displays and logs
 * the error through TextLog. The item managers reach the server through CreateConnection and
 * CreateCommand.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Garrotro.ProjectMate.PjmSync.Properties;
using System.Data;
using System.Text;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Garrotro.ProjectMate.PjmSync
{
    static class Common
    {
        /// <summary>
        /// Native call that fills pbDeviceIDOutput with an identifier derived from the device and
        /// the given application data, so different application data yields different IDs on one
        /// device. pcbDeviceIDOutput passes the buffer size in and receives the length written.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID(
            [In] byte[] pbApplicationData, int cbApplicationData,
            int dwDeviceIDVersion, [In, Out] byte[] pbDeviceIDOutput,
            [In, Out] ref int pcbDeviceIDOutput);

        [DllImport("OSSVCS.DLL", EntryPoint = "PlayEventSound", SetLastError = true)]
        public static extern int PlayEventSound(string eventType, int volume);

        [DllImport("OSSVCS.DLL", EntryPoint = "StopEventSounds", SetLastError = true)]
        public static extern int StopEventSounds(string eventType);

        /// <summary>
        /// Shows a question message box.
        /// </summary>
        /// <param name="text">Text to display in the message box.</param>
        /// <returns>Returns the dialog result of the message box (DialogResult.Yes or DialogResult.No).</returns>
        public static DialogResult Question(string text)
        {
            return MessageBox.Show(text, "PjmSync",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }
        public static void Message(string text)
        {
            MessageBox.Show(text, "PjmSync",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// A SqlException is shown as Resources.SqlErrorMessage formatted with its Number, and any
        /// other exception by its Message. After the dialog closes, the whole exception goes to
        /// TextLog.LogError.
        /// </summary>
        public static void ShowError(Exception ex)
        {
            string txt;
            if (ex is SqlException)
            {
                SqlException sqlEx = (SqlException)ex;
                txt = string.Format(Resources.SqlErrorMessage, sqlEx.Number);
            }
            else
            {
                txt = ex.Message;
            }
            MessageBox.Show(txt, "PjmSync",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            TextLog.LogError(ex);
        }
        public static string GetDevID()
        {
            // Create a GUID within the byte array.
            try
            {
                // The fixed GUID is used as the application data, so repeated calls on one device
                // give the same ID.
                byte[] pbApplicationData = new Guid("A307BE65-A21F-4f38-B8BF-FC9673E6F6C9").ToByteArray();

                // Create a second byte array for out device unique ID.
                byte[] pbDeviceIDOutput = new byte[20];
                int cbDeviceOutBuffSize = pbDeviceIDOutput.Length;

                // Now, retrieve the device ID.
                GetDeviceUniqueID(pbApplicationData, pbApplicationData.Length, 1, pbDeviceIDOutput, ref cbDeviceOutBuffSize);

                StringBuilder sb = new StringBuilder();
                // Each byte is written in hex with no zero padding, so 0x0A gives "A" and 0xAB
                // gives "AB". The 20 bytes therefore make 20 to 40 characters, which fits the
                // VarChar(40) @DeviceID parameter.
                foreach (byte b in pbDeviceIDOutput)
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:X}", b);

                return sb.ToString();
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        /// <summary>
        /// Returns a connection that is already open; the caller owns it and must dispose it.
        /// </summary>
        public static SqlConnection CreateConnection()
        {
            SqlConnection con = new SqlConnection(Settings.Instance.ConnectionString);
            con.Open();
            return con;
        }
        /// <summary>
        /// spName runs as a stored procedure with the timeout from Settings.Instance.Timeout, and
        /// the caller adds any parameters.
        /// </summary>
        public static SqlCommand CreateCommand(string spName, SqlConnection connection)
        {
            SqlCommand comm = new SqlCommand(spName, connection);
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandTimeout = Settings.Instance.Timeout;
            return comm;
        }
    }
}
