using System.ServiceProcess;

namespace Garrotro.ProjectMate.NotificationService
{
	/// <summary>
	/// The process installer of the ProjectMate services (installutil, Windows only). formCaption names the
	/// log-on prompt and InitConfigParameter asks for the set-up of the service's configuration parameters; neither
	/// is acted on here, so the account is asked for by ServiceProcessInstaller's own prompt.
	/// </summary>
	public class NotificationServiceProcessInstaller : ServiceProcessInstaller
	{
		public bool InitConfigParameter;
		public string formCaption;
	}
}
