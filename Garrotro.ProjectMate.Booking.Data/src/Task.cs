using System;
using System.Data;
using System.Xml;

using Garrotro.Adf;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The booking of a task: its dates on its calendar and the work of its assignments. Its date
	/// changes take effect on the assignments' work entries at Commit; Save stores the assignments
	/// and their entries (pjm5TaskBookingUpdate).
	/// </summary>
	public class Task : DocumentObject
	{
		private Calendar calendar = new Calendar();
		private TaskAssignmentCollection assignments;
		private int projectID = -1;
		private Project project;
		private DateTime startDate = DateTime.Today;
		private DateTime dueDate = DateTime.Today;
		private bool fromMsProject;

		public Task( int id ) : base( App.DocumentManager.GetClass( "Pjm5.Task" ),id )
		{
			Load( id,DBNull.Value );
		}

		/// <summary>
		/// A new task of the project.
		/// </summary>
		public Task( Project project ) : base( App.DocumentManager.GetClass( "Pjm5.Task" ) )
		{
			this.project = project;
			projectID = project.ID;
			SetState( ( int )TaskState.Active );
			Load( DBNull.Value,project.ID );
		}

		private void Load( object id,object projectID )
		{
			assignments = new TaskAssignmentCollection( this );
			using( BookingInfoDataSet ds = new BookingInfoDataSet() )
			{
				App.DataManager.FillDataSet( ds,"pjm5TaskBookingBrowse",id,projectID );
				calendar.Initialize( ds );

				foreach( DataRow row in ds.Task.Rows )
				{
					this.projectID = row["ProjectID"] is int ? ( int )row["ProjectID"] : -1;
					startDate = ( DateTime )row["StartDate"];
					dueDate = ( DateTime )row["DueDate"];
					fromMsProject = ( bool )row["FromMsProject"];
					SetState( ( int )row["State"] );
				}
				foreach( DataRow row in ds.TaskAssignment.Rows )
				{
					assignments.Add( new TaskAssignment( this,new Assignment( ( int )row["AssignmentID"] ),( int )row["State"],
						( decimal )row["Units"],( int )row["Work"] / 60m,( bool )row["MsAvailable"],( int )row["RemainingOvertimeWork"] / 60m ) );
				}
				foreach( DataRow row in ds.WorkEntry.Rows )
				{
					assignments[new Assignment( ( int )row["AssignmentID"] )].WorkList.Add(
						new WorkEntry( ( DateTime )row["Date"],( int )row["WorkMinutes"],( bool )row["Committed"] ) );
				}
			}
		}

		public Calendar Calendar
		{
			get { return calendar; }
		}

		public TaskAssignmentCollection Assignments
		{
			get { return assignments; }
		}

		public Project Project
		{
			get
			{
				if( project == null )
				{
					project = new Project( projectID );
				}
				return project;
			}
		}

		public new TaskState State
		{
			get { return ( TaskState )base.State; }
		}

		public bool FromMsProject
		{
			get { return fromMsProject; }
		}

		/// <summary>
		/// Moving the start keeps the duration.
		/// </summary>
		public DateTime StartDate
		{
			get { return startDate; }
			set
			{
				decimal duration = Duration;
				startDate = value.Date;
				Duration = duration;
			}
		}

		public DateTime DueDate
		{
			get { return dueDate; }
			set { dueDate = value.Date; }
		}

		/// <summary>
		/// The working days from the start to the due date, both counted.
		/// </summary>
		public decimal Duration
		{
			get { return dueDate < startDate ? 0 : calendar.GetWorkingDays( startDate,dueDate ); }
			set { dueDate = value > 0 ? calendar.AddWorkingDays( startDate,value ) : startDate; }
		}

		/// <summary>
		/// The hours of all assignments. Setting it shares the hours the inactive assignments do
		/// not hold among the active ones by their units, evenly when they have none.
		/// </summary>
		public decimal Work
		{
			get
			{
				decimal work = 0;
				foreach( TaskAssignment assignment in assignments )
				{
					work += assignment.Work;
				}
				return work;
			}
			set
			{
				decimal units = 0;
				int count = 0;
				foreach( TaskAssignment assignment in assignments )
				{
					if( assignment.State == TaskAssignmentState.Active )
					{
						units += assignment.Units;
						count++;
					}
					else
					{
						value -= assignment.Work;
					}
				}
				foreach( TaskAssignment assignment in assignments )
				{
					if( assignment.State == TaskAssignmentState.Active )
					{
						assignment.Work = Math.Max( value,0 ) * ( units > 0 ? assignment.Units / units : 1m / count );
					}
				}
			}
		}

		/// <summary>
		/// Plans the active assignments over the task's current dates, each keeping its units.
		/// </summary>
		public void Commit()
		{
			foreach( TaskAssignment assignment in assignments )
			{
				if( assignment.State == TaskAssignmentState.Active )
				{
					assignment.Commit();
				}
			}
		}

		public override void WriteXml( XmlWriter writer )
		{
			writer.WriteStartElement( "Task" );
			writer.WriteElementString( "ID",XmlConvert.ToString( ID ) );
			writer.WriteElementString( "StartDate",XmlConvert.ToString( startDate,"yyyy-MM-dd" ) );
			writer.WriteElementString( "DueDate",XmlConvert.ToString( dueDate,"yyyy-MM-dd" ) );
			foreach( TaskAssignment assignment in assignments )
			{
				writer.WriteStartElement( "Assignment" );
				writer.WriteElementString( "ID",XmlConvert.ToString( assignment.Assignment.ID ) );
				writer.WriteElementString( "Units",XmlConvert.ToString( assignment.Units ) );
				writer.WriteElementString( "Work",XmlConvert.ToString( ( int )( assignment.Work * 60 ) ) );
				writer.WriteElementString( "State",XmlConvert.ToString( assignment.State ) );
				writer.WriteElementString( "RemainingOvertimeWork",XmlConvert.ToString( ( int )( assignment.RemainingOvertimeWork * 60 ) ) );
				foreach( WorkEntry entry in assignment.WorkList )
				{
					writer.WriteStartElement( "WorkEntry" );
					writer.WriteElementString( "Date",XmlConvert.ToString( entry.Date,"yyyy-MM-dd" ) );
					writer.WriteElementString( "WorkMinutes",XmlConvert.ToString( entry.WorkMinutes ) );
					writer.WriteElementString( "Committed",XmlConvert.ToString( entry.Committed ) );
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
