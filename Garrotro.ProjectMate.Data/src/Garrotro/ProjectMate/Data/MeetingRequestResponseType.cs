namespace Garrotro.ProjectMate.Data
{
	/// <summary>
	/// The answer to a meeting request, sent by name.
	/// </summary>
	public enum MeetingRequestResponseType
	{
		Accepted,
		Tentative,
		Declined
	}
}
