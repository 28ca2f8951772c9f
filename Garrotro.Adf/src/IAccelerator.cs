namespace Garrotro.Adf
{
	/// <summary>
	/// A web accelerator: a search or translation site that the selected text is sent to.
	/// </summary>
	public interface IAccelerator
	{
		string Name { get; }
		string Category { get; }
		string Text { get; }
		CommandID CommandID { get; }
		bool Enabled { get; set; }
		bool ByDefault { get; set; }
	}
}
