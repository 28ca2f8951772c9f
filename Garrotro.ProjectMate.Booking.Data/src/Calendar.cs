/*
 * Answers working-day questions: whether a date is worked, how many worked days fall in a range,
 * and which date lies a number of worked days away. Each test goes through IsWorkingDay, where an
 * exclusion for the date overrides the weekday mask. Exclusions are built once, either by
 * Initialize from a data set or on the first read of Exclusions through the data manager.
 */
using System;
using System.ComponentModel;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	public class Calendar : Component
	{
		static readonly object ChangedEvent = new Object();

		DayOfWeekMask workingDays = DayOfWeekMask.WeekDays;
		decimal workingHours = new decimal(8);
		
		WorkingDayExclusionList _exclusions;

		public Calendar()
		{
		}
		#region WorkingDays
		[DefaultValue(DayOfWeekMask.WeekDays)]
		public DayOfWeekMask WorkingDays
		{
			get
			{
				return workingDays;
			}
			set
			{
				if( workingDays != value )
				{
					workingDays = value;
					OnChanged( EventArgs.Empty );
				}
			}
		}
		#endregion
		/// <summary>
		/// The start date counts as the first day, so from a working Monday with the default mask,
		/// 1 gives Monday and 2 or 1.5 gives Tuesday. Zero or negative days walk backward, and zero
		/// gives the nearest working day on or before date. The time of day is kept.
		/// </summary>
		public DateTime AddWorkingDays( DateTime date,decimal days )
		{
			int increment;
			if( days > 0 )
			{
				increment = 1;
			}
			else
			{
				increment = -1;
				days = -days;
			}

			DateTime value = date;
			while( true )
			{
				if( IsWorkingDay( value ) )
				{
					days--;
					if( days <= 0 )
					{
						return value;
					}
				}
				value = value.AddDays( increment );
			}
		}

		/// <summary>
		/// Returns the number of working days between the start and end dates inclusively.
		/// In other words, if the start and end date are the same and they are a working day,
		/// the value 1 is returned. 
		/// </summary>
		/// <param name="start">The start date used to determine the number of working days</param>
		/// <param name="end">The end date used to determine the number of working days</param>
		/// <returns>The number of working days</returns>
		public int GetWorkingDays( DateTime start,DateTime end )
		{
			// Times are dropped so that the inclusive count and the order check compare whole
			// days.
			start = new DateTime( start.Year,start.Month,start.Day );
			end = new DateTime( end.Year,end.Month,end.Day );
			if( start > end )
			{
				throw new ArgumentException( "the start date must be less than or equal to the end date","start" );
			}

			int count = 0;
			for( DateTime value = start; value <= end; value = value.AddDays( 1.0 ) )
			{
				if( IsWorkingDay( value ) )
				{
					count++;
				}
			}
			return count;
		}

		public DateTime GetNextWorkingDay( DateTime date )
		{
			DateTime value = date.AddDays( 1 );
			return GetFirstWorkingDay( value );
		}

		public DateTime GetFirstWorkingDay( DateTime date )
		{
			DateTime value = new DateTime( date.Year,date.Month,date.Day );
			while( !IsWorkingDay( value ) )
			{
				value = value.AddDays( 1.0 );
			}
			return value;
		}

		public bool IsWorkingDay( DateTime date )
		{
			// An exclusion for the date overrides the weekday mask; reading Exclusions may load
			// them from the database on first use.
			WorkingDayExclusion _exclusion = this.Exclusions[date];
			if( _exclusion == null )
			{
				// Bit n of the mask stands for DayOfWeek n, with Sunday as value 1, so Wednesday
				// (3) tests 1 << 3 = 8.
				return ( ( ( int )this.WorkingDays & ( 1 << ( int )date.DayOfWeek ) ) != 0 );
			}
			return _exclusion.WorkingDay;
		}

		public bool IsEndOfWeek( DateTime date )
		{

			DayOfWeek firstDayOfWeek =
				System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

			// This is the number of days since the culture's first day of the week, and adding 7
			// keeps it non-negative; with Monday first, Sunday gives (7 + 0 - 1) % 7 = 6, the last
			// day.
			return ( 7 + ( int )date.DayOfWeek - ( int )firstDayOfWeek ) % 7 == 6;
		}
		#region WorkingHours
		public decimal WorkingHours
		{
			get
			{
				return workingHours;
			}
			set
			{
				if( workingHours != value )
				{
					workingHours = value;
					OnChanged( EventArgs.Empty );
				}
			}
		}
		private bool ShouldSerializeWorkingHours()
		{
			return ( workingHours != new decimal( 8 ) );
		}
		private void ResetWorkingHours()
		{
			workingHours = new decimal( 8 );
		}
		#endregion

		/// <summary>
		/// Gets the WorkingDayExclusionList object used to determine the working day
		/// exclusions/exceptions on this calendar
		/// </summary>
		/// <value>The Exclusions object for this calendar</value>
		[Browsable( false )]
		public WorkingDayExclusionList Exclusions
		{
			get
			{
				if( _exclusions == null )
				{
					_exclusions = new WorkingDayExclusionList( this );

					using( BookingInfoDataSet.CalendarExclusionsDataTable exclusions = new BookingInfoDataSet.CalendarExclusionsDataTable() )
					{
						App.DataManager.FillDataTable( exclusions,"pjm5CalendarBrowse" );
						InitializeExclusions( exclusions );
					}
				}
				return _exclusions;
			}
		}
		internal void InvokeCalendarChanged()
		{
			OnChanged( EventArgs.Empty );
		}
		protected virtual void OnChanged( EventArgs e )
		{
			EventHandler handler = Events[ChangedEvent] as EventHandler;
			if( handler != null )
			{
				handler( this,e );
			}
		}
		public event EventHandler Changed
		{
			add
			{
				Events.AddHandler( ChangedEvent,value );
			}
			remove
			{
				Events.RemoveHandler( ChangedEvent,value );
			}
		}
		internal void Initialize( BookingInfoDataSet ds )
		{
			// Only the first Calendar row is read, and WorkTime is in minutes, so 480 gives 8
			// hours. Fields are set directly, so Changed is not raised.
			workingHours = ( ( decimal )ds.Calendar[0].WorkTime ) / 60;
			workingDays = ( DayOfWeekMask )ds.Calendar[0].WorkingDays;

			// Exclusions that are already loaded, including by an earlier read of Exclusions, are
			// kept, and the data set's rows are ignored.
			if( _exclusions == null )
			{
				_exclusions = new WorkingDayExclusionList( this );
				InitializeExclusions( ds.CalendarExclusions );
			}
		}
		internal void InitializeExclusions( BookingInfoDataSet.CalendarExclusionsDataTable calendarExclusions )
		{
			WorkingDayExclusion exclusion;
			foreach( BookingInfoDataSet.CalendarExclusionsRow row in calendarExclusions )
			{
				// NonWorkingTime is inverted to give the exclusion's working flag; callers must
				// have created _exclusions first.
				exclusion = new WorkingDayExclusion( row.Date,!row.NonWorkingTime,row.Recurrent );
				_exclusions.Add( exclusion );
			}
		}
	}
}
