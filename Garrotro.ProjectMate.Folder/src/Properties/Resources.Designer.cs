namespace Garrotro.ProjectMate.Folder.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to the resources of Garrotro.ProjectMate.Folder (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Garrotro.ProjectMate.Folder.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string AccessDenied
		{
			get { return ResourceManager.GetString("AccessDenied", resourceCulture); }
		}

		internal static string ApplyForAllFiles
		{
			get { return ResourceManager.GetString("ApplyForAllFiles", resourceCulture); }
		}

		internal static string CannotOpenShortcut
		{
			get { return ResourceManager.GetString("CannotOpenShortcut", resourceCulture); }
		}

		internal static string ConfirmCreateNewVersion
		{
			get { return ResourceManager.GetString("ConfirmCreateNewVersion", resourceCulture); }
		}

		internal static string ConfirmCreateNewVersionCheckedOut
		{
			get { return ResourceManager.GetString("ConfirmCreateNewVersionCheckedOut", resourceCulture); }
		}

		internal static string ConfirmRewriteVersion
		{
			get { return ResourceManager.GetString("ConfirmRewriteVersion", resourceCulture); }
		}

		internal static string ConfirmRewriteVersionCheckedOut
		{
			get { return ResourceManager.GetString("ConfirmRewriteVersionCheckedOut", resourceCulture); }
		}

		internal static string DialogAllFileFilter
		{
			get { return ResourceManager.GetString("DialogAllFileFilter", resourceCulture); }
		}

		internal static string FileIsCheckedOut
		{
			get { return ResourceManager.GetString("FileIsCheckedOut", resourceCulture); }
		}

		internal static string FileIsLocked
		{
			get { return ResourceManager.GetString("FileIsLocked", resourceCulture); }
		}

		internal static string FileSizeIsWrong
		{
			get { return ResourceManager.GetString("FileSizeIsWrong", resourceCulture); }
		}

		internal static string OpenedDocumentsFileIsBroken
		{
			get { return ResourceManager.GetString("OpenedDocumentsFileIsBroken", resourceCulture); }
		}
	}
}
