using System;
using System.Collections.Generic;
using System.Xml;

namespace Garrotro.ProjectMate
{
	public class ApplicationComponentCollection : List<ApplicationComponent>
	{
		internal ApplicationComponentCollection(ApplicationSetupParameters parent, XmlNode root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}

			foreach (XmlNode node in root.SelectNodes("component"))
			{
				this.Add(new ApplicationComponent(parent, node));
			}
		}
	}
}
