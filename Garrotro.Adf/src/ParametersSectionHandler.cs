using System.Collections.Specialized;
using System.Configuration;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Reads the program's "parameters" configuration section: each attribute (config,
	/// startupmaster, ...) is a default of the command-line argument of that name.
	/// </summary>
	public class ParametersSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			StringDictionary result = new StringDictionary();
			foreach (XmlAttribute attribute in section.Attributes)
				result[attribute.Name] = attribute.Value;
			return result;
		}
	}
}
