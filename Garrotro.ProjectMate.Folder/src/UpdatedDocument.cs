/*
 * Tracks documents by ID, each with a file name, a local file path and the time it was recorded,
 * so that later edits to those files can be noticed. CheckInternal marks an entry changed once its
 * file's last write time passes the recorded time, and drops entries whose file is gone. Refetch
 * drops entries missing from the checked-out browse query. When Path is set, Add, Remove, Check
 * and Refetch serialize the whole collection there. ClearCash removes or hands to the shell any
 * cached file that no entry points at.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder
{
	///<summary>
	///Represents a UpdatedDocument.
	///</summary>
	public class UpdatedDocument : System.IComparable
	{
		public int ID = 0;
		public string FileName = string.Empty;
		public string Path = string.Empty;
		public DateTime Opened;
		public bool Changed = false;
		
		#region "System.IComparable implementation"
		
		/// <summary>
		/// Orders by ID only; any argument that is not an UpdatedDocument, null included, raises
		/// ArgumentNullException.
		/// </summary>
		public int CompareTo(object obj)
		{
			
			if (obj is UpdatedDocument) {
				UpdatedDocument d = (UpdatedDocument)obj;
				return this.ID.CompareTo(d.ID);
			} else {
				throw new System.ArgumentNullException("obj");
			}
		}
		
		#endregion
		
		#region "Path Methods"
		
		public bool PathExists {
			get {
				return System.IO.File.Exists(this.Path);
			}
		}
		#endregion
	}
	
	public class UpdatedDocumentCollection : IEnumerable<UpdatedDocument>
	{
		
		#region "Fields"
		
		Dictionary<int, UpdatedDocument> _documents = null;
		string _path = string.Empty;
		
		#endregion
		
		#region "Constructors"
		
		public UpdatedDocumentCollection()
		{
			_documents = new Dictionary<int, UpdatedDocument>();
		}
		
		public UpdatedDocumentCollection(string path)
		{
			_documents = new Dictionary<int, UpdatedDocument>();
			_path = path;
		}
		
		#endregion

		#region "Cash methods"
		
		/// <summary>
		/// CheckInternal runs first so that entries whose files vanished are dropped before the
		/// keep list is built. The cache root is the user app-data path with a trailing version
		/// segment cut off, joined with "ProjectMate Folders"; if that folder does not exist
		/// nothing happens.
		/// </summary>
		public void ClearCash(bool useShellTemporaryFiles)
		{
			CheckInternal();
			
			string s = App.Version.ToString();
			string p = App.UserAppDataPath;
			
			if (p.EndsWith(s)) {
				p = p.Substring(0, p.Length - s.Length);
			}
			p = System.IO.Path.Combine(p, "ProjectMate Folders");
			
			if (!System.IO.Directory.Exists(p)) {
				return;
			}
			
			List<string> f = new List<string>();
			foreach (KeyValuePair<int, UpdatedDocument> entry in _documents) {
				f.Add(entry.Value.Path);
			}
			
			// Only files directly inside each subfolder are looked at. Count starts at the file
			// total and drops for each file deleted, so the subfolder delete is tried only when
			// all were deleted; failures are logged, not thrown.
			string[] d = System.IO.Directory.GetDirectories(p);
			for (int i = 0; i < d.Length; i++) {
				
				string[] files = System.IO.Directory.GetFiles(d[i]);
				int count = files.Length;
				
				for (int j = 0; j < files.Length; j++ ) {
					
					if (!f.Contains(files[j])) {
						if (useShellTemporaryFiles) {
							Shell.AppendTemporaryFile(files[j]);
						} else {
							try {
								System.IO.File.Delete(files[j]);
								count--;
							} catch (Exception err) {
								Garrotro.Adf.App.LogError(err);
							}
						}
					}
				}
				if (count == 0) {
					try {
						System.IO.Directory.Delete(d[i]);
					} catch (Exception err) {
						Garrotro.Adf.App.LogError(err);
					}
				}
			}
		}
		#endregion
		
		#region "Indexers"
		
		/// <summary>
		/// The getter throws KeyNotFoundException for an unknown ID, unlike GetByID, which returns
		/// null. The setter adds or replaces an entry without saving or raising the event.
		/// </summary>
		public UpdatedDocument this[int id]
		{
			get {
				return _documents[id];
			}
			set {
				_documents[id] = value;
			}
		}
		
		#endregion
		
		#region "Properties"
		
		public string Path
		{
			get {
				return _path;
			}
			set {
				_path = value;
			}
		}
		
		public int Count
		{
			get {
				return _documents.Count;
			}
		}

		/// <summary>
		/// Keeps only entries whose ID appears in the first table returned by the checked-out
		/// browse command, filtering that table with an ID= expression for each key.
		/// </summary>
		public void Refetch()
		{
			List<int> i = new List<int>();
			
			// Determine which not to remove
			DataSet d = new DataSet();
			using (AdfConnection con = Garrotro.Adf.App.Session.CreateConnection()) {
				con.Open();
				using (AdfCommand cmd = App.DataManager.GetCommand("pjm5DocumentItemCheckedOutBrowse")) {
					cmd.Connection = con;
					AdfDataAdapter adp = new AdfDataAdapter(cmd);
					adp.Fill(d);
				}
			}

			foreach (int id in _documents.Keys) {
				DataView dv = new DataView(d.Tables[0], string.Format("ID={0}", id), string.Empty, DataViewRowState.CurrentRows);
				if (dv.Count == 0) {
					i.Add(id);
				}
			}
			// Removal waits until enumeration ends, because changing the dictionary while
			// enumerating its keys throws.
			foreach (int id in i) {
				_documents.Remove(id);
			}
			
			if (!string.IsNullOrEmpty(Path)) {
				Utils.SerializeObject(this, this.Path);
			}
		}

		#endregion
		
		#region "Change methods"
		
		public void Check()
		{
			if (CheckInternal()) {
				OnUpdatedDocumentCollectionChanged(EventArgs.Empty);
				if (!string.IsNullOrEmpty(Path)) {
					Utils.SerializeObject(this, this.Path);
				}
			}
		}
		
		/// <summary>
		/// Entries already marked Changed are skipped. For example, an entry recorded at 10:00
		/// whose file was last written at 10:05 becomes Changed. Entries with missing files are
		/// removed, but that alone neither saves nor raises the event, since the method returns
		/// true only when a new change was marked.
		/// </summary>
		internal bool CheckInternal()
		{
			List<int> i = new List<int>();
			
			bool changed = false;
			foreach (int id in _documents.Keys) {
				UpdatedDocument e = _documents[id];
				if (!e.Changed) {
					if (e.PathExists) {
						if ((System.IO.File.GetLastWriteTime(e.Path) > e.Opened)) {
							e.Changed = true;
							changed = true;
						}
					} else {
						i.Add(id);
					}
				}
			}
			foreach (int id in i) {
				_documents.Remove(id);
			}
			return changed;
		}
		
		#endregion
		
		#region "Member methods"
		
		public UpdatedDocument GetByID(int id)
		{
			if (this.Contains(id)) {
				return _documents[id];
			} else {
				return null;
			}
		}
		
		public bool Contains(int id)
		{
			return _documents.ContainsKey(id);
		}
		
		/// <summary>
		/// A duplicate ID is ignored, with no save.
		/// </summary>
		public void Add(UpdatedDocument d)
		{
			if (!Contains(d.ID)) {
				_documents.Add(d.ID, d);
				if (!string.IsNullOrEmpty(Path)) {
					Utils.SerializeObject(this, this.Path);
				}
			}
		}
		
		/// <summary>
		/// For an ID already present, only the path is replaced; Opened and Changed keep their
		/// values.
		/// </summary>
		public void Add(IDataItem document, string path)
		{
			int id = (int) document["ID"];
			if (!Contains(id)) {
				UpdatedDocument d = new UpdatedDocument();
				d.ID = id;
				d.FileName = document["FileName"].ToString();
				d.Path = path;
				d.Opened = DateTime.Now;
				d.Changed = false;
				Add(d);
			} else {
				_documents[id].Path = path;
				if (!string.IsNullOrEmpty(Path)) {
					Utils.SerializeObject(this, this.Path);
				}
			}
		}
		
		/// <summary>
		/// Unlike the IDataItem overload, an existing ID is left untouched.
		/// </summary>
		public void Add(int id, string file, string path)
		{
			if (!Contains(id)) {
				UpdatedDocument d = new UpdatedDocument();
				d.ID = id;
				d.FileName = file;
				d.Path = path;
				d.Opened = DateTime.Now;
				d.Changed = false;
				Add(d);
			}
		}
		
		/// <summary>
		/// An unknown ID does nothing: no save and no event.
		/// </summary>
		public void Remove(int id)
		{
			if (Contains(id)) {
				_documents.Remove(id);
				if (!string.IsNullOrEmpty(Path)) {
					Utils.SerializeObject(this, this.Path);
				}
				OnUpdatedDocumentCollectionChanged(EventArgs.Empty);
			}
		}
		public void Remove(UpdatedDocument d)
		{
			Remove(d.ID);
		}
		public void Remove(IDataItem document)
		{
			Remove((int) document["ID"]);
		}
		
		#endregion
		
		#region "Events"
		
		public event EventHandler UpdatedDocumentCollectionChanged;
		private void OnUpdatedDocumentCollectionChanged(EventArgs e)
		{
			if (UpdatedDocumentCollectionChanged != null) {
				UpdatedDocumentCollectionChanged(this, e);
			}
		}
		
		#endregion

		#region IEnumerable<UpdatedDocument> Members

		System.Collections.Generic.IEnumerator<UpdatedDocument> System.Collections.Generic.IEnumerable<UpdatedDocument>.GetEnumerator()
		{
			return _documents.Values.GetEnumerator();
		}

		/// <summary>
		/// The non-generic enumerator yields key/value pairs, not UpdatedDocument values.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _documents.GetEnumerator();
		}
		
		#endregion
		
	}
}
