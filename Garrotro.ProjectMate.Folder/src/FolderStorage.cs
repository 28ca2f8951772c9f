using System.Collections.Generic;

namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// The loaded folders by ID, and by parent for the collections that list a parent's
    /// subfolders (in the order they were added).
    /// </summary>
    internal class FolderStorage
    {
        private Dictionary<int, Folder> _folders = new Dictionary<int, Folder>();
        private Dictionary<int, List<Folder>> _children = new Dictionary<int, List<Folder>>();

        public bool TryGetValue(int id, out Folder folder)
        {
            return _folders.TryGetValue(id, out folder);
        }

        public void Add(Folder folder)
        {
            _folders[folder.ID] = folder;
            List<Folder> list = Children(ParentKey(folder.Entity.FolderID));
            if (!list.Contains(folder))
                list.Add(folder);
        }

        /// <summary>
        /// Removes the folder from its parent's list as its entity gives it.
        /// </summary>
        public void Remove(Folder folder)
        {
            _folders.Remove(folder.ID);
            Children(ParentKey(folder.Entity.FolderID)).Remove(folder);
        }

        public IList<Folder> GetList(int? ownerId)
        {
            return Children(ParentKey(ownerId));
        }

        private List<Folder> Children(int key)
        {
            List<Folder> list;
            if (!_children.TryGetValue(key, out list))
                _children.Add(key, list = new List<Folder>());
            return list;
        }

        private static int ParentKey(int? ownerId)
        {
            return ownerId.HasValue ? ownerId.Value : int.MinValue;
        }
    }
}
