using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder.UI
{
	/// <summary>
	/// Commands on the files of the document folders that other screens call.
	/// </summary>
	public static class CommandHandler
	{
		/// <summary>
		/// Opens a file of a folder (a document item) in its program: its current version, or the
		/// latest saved one.
		/// </summary>
		public static void OpenFolderFile(IDataItem item, bool currentVersion)
		{
			if (currentVersion)
				DocumentItem.Instance.OpenDocumentItemCurrentVersion(item, item["FileName"].ToString());
			else
				DocumentItem.Instance.OpenDocumentItem(item, (int)item["LatestVersion"], item["FileName"].ToString());
		}
	}
}
