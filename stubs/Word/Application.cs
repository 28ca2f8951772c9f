// Stand-in for Word's Application: holds the open documents.
namespace Microsoft.Office.Interop.Word
{
	public class Application
	{
		public Application()
		{
			Documents = new Documents();
		}

		public Documents Documents { get; private set; }

		public bool Visible { get; set; }

		public void Quit()
		{
			Documents.Clear();
		}
	}
}
