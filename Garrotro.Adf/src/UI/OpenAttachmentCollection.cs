using System.Collections.ObjectModel;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The attachments a frame window has opened.
	/// </summary>
	public class OpenAttachmentCollection : Collection<OpenAttachmentEntry>
	{
		private readonly FrameWindowBase owner;

		public OpenAttachmentCollection(FrameWindowBase owner)
		{
			this.owner = owner;
		}
	}
}
