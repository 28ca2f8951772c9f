using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data
{
	/// <summary>
	/// ProjectMate helpers over the session.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// The employee of the logged-in user (DBNull when the user is no employee).
		/// </summary>
		public static object GetCurrentEmployeeID()
		{
			return App.ComboDataSources.LookUp("Employee", "ID", "[UserID]=" + App.Session.User.ID);
		}
	}
}
