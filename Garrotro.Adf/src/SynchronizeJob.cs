namespace Garrotro.Adf
{
	public delegate void SynchronizeJob(object argument);
}
