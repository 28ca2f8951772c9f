// Stand-in for Word's Document: its text, saved as a plain text file. Spelling is checked by
// Word's dialog, which the stand-in does not have: the text stays as it is.
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		private readonly Documents owner;

		internal Document(Documents owner, string text)
		{
			this.owner = owner;
			Content = new Range(text);
		}

		public Range Content { get; private set; }

		public string FullName { get; internal set; }

		public void CheckSpelling()
		{
		}

		public void SaveAs2(string fileName)
		{
			File.WriteAllText(fileName, Content.Text);
			FullName = fileName;
		}

		public void Close(bool saveChanges = false)
		{
			if (saveChanges && FullName != null)
				File.WriteAllText(FullName, Content.Text);
			owner.Remove(this);
		}
	}
}
