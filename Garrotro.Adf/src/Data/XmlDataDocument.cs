using System;
using Garrotro.Adf;
using System.Data.SqlClient;
using System.Data;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Provides a base class for document items that provide an <see cref="IDataProvider"/>
	/// and <see cref="DataEngine"/> for accessing Xml data from a database engine.
	/// </summary>
	public class XmlDataDocument : DataDocument
	{
		/// <summary>
		/// Initializes a new instance with the specified identifier and context.
		/// </summary>
		/// <param name="context">This object's design context.</param>
		/// <param name="id">A value that specifies this item's identifier.</param>
		/// <param name="guid">A value that specifies this item's globally unique identifier.</param>
		public XmlDataDocument(IContext context, object[] id, Guid guid)
			: base(context, id, guid)
		{ }

		/// <summary>
		/// Initializes a new instance with the specified context.
		/// </summary>
		/// <param name="context">This object's design context.</param>
		/// <param name="guid">A value that specifies this item's globally unique identifier.</param>
		public XmlDataDocument(IContext context, Guid guid)
			: base(context, guid)
		{ }

		/// <summary>
		/// Initializes a new instance using the specified source item to copy data from.
		/// </summary>
		/// <param name="context">This object's design context.</param>
		/// <param name="dataItem">This instance's source data item.</param>
		/// <param name="guid">A value that specifies this item's globally unique identifier.</param>
		public XmlDataDocument(IContext context, IDataItem dataItem, Guid guid)
			: base(context, dataItem, guid)
		{ }

		/// <summary>
		/// Writes this item's data back to the database. If <c>forced</c> is <b>True</b>,
		/// the item will be saved anyway even if the data hasn't been modified.
		/// </summary>
		protected override void Save(bool forced)
		{
			// The owning document is found by this item's Guid, and its data provider supplies the
			// insert or update command.
			Document document = App.DocumentManager.Documents[Guid];

			AdfCommand command;
			// A null ID means the item has never been stored, so it is inserted; any ID means it
			// is updated.
			if (ID == null)
			{
				command = (AdfCommand)
					document.DataProvider.GetCommand(DataCommandRole.Insert);
			}
			else
			{
				command = (AdfCommand)
					document.DataProvider.GetCommand(DataCommandRole.Update);
			}

			// The whole data set is sent as one XML string, so the command must define an @Xml
			// parameter.
			command.Parameters["@Xml"].Value = DataSet.GetXml();

			SqlParameter forcedParameter;
			if (forced)
			{
				// The parameter is added only when the command lacks it, so a command that already
				// has @Forced never gets a second one.
				if (!command.Parameters.Contains("@Forced"))
				{
					forcedParameter = command.Parameters.Add("@Forced", SqlDbType.Int, 4, null);
				}
				else
				{
					forcedParameter = command.Parameters["@Forced"];
				}

				forcedParameter.Value = 1;
			}

			// Clone the data set.
			DataSet saveDataSet = this.dataset.Clone();

			// Execute the command and return the new data.
			this.ExecuteDataSet(saveDataSet, command);

			// Replace the current data set with the new one.
			this.dataset = saveDataSet;

			// The result must have at least one table with a row holding a Guid column; an empty
			// result throws here, after the data set has already been replaced.
			CheckGuid((Guid)this.dataset.Tables[0].Rows[0]["Guid"]);
		}
	}
}
