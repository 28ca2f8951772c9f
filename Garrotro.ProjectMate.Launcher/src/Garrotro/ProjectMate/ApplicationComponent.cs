using System;
using System.Xml;
using System.IO;

namespace Garrotro.ProjectMate
{
	/// <summary>
	/// One zip of the setup: &lt;component name="..." source="file.zip" destination="folder"/&gt;,
	/// unpacked into the version folder of the application.
	/// </summary>
	public class ApplicationComponent
	{
		string name;
		string source;
		string destination;
		ApplicationSetupParameters parent;

		internal ApplicationComponent(ApplicationSetupParameters parent, XmlNode root)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			this.parent = parent;
			this.name = root.Attributes["name"].Value;
			this.source = root.Attributes["source"].Value;
			this.destination = root.Attributes["destination"].Value;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string Destination
		{
			get
			{
				return this.destination;
			}
		}

		public Version Version
		{
			get
			{
				return this.parent.Version;
			}
		}

		public string DestinationDirectory
		{
			get
			{
				return Path.Combine(this.parent.DestinationDirectory, this.Destination);
			}
		}

		public Uri SourceUri
		{
			get
			{
				return new Uri(string.Format("{0}/{1}", this.parent.SourceUri, this.source));
			}
		}
	}
}
