using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// The data item of a document type described by the application definition (its
	/// datasource); it can be given categories.
	/// </summary>
	public class DataDocument : DataItemBase, IDataItemWithCategories
	{
		private DocumentCategoryList categories;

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
		/// The categories of the document, read once; changes to them are stored when the document
		/// is saved, and the next read gets the stored ones.
		/// </summary>
		public DocumentCategoryList Categories
		{
			get
			{
				if (categories == null)
					categories = new DocumentCategoryList(this);
				return categories;
			}
		}

		protected override void OnSaved(EventArgs e)
		{
			if (categories != null)
			{
				categories.Save();
				categories = null;
			}
			base.OnSaved(e);
		}
	}
}
