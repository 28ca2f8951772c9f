using System;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// A window class of the configuration: its key, the frame window type that shows it, the
	/// window definition file, and the code compiled from that file's code node.
	/// </summary>
	public class WindowClass : IWindowClass
	{
		private readonly string key;
		private readonly string typeName;
		private readonly Uri baseUri;

		public WindowClass(XmlNode node)
		{
			key = node.Attributes["key"].Value;
			typeName = node.Attributes["type"].Value;
			baseUri = Resolver.ResolveUri(node.BaseURI, node.Attributes["uri"].Value);
		}

		public string Key
		{
			get { return key; }
		}

		public string TypeName
		{
			get { return typeName; }
		}

		public Uri BaseURI
		{
			get { return baseUri; }
		}

		public WindowClassCode Code { get; set; }
	}
}
