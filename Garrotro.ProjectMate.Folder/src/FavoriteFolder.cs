/*
 * Holds one favorite folder's display name, subfolder flag and folder ID, set either directly or
 * from a data row.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder
{
	public class FavoriteFolder
	{
		
		#region Properties

		public string FileAs = string.Empty;
		public ShowSubfoldersFlag Flag;
		public int FolderID = 0;

		#endregion
		
		#region Constructors

		public FavoriteFolder()
		{
		}

		/// <summary>
		/// The casts throw if the ShowSubfoldersFlag or FolderID column holds DBNull.
		/// </summary>
		public FavoriteFolder(DataRow row)
		{
			FileAs = row["FileAs"].ToString();
			Flag = (ShowSubfoldersFlag) row["ShowSubfoldersFlag"];
			FolderID = (int) row["FolderID"];
		}
		#endregion

	}
}
