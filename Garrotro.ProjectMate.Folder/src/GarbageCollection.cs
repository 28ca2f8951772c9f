using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder
{
	/// <summary>
	/// The store of the MS Project files linked to projects: each file is a document item (Pjm5.DocumentItem) in a
	/// folder of its own below the folder that the parameter Pjm6.MsProjectFolder names.
	/// </summary>
	public static class GarbageCollection
	{
		/// <summary>
		/// Stores the file as a new document item and returns its ID; files of the same name stay apart.
		/// </summary>
		public static object CreateFile(string path)
		{
			Folder folder = Folder.GetFolder((int)App.Session.GetParameterValue("Pjm6", "MsProjectFolder"));
			return DocumentItem.Instance.CreateDocumentItem(folder.Folders.Add(Guid.NewGuid().ToString("N")).ID, DBNull.Value, path, false);
		}

		/// <summary>
		/// Writes the current version of the document item to the file.
		/// </summary>
		public static void ReadFile(IDataItem document, string path)
		{
			DocumentItem.Instance.ReadDocumentItemCurrentVersion(document, path);
		}

		/// <summary>
		/// Stores the file as the data of the document item's newest version.
		/// </summary>
		public static void WriteFile(IDataItem document, string path)
		{
			DocumentItem.Instance.UpdateDocumentItemVersion(document, path);
		}
	}
}
