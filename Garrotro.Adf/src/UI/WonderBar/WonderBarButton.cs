using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.WonderBar
{
	/// <summary>
	/// A navigator button: a top-level link of the link manager whose child links the navigator
	/// lists while the button is selected.
	/// </summary>
	public class WonderBarButton : Button
	{
		private readonly WonderBar owner;
		private readonly Link link;
		private readonly List<WonderBarLink> links = new List<WonderBarLink>();
		private WonderBarLink selectedLink;
		private Link selectedDescendant;

		internal WonderBarButton(WonderBar owner, Link link, Predicate predicate)
		{
			this.owner = owner;
			this.link = link;
			Text = link.Text;
			Image = link.SmallImage;
			ImageAlign = ContentAlignment.MiddleLeft;
			TextAlign = ContentAlignment.MiddleLeft;
			TextImageRelation = TextImageRelation.ImageBeforeText;
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			Dock = DockStyle.Bottom;
			Height = 28;
			TabStop = false;
			if (link.Links != null)
			{
				foreach (Link child in link.Links)
				{
					if (WonderBar.IsShown(child, predicate))
						links.Add(new WonderBarLink(child));
				}
			}
		}

		public Link Link
		{
			get { return link; }
		}

		public IList<WonderBarLink> Links
		{
			get { return links.AsReadOnly(); }
		}

		public WonderBarLink SelectedLink
		{
			get { return selectedLink; }
		}

		internal Link SelectedDescendant
		{
			get { return selectedDescendant; }
		}

		/// <summary>Selects and opens the child link at the index.</summary>
		public void SelectLink(int index)
		{
			SelectLink(links[index], null);
		}

		/// <summary>Selects and opens the first child link with the tag; does nothing without one.</summary>
		public void SelectLink(string tag)
		{
			WonderBarLink item = links.Find(l => l.Link.Tag == tag);
			if (item != null)
				SelectLink(item, null);
		}

		/// <summary>
		/// Opens a first-level link, or one of its descendants. A descendant of a link that has a
		/// presentation of its own is opened through that link (as its chained link); any other
		/// descendant is opened by itself.
		/// </summary>
		internal void SelectLink(WonderBarLink item, Link descendant)
		{
			selectedLink = item;
			selectedDescendant = descendant;
			Link target = item.Link;
			if (descendant != null)
			{
				if (target.OriginalUri.Length > 0)
					target.ChainLink = descendant;
				else
					target = descendant;
			}
			owner.ShowSelection(this);
			if (target.OriginalUri.Length > 0 || target.ChainLink != null)
				target.Navigate();
		}

		/// <summary>Opens the selected link again, the first one when none was selected.</summary>
		internal void Open()
		{
			if (selectedLink != null)
				SelectLink(selectedLink, selectedDescendant);
			else if (links.Count > 0)
				SelectLink(0);
			else if (link.OriginalUri.Length > 0)
				link.Navigate();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			owner.SelectedButton = this;
		}
	}
}
