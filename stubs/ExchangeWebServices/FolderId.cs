// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	public class FolderId
	{
		public FolderId(WellKnownFolderName folderName)
		{
			FolderName = folderName;
		}

		public WellKnownFolderName FolderName { get; }
	}
}
