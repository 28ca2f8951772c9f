using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.Data {
	/// <summary>
	/// Encapsulates a data source for combo box controls.
	/// </summary>
	public class ComboDataSource {

		internal static readonly String UserList = "User";
		/// <summary>
		/// One lock shared by all data sources, since their tables live in the same DataSet.
		/// </summary>
		private static readonly Object sync = new Object();

		private ComboDataSourceCollection parent;
		private String name;
		private String text;
		private String dataMethod;
		private Guid documentGuid;
		private DataTable table;
		/// <summary>
		/// Tick zero makes a source that was never queried look older than any idle delay.
		/// </summary>
		private DateTime timestamp = new DateTime(0);
		private bool initialized;
		private int usageCount = 0;
		private bool validateStarted = false;
		private bool isStatic;
		private Guid[] dependencies;

		/// <summary>
		/// Initializes a new instance of the ComboDataSource class from an XML description.
		/// </summary>
		/// <param name="root">The <see cref="XmlNode"/> that contains the list description.</param>
		public ComboDataSource(ComboDataSourceCollection parent, XmlNode root) {
			this.parent = parent;
			this.name = root.Attributes["name"].Value;
			this.text = Common.GetNodeUIValue(root, "text");
			this.dataMethod = root.Attributes["data-method"].Value;
			XmlAttribute attribute = root.Attributes["document-guid"];
			if (attribute != null)
				this.documentGuid = new Guid(attribute.Value);
			else
				this.documentGuid = Guid.Empty;
			// The nocache attribute is rejected outright; any list that declares it fails to load.
			attribute = root.Attributes["nocache"];
			if (attribute != null)
				throw new InvalidOperationException("invalid attribute: nocoache");
			attribute = root.Attributes["static"];
			if (attribute != null)
				this.isStatic = bool.Parse(attribute.Value);
			XmlNode dependencies = root.SelectSingleNode("dependencies");
			if (dependencies != null) {
				XmlNodeList nodes = dependencies.SelectNodes("document");
				int count = nodes.Count;
				this.dependencies = new Guid[count];
				for (int i = 0; i < count; i++)
					this.dependencies[i] = new Guid(nodes[i].Attributes["guid"].Value);
			}
			XmlNode parameters = root.SelectSingleNode("parameters");
			if (parameters != null) {
				// The table is bound early here only so that parameters can be stored as extended
				// properties on it.
				if (this.table == null)
					this.table = this.parent.DataSet.Tables[this.name];
				foreach (XmlNode parameter in parameters.SelectNodes("parameter")) {
					String typeName = parameter.Attributes["type"].Value;
					// Type.GetType must resolve the declared type name, or GetConverter receives
					// null.
					TypeConverter converter = TypeDescriptor.GetConverter(Type.GetType(typeName));
					String name = parameter.Attributes["name"].Value;
					String value = parameter.Attributes["value"].Value;
					if (converter != null) {
						// Values are parsed with the invariant culture so list descriptions read
						// the same on every locale.
						this.table.ExtendedProperties[name] = converter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, value);
					} else {
						this.table.ExtendedProperties[name] = value;
					}
				}
			}
		}

		internal ComboDataSource(ComboDataSourceCollection parent) {
			this.parent = parent;
			this.name = UserList;
			this.text = Resources.Users;
			this.dataMethod = "adfUserList";
			this.documentGuid = Guid.Empty;
			// The user list is refreshed whenever the document with this GUID completes an
			// operation.
			this.dependencies = new Guid[1]{new Guid("6d96adfa-fd7b-11d7-bf9f-0020ed2caab6")};
		}

		internal Hashtable ExtendedProperties {
			get { return this.table.ExtendedProperties; }
		}

		internal DataTable Table {
			get { return this.table; }
		}

		internal bool IsStatic {
			get { return this.isStatic; }
		}

		/// <summary>
		/// A source depends on its own defining document and on every document listed under
		/// dependencies.
		/// </summary>
		internal bool DependsOn(Guid guid) {
			if (this.DocumentGuid == guid)
				return true;
			if (dependencies != null && System.Array.IndexOf<Guid>(dependencies, guid) >= 0)
				return true;
			return false;
		}

		public void Requery(bool reset) {
			if (reset)
				this.Reset();
			// Filling and resetting the usage count and timestamp happen together under the shared
			// lock, so readers never see a half-filled table.
			using (AdfCommand command = App.DataManager.GetCommand(this.dataMethod)) {
				using (AdfDataAdapter adapter = new AdfDataAdapter(command)) {
					lock (ComboDataSource.sync) {
						if (this.table == null)
							this.table = this.parent.DataSet.Tables[this.name];
						lock (this.table) {
							this.table.Clear();
							adapter.Fill(this.table);
						}
						// Zeroing the usage count means a fresh source must be read more than five
						// times before idle refresh considers it.
						this.usageCount = 0;
						this.timestamp = DateTime.Now;
					}
				}
			}
			// Set outside the lock; if the fill throws, the source stays uninitialized and the
			// next access queries again.
			this.initialized = true;
		}

		public bool ContainsColumn(String columnName) {
			this.EnsureInitialized();
			return this.table.Columns.Contains(columnName);
		}

		/// <summary>
		/// Raises the DataSourceChanged event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnDataSourceChanged(EventArgs e) {
			if (this.dataSourceChanged != null)
				this.dataSourceChanged(this, e);
		}

		private event EventHandler dataSourceChanged;
		/// <summary>
		/// Occurs when the lookup table is re-queried.
		/// </summary>
		public event EventHandler DataSourceChanged {
			add { this.dataSourceChanged += value; }
			remove { this.dataSourceChanged -= value; }
		}

		/// <summary>
		/// Gets the GUID of the document that defines this list.
		/// </summary>
		public Guid DocumentGuid {
			get { return this.documentGuid; }
		}

		/// <summary>
		/// Gets the name of this list.
		/// </summary>
		public String Name {
			get { return this.name; }
		}

		/// <summary>
		/// Gets the text of this list as displayed to the user.
		/// </summary>
		public String Text {
			get { return this.text; }
		}

		/// <summary>
		/// Returns the user-selectable data from this list in one <see cref="DataView"/>.
		/// </summary>
		/// <param name="rowFilter">Expression used to filter the results.</param>
		/// <param name="sort">Expression used for sorting.</param>
		/// <returns>A customized <see cref="DataView"/> of the items in this list.</returns>
		public DataView GetDataView(String rowFilter, String sort) {
			DataView view;
			this.EnsureInitialized();
			lock (ComboDataSource.sync) {
				// Only OriginalRows are shown, and editing is turned off, so callers cannot change
				// the cached list.
				view = new DataView(this.table, rowFilter, sort, DataViewRowState.OriginalRows);
				view.AllowEdit = false;
				view.AllowNew = false;
				view.AllowDelete = false;
				this.usageCount++;
			}
			return view;
		}

		internal int UsageCount {
			get { return this.usageCount; }
			set { this.usageCount = value; }
		}

		internal DateTime Timestamp {
			get { return this.timestamp; }
		}

		internal bool Initialized {
			get { return this.initialized; }
		}

		internal void EnsureInitialized() {
			// Locks the source instance, not the shared lock, so two threads do not both run the
			// first query.
			lock (this) {
				if (!this.initialized) {
					this.Requery(false);
				}
			}
		}

		/// <summary>
		/// Notifies the server so that data sources can be reset.
		/// </summary>
		public void Reset() {
			// Cleared before the server call so the source reloads on next use even when the
			// server reset fails.
			this.initialized = false;
			try {
				using (AdfConnection connection = AdfConnection.CreateConnection()) {
					using (AdfCommand command = App.DataManager.GetCommand("lmReset")) {
						connection.Open();
						command.Connection = connection;
						command.Parameters["@ListName"].Value = this.dataMethod;
						command.ExecuteNonQuery();
						connection.Close();
					}
				}
			} catch (Exception exception) {
				App.LogError(exception);
			}
		}

		internal void Validate() {
			// Guards against re-entry when the changed event causes another validation of the same
			// source.
			if (!this.validateStarted) {
				this.validateStarted = true;
				try {
					this.OnValidateDataSource();
				} finally {
					this.validateStarted = false;
				}
			}
		}

		private void OnValidateDataSource() {
			// Sources that were never loaded are left alone; they load fresh on first use anyway.
			if (!this.initialized)
				return;
			this.initialized = false;
			this.EnsureInitialized();
			this.OnDataSourceChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Encapsulates a collection of data sources for combo box controls.
	/// </summary>
	public class ComboDataSourceCollection : ICollection {

		private DataSet dataSet;
		private DataSet schema;
		private Hashtable lists = new Hashtable();
		private ArrayList listIndex = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the ComboDataSourceCollection class.
		/// </summary>
		/// <param name="root">The <see cref="XmlNode"/> that describes the lists, or null for the user list only.</param>
		public ComboDataSourceCollection(XmlNode root) {
			// Resets every list on the server (null list name) before any local list is built.
			this.Reset();
			if (root != null) {
				Uri location = Resolver.ResolveUri(new Uri(root.BaseURI), root.Attributes["dataset"].Value);
				this.dataSet = Resolver.GetDataSet(location);
				// Constraints are off so lists filled from separate queries can load even when
				// their rows do not match relations in the schema.
				this.dataSet.EnforceConstraints = false;
				this.AddLists(root.SelectNodes("list"));
				// The schema is cloned after the lists are added, so it includes the user table
				// and any parameter-bound tables.
				this.schema = this.dataSet.Clone();
				this.schema.EnforceConstraints = false;
			} else {
				this.dataSet = new DataSet();
				this.dataSet.EnforceConstraints = false;
				this.AddUserList();
				this.schema = this.dataSet.Clone();
				this.schema.EnforceConstraints = false;
			}
			App.DocumentOperationCompleted += new DocumentOperationEventHandler(OnDocumentOperationCompleted);
			System.Windows.Forms.Application.Idle += new EventHandler(OnIdle);
		}

		private void Reset() {
			try {
				using (AdfConnection connection = AdfConnection.CreateConnection()) {
					using (AdfCommand command = App.DataManager.GetCommand("lmReset")) {
						connection.Open();
						command.Connection = connection;
						command.Parameters["@ListName"].Value = DBNull.Value;
						command.ExecuteNonQuery();
						connection.Close();
					}
				}
			} catch (Exception exception) {
				App.LogError(exception);
			}
		}

		private void AddUserList() {
			DataTable users = new DataTable(ComboDataSource.UserList);
			users.Columns.Add(new DataColumn("ID", typeof(int)));
			users.Columns.Add(new DataColumn("Name", typeof(string)));
			users.Columns.Add(new DataColumn("DisplayName", typeof(string)));
			users.Columns.Add(new DataColumn("Locked", typeof(bool)));
			users.PrimaryKey = new DataColumn[] { users.Columns["ID"] };
			this.dataSet.Tables.Add(users);
			ComboDataSource source = new ComboDataSource(this);
			this.lists.Add(source.Name, source);
			this.listIndex.Add(source);
		}

		private void AddLists(XmlNodeList nodes) {
			// The user list is always added first, so it sits at index 0 ahead of the configured
			// lists.
			this.AddUserList();
			foreach (XmlNode node in nodes) {
				ComboDataSource source = new ComboDataSource(this, node);
				// A duplicate list name makes Hashtable.Add throw and stops the collection from
				// loading.
				this.lists.Add(source.Name, source);
				this.listIndex.Add(source);
			}
		}

		/// <summary>
		/// Gets the <see cref="ComboDataSource"/> with the specified database table name.
		/// </summary>
		/// <param name="name">The name of the table to get.</param>
		public ComboDataSource this[String name] {
			get { return (ComboDataSource)this.lists[name]; }
		}

		/// <summary>
		/// Gets the <see cref="ComboDataSource"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero based index of the data source to get.</param>		
		public ComboDataSource this[int index] {
			get { return (ComboDataSource)this.listIndex[index]; }
		}

		/// <summary>
		/// Gets the number of data sources in the collection.
		/// </summary>
		public int Count {
			get { return this.lists.Count; }
		}

		/// <summary>
		/// Gets the underlying <see cref="DataSet"/> of the collection.
		/// </summary>
		internal DataSet DataSet {
			get { return this.dataSet; }
		}

		/// <summary>
		/// Gets the schema of the underling <see cref="DataSet"/> collection.
		/// </summary>
		internal DataSet Schema {
			get { return this.schema; }
		}

		/// <summary>
		/// Finds the value of a specific field in a specific list that matches the given criteria.
		/// </summary>
		/// <param name="tableName">The name of the table or list.</param>
		/// <param name="column">The column with the value to return.</param>
		/// <param name="expression">The criteria for selecting the value.</param>
		/// <returns>The value returned by <paramref name="column"/> matching the criteria defined by <paramref name="expression"/>.</returns>
		public Object LookUp(String tableName, String column, String expression) {
			ComboDataSource source = this[tableName];
			source.EnsureInitialized();
			source.UsageCount++;
			DataRow[] rows;
			lock (this.DataSet.Tables[tableName]) {
				rows = this.DataSet.Tables[tableName].Select(expression);
				if (rows != null && rows.Length > 0)
					return rows[0][column];
			}
			// A missing row triggers one full reset and requery, then DBNull.Value if the row is
			// still not found.
			source.Requery(true);
			lock (this.DataSet.Tables[tableName]) {
				rows = this.DataSet.Tables[tableName].Select(expression);
				if (rows == null || rows.Length == 0) {
					return DBNull.Value;
				}
				return rows[0][column];
			}
		}

		private void OnDocumentOperationCompleted(Object sender, DocumentOperationEventArgs e) {
			this.ValidateDataSources(e);
		}

		private void ValidateDataSources(DocumentOperationEventArgs e) {
			int index, count;
			count = this.Count;
			Guid guid = e.DocumentGuid;
			// Operations without a document GUID never invalidate any list.
			if (guid != Guid.Empty) {
				for (index = 0; index < count; index++) {
					ComboDataSource source = this[index];
					if (source.DependsOn(guid))
						source.Validate();
				}
			}
		}

		private void OnIdle(Object sender, EventArgs e) {
			int index, count;
			count = this.Count;
			DateTime now = DateTime.Now;
			Object syncOption = App.Session.UserParameters["SynchronizationFrequency"];
			int timeout = syncOption == null ? 0 : (int)syncOption;
			// With SynchronizationFrequency 2 the delay is 300 + 2 * 300 = 900 seconds; with no
			// setting it is 300 seconds.
			int delay = (300 + (timeout * 300));
			for (index = 0; index < count; index++) {
				ComboDataSource source = this[index];
				// At most one list is refreshed per idle event so the UI is not blocked by several
				// queries at once.
				if ((now - source.Timestamp).TotalSeconds > delay && source.UsageCount > 5 && !source.IsStatic) {
					source.Validate();
					break;
				}
			}
		}

		internal void RaisePreSynchronize(SynchronizationQueue queue) {
			this.OnPreSynchronize(queue);
		}

		private void SynchronizeDataSource(Object argument) {
			String name = (String)argument;
			this[name].Reset();
			this[name].EnsureInitialized();
			// A short pause between queued list refreshes.
			Thread.Sleep(100);
		}

		/// <summary>
		/// Resets the lists on the server and queues the synchronization of every loaded, non-static data source.
		/// </summary>
		protected virtual void OnPreSynchronize(SynchronizationQueue queue) {
			// Resets all server-side lists once, then only queues lists already loaded and not
			// static.
			this.Reset();
			foreach (ComboDataSource dataSource in this.listIndex) {
				if(dataSource.Initialized && !dataSource.IsStatic)
					queue.Add(new SynchronizeJob(SynchronizeDataSource), Adf.Properties.Resources.SynchronizationOf + " '" + dataSource.Text + "'", dataSource.Name);
			}
		}

		public bool IsSynchronized {
			get { return false; }
		}

		public void CopyTo(Array array, int index) {
			this.listIndex.CopyTo(array, index);
		}

		public object SyncRoot {
			get { return this; }
		}

		public IEnumerator GetEnumerator() {
			return this.listIndex.GetEnumerator();
		}
	}
}
