/*
 * Wraps each folder row (FolderEntity) loaded through Session.Context.Folder in a Folder object
 * held in a static cache keyed by ID. GetFolder and GetInstance therefore return the same instance
 * for an ID, and a later fetch only swaps its entity. Children come from FolderCollection, which
 * reads that same cache by parent ID. Rights checks go through a lazily built
 * FolderAccessCollection. Copy and delete walk the subfolder tree recursively; copy keeps its
 * cancel flag and progress dialog in static fields that CopyTo sets up and clears in its finally
 * block. Folder settings live in an XML Parameters string that is parsed again on each read.
 */
namespace Garrotro.ProjectMate.Folder
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.SqlClient;
	using System.Data;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Windows.Forms;

	using Garrotro.ProjectMate.Folder.Data;
	using Garrotro.ProjectMate.Folder.Properties;

	/// <summary>
	/// Instances are created only through GetInstance, because the constructor is private, so each
	/// cached ID has one object whose entity can be replaced.
	/// </summary>
	public class Folder : Item
	{
		/// <summary>
		/// Every data property reads through this row; replacing it through Entity also
		/// re-registers the instance in the cache.
		/// </summary>
		private FolderEntity _entity;
		          
		/// <summary>
		/// Built on first read of Folders; it holds no list itself and reads the cache by this
		/// folder's ID.
		/// </summary>
		private FolderCollection _folders;
		/// <summary>
		/// Built lazily by AccessCollection; Refresh and UpdateProperties set it back to null so
		/// the next read reloads the rights.
		/// </summary>
		private FolderAccessCollection _access;
		/// <summary>
		/// Shared by every Folder and by FolderCollection, which lists children from it.
		/// </summary>
		internal static FolderStorage _cache = new FolderStorage();
		public static WorkingFolders _workingFolders = null;
		/// <summary>
		/// These four statics describe the last EmptyBin run and are reset at its start.
		/// </summary>
		public static int BinDeleted = 0;
		public static int BinFailed = 0;
		public static DateTime BinEmptyTime = DateTime.Today;
		public static DateTime BinExpireDate = DateTime.Today;

		/// <summary>
		/// Copy state is static, so it is shared by the whole recursive copy started from one
		/// CopyTo call.
		/// </summary>
		private static Adf.Data.ICopyProgress _copyDialog;
		private static bool _stop = false;
		
		private Folder()
		{}
		
		/// <summary>
		/// The cutoff is today minus the user's ExpireBinDaysCount, or minus 5 days when that is
		/// unset; with 5 days on the 10th, the cutoff is midnight of the 5th.
		/// </summary>
		public static void EmptyBin()
		{
			object daysCount = Adf.App.Session.UserParameters["ExpireBinDaysCount"];
			int days = daysCount != null ? Convert.ToInt32(daysCount) : 5;
			DateTime expireBinDate = DateTime.Today.AddDays(-days);
			EmptyBin(expireBinDate);
		}

		/// <summary>
		/// Reads the cards of folder -1 and deletes each one whose Modified is strictly before the
		/// cutoff. A failing row only adds to BinFailed and the loop goes on; failing to load the
		/// folder shows an error and leaves the counters at zero.
		/// </summary>
		public static void EmptyBin(DateTime expireBinDate)
		{
			try {
				BinEmptyTime = DateTime.Now;
				BinExpireDate = expireBinDate;
				BinDeleted = 0;
				BinFailed = 0;
				Folder binFolder = Folder.GetFolder(-1);
				DataTable dt = binFolder.FolderCards;
				foreach(DataRow dr in dt.Rows) {
					try {
						if (expireBinDate > ((DateTime)dr["Modified"])) {
							// The Class column, read as a short, selects the document type used to
							// load the item by ID before it is deleted.
							Adf.Document document = Adf.App.DocumentManager.Documents[(short)dr["Class"]];
							Adf.Data.IDataItem item = document.GetByID(dr["ID"]);
							Adf.App.DocumentManager.Delete(item);
							BinDeleted ++;
						}
					}
					catch {
						BinFailed ++;
					}
				}
			}
			catch (Exception ex) {
				Adf.App.ShowError(ex);
			}
		}
		
		/// <summary>
		/// Loaded once from WorkingFolders.xml in the user app-data path, or created empty for that
		/// path; Path is set after deserializing so a loaded object carries its file location like
		/// a new one.
		/// </summary>
		public static WorkingFolders WorkingFolders {
			get {
				if (_workingFolders == null) {
					string filePath = System.IO.Path.Combine(Adf.App.UserAppDataPath, "WorkingFolders.xml");
					if (File.Exists(filePath)) {
						_workingFolders = (WorkingFolders)Adf.Utils.DeserializeObject(typeof(WorkingFolders), filePath);
						_workingFolders.Path = filePath;
					} else {
						_workingFolders = new WorkingFolders(filePath);
					}
				}
				
				return _workingFolders;
			}
		}

		/// <summary>
		/// On a cache hit the existing instance gets the new entity, so every holder of that Folder
		/// sees the new data; on a miss a new instance is cached.
		/// </summary>
		internal static Folder GetInstance(FolderEntity entity)
		{
			Folder folder;

			if (!_cache.TryGetValue(entity.ID, out folder)) {
				folder = new Folder();
				folder._entity = entity;
				_cache.Add(folder);
			}
			else {
				// Going through the Entity setter removes the instance and adds it again, so the
				// cache matches the new row.
				folder.Entity = entity;
			}

			return folder;
		}

		#region Entity
		/// <summary>
		/// Removes the instance under the old entity before the swap and adds it under the new one;
		/// setting null leaves it out of the cache, as Refresh does when read access is lost.
		/// </summary>
		internal FolderEntity Entity 
		{
			get {
				return _entity;
			}

			set {
				if (_entity != null) {					
					_cache.Remove(this);
				}

				_entity = value;

				if (_entity != null) {					
					_cache.Add(this);
				}
			}
		}
		#endregion
		
		public override Key Key
		{
			get {
				return (new SimpleKey(this.GetType(), ID));
			}
		}

		public int ID 
		{
			get {
				return _entity.ID;
			}
		}

		public int CaseCount
		{
			get {
				return _entity.CaseCount;
			}
		}

		/// <summary>
		/// Returns an empty string when no working folder is mapped; setting null or empty removes
		/// the mapping.
		/// </summary>
		public string WorkingFolder
		{
			get {
				WorkingFolder folder = WorkingFolders[ID];
				if (folder != null) {
					return folder.Path;
				}
				return	string.Empty;
			}

			set {
				if (string.IsNullOrEmpty(value)) {
					WorkingFolders.Remove(ID);
				}
				else {
					WorkingFolders.Add(this, value);
				}
			}
		}

		// Navigation Properties
		#region Navigation Properties
		public bool IsRootItem { 
			get { 
				if (_entity == null) return false;
				return !_entity.FolderID.HasValue;
			}
		}

		/// <summary>
		/// Resolves through GetFolder, so a parent missing from the cache is loaded from the
		/// database; null for a root or detached folder.
		/// </summary>
		public override Folder Parent {
			get {
				if (_entity == null) return null;
				if (!_entity.FolderID.HasValue) return null;
				return GetFolder(_entity.FolderID.Value);
			}
		}

		/// <summary>
		/// Prepends each ancestor's FileAs and a separator: C under B under root A gives A\B\C on
		/// Windows. If a parent lookup throws, "...\" is prefixed to what was built, e.g. ...\B\C.
		/// </summary>
		public string Path {
			get {
				StringBuilder path = new StringBuilder(this.FileAs);

				try {
					Folder folderParent = this.Parent;
					while(folderParent != null)
					{
						path.Insert(0, string.Format("{0}{1}", folderParent.FileAs, System.IO.Path.DirectorySeparatorChar));
						folderParent = folderParent.Parent;
					}
				}
				catch {
					path.Insert(0, string.Format("...{0}", System.IO.Path.DirectorySeparatorChar));
				}
				
				return path.ToString();
			}
		}

		/// <summary>
		/// Returns DBNull.Value rather than null when absent, which is what HasFolderAccessRight
		/// compares against.
		/// </summary>
		public object CompanyID {
			get {
				if (!_entity.CompanyID.HasValue) {
					return DBNull.Value;
				}
				return _entity.CompanyID;
			}
		}

		public string FileTemplate
		{
			get {
				return _entity.FileTemplate;
			}
		}

		public bool HasMandatoryFields
		{
			get {
				return true;
			}
		}

		/// <summary>
		/// Uses the stored count, not Folders; Add, Delete and DeleteSubfolder adjust that count
		/// themselves.
		/// </summary>
		public bool HasSubfolders {
			get {
				return (_entity.SubfolderCount > 0);				
			}
		}
		#endregion

		/// <summary>
		/// Checks the cache first; on a miss it loads the row and registers it through GetInstance.
		/// </summary>
		public static Folder GetFolder(int id) {
			Folder folder;
			if (!_cache.TryGetValue(id, out folder)) {
				folder = GetInstance(Session.Context.Folder.Get(id, true));
			}
			return folder;
		}

		/// <summary>
		/// When the collection exists but is empty, Initialize queries the database again, so a
		/// folder without children queries on every read.
		/// </summary>
		public FolderCollection Folders
		{
			get {
				if (_folders == null) {
					_folders = new FolderCollection(ID);
				}
				else if (_folders.Count == 0) {
					_folders.Initialize();
				}
				return _folders;
			}
		}

		/// <summary>
		/// Copies the children into a new list; any error is logged and the part built so far is
		/// returned.
		/// </summary>
		public IList<Folder> FolderList
		{
			get {
				IList<Folder> folders = new List<Folder>();
				try {
					int count = this.Folders.Count;
					for(int z = 0; z < count; z ++)
					{
						folders.Add(this.Folders[z]);
					}
				}
				catch(Exception ex) {
					Adf.App.LogError(ex);
				}
				return folders;
			}
		}

		public FolderAccessCollection AccessCollection {
			get {
				if (_access == null) _access = new FolderAccessCollection(this);
				return _access;
			}
		}

		#region Data Properties
		/// <summary>
		/// These setters change only the in-memory entity and raise PropertyChanged only when the
		/// value differs; nothing here writes to the database.
		/// </summary>
		public string FileAs
		{
			get {
				return _entity.FileAs;
			}
			set {
				if (_entity.FileAs != value) {
					_entity.FileAs = value;
					OnPropertyChanged(new PropertyChangedEventArgs("FileAs"));
				}
			}
		}

		public DateTime Created
		{
			get {
				return _entity.Created;
			}
		}

		public int CreatedBy
		{
			get {
				return _entity.CreatedBy;
            }
        }

		public DateTime Modified
		{
			get {
				return _entity.Modified;
			}
		}

		public int ModifiedBy
		{
			get {
				return _entity.ModifiedBy;
			}
		}

		public bool VersionControl
		{
			get {
				return _entity.VersionControl;
			}
			set {
				if (_entity.VersionControl != value) {
					_entity.VersionControl = value;
					OnPropertyChanged(new PropertyChangedEventArgs("VersionControl"));
				}
			}
		}

		public bool PublicationControl
		{
			get {
				return _entity.PublicationControl;
			}
			set {
				if (_entity.PublicationControl != value) {
					_entity.PublicationControl = value;
					OnPropertyChanged(new PropertyChangedEventArgs("PublicationControl"));
				}
			}
		}

		public int SubfolderCount
		{
			get {
				return _entity.SubfolderCount;
			}
			set {
				if (_entity.SubfolderCount != value) {
					_entity.SubfolderCount = value;
					OnPropertyChanged(new PropertyChangedEventArgs("SubfolderCount"));
				}
			}
		}

		public long Timestamp
		{
			get {
				return _entity.Timestamp;
			}
		}
		#endregion

		/// <summary>
		/// The server returns the updated row, which replaces the entity; FileAs is announced even
		/// if the name is unchanged.
		/// </summary>
		public override void Rename(string fileAs)
		{			
			FolderEntity entity = Session.Context.Folder.Update(ID, fileAs);
			Entity = entity;
			OnPropertyChanged(new PropertyChangedEventArgs("FileAs"));
		}

		public override void MoveTo(int folderID)
		{
			FolderEntity entity = Session.Context.Folder.MoveTo(ID, folderID);
			Entity = entity;
			OnPropertyChanged(new PropertyChangedEventArgs("Parent"));
		}

		private void CopyFileProgressDialog_Cancel(object sender, EventArgs e)
		{
			_stop = true;
		}

		/// <summary>
		/// Copying a folder onto itself does nothing. The target must grant FolderCreate or
		/// FolderOwner, since any matching bit passes. The finally block unhooks the cancel handler
		/// and clears the static state even on failure, so the next copy starts unstopped.
		/// </summary>
		public override void CopyTo(int folderID, Adf.Data.ICopyProgress dialog)
		{
			if (ID == folderID) return;

			try {
				Folder folder = Folder.GetFolder(folderID);
				if (!folder.AccessCollection.HasFolderAccessRight(AccessRight.FolderCreate | AccessRight.FolderOwner)) {
					throw new Exception(Resources.AccessDenied);
				}

				if (dialog != null) {
					dialog.Cancel += CopyFileProgressDialog_Cancel;
				}

				_copyDialog = dialog;
				_stop = false;
				CopyToInternal(folderID);
			}
			catch (Exception cpyex) {
				throw(cpyex);
			}
			finally {

				if (dialog != null) {
					dialog.Cancel -= CopyFileProgressDialog_Cancel;
				}
				
				_copyDialog = null;
				_stop = false;
			}
		}

		/// <summary>
		/// Pumps messages so a Cancel click can arrive, then copies this folder's row on the
		/// server, copies its files into the new ID and recurses into each child. A cancel leaves
		/// the parts already copied in place.
		/// </summary>
		private void CopyToInternal(int folderID)
		{
			if (_copyDialog != null) {
				_copyDialog.Progress(0);
			}

			Application.DoEvents();

			if (_stop) return;
			
			FolderEntity entity = Session.Context.Folder.CopyTo(ID, folderID);
			
			CopyFolderFiles(entity.ID);

			FolderCollection folders = this.Folders;

			foreach (Folder subfolder in folders) {
				if (_stop) return;
				subfolder.CopyToInternal(entity.ID);
			}
		}

		/// <summary>
		/// Each read runs the stored procedure again and returns a new DataTable.
		/// </summary>
		public DataTable FolderCards
		{
			get {
				DataTable dt = new DataTable();
				using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection()) {
					connection.Open();
				    using (Adf.Data.AdfCommand proc = Adf.App.DataManager.GetCommand("pjm5DocumentCardBrowseByFolder"))
				    {
				        proc.Connection = connection;
						proc.Parameters["@FolderID"].Value = ID;
				        Adf.Data.AdfDataAdapter da = new Adf.Data.AdfDataAdapter(proc);
				        da.Fill(dt);			
				        }
					connection.Close();
				}
				return dt;
			}
		}

		/// <summary>
		/// Rows of the document-card class are copied by their own ID; other classes are loaded
		/// first and copied by their DocumentCardID. Messages are pumped after each row so a cancel
		/// can stop the loop.
		/// </summary>
		private void CopyFolderFiles(int folderID)
		{
			if (_stop) return;
			
			DataTable dt = FolderCards;

			foreach (DataRow dr in dt.Rows) {
				if (dr["Class"].Equals(Adf.App.DocumentManager.GetClass("Pjm5.DocumentCard"))) {
					DocumentItem.Instance.Copy((int)dr["ID"], dr["DataLength"], folderID);
				}
				else {
					Adf.Document document = Adf.App.DocumentManager.Documents[(short)dr["Class"]];
					Adf.Data.IDataItem item = document.GetByID(dr["ID"]);
					DocumentItem.Instance.Copy((int)item["DocumentCardID"], item["DataLength"], folderID);
				}
				Application.DoEvents();

				if (_stop) return;
			}
			
		}
		
		// Save point to delete folder with all subfolders and files
		private int DeleteForced(SqlException sqlException)
		{
			// Handles only SqlException 50000 whose message starts with "??": it asks
			// Yes/No/Cancel, retries the delete with 1 for Yes or 2 for No, and returns 0 on
			// Cancel. A retry that fails again recurses; all other errors are rethrown.
			if (sqlException.Number == 50000) {
				try {
					if (sqlException.Message.StartsWith("??")) {
						DialogResult res = Adf.App.Question(Adf.App.GetResourceString(sqlException.Message), MessageBoxButtons.YesNoCancel);

						int forced = (res == DialogResult.Yes) ? 1 : 2;
						if (res != DialogResult.Cancel) {
							Session.Context.Folder.Delete(this.ID, forced);
						}

						return (res != DialogResult.Cancel) ? forced : 0;
					}
				}
				catch (SqlException ex) {
					return DeleteForced(ex);
				}
			}
			throw(sqlException);
		}
				
		/// <summary>
		/// Deletes depth-first from the last child to the first, because each deleted child leaves
		/// the live cache list and forward indices would shift. The forced value is threaded
		/// through so one answer applies to later folders. On Cancel, 2 is returned and this folder
		/// stays cached with no event.
		/// </summary>
		private int DeleteSubfolder(int forced)
		{
			if (this.HasSubfolders) {
				int subfolders = this.Folders.Count;
				for(int z = 0; z < subfolders; z ++)
				{					
					Folder folder = this.Folders[subfolders - z - 1];
					forced = folder.DeleteSubfolder(forced);
				}
				// The stored count drops by the number of children visited, matching HasSubfolders
				// for later checks.
				this.SubfolderCount -= subfolders;
			}

			try {
				Session.Context.Folder.Delete(this.ID, forced);
			}
			catch (SqlException ex) {
				forced = DeleteForced(ex);
				if (forced == 0) return 2;
			}

			_cache.Remove(this);
			
			OnFolderDeleted(EventArgs.Empty);

			return forced;
		}

		/// <summary>
		/// Same walk as DeleteSubfolder, starting with 0. On Cancel it returns and leaves this
		/// folder in place; on success it leaves the cache, lowers the parent's count and raises
		/// FolderDeleted.
		/// </summary>
		public override void Delete()
		{
			int forced = 0;
			if (this.HasSubfolders) {
				int subfolders = this.Folders.Count;
				for(int z = 0; z < subfolders; z ++)
				{
					Folder folder = this.Folders[subfolders - z - 1];
					forced = folder.DeleteSubfolder(forced);
				}
				this.SubfolderCount -= subfolders;
			}

			try {
				Session.Context.Folder.Delete(this.ID, forced);
			}
			catch (SqlException ex) {
				if (DeleteForced(ex) == 0) return;
			}

			_cache.Remove(this);
			if (this.Parent != null) {
				this.Parent.SubfolderCount -= 1;
			}
			OnFolderDeleted(EventArgs.Empty);
		}
		
		/// <summary>
		/// Refreshes the children, drops cached rights and reloads the row, swapping the entity
		/// only when Timestamp differs. A user without TakeOwnership who lacks both FolderOwner and
		/// FolderVisible gets the folder detached, FolderDeleted raised, and CanNotReadObject
		/// rethrown, which FolderCollection.Refresh skips.
		/// </summary>
		public void Refresh()
		{
			if (_folders != null) _folders.Refresh();

			_access = null;
			try {
				FolderEntity entity = Session.Context.Folder.Get(ID, true);
				if (entity.Timestamp != Entity.Timestamp) {
					Entity = entity;
				}
				bool takeOwnership = Adf.App.Session.User.HasAccess("TakeOwnership");
				if (!takeOwnership && !AccessCollection.HasFolderAccessRight(AccessRight.FolderOwner | AccessRight.FolderVisible)) {
					_access = null;
					throw(new InvalidOperationException("CanNotReadObject"));
				}
			}
			catch (InvalidOperationException ioex) {
				if (ioex.Message == "CanNotReadObject") {
					Entity = null;
					OnFolderDeleted(EventArgs.Empty);
				}
				throw;
			}
		}

		/// <summary>
		/// Throws AccessDenied unless the user holds FolderVisible.
		/// </summary>
		public void OpenWindow() {
			if (this.AccessCollection.HasFolderAccessRight(AccessRight.FolderVisible)) {
				Adf.App.DocumentManager.GetClass("Pjm5.Folder");
				Adf.Data.DocumentRecord docRecord = new Adf.Data.DocumentRecord(ID, Adf.App.DocumentManager.GetClass("Pjm5.Folder"), 1, FileAs);
				Adf.App.WindowManager.Open(docRecord, null);
			}
			else {
				throw(new Exception(Resources.AccessDenied));
			}
		}
		
		public override string ToString() 
		{
			return FileAs;
	    }	   

		/// <summary>
		/// Hash and equality both use ID, so two instances with the same ID count as one in lists
		/// and dictionaries.
		/// </summary>
		public override int GetHashCode() 
		{
			return ID;
		}

		public override bool Equals(object obj)
		{
			if (obj is Folder) 
				return ID == (obj as Folder).ID;
			else 
				return base.Equals (obj);
		}
        
		#region FolderDeleted event
		public event EventHandler FolderDeleted;

		private void OnFolderDeleted(EventArgs e)
		{
			if (FolderDeleted != null) FolderDeleted(this, e);
		}
		#endregion
		
		#region PropertyChanged event
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null) PropertyChanged(this, e);
		}
		#endregion
		
		#region Extended Properties
		public string Parameters
		{
			get {
				return _entity.Parameters;
			}
			set {
				if (_entity.Parameters != value) {
					_entity.Parameters = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Parameters"));
				}
			}
		}

		/// <summary>
		/// The name is used as an XPath under the root element; null comes back for empty XML or no
		/// match, and malformed XML throws from LoadXml.
		/// </summary>
		public string ParameterGet(string parameter) 
		{
			string xml = Parameters;
			if (xml == null || xml == string.Empty) return null;

			XmlDocument doc = new XmlDocument();	
			doc.LoadXml(xml);
	
			XmlNode root = doc.DocumentElement;
			
			XmlNode node = root.SelectSingleNode(parameter);
			if (node == null) return null;
			return node.InnerText;
		}

		/// <summary>
		/// Returns true for empty XML, for AllowClassFlag 0, or when AllowFiles is absent;
		/// otherwise bool.Parse the node, so AllowClassFlag 1 with AllowFiles false gives false.
		/// </summary>
		public bool AllowFiles
		{
			get {
				string xml = Parameters;
				if (xml == null || xml == string.Empty) return true;

				XmlDocument doc = new XmlDocument();	
				doc.LoadXml(xml);
		
				XmlNode root = doc.DocumentElement;
				
				XmlNode node = root.SelectSingleNode("AllowClassFlag");
				if (node != null && int.Parse(node.InnerText) == 0) return true;

				node = root.SelectSingleNode("AllowFiles");
				if (node == null) return true;
				return bool.Parse(node.InnerText);
			}
		}

		public int AllowClassFlag 
		{
			get {
				string xml = Parameters;
				if (xml == null || xml == string.Empty) return 0;

				XmlDocument doc = new XmlDocument();	
				doc.LoadXml(xml);
		
				XmlNode root = doc.DocumentElement;

				XmlNode node = root.SelectSingleNode("AllowClassFlag");
				if (node == null) return 0;
				return int.Parse(node.InnerText);
			}
		}
		
		/// <summary>
		/// Builds a filter only when Flag is 1 and at least one Extension exists: .doc and .pdf
		/// give "&lt;label&gt;|*.doc;*.pdf|" followed by the all-files filter.
		/// </summary>
		public string FileDialogFilter
		{
			get {
				string xml = Parameters;
				if (xml == null || xml == string.Empty) return Resources.DialogAllFileFilter;

				XmlDocument doc = new XmlDocument();	
				doc.LoadXml(xml);
		
				XmlNode root = doc.DocumentElement;
				XmlNode node = root.SelectSingleNode("Flag");
				if (node == null) return Resources.DialogAllFileFilter;
				if (int.Parse(node.InnerText) != 1) return Resources.DialogAllFileFilter;

				XmlNodeList nl = root.SelectNodes("Extension");
				if (nl.Count == 0) return Resources.DialogAllFileFilter;

				string extension = "Файлы папки|";
				for(int z = 0; z < nl.Count; z ++)
				{
					XmlNode n = nl[z];
					extension += string.Format("*{0}", n.InnerText);
					if (z < nl.Count - 1) extension += ";";
				}

				return string.Format("{0}|{1}", extension, Resources.DialogAllFileFilter);
			}
		}

		/// <summary>
		/// Returns a DataView row-filter expression; File selects State 0, and every other class
		/// selects State 1 plus its own Allow column.
		/// </summary>
		private string DocumentClassRowFilter(DocumentItemClass itemClass)
		{
			switch(itemClass) {
				case DocumentItemClass.File:
					return "[State]=0";
				case DocumentItemClass.Internal:
					return "[State]=1 AND [AllowInternal]=1";
				case DocumentItemClass.Incoming:
					return "[State]=1 AND [AllowIncoming]=1";
				case DocumentItemClass.Outgoing:
					return "[State]=1 AND [AllowOutgoing]=1";
				default:
					return "[State]=1";
			}
		}
		
		/// <summary>
		/// Loads the folder's cases and returns a view of the first result table, filtered by item
		/// class.
		/// </summary>
		public DataView Cases(DocumentItemClass itemClass)
		{
			DataSet dset = new DataSet();
			using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection()) {
				connection.Open();
			    using (Adf.Data.AdfCommand proc = Adf.App.DataManager.GetCommand("pjm5FolderCaseBrowse"))
			    {
			        proc.Connection = connection;
					proc.Parameters["@FolderID"].Value = ID;
					
			        Adf.Data.AdfDataAdapter da = new Adf.Data.AdfDataAdapter(proc);
			        da.Fill(dset);			        
				}
				connection.Close();
            }
			return new DataView(dset.Tables[0], DocumentClassRowFilter(itemClass), "[AllowInternal] ASC, [AllowOutgoing] ASC, [AllowInternal] ASC, [FileAs] ASC", DataViewRowState.CurrentRows);
		}

		public void UpdateCaseAllow(object caseID, bool allowed)
		{
			using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection()) {
				connection.Open();
			    using (Adf.Data.AdfCommand proc = Adf.App.DataManager.GetCommand("pjm5FolderCaseUpdate"))
			    {
			        proc.Connection = connection;
					proc.Parameters["@FolderID"].Value = ID;
					proc.Parameters["@CaseID"].Value = caseID;
					proc.Parameters["@Allowed"].Value = allowed;
			        proc.ExecuteNonQuery();			        
				}
				connection.Close();
			}
		}
				
		/// <summary>
		/// Skips the database when the template is unchanged and not being pushed to subfolders;
		/// Refresh then reloads the stored row.
		/// </summary>
		public void UpdateFileNameTemplate(string template, bool applyToSubfolders)
		{
			if (applyToSubfolders || this.FileTemplate != template) {
				Session.Context.Folder.UpdateFileNameTemplate(ID, template, applyToSubfolders);
				Refresh();
			}
		}

		/// <summary>
		/// Saves the properties first, then writes the pending rights edits, optionally pushes
		/// rights to subfolders, and swaps in the returned row. It iterates _access directly, so
		/// AccessCollection must have been read before this call.
		/// </summary>
		public void UpdateProperties(string code, string fileAs,
					bool versionControl, bool publicationControl, string parameters,
					bool applyToSubfolders)
		{
			FolderEntity entity = Session.Context.Folder.UpdateProperties(ID, code, fileAs, versionControl, publicationControl, parameters);

			foreach (FolderAccessControl fac in _access) {					
				// A deleted entry is removed even if it is also marked changed.
				if (fac.deleted) {	// delete
					Session.Context.Folder.DeleteAccessControl(ID, fac.TrusteeID);
				} 
				else if (fac.changed) {	// update
					Session.Context.Folder.UpdateAccessControl(ID, fac.TrusteeID, fac.AccessRights);
				}
			}

			if (applyToSubfolders) {
				Session.Context.Folder.ApplyAccessToSubfolders(ID);
			}
			_access = null;
			Entity = entity;
		}
		#endregion
	}
}
