using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// Values of TaskAssignment.State. An inactive assignment keeps its work entries but is no
	/// longer planned or edited, which is why it reads as a read-only data item.
	/// </summary>
	public static class TaskAssignmentState
	{
		public const int Active = DataItemState.New;
		public const int Inactive = DataItemState.ReadOnly;
	}
}
