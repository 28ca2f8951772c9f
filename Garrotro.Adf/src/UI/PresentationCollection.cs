using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The presentations loaded so far, by the absolute URI of their file, so that each file is
	/// read once. A presentation added here gets a Guid made from that URI, so the settings and
	/// layouts kept under its Guid are found again in the next session.
	/// </summary>
	public sealed class PresentationCollection
	{
		private static readonly PresentationCollection instance = new PresentationCollection();

		private readonly Dictionary<string, Presentation> items = new Dictionary<string, Presentation>(StringComparer.OrdinalIgnoreCase);

		private PresentationCollection()
		{
		}

		public static PresentationCollection Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The presentation read from the URI, or null.
		/// </summary>
		public Presentation this[string absoluteUri]
		{
			get
			{
				Presentation presentation;
				items.TryGetValue(absoluteUri, out presentation);
				return presentation;
			}
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Add(Presentation presentation)
		{
			string uri = presentation.Link.Uri.AbsoluteUri;
			using (MD5 md5 = MD5.Create())
			{
				presentation.GuidInternal = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(uri.ToLowerInvariant())));
			}
			items[uri] = presentation;
		}
	}
}
