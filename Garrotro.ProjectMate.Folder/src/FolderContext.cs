/*
 * Data context that exposes the folder schema through its public Folder field.
 */
namespace Garrotro.ProjectMate.Folder
{
	using Garrotro.ProjectMate.Folder.Data;
	
	public class FolderContext : DataContext
	{
        public FolderSchema Folder;
    }
}
