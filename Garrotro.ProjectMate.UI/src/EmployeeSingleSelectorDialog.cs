namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks one employee, of a qualification when one is given.
	/// </summary>
	public class EmployeeSingleSelectorDialog : EmployeeSelectorDialog
	{
		private bool useAllContactsSource;
		private bool useEmployeeByProjectSource;

		public EmployeeSingleSelectorDialog()
		{
			SetSingleSelect();
			Text = "Select Employee";
		}

		public bool UseAllContactsSource
		{
			get { return useAllContactsSource; }
			set { useAllContactsSource = value; }
		}

		public bool UseEmployeeByProjectSource
		{
			get { return useEmployeeByProjectSource; }
			set { useEmployeeByProjectSource = value; }
		}
	}
}
