using System.Xml;
using Garrotro.Adf.UI.InfoPanel.Panels;

namespace Garrotro.Adf.UI.InfoPanel
{
	/// <summary>
	/// The info panels of a presentation, read from its infopanel node:
	/// panel[@type='information'] and panel[@type='reminder'].
	/// </summary>
	internal class InfoPanelManager : IInfoPanelManager
	{
		private readonly InformationPanel informationPanel;
		private readonly ReminderPanel reminderPanel;

		internal InfoPanelManager(XmlNode node)
		{
			if (node != null)
			{
				XmlNode panelNode = node.SelectSingleNode("panel[@type='information']");
				if (panelNode != null)
				{
					informationPanel = new InformationPanel(panelNode);
				}
				panelNode = node.SelectSingleNode("panel[@type='reminder']");
				if (panelNode != null)
				{
					reminderPanel = new ReminderPanel(panelNode);
				}
			}
		}

		public bool UseInformationPanel
		{
			get { return informationPanel != null && informationPanel.UsePanel; }
		}

		public bool UseReminderPanel
		{
			get { return reminderPanel != null && reminderPanel.UsePanel; }
		}
	}
}
