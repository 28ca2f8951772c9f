/*
 * Keeps process-wide folder state behind a lazily created singleton and runs the stored procedures
 * for search folders and favorite folders. The Instance property creates the session and its
 * FolderContext on first use, and Close drops the session so the next access builds a new one.
 * Favorite folders are cached in a static dictionary keyed by folder ID. The cache is loaded from
 * the database on first read, and the append, update and remove methods keep it in step after each
 * write. Search folders are re-read from the database on every access. Each database call creates
 * its own connection and disposes it before returning.
 */
using Garrotro.Adf;
using Garrotro.Adf.Data;
using System.Collections.Generic;
using System.Data;

namespace Garrotro.ProjectMate.Folder
{
    public class Session
    {
        private FolderContext _context;

        private static Session _instance;
        /// <summary>
        /// Static, so it outlives Close; null means not loaded yet, and the next read then loads it
        /// from the database.
        /// </summary>
        private static Dictionary<int, FavoriteFolder> _favoriteFolders = null;

        private FolderCollection _folders;

        private Session()
        {
        }

        /// <summary>
        /// Leaves the favorite-folder cache in place; ClearFavoriteFolders resets that.
        /// </summary>
        public static void Close()
        {
            _instance = null;
        }

        public static Session Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Session();
                    _instance._context = new FolderContext();
                }
                return _instance;
            }
        }

        public static FolderContext Context
        {
            get { return Instance._context; }
        }

        public FolderCollection Folders
        {
            get
            {
                if (_folders == null)
                {
                    // Created on first access and kept for the life of this session instance.
                    _folders = new FolderCollection(null);
                }
                return _folders;
            }
        }

        /// <summary>
        /// Assigns a new dictionary before filling it; a duplicate FolderID in the result makes
        /// Dictionary.Add throw, which leaves the cache partly filled and non-null.
        /// </summary>
        private static void FavoriteFoldersBrowse()
        {
            _favoriteFolders = new Dictionary<int, FavoriteFolder>();
            DataSet dataset = new DataSet();
            using (AdfConnection conn = App.Session.CreateConnection())
            using (AdfCommand comm = App.DataManager.GetCommand("pjm5FavoriteFolderBrowse"))
            {
                comm.Connection = conn;
                using (AdfDataAdapter adapter = new AdfDataAdapter(comm))
                {
                    adapter.Fill(dataset);
                    // Only the first table of the result is read.
                    foreach (DataRow row in dataset.Tables[0].Rows)
                    {
                        FavoriteFolder folder = new FavoriteFolder(row);
                        _favoriteFolders.Add(folder.FolderID, folder);
                    }
                }
            }
        }

        public static Dictionary<int, FavoriteFolder> FavoriteFolders
        {
            get
            {
                if (_favoriteFolders == null)
                {
                    FavoriteFoldersBrowse();
                }
                return _favoriteFolders;
            }
        }

        /// <summary>
        /// Builds a new list from the database on every read, so each access repeats the query.
        /// </summary>
        public static List<SearchFolder> SearchFolders
        {
            get
            {
                List<SearchFolder> list = new List<SearchFolder>();
                DataSet ds = new DataSet();
                using (AdfConnection conn = App.Session.CreateConnection())
                using (AdfCommand comm = App.DataManager.GetCommand("pjm5SearchFolderBrowse"))
                {
                    comm.Connection = conn;
                    using (AdfDataAdapter adapter = new AdfDataAdapter(comm))
                    {
                        adapter.Fill(ds);
                        foreach(DataRow row in ds.Tables[0].Rows)
                        {
                            list.Add(new SearchFolder(row));
                        }
                    }
                }
                return list;
            }
        }

        public static object UpdateSearchFolder(SearchFolder folder)
        {
            using (AdfConnection conn = App.Session.CreateConnection())
            using (AdfCommand comm = App.DataManager.GetCommand("pjm5SearchFolderUpdate"))
            {
                conn.Open();
                comm.Connection = conn;
                comm.Parameters["@ID"].Value = folder.ID;
                comm.Parameters["@FileAs"].Value = folder.FileAs;
                comm.Parameters["@Criteria"].Value = folder.GetXmlCriteria();
                comm.ExecuteNonQuery();
                conn.Close();
                return comm.Parameters["@ID"].Value;
            }
        }

        public static void DeleteSearchFolder(SearchFolder folder)
        {
            using (AdfConnection conn = App.Session.CreateConnection())
            using (AdfCommand comm = App.DataManager.GetCommand("pjm5SearchFolderDelete"))
            {
                conn.Open();
                comm.Connection = conn;
                comm.Parameters["@ID"].Value = folder.ID;
                comm.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Clearing first also empties any dictionary a caller got earlier from FavoriteFolders;
        /// the null makes the next read reload from the database.
        /// </summary>
        public static void ClearFavoriteFolders()
        {
            if (_favoriteFolders != null)
            {
                _favoriteFolders.Clear();
                _favoriteFolders = null;
            }
        }

        /// <summary>
        /// Writes to the database first and then loads the cache if it is not loaded. That load may
        /// already include the new row, so an existing key is overwritten rather than added, which
        /// avoids a duplicate-key exception.
        /// </summary>
        public static void AppendFavoriteFolder(FavoriteFolder folder)
        {
            using (AdfConnection conn = App.Session.CreateConnection())
                using (AdfCommand comm = App.DataManager.GetCommand("pjm5FavoriteFolderAppend"))
                {
                    conn.Open();
                    comm.Connection                   = conn;
                    comm.Parameters["@ID"].Value      = folder.FolderID;
                    comm.Parameters["@FileAs"].Value  = folder.FileAs;
                    comm.Parameters["@Flag"].Value    = folder.Flag;
                    comm.ExecuteNonQuery();
                    conn.Close();
                    if (_favoriteFolders == null)
                    {
                        FavoriteFoldersBrowse();
                    }
                    if (_favoriteFolders.ContainsKey(folder.FolderID))
                    {
                        _favoriteFolders[folder.FolderID] = folder;
                    }
                    else
                    {
                        _favoriteFolders.Add(folder.FolderID, folder);
                    }
                }
        }

        public static void UpdateFavoriteFolder(FavoriteFolder folder)
        {
            using (AdfConnection conn = App.Session.CreateConnection())
                using (AdfCommand comm = App.DataManager.GetCommand("pjm5FavoriteFolderUpdate"))
                {
                    conn.Open();
                    comm.Connection = conn;
                    comm.Parameters["@ID"].Value     = folder.FolderID;
                    comm.Parameters["@FileAs"].Value = folder.FileAs;
                    comm.ExecuteNonQuery();
                    conn.Close();
                    // A cache that is not loaded is left alone and picks up the change on its next
                    // read; the indexer assignment adds the entry when the key is absent.
                    if (_favoriteFolders != null)
                    {
                        _favoriteFolders[folder.FolderID] = folder;
                    }
                }
        }

        public static void RemoveFavoriteFolder(FavoriteFolder folder)
        {
            using (AdfConnection conn = App.Session.CreateConnection())
                using (AdfCommand comm = App.DataManager.GetCommand("pjm5FavoriteFolderRemove"))
                {
                    conn.Open();
                    comm.Connection = conn;
                    comm.Parameters["@ID"].Value = folder.FolderID;
                    comm.ExecuteNonQuery();
                    conn.Close();
                    // Dictionary.Remove returns false without error when the ID is absent.
                    if (_favoriteFolders != null)
                    {
                        _favoriteFolders.Remove(folder.FolderID);
                    }
                }
        }
    }
}
