namespace Garrotro.ProjectMate.MspIntegration.Data.Properties
{
	/// <summary>
	/// Strongly typed access to Resources.resx.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("Garrotro.ProjectMate.MspIntegration.Data.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CheckOutText
		{
			get { return ResourceManager.GetString("CheckOutText", resourceCulture); }
		}

		internal static string Finish
		{
			get { return ResourceManager.GetString("Finish", resourceCulture); }
		}

		internal static string ImportText
		{
			get { return ResourceManager.GetString("ImportText", resourceCulture); }
		}

		internal static System.Drawing.Bitmap InfoImage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("InfoImage", resourceCulture); }
		}

		internal static string MsProjectFileFilter
		{
			get { return ResourceManager.GetString("MsProjectFileFilter", resourceCulture); }
		}

		internal static string MsSyncAssignmentDelete
		{
			get { return ResourceManager.GetString("MsSyncAssignmentDelete", resourceCulture); }
		}

		internal static string MsSyncAssignmentUpdate
		{
			get { return ResourceManager.GetString("MsSyncAssignmentUpdate", resourceCulture); }
		}

		internal static string MsSyncComplete
		{
			get { return ResourceManager.GetString("MsSyncComplete", resourceCulture); }
		}

		internal static string MsSyncGetProjectInfo
		{
			get { return ResourceManager.GetString("MsSyncGetProjectInfo", resourceCulture); }
		}

		internal static string MsSyncResourceDelete
		{
			get { return ResourceManager.GetString("MsSyncResourceDelete", resourceCulture); }
		}

		internal static string MsSyncResourceUpdate
		{
			get { return ResourceManager.GetString("MsSyncResourceUpdate", resourceCulture); }
		}

		internal static string MsSyncTaskDelete
		{
			get { return ResourceManager.GetString("MsSyncTaskDelete", resourceCulture); }
		}

		internal static string MsSyncTaskUpdate
		{
			get { return ResourceManager.GetString("MsSyncTaskUpdate", resourceCulture); }
		}

		internal static string Project
		{
			get { return ResourceManager.GetString("Project", resourceCulture); }
		}

		internal static string ProjectOpenedIncorrect
		{
			get { return ResourceManager.GetString("ProjectOpenedIncorrect", resourceCulture); }
		}

		internal static string ResourceTypeWarning
		{
			get { return ResourceManager.GetString("ResourceTypeWarning", resourceCulture); }
		}

		internal static string SubprojectLooping
		{
			get { return ResourceManager.GetString("SubprojectLooping", resourceCulture); }
		}

		internal static string SyncSentToApprovalDeny
		{
			get { return ResourceManager.GetString("SyncSentToApprovalDeny", resourceCulture); }
		}

		internal static string SynchronizationText
		{
			get { return ResourceManager.GetString("SynchronizationText", resourceCulture); }
		}

		internal static string UnavailableAssignmentReport
		{
			get { return ResourceManager.GetString("UnavailableAssignmentReport", resourceCulture); }
		}

		internal static string VersionError
		{
			get { return ResourceManager.GetString("VersionError", resourceCulture); }
		}
	}
}
