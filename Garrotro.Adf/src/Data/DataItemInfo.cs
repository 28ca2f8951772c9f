using System;
using System.Data;
using System.ComponentModel;
using Garrotro.Adf;

namespace Garrotro.Adf.Data {
	/// <summary>
	/// Represents a lightweight data item.
	/// </summary>
	public sealed class DataItemInfo: IDataItem {

		private DataSet dataset;
		private Document document;
		private IContext context;
		private EventHandler requeryCompleted;

		public DataItemInfo(IContext context, Object[] id, Guid guid) {
			// The document is looked up by the given GUID first; Requery may later switch it to
			// the GUID found in the record.
			this.document = App.DocumentManager.Documents[guid];
			this.context = context;
			this.dataset = this.Retrieve(id);
		}

		private AdfCommand GetRetrieveCommand() {
			IDataItem dataItem = null;
			if (this.context != null)
				dataItem = this.context.SelectedItem;
			if (dataItem == null)
				return this.document.DataProvider.GetCommand(DataCommandRole.Retrieve);
			else
				return this.document.DataProvider.GetCommand(DataCommandRole.Retrieve, dataItem.Guid);
		}

		private DataSet Retrieve(IDataItem dataItem) {
			using (AdfCommand command = this.GetRetrieveCommand()) {
				// The DataProvider template supplies the DataSet that is filled and kept as this
				// item's data.
				DataSet dataset = this.document.DataProvider.DocumentTemplate;
				command.InitializeParameters(dataItem);
				this.ExecuteDataSet(dataset, command);
				return dataset;
			}
		}

		private DataSet Retrieve(Object[] id) {
			using (AdfCommand command = this.GetRetrieveCommand()) {
				DataSet dataset = this.document.DataProvider.DocumentTemplate;
				command.InitializeParameters(id);
				this.ExecuteDataSet(dataset, command);
				return dataset;
			}
		}

		/// <summary>
		/// Gets the underlying data source.
		/// </summary>
		public Object DataSource {
			get { return this.dataset; }
			set { this.dataset = (DataSet)value;	}
		}

		/// <summary>
		/// Gets the context that was used to create this data item.
		/// </summary>
		public IContext Context {
			get { return this.context; }
		}

		/// <summary>
		/// Gets or sets the value stored in the <see cref="DataTable"/> column with the specified name.
		/// </summary>
		public Object this[String propertyName] {
			// Every property reads the first row of the first table; ExecuteDataSet requires
			// exactly one row there.
			get { return this.dataset.Tables[0].Rows[0][propertyName]; }
			set { this.dataset.Tables[0].Rows[0][propertyName] = value; }
		}

