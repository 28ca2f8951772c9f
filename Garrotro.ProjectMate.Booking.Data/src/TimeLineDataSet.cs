using System;
using System.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// Rows of a time grid: one TimeSeries row per task assignment (the grid's columns) and its
	/// work per day in TimeSeriesEntry (Value in hours), related by task and assignment.
	/// </summary>
	public class TimeLineDataSet : DataSet
	{
		public TimeLineDataSet()
		{
			DataSetName = "TimeLineDataSet";
			DataTable series = Tables.Add( "TimeSeries" );
			series.Columns.Add( "TaskID",typeof( int ) );
			series.Columns.Add( "TaskName",typeof( string ) );
			series.Columns.Add( "AssignmentID",typeof( int ) );
			series.Columns.Add( "AssignmentName",typeof( string ) );
			series.Columns.Add( "StartDate",typeof( DateTime ) );
			series.Columns.Add( "DueDate",typeof( DateTime ) );
			series.Columns.Add( "FromMsProject",typeof( bool ) );
			series.Columns.Add( "MsAvailable",typeof( bool ) );
			series.Columns.Add( "Work",typeof( decimal ) );
			series.Columns.Add( "RemainingWork",typeof( decimal ) );
			series.Columns.Add( "RemainingOvertimeWork",typeof( decimal ) );

			DataTable entries = Tables.Add( "TimeSeriesEntry" );
			entries.Columns.Add( "TaskID",typeof( int ) );
			entries.Columns.Add( "AssignmentID",typeof( int ) );
			entries.Columns.Add( "Date",typeof( DateTime ) );
			entries.Columns.Add( "Value",typeof( decimal ) );
			entries.Columns.Add( "Committed",typeof( bool ) );

			Relations.Add( "TimeSeriesTimeSeriesEntry",
				new DataColumn[] { series.Columns["TaskID"],series.Columns["AssignmentID"] },
				new DataColumn[] { entries.Columns["TaskID"],entries.Columns["AssignmentID"] } );
		}
	}
}
