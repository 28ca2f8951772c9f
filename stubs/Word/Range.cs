// Stand-in for Word's Range: the text of the whole document.
namespace Microsoft.Office.Interop.Word
{
	public class Range
	{
		internal Range(string text)
		{
			Text = text;
		}

		public string Text { get; set; }

		public int LanguageID { get; set; }

		public void InsertAfter(string text)
		{
			Text += text;
		}
	}
}
