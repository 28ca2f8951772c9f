// Stand-in for DSOFile: the custom properties of a file (see OleDocumentPropertiesClass.cs).
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace DSOFile
{
	public class CustomProperties : IEnumerable
	{
		readonly XElement root;

		internal CustomProperties(XElement root)
		{
			this.root = root;
		}

		public IEnumerator GetEnumerator()
		{
			return root.Elements(OleDocumentPropertiesClass.Custom + "property").Select(e => new CustomProperty(e)).ToList().GetEnumerator();
		}
	}
}
