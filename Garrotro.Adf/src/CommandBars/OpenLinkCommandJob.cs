using System;
using System.Diagnostics;
using System.Xml;
using Garrotro.Adf.WebBrowser;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Opens the address @url in the browser of type @browser (an IWebBrowser), or in the
	/// system's default browser when none is given.
	/// </summary>
	public class OpenLinkCommandJob : CommandJobBase
	{
		[XmlObjectField("@url", XmlFieldNodeFlags.Required)]
		private string url;
		[XmlObjectField("@browser", "")]
		private string browser;

		public OpenLinkCommandJob(XmlNode node)
			: base(node)
		{
		}

		protected override void Execute(IContext context, CommandEventArgs e)
		{
			if (browser.Length == 0)
				Process.Start(url);
			else
				((IWebBrowser)Activator.CreateInstance(Common.ResolveType(browser))).OpenLink(url);
			e.Handled = true;
		}
	}
}
