namespace Garrotro.Adf.Logging
{
	public interface ILogger
	{
		void LogMessage(LogLevel level, string format, params object[] args);
	}
}
