using Garrotro.Adf;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// A project, by its ID; -1 stands for no project.
	/// </summary>
	public class Project : DocumentObject
	{
		public Project( int id ) : base( App.DocumentManager.GetClass( "Pjm5.Project" ),id )
		{
		}
	}
}
