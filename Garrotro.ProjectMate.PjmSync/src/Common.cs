using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.PjmSync
{
    internal static class Common        //-V3024
    {
        #region Native functions

        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID([In] byte[] pbApplicationData,
                                                    int cbApplicationData,
                                                    int dwDeviceIDVersion,
                                                    [In, Out] byte[] pbDeviceIDOutput,
                                                    [In, Out] ref int pcbDeviceIDOutput);

        // for playing sounds
        [DllImport("OSSVCS.DLL", SetLastError = true)]
        public static extern int PlayEventSound(string eventType, int volume);

        // for stopping play sounds
        [DllImport("OSSVCS.DLL", SetLastError = true)]
        public static extern int StopEventSounds(string eventType);

        #endregion

        /// <summary>
        /// 'Yes,No' - button.
        /// </summary>
        /// <param name="text">Text of question.</param>
        /// <returns>Yes - The 'Yes' button  was pressed. No - the 'No' button was pressed.</returns>
        public static DialogResult Question(string text)
        {
            // The Yes button is the default choice.
            return MessageBox.Show(text, "PjmSync", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The 'OK' button.
        /// </summary>
        /// <param name="text">Text of message.</param>
        public static void Message(string text)
        {
            MessageBox.Show(text, "PjmSync", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        public static void ShowError(Exception ex)
        {
            string msg;
            // SQL errors show only the error number through a resource format string; the full
            // exception goes to the log.
            if (ex is SqlException)
            {
                SqlException se = (SqlException)ex;
                msg = string.Format(
                    Properties.Resources.SqlErrorMessage, se.Number);
            }
            else
            {
                msg = ex.Message;
            }

            MessageBox.Show(msg, "PjmSync", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            TextLog.LogError(ex);
        }

        /// <summary>
        /// Device identifier.
        /// </summary>
        public static string GetDevID()
        {
            string result;
            try
            {
                byte[] guidArray, deviceID;
                int requiredBufferSize;
                // This fixed GUID is passed as application data, so the device returns an id
                // specific to this application that stays the same across runs.
                Guid guid = new Guid("A307BE65-A21F-4f38-B8BF-FC9673E6F6C9");
                result = string.Empty;

                // Convert the GUID into an array of Bytes
                guidArray = guid.ToByteArray();

                // Create a byte array for the unique device ID
                deviceID = new byte[20];

                // The size needs to be specified in bytes
                requiredBufferSize = deviceID.Length;

                // Make the call to GetDeviceUniqueID
                int num = GetDeviceUniqueID(guidArray, guidArray.Length, 1, deviceID, ref requiredBufferSize);
                StringBuilder stringBuilder = new StringBuilder();

                // use StringBuilder to make easy appended string
                foreach (byte b in deviceID)
                {
                    // "{0:X}" has no padding, so bytes below 0x10 give one digit. For example,
                    // bytes 0x0A,0x1B give "A1B" rather than "0A1B". The return code in num is
                    // never checked.
                    stringBuilder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:X}", b);
                }

                // build the final string
                result = stringBuilder.ToString();
            }
            catch (DllNotFoundException)
            {
                // Off the device (no coredll) the id is the DeviceID value beside the settings, else the machine name.
                result = (string)Microsoft.Win32.Registry.GetValue(Settings.keyName, "DeviceID", null) ?? Environment.MachineName;
            }
            catch (Exception ex)
            {
                // On failure the exception text is returned as the device id, and callers send it
                // to the server like any other id.
                result = ex.ToString();
            }

            return result;
        }


        public static SqlConnection CreateConnection()
        {
            SqlConnection c = new SqlConnection(Settings.Instance.ConnectionString);
            // Returns an open connection, so the caller must dispose it.
            c.Open();
            return c;
        }

        public static SqlCommand CreateCommand(string spName, SqlConnection connection)
        {
            SqlCommand c = new SqlCommand(spName, connection);
            c.CommandType = CommandType.StoredProcedure;
            // The timeout comes from settings for every stored procedure call.
            c.CommandTimeout = Settings.Instance.Timeout;
            return c;
        }
    }
}
