/*
 * Maps folder IDs to local paths. When a file path is set, the whole collection is written out
 * through Garrotro.Adf.Utils.SerializeObject after every add, replace or remove. Entries are keyed
 * by the integer value of WorkingFolder.ID, and enumeration yields the stored WorkingFolder
 * values. Reads never touch the file.
 */
namespace Garrotro.ProjectMate.Folder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class WorkingFolder
    {
        public object ID   = DBNull.Value;
        public string Path = string.Empty;

        public WorkingFolder()
        {
        }

        public WorkingFolder(object id, string path)
        {
            ID   = id;
            Path = path;
        }
    }

    public class WorkingFolders : IEnumerable<WorkingFolder>
    {
        private Dictionary<int, WorkingFolder> _workingFolders;
        private string                         _path = string.Empty;

        public WorkingFolders()
        {
            _workingFolders = new Dictionary<int, WorkingFolder>();
        }

        /// <summary>
        /// The path names the file the collection is saved to; an empty path turns saving off.
        /// </summary>
        public WorkingFolders(string path)
        {
            _workingFolders = new Dictionary<int, WorkingFolder>();
            _path           = path;
        }
        public string Path 
        {
	        get { return _path; }
	        set { _path = value; }
        }

        /// <summary>
        /// The getter returns null for an unknown ID instead of throwing. The setter adds or
        /// replaces the entry and then saves, so each assignment costs one full write.
        /// </summary>
        public WorkingFolder this[int id]
        {
            get
            {
                if(_workingFolders.ContainsKey(id))
                {
                    return _workingFolders[id];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (_workingFolders.ContainsKey(id))
                {
                    _workingFolders[id] = value;
                }
                else
                {
                    _workingFolders.Add(id,value);
                }
                if (!string.IsNullOrEmpty(this.Path))
                {
                    Garrotro.Adf.Utils.SerializeObject(this, Path);
                }
            }
        }
        
        public void Add(WorkingFolder workingFolder)
        {
            // Throws InvalidCastException unless ID holds a boxed int; for example, the default
            // DBNull.Value or a boxed long fails here.
            int id = (int)workingFolder.ID;
            this[id] = workingFolder;
        }

        public void Add(Folder folder, string path)
        {
            this.Add(new WorkingFolder(folder.ID,path));
        }

        /// <summary>
        /// An unknown ID changes nothing and skips the save.
        /// </summary>
        public void Remove(int id)
        {
            if (_workingFolders.ContainsKey(id))
            {
                _workingFolders.Remove(id);
                if (!string.IsNullOrEmpty(this.Path))
                {
                    Garrotro.Adf.Utils.SerializeObject(this, Path);
                }
            }
        }

        #region IEnumerable<WorkingFolder> Members

        /// <summary>
        /// Values come in dictionary order, which is not guaranteed to match insertion order.
        /// </summary>
        IEnumerator<WorkingFolder> IEnumerable<WorkingFolder>.GetEnumerator()
        {
            return _workingFolders.Values.GetEnumerator(); 
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _workingFolders.Values.GetEnumerator();
        }

        #endregion
    }
}
