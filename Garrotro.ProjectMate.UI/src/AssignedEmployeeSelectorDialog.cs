namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks the employee an issue is assigned to, among those assigned to its project.
	/// </summary>
	public class AssignedEmployeeSelectorDialog : EmployeeSelectorDialog
	{
		public AssignedEmployeeSelectorDialog()
		{
			SetSingleSelect();
			Text = "Assign To";
		}
	}
}
