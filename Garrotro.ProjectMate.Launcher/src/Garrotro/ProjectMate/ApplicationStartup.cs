/*
 * Reads the startup element of the setup XML and locates the assembly to launch inside the
 * parent's installed version directory.
 */
using System;
using System.Xml;
using System.IO;

namespace Garrotro.ProjectMate
{
	public class ApplicationStartup
	{
		string executeAssembly;
		ApplicationSetupParameters parent;

		internal ApplicationStartup(ApplicationSetupParameters parent, XmlNode root)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			if (root == null)
			{
				throw new ArgumentNullException("root");
			}

			this.parent = parent;
			// A missing executeAssembly element or name attribute makes the next lines throw
			// NullReferenceException.
			XmlNode executeAssemblyNode = root.SelectSingleNode("executeAssembly");
			XmlAttribute nameAttribute = executeAssemblyNode.Attributes["name"];
			executeAssembly = nameAttribute.Value;
		}
		
		public ApplicationSetupParameters Parent
		{
			get
			{
				return this.parent;
			}
		}

		public string ExecuteAssemblyName
		{
			get
			{
				return this.executeAssembly;
			}
		}

		public string ExecuteAssemblyPath
		{
			get
			{
				// Computed on every read, so it follows the parent's current DestinationDirectory.
				return Path.Combine(Parent.DestinationDirectory, ExecuteAssemblyName);
			}
		}
	}
}
