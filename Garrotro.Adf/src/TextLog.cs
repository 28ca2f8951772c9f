using System;
using System.IO;
using System.Windows.Forms;

namespace Garrotro.Adf
{
	/// <summary>
	/// The application's text log (log.txt in the user's application data folder).
	/// </summary>
	public static class TextLog
	{
		private static readonly object sync = new object();

		public static string FileName
		{
			get { return Path.Combine(Application.LocalUserAppDataPath, "log.txt"); }
		}

		public static void LogMessage(string message)
		{
			try
			{
				lock (sync)
					File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
			}
			catch (IOException)
			{
			}
		}

		public static void LogError(Exception ex)
		{
			LogMessage(ex.ToString());
		}
	}
}
