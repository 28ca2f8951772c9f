using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A page button of a presentation bar: shows the link's text and image; Filtered marks a
	/// page whose list is filtered.
	/// </summary>
	public class PresentationBarButton : ToolStripButton
	{
		private readonly Link link;
		private bool filtered;

		public PresentationBarButton(Link link)
		{
			this.link = link;
			Text = link.Text;
			Image = link.SmallImage;
			DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		}

		public Link Link
		{
			get { return link; }
		}

		public bool Filtered
		{
			get { return filtered; }
			set
			{
				if (filtered != value)
				{
					filtered = value;
					Text = filtered ? link.Text + Properties.Resources.Filtered : link.Text;
				}
			}
		}
	}
}
