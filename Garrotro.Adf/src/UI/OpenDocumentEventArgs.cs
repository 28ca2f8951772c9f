using System;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Raised after a lookup control opened the window of its document.
	/// </summary>
	public class OpenDocumentEventArgs : EventArgs
	{
		private readonly IDataItem dataItem;

		public OpenDocumentEventArgs(IDataItem dataItem)
		{
			this.dataItem = dataItem;
		}

		public IDataItem DataItem
		{
			get { return dataItem; }
		}
	}
}
