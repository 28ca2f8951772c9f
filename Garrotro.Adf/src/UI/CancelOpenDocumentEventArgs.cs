using System;
using System.ComponentModel;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Raised before a lookup control opens the document with the given type and ID; Cancel
	/// stops it.
	/// </summary>
	public class CancelOpenDocumentEventArgs : CancelEventArgs
	{
		private readonly Guid documentGuid;
		private readonly object[] id;

		public CancelOpenDocumentEventArgs(Guid documentGuid, object[] id)
		{
			this.documentGuid = documentGuid;
			this.id = id;
		}

		public Guid DocumentGuid
		{
			get { return documentGuid; }
		}

		public object[] ID
		{
			get { return id; }
		}
	}
}
