namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// Binary content stored by chunks.
	/// </summary>
	public abstract class Blob
	{
		public abstract void Write(byte[] buffer, int offset, int count);
	}
}
