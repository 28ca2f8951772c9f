using System;
using System.IO;

namespace Garrotro.Adf.Logging
{
	/// <summary>
	/// Writes a log and a system log as text files named after the two logger names, in the
	/// folder of the logging configuration file. Extended entries are written only when extended
	/// logging is on.
	/// </summary>
	public class LoggerBase : ILogger
	{
		private readonly bool extended;
		private readonly string logPath;
		private readonly string sysLogPath;
		private static readonly object sync = new object();

		public LoggerBase(bool extended, string configFileFullPath, string loggerName, string sysLoggerName)
		{
			this.extended = extended;
			string folder = Path.GetDirectoryName(Path.GetFullPath(configFileFullPath));
			logPath = Path.Combine(folder, loggerName + ".log");
			sysLogPath = Path.Combine(folder, sysLoggerName + ".log");
		}

		private void Write(string path, string level, string text)
		{
			lock (sync)
				File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, text, Environment.NewLine));
		}

		private static string Source(string sourceType, string sourceMethod, string message)
		{
			return string.Format("{0}.{1}: {2}", sourceType, sourceMethod, message);
		}

		public virtual void Info(string sourceType, string sourceMethod, string message)
		{
			Write(logPath, "INFO", Source(sourceType, sourceMethod, message));
		}

		public virtual void InfoExtended(string sourceType, string sourceMethod, string message)
		{
			if (extended)
				Write(logPath, "INFO", Source(sourceType, sourceMethod, message));
		}

		public virtual void Warning(string sourceType, string sourceMethod, string message)
		{
			Write(logPath, "WARN", Source(sourceType, sourceMethod, message));
		}

		public virtual void WarningExtended(string sourceType, string sourceMethod, string message)
		{
			if (extended)
				Write(logPath, "WARN", Source(sourceType, sourceMethod, message));
		}

		public virtual void Error(Exception ex, string sourceType, string sourceMethod)
		{
			Write(logPath, "ERROR", Source(sourceType, sourceMethod, ex.ToString()));
		}

		public virtual void SysInfo(string sourceType, string sourceMethod, string message)
		{
			Write(sysLogPath, "INFO", Source(sourceType, sourceMethod, message));
		}

		public virtual void SysWarning(string sourceType, string sourceMethod, string message)
		{
			Write(sysLogPath, "WARN", Source(sourceType, sourceMethod, message));
		}

		public virtual void SysError(string sourceType, string sourceMethod, Exception ex)
		{
			Write(sysLogPath, "ERROR", Source(sourceType, sourceMethod, ex.ToString()));
		}

		public virtual void SysError(string sourceType, string sourceMethod, string message)
		{
			Write(sysLogPath, "ERROR", Source(sourceType, sourceMethod, message));
		}

		public virtual void LogMessage(string message)
		{
			Write(logPath, "INFO", message);
		}

		public virtual void LogMessage(LogLevel level, string message)
		{
			Write(logPath, level.ToString().ToUpperInvariant(), message);
		}

		public virtual void LogMessage(LogLevel level, string format, params object[] args)
		{
			Write(logPath, level.ToString().ToUpperInvariant(), string.Format(format, args));
		}

		public virtual void LogMessageWithLinesAfter(string message, int linesAfter)
		{
			Write(logPath, "INFO", message + new string('\n', linesAfter));
		}

		public virtual void ExtendedLogMessage(string message)
		{
			if (extended)
				Write(logPath, "INFO", message);
		}

		public virtual void ExtendedLogMessage(string message, params object[] args)
		{
			if (extended)
				Write(logPath, "INFO", string.Format(message, args));
		}

		public virtual void ExtendedLogMessageWithLinesAfter(string message, int linesAfter)
		{
			if (extended)
				Write(logPath, "INFO", message + new string('\n', linesAfter));
		}

		public virtual void LogError(Exception ex)
		{
			Write(logPath, "ERROR", ex.ToString());
		}

		public virtual void LogError(Exception ex, string additionalMessage)
		{
			Write(logPath, "ERROR", additionalMessage + Environment.NewLine + ex);
		}

		public virtual void LogSysError(Exception ex)
		{
			Write(sysLogPath, "ERROR", ex.ToString());
		}
	}
}
