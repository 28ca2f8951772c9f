namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Enum that describes the available alerts action for the 
	/// Task Request Response functionality
	/// </summary>
	public enum TaskRequestResponse
	{
		/// <summary>
		/// Task Request Response -> Change Response
		/// </summary>
		ChangeResponse,
		/// <summary>
		/// Task Request Response -> Send Immediate
		/// </summary>
		SendImmediate,
		/// <summary>
		/// Task Request Response -> No Response
		/// </summary>
		NoResponse
	}
}
