/*
 * Writes a plain-text log, PjmSync.log, in the application data folder. Every call opens the file
 * through OpenLogFile, writes one entry and closes it, so no writer stays open between calls. The
 * file holds only the current day: a file created on an earlier day is deleted and replaced by a
 * new one headed with the app name, the time and OS details. Write failures are ignored, except in
 * LogError, which then shows the exception in a message box.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;


namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
	/// Provides writing into log files.
	/// </summary>
	public sealed class TextLog
    {
        /// <summary>
		/// Return current log file name.
		/// </summary>
		public static string FileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PjmSync.log");
            }
        }
        /// <summary>
        /// Returns a writer that the caller must close. It appends when the existing file was
        /// created today; otherwise it starts a new file with a header.
        /// </summary>
        private static StreamWriter OpenLogFile()
        {
            StreamWriter result = null;

            Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PjmSync_*.log");

            if (File.Exists(FileName))
            {
                // Example: a file created yesterday fails the first test and is deleted, so result
                // stays null and a new file is created below.
                if ((File.GetCreationTime(FileName).Date >= DateTime.Today) && (File.GetCreationTime(FileName).Date < DateTime.Today.AddDays(1)))
                {
                    result = File.AppendText(FileName);
                }
                else
                {
                    File.Delete(FileName);
                }
            }
            if (result == null)
            {
                result = File.CreateText(FileName);
                string platformId;

                platformId = "Smartphone";

                // The header line holds the full app name and the current time between dashes,
                // followed by an Operating System block with platform and version.
                result.WriteLine("------------------------------------ {0} {1} ------------------------------------",
                    "Garrotro.ProjectMate.PjmSync." + platformId, DateTime.Now);

                StringBuilder sb = new StringBuilder();

                sb.Append("\r\n");

                sb.Append("Operating System\r\n");
                sb.Append("----------------\r\n");

                sb.Append(string.Format("Platform: {0}\r\nVersion: {1}\r\n\r\n",
                        Environment.OSVersion.Platform, Environment.OSVersion.Version));

                result.Write(sb);
            }
            return result;
        }
        /// <summary>
        /// Logs a message to log file.
        /// </summary>
        /// <param name="format">Composite format string.</param>
        /// <param name="args">Array of objects to format.</param>
        public static void LogMessage(string format, params object[] args)
        {
            // args are merged by string.Format before logging, so braces in format must follow
            // composite-format syntax.
            LogMessage(string.Format(format, args));
        }
        /// <summary>
        /// Logs a message to log file.
        /// </summary>
        /// <param name="message">Message to write (new line is appended at the end).</param>
        public static void LogMessage(string message)
        {
            StreamWriter sw = null;
            // Any exception from opening or writing is ignored, and the inner finally still closes
            // the writer when WriteLine fails.
            try
            {
                sw = OpenLogFile();
                try
                {
                    // Each entry starts with the short date and the time to milliseconds, such as
                    // 14:03:07.250, both taken from one DateTime.Now.
                    sw.WriteLine("{0:d} {0:HH:mm:ss.fff} {1}", DateTime.Now, message);
                }
                finally
                {
                    sw.Close();
                }
            }
            catch
            {
            }
        }
        /// <summary>
		/// Logs SqlComand to log file before command executing.
		/// </summary>
		/// <param name="command">Command to log.</param>
        public static void LogSqlCommandBeforeExec(System.Data.IDbCommand command)
        {
            // Writes CommandText and each parameter's name, direction and value as one entry.
            // Values are formatted with ToString, so a DBNull value shows as empty text.
            StringBuilder sb = new StringBuilder();
            sb.Append("SqlCommand dump before execution\r\n");
            sb.Append(string.Format("CommandText = {0}\r\n", command.CommandText));
            for (int i = 0; i < command.Parameters.Count; i++)
            {
                System.Data.IDataParameter param = (System.Data.IDataParameter)(command.Parameters[i]);
                sb.Append(string.Format("\t Parameter {0} {2} = {1}\r\n", param.ParameterName, param.Value, param.Direction));
            }
            LogMessage(sb.ToString());
        }
        /// <summary>
		/// Logs SqlComand to log file after command executing.
		/// </summary>
		/// <param name="command">Command to log.</param>
        public static void LogSqlCommandAfterExec(System.Data.IDbCommand command)
        {
            // Same layout as LogSqlCommandBeforeExec under a different heading, so values set by
            // execution, such as output parameters, can be recorded.
            StringBuilder sb = new StringBuilder();
            sb.Append("SqlCommand dump after execution\r\n");
            sb.Append(string.Format("CommandText = {0}\r\n", command.CommandText));
            for (int i = 0; i < command.Parameters.Count; i++)
            {
                System.Data.IDataParameter param = (System.Data.IDataParameter)(command.Parameters[i]);
                sb.Append(string.Format("\t Parameter {0} {2} = {1}\r\n", param.ParameterName, param.Value, param.Direction));
            }
            LogMessage(sb.ToString());
        }
        /// <summary>
        /// Logs an exception to log file.
        /// </summary>
        /// <param name="ex">Exception to log.</param>
        public static void LogError(Exception ex)
        {
            StreamWriter sw = null;
            try
            {
                sw = OpenLogFile();
                try
                {
                    // SQL errors log the number, state, severity (SqlException.Class) and message.
                    // Then each SqlError is numbered from 1 by the pre-increment, and the full
                    // exception text is written between marker lines.
                    if (ex is SqlException)
                    {
                        SqlException sqlEx = (SqlException)ex;
                        sw.WriteLine("{0:d} {0:t} Error {1} (state: {2}, severity: {3}) {4}\r\n", DateTime.Now,
                            sqlEx.Number, sqlEx.State, sqlEx.Class, sqlEx.Message);
                        sw.WriteLine(">>-------------------------\r\n");
                        int i = 0;
                        foreach (SqlError sqlError in sqlEx.Errors)
                        {
                            sw.WriteLine("\t>> {1}: {0}\r\n", sqlError.ToString(), ++i);
                        }
                        sw.WriteLine(sqlEx);
                        sw.WriteLine("<<-------------------------\r\n");
                    }
                    else
                    {
                        // Other exceptions log their Message and then ToString, which includes the
                        // type and stack trace, between the same markers.
                        sw.WriteLine("{0:d} {0:t} {1}\r\n" +
                            ">>-------------------------\r\n" +
                            "{2}\r\n" +
                            "<<-------------------------\r\n", DateTime.Now, ex.Message, ex.ToString());
                    }
                }
                finally
                {
                    sw.Close();
                }
            }
            catch
            {
                // If the log cannot be written, the exception text is shown in a message box
                // instead.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Logs the current import settings.
        /// </summary>
        public static void LogSettingsInfo()
        {
            try
            {
                // The whole block is built before the file is opened, so a failure while reading
                // Settings.Instance writes nothing, and every exception is ignored.
                StringBuilder sb = new StringBuilder();

                sb.Append("Import Settings\r\n");
                sb.Append("---------------\r\n");

                sb.Append(string.Format("UserName: {0}\r\n", Settings.Instance.UserName));
                sb.Append(string.Format("Database: {0}\r\n", Settings.Instance.Database));
                sb.Append(string.Format("Server: {0}\r\n", Settings.Instance.Server));
                sb.Append(string.Format("Timeout: {0}\r\n", Settings.Instance.Timeout));
                sb.Append("\r\n");

                sb.Append(string.Format("AutoImport: {0}\r\n", Settings.Instance.AutoImport));
                sb.Append(string.Format("Create deleted: {0}\r\n", Settings.Instance.CreateDeleted));
                sb.Append(string.Format("Export time entries: {0}\r\n", Settings.Instance.ExportTimeEntry));
                sb.Append("\r\n");

                StreamWriter sw = null;
                sw = OpenLogFile();
                try
                {
                    sw.Write(sb);
                }
                finally
                {
                    sw.Close();
                }
            }
            catch { }
        }
    }
}
