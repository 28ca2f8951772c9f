/*
 * Models one reminder for a user about a document: it keeps an event time and two minute offsets,
 * OriginalInterval and NextInterval, and derives the due and postponed times by subtracting them
 * from EventTime. Two display properties format those derived times relative to today, and
 * GetReminderInterval turns a minute count into readable text built from resource strings. The
 * constructors create an empty instance, one seeded from a data item, one from explicit values,
 * and one loaded from a data reader row. Of these, only the data reader constructor sets
 * OriginalInterval; the others leave it at zero unless it is assigned afterwards.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using System.Globalization;

namespace Garrotro.Adf.UI.Reminder
{
    /// <summary>
    /// Class for reminder (напоминание )
    /// </summary>
    public class Reminder
    {
        /// <summary>
        /// Readonly, so it can change only inside a constructor; ID exposes it without a setter,
        /// and it stays 0 for reminders not loaded with an explicit id.
        /// </summary>
        private readonly int _id = 0;

        /// <summary>
        /// Reminder ID
        /// </summary>
        public int ID { get { return _id; } }
        /// <summary>
        /// Document class
        /// </summary>
        public short DocumentClass { get; set; }
        /// <summary>
        /// Document ID
        /// </summary>
        public int DocumentID { get; set; }
        /// <summary>
        /// User ID
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// Event time
        /// </summary>
        public DateTime EventTime { get; set; }
        /// <summary>
        /// Reminder time
        /// </summary>
        public DateTime ReminderTime { get { return this.EventTime.AddMinutes(-this.OriginalInterval); } }
        /// <summary>
        /// Postponed time
        /// </summary>
        public DateTime PostponedTime { get { return this.EventTime.AddMinutes(-this.NextInterval); } }

        /// <summary>
        /// Formatted reminder time
        /// </summary>
        public string ReminderTimeFormatted
        {
            // Example: EventTime 14:00 with OriginalInterval 30 gives ReminderTime 13:30, labelled
            // today, tomorrow, yesterday or with a full date.
            get
            {
                // The clock is read once, so every branch compares against the same moment.
                var dt = DateTime.Now;
                // Days are matched by day-of-year plus year. If now is day 100 and the reminder
                // falls on day 101 of the same year, the tomorrow label is used. December 31
                // against January 1 differs in year, so that case falls through to the full-date
                // format.
                if (this.ReminderTime.DayOfYear == dt.DayOfYear + 1 && this.ReminderTime.Year == dt.Year)
                    return String.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReminderTommorow + " {0:t}", this.ReminderTime);
                else if (this.ReminderTime.DayOfYear == dt.DayOfYear && this.ReminderTime.Year == dt.Year)
                    return String.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReminderToDay + " {0:t}", this.ReminderTime);
                else if (this.ReminderTime.DayOfYear == dt.DayOfYear - 1 && this.ReminderTime.Year == dt.Year)
                    return String.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReminderYesterday + " {0:t}", this.ReminderTime);
                else
                    return String.Format(CultureInfo.CurrentUICulture, "{0:dd MMMM yyyy " + Properties.Resources.ReminderIn + " H:mm}", this.ReminderTime);
            }
        }
        /// <summary>
        /// Formatted postponed time
        /// </summary>
        public string ReminderPostponedTimeFormatted
        {
            // The value is non-empty only when the reminder has been postponed, meaning
            // NextInterval differs from OriginalInterval. Example: event 14:00, original 30, next
            // 10 gives 13:50.
            get
            {
                //добавление отображения отложенного времени
                if (this.NextInterval != this.OriginalInterval)
                {
                    var dt = DateTime.Now;
                    // Unlike ReminderTimeFormatted, there is no yesterday branch, and a same-day
                    // time is shown without a day label. Any earlier day gets the full date.
                    if (this.PostponedTime.DayOfYear == dt.DayOfYear + 1 && this.PostponedTime.Year == dt.Year)
                        return String.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReminderTommorow + " {0:t}", this.PostponedTime);
                    else if (this.PostponedTime.DayOfYear == dt.DayOfYear && this.PostponedTime.Year == dt.Year)
                        return String.Format(CultureInfo.CurrentUICulture, "{0:t}", this.PostponedTime);
                    else 
                        return String.Format(CultureInfo.CurrentUICulture, "{0:dd MMMM yyyy " + Properties.Resources.ReminderIn + " H:mm}", this.PostponedTime);
                }
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Reminder type
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// True if time format is set.
        /// False if interval format.
        /// </summary>
        public bool IsTimeFormat { get; set; }

        /// <summary>
        /// Reminder state
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// Next reminder interval
        /// </summary>
        public int NextInterval { get; set; }
        /// <summary>
        /// Original Next Interval
        /// </summary>
        public int OriginalInterval { get; set; }
        /// <summary>
        /// Reminder description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// All properties keep their defaults; EventTime is DateTime.MinValue and both intervals
        /// are 0.
        /// </summary>
        public Reminder()
        {
            _id = 0;
        }

        public Reminder(int userID, IDataItem dataSource)
        {
            _id = 0;
            UserID = userID;
            // This is an unboxing cast, so the "Class" value must be boxed as exactly a short or
            // an InvalidCastException is thrown.
            DocumentClass = (short)dataSource["Class"];
            // Takes the first element of the item's ID as the document id. The event time,
            // intervals and description stay at their defaults.
            DocumentID = (int)dataSource.ID[0];
        }

        /// <summary>
        /// OriginalInterval is not assigned here and stays 0, so ReminderTime equals EventTime. Any
        /// non-zero nextInterval then makes ReminderPostponedTimeFormatted non-empty.
        /// </summary>
        public Reminder(int id, int userID, short documentClass, int documentID, DateTime eventTime,
            string type, bool isTimeFormat, int state, int nextInterval, string description)
        {
            this._id = id;
            DocumentClass = documentClass;
            DocumentID = documentID;
            UserID = userID;
            EventTime = eventTime;
            State = state;
            NextInterval = nextInterval;
            Type = type;
            IsTimeFormat = isTimeFormat;
            Description = description;
        }

        public Reminder(AdfDataReader reader)
        {
            // Each column is unboxed to an exact type, so the column types must match (int, short,
            // DateTime, bool), or the cast throws.
            _id = (int)reader["ID"];
            DocumentClass = (short)reader["DocumentClass"];
            DocumentID = (int)reader["DocumentID"];
            UserID = (int)reader["UserID"];
            EventTime = (DateTime)reader["EventTime"];
            State = (int)reader["State"];
            NextInterval = (int)reader["NextInterval"];
            OriginalInterval = (int)reader["OriginalInterval"];
            // The "Subtype" column feeds Type. It is converted with ToString rather than cast,
            // unlike the other columns.
            Type = reader["Subtype"].ToString();
            IsTimeFormat = (bool)reader["IsTimeFormat"];
            Description = reader["Description"].ToString();
        }

        /// <summary>
        /// Builds a reminder that has no id yet: _id stays 0, State stays 0, IsTimeFormat is false
        /// and OriginalInterval is 0.
        /// </summary>
        public Reminder(int userID, short documentClass, int documentID, DateTime eventTime,
            string type, int nextInterval, string description)
        {
            DocumentClass = documentClass;
            DocumentID = documentID;
            UserID = userID;
            EventTime = eventTime;
            NextInterval = nextInterval;
            Type = type;
            Description = description;
        }

        /// <summary>
        /// Return string representation for interval reminder ( напоминание )
        /// </summary>
        /// <param name="interval">Interval value.</param>
        /// <returns>Formatted string</returns>
        public string GetReminderInterval(int interval)
        {
            // Fixed minute values map to preset labels. For example, 720 is shown as half a day,
            // 1080 as 18 hours and 10080 as one week. Any other value goes to the computed
            // default.
            switch (interval)
            {
                case 0:
                    return "0 " + Properties.Resources.Minutes;
                case 5:
                    return "5 " + Properties.Resources.Minutes;
                case 10:
                    return "10 " + Properties.Resources.Minutes;
                case 15:
                    return "15 " + Properties.Resources.Minutes;
                case 30:
                    return "30 " + Properties.Resources.Minutes;
                case 60:
                    return "1 " + Properties.Resources.Hour;
                case 120:
                    return "2 " + Properties.Resources.Hours;
                case 180:
                    return "3 " + Properties.Resources.Hours;
                case 240:
                    return "4 " + Properties.Resources.Hours;
                case 300:
                    return "5 " + Properties.Resources.Hours;
                case 360:
                    return "6 " + Properties.Resources.Hours;
                case 420:
                    return "7 " + Properties.Resources.Hours;
                case 480:
                    return "8 " + Properties.Resources.Hours;
                case 540:
                    return "9 " + Properties.Resources.Hours;
                case 600:
                    return "10 " + Properties.Resources.Hours;
                case 660:
                    return "11 " + Properties.Resources.Hours;
                case 720:
                    return "0.5 " + Properties.Resources.Days;
                case 1080:
                    return "18 " + Properties.Resources.Hours;
                case 1440:
                    return "1 " + Properties.Resources.Day1;
                case 2880:
                    return "2 " + Properties.Resources.Days;
                case 4320:
                    return "3 " + Properties.Resources.Days;
                case 5760:
                    return "4 " + Properties.Resources.Days;
                case 7200:
                    return "5 " + Properties.Resources.Days;
                case 10080:
                    return "1 " + Properties.Resources.Week1;
                case 11520:
                    return "8 " + Properties.Resources.Days;
                case 12960:
                    return "9 " + Properties.Resources.Days;
                case 14400:
                    return "10 " + Properties.Resources.Days;
                case 20160:
                    return "2 " + Properties.Resources.Weeks;
                default:
                    // Whole hours come from integer division and the remainder from modulo.
                    // Example: 90 gives "1 <Hour> 30 <Minutes>" through the {0} {2} {1} order, 135
                    // gives "2 <Hours> 15 <Minutes>", and 1500 gives "25 <Hours>". Values below 60
                    // use the minutes-only branch: 45 gives "45 <Minutes>", and -90 gives "-90
                    // <Minutes>" because -90 / 60 is -1, which is not greater than 0.
                    if (interval / 60 > 0)
                        if (interval % 60 > 0)
                            return String.Format((interval / 60 == 1 ? "{0} {2} {1} " + Properties.Resources.Minutes :
                                "{0} {2} {1} " + Properties.Resources.Minutes), interval / 60, interval % 60, 
                                interval / 60 == 1 ? Properties.Resources.Hour : Properties.Resources.Hours);
                        else
                            return String.Format("{0} {1}", interval / 60, interval / 60 == 1 ? Properties.Resources.Hour : Properties.Resources.Hours);
                    else
                        return String.Format("{0} " + Properties.Resources.Minutes, interval);
            }
        }
    }
}
