
using Garrotro.Adf;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A collection of locally stored application settings.
	/// </summary>
	public sealed class LocalSettings
	{
		/// <summary>
		/// Changing this key string makes previously saved settings unreachable, so the user's
		/// stored default project would be lost.
		/// </summary>
		public const string DefaultProject = "ProjectMate5.DefaultProject";
		
		#region Constructors
		/// <summary>
		/// Default private constructor prevents instantiation by 3rd parties.
		/// </summary>
		private LocalSettings(){}
		#endregion
	}
}
