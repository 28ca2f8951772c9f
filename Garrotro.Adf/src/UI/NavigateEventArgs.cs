/*
 * Immutable event data pairing a Link with a flag for whether to open it in a new window.
 */
using System;

namespace Garrotro.Adf.UI
{
	public class NavigateEventArgs : EventArgs
	{
		private Link	link;
		private bool	openInNewWindow;

		/// <summary>
		/// Without a flag, opening in a new window defaults to true.
		/// </summary>
		public NavigateEventArgs(Link link) : this(link, true)
		{
		}

		public NavigateEventArgs(Link link, bool openInNewWindow)
		{
			this.link = link;
			this.openInNewWindow = openInNewWindow;
		}

		public Link Link { get { return link; } }
		public bool OpenInNewWindow { get { return openInNewWindow; } }
	}
}
