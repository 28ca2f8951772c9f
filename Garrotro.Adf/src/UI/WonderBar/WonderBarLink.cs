namespace Garrotro.Adf.UI.WonderBar
{
	/// <summary>A first-level link of a navigator button.</summary>
	public class WonderBarLink
	{
		private readonly Link link;

		internal WonderBarLink(Link link)
		{
			this.link = link;
		}

		public Link Link
		{
			get { return link; }
		}

		public string Text
		{
			get { return link.Text; }
		}
	}
}
