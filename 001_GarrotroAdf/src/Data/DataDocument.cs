using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// The data item of a document type described by the application definition (its
	/// datasource); it can be given categories.
	/// </summary>
	public class DataDocument : DataItemBase, IDataItemWithCategories
	{
		public DataDocument(IContext context, object[] id, Guid guid) : base(context, id, guid)
		{
		}

		public DataDocument(IContext context, Guid guid) : base(context, guid)
		{
		}

		public DataDocument(IContext context, IDataItem dataItem, Guid guid) : base(context, dataItem, guid)
		{
		}

		/// <summary>
		/// The categories stored for the document, read each time.
		/// </summary>
		public DocumentCategoryList Categories
		{
			get { return new DocumentCategoryList(this); }
		}
	}
}
