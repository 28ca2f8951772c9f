namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// The criteria of a saved search folder, kept as XML in the database (see SearchFolder).
    /// </summary>
    public class SearchInFolders
    {
        public SearchInFolders()
        {
        }
    }
}
