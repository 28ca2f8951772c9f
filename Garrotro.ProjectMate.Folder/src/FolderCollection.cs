namespace Garrotro.ProjectMate.Folder
{
	using Garrotro.ProjectMate.Folder.Data;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	
	/// <summary>
	/// A view over cached folders with the given parent. It keeps no list of its own, so counts and
	/// indexes follow the cache.
	/// </summary>
	public class FolderCollection : IEnumerable<Folder>
	{
		private int? _ownerId;
		internal FolderCollection(int? ownerId)
		{
			_ownerId = ownerId;
			Initialize();
		}

		/// <summary>
		/// Loads the children into the shared cache.
		/// </summary>
		internal void Initialize() {	
			IEnumerable<FolderEntity> entities = Session.Context.Folder.Browse(_ownerId);
			foreach(FolderEntity entity in entities) {
				Folder.GetInstance(entity);
			}
		}

		/// <summary>
		/// Goes backwards because an unreadable folder is dropped from the cache list during its
		/// refresh. Such folders are skipped, then the children are reloaded.
		/// </summary>
		public void Refresh()
		{
			IList<Folder> list = List;
			
			int count = list.Count;
			for(int z = 0; z < count; z ++)
			{
				int index = count - 1 - z;
				try {
					list[index].Refresh();
				}
				catch (InvalidOperationException ioex) {
					if (ioex.Message == "CanNotReadObject") continue;
					throw;
				}
			}

			Initialize();
		}
		

		#region Collection Implementation
		public Folder Add(string name)
		{
			if (name == null) {
				throw new ArgumentNullException("name");
			}

			if (name.Length == 0) {
				throw new ArgumentException("NameCanNotBeEmpty", "name");
			}

			FolderEntity entity = Session.Context.Folder.Create(_ownerId, name);
			Folder folder = Folder.GetInstance(entity);
            // Keeps the parent's SubfolderCount in step with the new child; a root folder has none.
            if (folder.Parent != null)
                folder.Parent.SubfolderCount += 1;
			return folder;
		}
		
		private IList<Folder> List {
			get {
				return Folder._cache.GetList(_ownerId);
			}
		}

		// Check there is given object in the collection or not
		public bool Contains(Folder folder) {
			return this.List.Contains(folder);
		}

		// It returns the index of the given object, if contains. Otherwise returns -1.
		public int IndexOf(Folder folder) {
			return this.List.IndexOf(folder);
		}

		// This method returns the number of objects in the collection.
		public int Count {
			get { return this.List.Count;}
		}

		// Return requested item
		public Folder this[int index] {
			get { return this.List[index];}
		}
		#endregion
	    
		#region IEnumerable<Folder> Members

		public IEnumerator<Folder> GetEnumerator()
		{
			return this.List.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.List.GetEnumerator();
		}
		#endregion
    }
}
