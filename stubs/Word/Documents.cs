// Stand-in for Word's Documents: a new document starts with the text of its template file.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public class Documents
	{
		private readonly List<Document> documents = new List<Document>();

		public int Count
		{
			get { return documents.Count; }
		}

		public Document Add(string template = null)
		{
			Document document = new Document(this, string.IsNullOrEmpty(template) ? string.Empty : File.ReadAllText(template));
			documents.Add(document);
			return document;
		}

		public Document Open(string fileName)
		{
			Document document = new Document(this, File.ReadAllText(fileName));
			document.FullName = fileName;
			documents.Add(document);
			return document;
		}

		internal void Remove(Document document)
		{
			documents.Remove(document);
		}

		internal void Clear()
		{
			documents.Clear();
		}
	}
}
