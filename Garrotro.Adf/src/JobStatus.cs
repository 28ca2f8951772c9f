namespace Garrotro.Adf
{
	public enum JobStatus
	{
		InProgress,
		Completed,
		Canceled,
		Error
	}
}
