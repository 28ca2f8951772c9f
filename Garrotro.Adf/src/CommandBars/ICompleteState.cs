namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Tells whether a document state counts as completed for a document class.
	/// </summary>
	public interface ICompleteState
	{
		bool CompareState(int toState);
	}
}
