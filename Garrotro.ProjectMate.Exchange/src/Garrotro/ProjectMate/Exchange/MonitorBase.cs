namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// A mailbox monitor: a pass calls Initialize, then DoWork, which tells whether it found anything to do.
	/// </summary>
	public abstract class MonitorBase
	{
		protected virtual void Initialize()
		{
		}

		protected abstract bool DoWork();
	}
}
