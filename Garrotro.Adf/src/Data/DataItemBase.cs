#region Dependencies

using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.ComponentModel;

using Garrotro.Adf;

#endregion

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Represents an abstract data item.
	/// </summary>
	public class DataItemBase : IDataItem
	{
		protected DataSet dataset = null;
		private Document document = null;
		private IContext context = null;

		private CancelEventHandler saving = null;
		private EventHandler saved = null;
		private EventHandler requeryCompleted = null;
		
		private bool isCopying = false;

		#region Constructors

		/// <summary>
		/// Constructs a new data item.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="id">The id of the object that the retrieval query should be specified for.</param>
		/// <param name="guid">Identifies the Document record that is used for the object 
		/// and its behaviour.</param>
		/// <exception cref="AdfNoRecordException">Thrown when the object does not exist in 
		/// the database.</exception>
		public DataItemBase(IContext context, Object[] id, Guid guid)
		{
			// The document is looked up before Retrieve runs, because Retrieve and ExecuteDataSet
			// read its DataProvider; moving this line after Retrieve leaves document null there.
			document = App.DocumentManager.Documents[guid];
			this.context = context;
			// Throws AdfNoRecordException when the select yields anything other than exactly one
			// row, so a constructed item always holds a single row.
			this.dataset = Retrieve(id);
		}
		
		/// <summary>
		/// Constructs a new data item.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="guid">Identifies the Document record that is used for the object 
		/// and its behaviour.</param>
		public DataItemBase(IContext context, Guid guid)
		{
			this.context = context;
			document = App.DocumentManager.Documents[guid];
			// Create depends on both context and document already being set, so these assignments
			// must stay above it.
			this.dataset = Create();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataItemBase"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="dataItem">The parent data item.</param>
		/// <param name="guid">The document guid.</param>
		/// <example>
		/// This can be used to retrieve details of a Project's budget.
		/// <code>
		/// BudgetItem budget = new BudgetItem(context, projectItem, BudgetDocument.ClassGuid);
		/// </code>
		/// </example>
		public DataItemBase(IContext context, IDataItem dataItem, Guid guid)
		{
			this.context = context;
			document = App.DocumentManager.Documents[guid];
			// The parent item supplies the select parameters, while the command itself is still
			// picked by the context's selected item.
			this.dataset = Retrieve(dataItem);
		}
		#endregion
		
		/// <summary>
		/// The document's own defaults are applied first, so the State and Guid defaults set here
		/// override any it gives those columns. Either column may be absent from the template, so
		/// each is checked for null.
		/// </summary>
		protected virtual void InitializeDefaultValues(DataSet dataset)
		{
			document.InitializeDefaultValues(dataset, context);
			DataColumn column = dataset.Tables[0].Columns["State"];
			if (column != null)
				column.DefaultValue = 0;
			column = dataset.Tables[0].Columns["Guid"];
			if (column != null)
				column.DefaultValue = document.Guid;
		}

		/// <summary>
		/// Creates a new data item.
		/// </summary>
		/// <returns>An empty <see cref="DataSet"/> with default values.</returns>
		protected virtual DataSet Create()
		{
			// DocumentTemplate returns a fresh clone on each call, so filling ds never alters the
			// provider's template.
			DataSet ds = document.DataProvider.DocumentTemplate;
			IDataItem parentDataItem = null;
			if (context != null)
			{
				parentDataItem = context.SelectedItem;
			}
			
			if (parentDataItem != null)
			{
				// The New command is optional; with no selected parent item or no matching
				// command, the item starts from defaults alone.
				AdfCommand command = document.DataProvider.GetCommand(DataCommandRole.New, parentDataItem.Guid);
				if (command != null)
				{
					command.InitializeParameters(parentDataItem);
					try
					{
						// ExecuteDataSet throws unless the New command yields exactly one row, so
						// past this point the table already holds its starter row and the block
						// below is skipped.
						ExecuteDataSet(ds, command);
					}
					finally
					{
						command.Dispose();
					}
				}
			}
			
			// Only setup the row if some other systems have not already
			// provided us with a starter row.  This might mean when copying.
			if (ds.Tables[0].Rows.Count == 0)
			{
				InitializeDefaultValues(ds);
				DataRow row = ds.Tables[0].NewRow();
				ds.Tables[0].Rows.Add(row);
			}
			return ds;
		}

		private AdfCommand GetRetrieveCommand()
		{
			IDataItem parentDataItem = null;
			if (context != null)
				parentDataItem = context.SelectedItem;
			
			// With a selected item, a select command tied to that item's Guid is preferred,
			// falling back to the one with no context Guid; it returns null when no select command
			// exists at all.
			if (parentDataItem == null)
				return document.DataProvider.GetCommand(DataCommandRole.Select);
			else
				return document.DataProvider.GetCommand(DataCommandRole.Select, parentDataItem.Guid);
		}

		/// <summary>
		/// Retrieves the default structure of the document data object based on
		/// the dataitem passed.
		/// </summary>
		/// <param name="dataItem">
		/// The <see cref="IDataItem"/> the retrieval command is based upon.
		/// </param>
		/// <returns>
		/// A new <see cref="DataSet"/> based on the document template.
		/// </returns>
		protected virtual DataSet Retrieve(IDataItem dataItem)
		{
			// Disposal is safe after return because the command has finished its work once
			// ExecuteDataSet completes.
			using (AdfCommand command = GetRetrieveCommand())
			{
				DataSet ds = document.DataProvider.DocumentTemplate;
				command.InitializeParameters(dataItem);
				ExecuteDataSet(ds, command);
				return ds;
			}
		}

		/// <summary>
		/// Retrieves the default structure of the document data object based on
		/// the array of id values passed.
		/// </summary>
		/// <param name="id">
		/// A non-empty array of values that describes the ID needed to find the document data object.
		/// </param>
		/// <returns>
		/// A new <see cref="DataSet"/> based on the document template.
		/// </returns>
		protected virtual DataSet Retrieve(Object[] id)
		{
			using (AdfCommand command = GetRetrieveCommand())
			{
				DataSet ds = document.DataProvider.DocumentTemplate;
				command.InitializeParameters(id);
				ExecuteDataSet(ds, command);
				return ds;
			}
		}

		#region IControlDataContext Members

		/// <summary>
		/// The setter casts without checking, so assigning anything that is not a DataSet throws
		/// InvalidCastException.
		/// </summary>
		public virtual object DataSource
		{
			get { return dataset; }
			set { dataset = (DataSet)value; }
		}

		#endregion

		#region IContext Members

		public IContext Context
		{
			get { return context; }
		}

		#endregion

		#region IValueMap Members

		/// <summary>
		/// Gets or sets the value for the specified field or association.
		/// </summary>
		/// <value>The value for the specified field or association.</value>
		public virtual object this[string propertyName]
		{
			get
			{
				// Every field is read from row 0 of table 0; an item is always one row, enforced
				// by ExecuteDataSet.
				return dataset.Tables[0].Rows[0][propertyName];
			}

			set
			{
				dataset.Tables[0].Rows[0][propertyName] = value;
			}
		}

		/// <summary>
		/// Determines whether the class has the ability to return
		/// the value for a specified field or association.
		/// </summary>
		/// <param name="propertyName">The name of the field or association.</param>
		/// <returns>
		/// <b>true</b> if the class can return the value for the specified
		/// field or association; otherwise, <b>false</b>
		/// </returns>
		public virtual bool Contains(string propertyName)
		{
			if(dataset == null || dataset.Tables.Count == 0) return false;

			return dataset.Tables[0].Columns.Contains(propertyName);
		}

		#endregion
		
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			return Name;
		}

		public Document Document
		{
			get { return document; }
		}

		
		/// <summary>
		/// Gets the unique identifier that references the <see cref="Document"/> used by 
		/// this <see cref="DataItemBase"/> instance.
		/// </summary>
		/// <value>A <see cref="Guid"/> that references the <see cref="Document"/> for 
		/// this instance.</value>
		public Guid Guid
		{
			get 
			{
				Guid guid = Guid.Empty;

				// Tables without a Guid column fall back to mapping the short Class column to a
				// class Guid; in that case Class must be a short, or the unboxing cast throws.
				if (Contains("Guid"))
					guid = (Guid)this["Guid"];
				else
					guid = App.DocumentManager.GetClassGuid((short)this["Class"]);
				return guid;
			}
		}

		/// <summary>
		/// Gets the collection of persistent field that identify this object.
		/// </summary>
		/// <value>An array of <see cref="Object"/> elements describing the persistent 
		/// values listed by the primary key. For multiple column primary keys the array
		/// items are indexed in sequence.</value>
		public virtual Object[] ID
		{
			get 
			{
				DataTable table = dataset.Tables[0];
				// An Added row has never been saved, so it has no database key; Save uses this
				// null to choose Insert rather than Update.
				if (table.Rows[0].RowState == DataRowState.Added)
					return null;

				else
				{
					DataColumn[] primaryKey = table.PrimaryKey;
					// The key values follow the order of the table's PrimaryKey columns; a table
					// with no primary key gives an empty array.
					Object[] ID = new Object[primaryKey.Length];

					DataRow row = table.Rows[0];
					for (int i = 0; i < ID.Length; i++)
					{
						ID[i] = row[primaryKey[i]];
					}
					return ID;
				}
			}
		}

		/// <summary>
		/// Gets the value that describes the current state of the object.
		/// </summary>
		/// <value>An <see cref="Int32"/> representing the current state.</value>
		public int State
		{
			// The cast throws if State is DBNull or is stored as any type other than int.
			get { return (int)this["State"]; }
		}

		/// <summary>
		/// Gets the meaningful descriptive name of the object for the user.
		/// </summary>
		/// <value>A <see cref="String"/> representing the name of this object 
		/// instance.</value>
		public string Name
		{
			get
			{
				if (Contains("FileAs"))
					return this["FileAs"].ToString();
				else
					return this["Name"].ToString();
			}
		}

		public bool IsCopying
		{
			get { return isCopying; }
			set { isCopying = value; }
		}
		
		#region Properties

		/// <summary>
		/// The <see cref="DateTime"/> when the record was created for this item.
		/// </summary>
		public DateTime Created
		{
			get
			{
				return (DateTime)this["Created"];
			}
		}
		
		/// <summary>
		/// A string value of the User's DisplayName who created this record.
		/// </summary>
		/// <remarks>
		/// The value is generated from the actual User record and not stored with 
		/// the item.
		/// </remarks>
		public string CreatedBy
		{
			get
			{
				// Builds a DataView-style filter such as "[ID]=42" from the stored user ID; the
				// display name is looked up each time and never stored.
				string lookup = string.Format("[ID]={0}", this["CreatedBy"]);
				return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", lookup).ToString();
			}
		}
		
		/// <summary>
		/// The <see cref="DateTime"/> when the record was modified for this item.
		/// </summary>
		public DateTime Modified
		{
			get
			{
				return (DateTime)this["Modified"];
			}
		}
		
		/// <summary>
		/// A string value of the User's DisplayName who modified this record.
		/// </summary>
		/// <remarks>
		/// The value is generated from the actual User record and not stored with 
		/// the item.
		/// </remarks>
		public string ModifiedBy
		{
			get
			{
				string lookup = string.Format("[ID]={0}", this["ModifiedBy"]);
				return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", lookup).ToString();
			}
		}
		
		/// <summary>
		/// A string of the comments associated with this item.
		/// </summary>
		public string Comments
		{
			get
			{
				return this["Comments"].ToString();
			}
		}

		/// <summary>
		/// The contacts the document is linked to, read each time.
		/// </summary>
		public DocumentContactList Contacts
		{
			get { return new DocumentContactList(this); }
		}
		#endregion
		
		#region Methods

		private DataSet RequeryInternal()
		{
			// An unsaved item has a null ID, so the requery passes null into the select
			// parameters.
			return Retrieve(this.ID);
		}

		/// <summary>
		/// Re-runs the associated select statement for the data item.
		/// </summary>
		public virtual void Requery()
		{
			DataSet ds = RequeryInternal();
			// The old dataset is replaced rather than merged, so any unsaved edits are discarded.
			dataset = ds;
			// The refreshed row may belong to a different document class, so the document is
			// switched before listeners are told.
			CheckGuid((Guid)dataset.Tables[0].Rows[0]["Guid"]);
			OnRequeryCompleted(EventArgs.Empty);
		}

		public virtual void Undo()
		{
			// State 0 marks an unsaved record: RejectChanges removes its Added row, so a blank row
			// is added back to keep the row-0 invariant. No defaults are reapplied beyond whatever
			// the column DefaultValues already hold.
			if (this.State == DataItemState.New)
			{
				this.dataset.RejectChanges();
				DataRow row = dataset.Tables[0].NewRow();
				this.dataset.Tables[0].Rows.Add(row);
			}
			else
				this.dataset.RejectChanges();
		}

		#endregion

		/// <summary>
		/// Persists the values for this item.
		/// </summary>
		/// <param name="forced">If set to <c>true</c> forces a save if no valid Insert or Update command is defined.</param>
		/// <returns><c>true</c> if the save was successful.</returns>
		bool IDataItem.Save(bool forced)
		{
			// Can the save go ahead?
			CancelEventArgs e = new CancelEventArgs(false);
			// Any Saving handler can veto the save; Saved fires only when the save completes
			// without throwing.
			OnSaving(e);
			if(e.Cancel) return false;

			// Do the save now all is well.
			Save(forced);

			// Now fire our completed event...aka, talk back to mummy...
			OnSaved(EventArgs.Empty);
			
			return true;
		}

		/// <summary>
		/// Persists the values for this item.
		/// </summary>
		/// <param name="forced">If set to <c>true</c> forces a save if no valid Insert or Update command is defined.</param>
		protected virtual void Save(bool forced)
		{
			// The command is taken from the document that matches the row's own Guid, which can
			// differ from the cached document field.
			Document doc = App.DocumentManager.Documents[Guid];

			AdfCommand command;

			if(ID == null)	// If the ID is null we must insert this new row.
				command = doc.DataProvider.GetCommand(DataCommandRole.Insert);
			else
				command = doc.DataProvider.GetCommand(DataCommandRole.Update);

			command.InitializeParameters(this);
			if (forced)
			{
				SqlParameter parm;
				// The command definition may already declare @Forced, so it is reused instead of
				// added twice, which would give a duplicate-name error.
				if (!command.Parameters.Contains("@Forced"))
					parm = command.Parameters.Add("@Forced", SqlDbType.Int, 4, null);
				else
					parm = command.Parameters["@Forced"];

				parm.Value = 1;
			}

			// The save fills an empty clone and swaps it in only afterwards; if the fill throws,
			// the current dataset and its pending edits are kept.
			DataSet ds = dataset.Clone();
			ExecuteDataSet(ds, command);
			dataset = ds;
			// The save may have moved the record to another document class, so the document is
			// resynced from the returned Guid.
			CheckGuid((Guid)dataset.Tables[0].Rows[0]["Guid"]);
		}

		/// <summary>
		/// Forces a the data item document to correspond with the guid passed.
		/// </summary>
		/// <remarks>
		/// This is useful if a save operation has changed the underlying document.
		/// </remarks>
		protected void CheckGuid(Guid value)
		{
			// The document is looked up again only when the Guid actually differs.
			if (value != document.Guid)
			{
				document = App.DocumentManager.Documents[value];
			}
		}

		#region Disposal

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the reference means later calls to members that read dataset throw
				// NullReferenceException instead of using a disposed set.
				if (dataset != null)
				{
					dataset.Dispose();
					dataset = null;
				}
				context = null;
			}
		}

		#endregion
		
		#region Events

		protected void RaiseSaved(EventArgs e)
		{
			if (saved != null)
				saved(this, e);
		}

		protected void RaiseSaving(System.ComponentModel.CancelEventArgs e)
		{
			if (saving != null)
				saving(this, e);
		}

		protected virtual void OnSaved(EventArgs e) { RaiseSaved(e); }
		protected virtual void OnSaving(CancelEventArgs e) { RaiseSaving(e); }
		protected virtual void OnRequeryCompleted(EventArgs e)
		{ 
			if (requeryCompleted != null)
				requeryCompleted(this, e);
		}

		public event CancelEventHandler Saving
		{
			add { saving += value; }
			remove { saving -= value; }
		}

		public event EventHandler Saved
		{
			add { saved += value; }
			remove { saved -= value; }
		}

		public event EventHandler RequeryCompleted
		{
			add { requeryCompleted += value; }
			remove { requeryCompleted -= value; }
		}
		
		#endregion

		/// <summary>
		/// Gets the dataset this dataitem represents.
		/// </summary>
		/// <example>
		/// <code>
		/// DataItemBase addressItem = new DataItemBase(context, guid);
		/// DataSet addressDataSet = addressItem.DataSet;
		/// </code>
		/// </example>
		public DataSet DataSet
		{
			get { return dataset; }
		}


		protected void ExecuteDataSet(DataSet ds, AdfCommand command)
		{
			document.DataProvider.Fill(ds, command);
			
			// Zero or several rows are both treated as no record, which keeps the single-row
			// invariant relied on by the indexer, ID and State.
			if (ds.Tables[0].Rows.Count != 1) // Must only return one row
				throw new AdfNoRecordException(this, SR.GetString("NoRecord"));
		}
	}
}
