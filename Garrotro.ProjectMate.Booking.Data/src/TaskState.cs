namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// States of a task document (Task.State).
	/// </summary>
	public enum TaskState
	{
		Active = 1,
		Closed = 2,
		Deleted = 3
	}
}
