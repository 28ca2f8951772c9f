using System;
using System.Collections;
using System.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The booking of a task as pjm5TaskBookingBrowse returns it: the calendar (working minutes a
	/// day and the weekday mask), its exclusions, the task, its assignments and their work entries.
	/// </summary>
	public class BookingInfoDataSet : DataSet
	{
		public BookingInfoDataSet()
		{
			DataSetName = "BookingInfoDataSet";
			Tables.Add( new CalendarDataTable() );
			Tables.Add( new CalendarExclusionsDataTable() );
			Tables.Add( "Task" );
			Tables.Add( "TaskAssignment" );
			Tables.Add( "WorkEntry" );
		}

		public CalendarDataTable Calendar
		{
			get { return ( CalendarDataTable )Tables["Calendar"]; }
		}

		public CalendarExclusionsDataTable CalendarExclusions
		{
			get { return ( CalendarExclusionsDataTable )Tables["CalendarExclusions"]; }
		}

		public DataTable Task
		{
			get { return Tables["Task"]; }
		}

		public DataTable TaskAssignment
		{
			get { return Tables["TaskAssignment"]; }
		}

		public DataTable WorkEntry
		{
			get { return Tables["WorkEntry"]; }
		}

		public class CalendarDataTable : DataTable
		{
			public CalendarDataTable() : base( "Calendar" )
			{
				Columns.Add( "WorkTime",typeof( int ) );
				Columns.Add( "WorkingDays",typeof( int ) );
			}

			public CalendarRow this[int index]
			{
				get { return ( CalendarRow )Rows[index]; }
			}

			protected override Type GetRowType()
			{
				return typeof( CalendarRow );
			}

			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new CalendarRow( builder );
			}
		}

		public class CalendarRow : DataRow
		{
			internal CalendarRow( DataRowBuilder builder ) : base( builder )
			{
			}

			public int WorkTime
			{
				get { return ( int )this["WorkTime"]; }
			}

			public int WorkingDays
			{
				get { return ( int )this["WorkingDays"]; }
			}
		}

		public class CalendarExclusionsDataTable : DataTable, IEnumerable
		{
			public CalendarExclusionsDataTable() : base( "CalendarExclusions" )
			{
				Columns.Add( "Date",typeof( DateTime ) );
				Columns.Add( "NonWorkingTime",typeof( bool ) );
				Columns.Add( "Recurrent",typeof( bool ) );
			}

			public IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			protected override Type GetRowType()
			{
				return typeof( CalendarExclusionsRow );
			}

			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new CalendarExclusionsRow( builder );
			}
		}

		public class CalendarExclusionsRow : DataRow
		{
			internal CalendarExclusionsRow( DataRowBuilder builder ) : base( builder )
			{
			}

			public DateTime Date
			{
				get { return ( DateTime )this["Date"]; }
			}

			public bool NonWorkingTime
			{
				get { return ( bool )this["NonWorkingTime"]; }
			}

			public bool Recurrent
			{
				get { return ( bool )this["Recurrent"]; }
			}
		}
	}
}
