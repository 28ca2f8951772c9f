#region Dependencies

using System;
using System.Xml;

using Garrotro.Adf;
using Garrotro.Adf.Data;

#endregion

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Represents a collection of categories associated with a document.
	/// </summary>
	public class DocumentCategoryList : CategoryCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentCategoryList"/> class.
		/// </summary>
		/// <param name="dataItem">The <see cref="IDataItem"/> to which this list applies.</param>
		public DocumentCategoryList(IDataItem dataItem) : base(dataItem)
		{
			// State 0 means the document has never been saved, so there are no stored links to
			// load and the list starts empty.
			if (DataItem.State != DataItemState.New)
			{
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfDocumentCategoryBrowse"))
					{
						command.Connection = conn;
						command.Parameters["@DocumentID"].Value = dataItem["ID"];
						command.Parameters["@DocumentClass"].Value = dataItem["Class"];

						using (AdfDataReader reader = command.ExecuteReader())
						{
							Initialize(reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves this list to the database.
		/// An exception will be raised if Save is called on a brand new document.
		/// </summary>
        public void Save()
		{
			// Links are keyed by the document's ID and Class, which an unsaved document does not
			// yet have.
			if (DataItem.State == DataItemState.New)
				throw new InvalidOperationException(Properties.Resources.DocumentHasToBeSaved);

			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfDocumentCategoryUpdate"))
				{
					command.Connection = conn;
					command.Parameters["@DocumentID"].Value = DataItem["ID"];
					command.Parameters["@DocumentClass"].Value = DataItem["Class"];
					// The whole list is sent as XML, so the server can replace the stored links in
					// one call.
					command.Parameters["@Xml"].Value = GetXml();
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
