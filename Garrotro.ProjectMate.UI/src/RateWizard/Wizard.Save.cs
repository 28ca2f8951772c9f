namespace Garrotro.ProjectMate.UI.RateWizard
{
	public partial class Wizard
	{
		/// <summary>
		/// Saves the rates the pages collected: each chosen employee's assignment to the project takes them, and, when
		/// chosen, the time entries of the period follow.
		/// </summary>
		protected override void OnExecute()
		{
			Garrotro.Adf.App.DataManager.ExecuteNonQuery("pjm6AssignmentRatesUpdate", ListToXMLConverter.GetEmployeeXML(Data.EmployeesSelected, true),
				Data.StartDate.Date, Data.EndDate.Date.AddDays(1), Data.UpdateServiseEntries);
		}
	}
}
