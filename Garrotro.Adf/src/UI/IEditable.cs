namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A control with editable rows that are saved by EndEdit.
	/// </summary>
	public interface IEditable
	{
		bool Dirty { get; }

		void EndEdit();
	}
}
