// Stand-in for WSE 3.0 (Microsoft.Web.Services3): the microsoft.web.services3 configuration section,
// kept as its XML.
using System.Configuration;
using System.Xml;

namespace Microsoft.Web.Services3.Configuration
{
	public class WebServicesConfiguration : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			return section;
		}
	}
}
