namespace Garrotro.Adf.Logging
{
	public enum LogLevel
	{
		Info,
		Warning,
		Error
	}
}
