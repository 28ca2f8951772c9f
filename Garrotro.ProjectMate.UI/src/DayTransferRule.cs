namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Where a payment date that falls on a day off moves to.
	/// </summary>
	public enum DayTransferRule
	{
		None = 0,
		PreviousWorkingDay = 1,
		NextWorkingDay = 2
	}
}