		/// <summary>
		/// Determines whether the specified column is present in the <see cref="DataTable"/>.
		/// </summary>
		/// <param name="propertyName">The name of the column to retrieve.</param>
		public Boolean Contains(String propertyName) {
			// Returns false rather than throwing once the item is disposed or holds no tables.
			if (this.dataset == null || this.dataset.Tables.Count == 0)
				return false;
			return this.dataset.Tables[0].Columns.Contains(propertyName);
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="DataItemInfo"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="DataItemInfo"/>.</returns>
		public override String ToString() {
			return this.Name;
		}

        /// <summary>
        /// Gets the document that defined this data item.
        /// </summary>
        public Document Document {
			get { return this.document; }
		}

		/// <summary>
		/// Gets the GUID of the document that defined this data item.
		/// </summary>
		public Guid Guid {
			get {
				Guid value;
				if (this.Contains("Guid"))
					value = (Guid)this["Guid"];
				else
					value = App.DocumentManager.GetClassGuid((Int16)this["Class"]);
				return value;
			}
		}

		/// <summary>
		/// Gets the primary key of the data item.
		/// </summary>
		public Object[] ID {
			get {
				DataTable table = this.dataset.Tables[0];
				// A newly added row has no stored key yet, so null is returned.
				if (table.Rows[0].RowState == DataRowState.Added)
					return null;
				else {
					DataColumn[] columns = table.PrimaryKey;
					Object[] pkValues = new Object[columns.Length];
					DataRow row = table.Rows[0];
					for (int i = 0; i < pkValues.Length; i++) {
						pkValues[i] = row[columns[i]];
					}
					return pkValues;
				}
			}
		}

		/// <summary>
		/// Gets the internal state of the data item.
		/// </summary>
		public Int32 State {
			get { return (Int32)this["State"]; }
		}

		/// <summary>
		/// Gets the name or title of this data item.
		/// </summary>
		public String Name {
			get {
				if (this.Contains("FileAs"))
					return this["FileAs"].ToString();
				else
					return this["Name"].ToString();
			}
		}

		/// <summary>
		/// Gets the timestamp of when this data item was created.
		/// </summary>
		public DateTime Created {
			get { return (DateTime)this["Created"]; }
		}

		/// <summary>
		/// Gets the name of the user created this data item.
		/// </summary>
		public String CreatedBy {
			get {
				// Builds a filter such as "[ID]=7" against the user list; the lookup gives
				// DBNull.Value, shown as an empty string, when the user is not found.
				String expression = String.Format("[ID]={0}", this["CreatedBy"]);
				return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", expression).ToString();
			}
		}

		/// <summary>
		/// Gets the timestamp of the most recent changes.
		/// </summary>
		public DateTime Modified {
			get { return (DateTime)this["Modified"]; }
		}

		/// <summary>
		/// Gets the name of the user or process that made the most recent changes.
		/// </summary>
		public String ModifiedBy {
			get {
				String expression = String.Format("[ID]={0}", this["ModifiedBy"]);
				return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", expression).ToString();
			}
		}

		/// <summary>
		/// Gets a description of when this item was last changed.
		/// </summary>
		public string Comments{
			get { return this["Comments"].ToString(); }
		}
		
		private DataSet RequeryInternal() {
			// Re-reads the record by its current primary key, so a newly added item with a null ID
			// cannot be re-queried this way.
			return this.Retrieve(this.ID);
		}

		/// <summary>
		/// Refreshes the data item reverting any changes made.
		/// </summary>
		public void Requery() {
			DataSet dataset = this.RequeryInternal();
			// The new DataSet replaces the old one without disposing it.
			this.dataset = dataset;
			// Uses the Guid column, or the Class column when it is absent; if that GUID points to another document,
			// that document is used from then on.
			this.CheckGuid(this.Guid);
			this.OnRequeryCompleted(EventArgs.Empty);
		}

		bool IDataItem.Save(bool forced) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public void Undo() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public event CancelEventHandler Saving {
			add { throw new NotSupportedException(); }
			remove { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public event EventHandler Saved {
			add { throw new NotSupportedException(); }
			remove { throw new NotSupportedException(); }
		}

		private void CheckGuid(Guid value) {
			if(value != this.document.Guid)
				this.document = App.DocumentManager.Documents[value];
		}

		/// <summary>
		/// Implements the interface member.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
		}

		private void Dispose(bool disposing) {
			if (disposing) {
				if (this.dataset != null) {
					this.dataset.Dispose();
					this.dataset = null;
				}
				this.context = null;
			}
		}
		/// <summary>
		/// Raises the RequeryCompleted event.
		/// </summary>
		public void OnRequeryCompleted(EventArgs e) {
			if (this.requeryCompleted != null)
				this.requeryCompleted(this, e);
		}

		/// <summary>
		/// Occurs when the record has been successfully re-queried.
		/// </summary>
		public event EventHandler RequeryCompleted {
			add { this.requeryCompleted += value; }
			remove { this.requeryCompleted -= value; }
		}

		/// <summary>
		/// Exposes a read-only <see cref="DataSet"/> containing this item.
		/// </summary>
		public DataSet DataSet {
			get { return this.dataset; }
		}

		/// <summary>
		/// Executes the <see cref="AdfCommand"/> and fills the given dataset.
		/// </summary>
		/// <param name="ds">The <see cref="DataSet"/> to fill.</param>
		/// <param name="command">The <see cref="AdfCommand"/> to execute when filling the <see cref="DataSet"/>.</param>
		private void ExecuteDataSet(DataSet ds, AdfCommand command) {
			this.document.DataProvider.Fill(ds, command);
			// Zero rows or more than one both count as no record, since every property assumes a
			// single row.
			if (ds.Tables[0].Rows.Count != 1)
				throw new AdfNoRecordException(this, SR.GetString("NoRecord"));
		}
	}
}
