/*
 * Employee document whose class ID is looked up by name from the application's document manager
 * when it is constructed.
 */
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Booking.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// Represents an employee.
	/// </summary>
	public class Employee : DocumentObject
	{
		public Employee() : base( App.DocumentManager.GetClass( "Adf.Employee" ) )
		{
		}
	}
}
