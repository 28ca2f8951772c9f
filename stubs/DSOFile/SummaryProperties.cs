// Stand-in for DSOFile: the summary properties of a file that the callers use (see OleDocumentPropertiesClass.cs).
using System.Xml.Linq;

namespace DSOFile
{
	public class SummaryProperties
	{
		readonly XElement root;
		readonly XName category, comments, subject;

		internal SummaryProperties(XElement root, XName category, XName comments, XName subject)
		{
			this.root = root;
			this.category = category;
			this.comments = comments;
			this.subject = subject;
		}

		public string Category
		{
			get { return (string)root.Element(category); }
			set { root.SetElementValue(category, value); }
		}

		public string Comments
		{
			get { return (string)root.Element(comments); }
			set { root.SetElementValue(comments, value); }
		}

		public string Subject
		{
			get { return (string)root.Element(subject); }
			set { root.SetElementValue(subject, value); }
		}
	}
}
