namespace Garrotro.ProjectMate.Data
{
	/// <summary>
	/// An employee's answer to a task request (TaskRequestAssignmentResponse.Response).
	/// </summary>
	public enum TaskRequestResponseType
	{
		None = 0,
		Accepted = 1,
		Accept = Accepted,
		Tentative = 2,
		Declined = 3,
		Decline = Declined
	}
}
