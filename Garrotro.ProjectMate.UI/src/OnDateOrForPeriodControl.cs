/*
 * Turns the user's choice of a single date or a reporting period into a start and end DateTime.
 * The date-or-period pair of radio buttons picks the mode and enables the matching group box. In
 * period mode, the seven preset buttons pick how PeriodStart and PeriodEnd are computed from
 * today's date. TypeSelector and DateSelector read and write the same radio buttons as small
 * integer codes. The PeriodStart and PeriodEnd setters store a date only when the matching mode
 * and preset are already selected, so set both selectors before setting the dates.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Control that represents a method to enter DateTime by selecting on of several options 
    /// </summary>
    public partial class OnDateOrForPeriodControl : UserControl
    {   
        /// <summary>
        /// Default constructor
        /// </summary>
        public OnDateOrForPeriodControl()
        {
            InitializeComponent();
            // Defaults: the single date is today, and the custom period runs from the first of the
            // current month to today.
            calendarComboOnDate.Value = DateTime.Today;
            calendarComboPeriodStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            calendarComboPeriodEnd.Value = DateTime.Today;
        }

        /// <summary>
        /// Both mode buttons share this handler, so exactly one group box is enabled after any
        /// change. The designer sets the initial Checked state before it attaches the handler, so
        /// this does not run for that first state.
        /// </summary>
        private void radioButtonOnDateOrForPeriod_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonForPeriod.Checked)
            {
                groupBoxForPeriod.Enabled = true;
                groupBoxOnDate.Enabled = false;
            }
            else
            {
                groupBoxForPeriod.Enabled = false;
                groupBoxOnDate.Enabled = true;
            }
        }

        /// <summary>
        /// Choose main of input
        /// </summary>
        public int TypeSelector
        {
            get
            {
                // Code 0 means single-date mode; any other state, including neither button
                // checked, reads as 1.
                if (radioButtonOnDate.Checked)
                {
                    return 0;
                }
                return 1;
            }
            set
            {
                // Only 0 and 1 are accepted; any other value throws before any button changes.
                switch (value)
                {
                    case 0:
                        radioButtonOnDate.Checked = true;
                        break;
                    case 1:
                        radioButtonForPeriod.Checked = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Use to select date and customize control 
        /// </summary>
        public int DateSelector
        {
            get
            {
                // Returns the first checked preset in this fixed order (codes 0 to 6), or -1 if
                // none is checked.
                if (radioButtonThisMonth.Checked)
                {
                    return 0;
                }
                if (radioButtonLastMonth.Checked)
                {
                    return 1;
                }
                if (radioButtonThisQuater.Checked)
                {
                    return 2;
                }
                if (radioButtonLastQuater.Checked)
                {
                    return 3;
                }
                if (radioButtonThisYear.Checked)
                {
                    return 4;
                }
                if (radioButtonLastYear.Checked)
                {
                    return 5;
                }
                if (radioButtonPeriod.Checked)
                {
                    return 6;
                }
                return -1;
            }
            set
            {
                // Values outside 0 to 6 are silently ignored and leave the current preset
                // unchanged.
                switch (value)
                {
                    case 0:
                        radioButtonThisMonth.Checked = true;
                        break;
                    case 1:
                        radioButtonLastMonth.Checked = true;
                        break;
                    case 2:
                        radioButtonThisQuater.Checked = true;
                        break;
                    case 3:
                        radioButtonLastQuater.Checked = true;
                        break;
                    case 4:
                        radioButtonThisYear.Checked = true;
                        break;
                    case 5:
                        radioButtonLastYear.Checked = true;
                        break;
                    case 6:
                        radioButtonPeriod.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Return date 
        /// </summary>
        public object PeriodStart
        {
            get
            {
                // Presets apply only in period mode; otherwise control falls through to the
                // single-date and fallback cases below.
                if (radioButtonForPeriod.Checked)
                {
                    if (radioButtonThisMonth.Checked)
                    {        
                        //Current date - today
                        DateTime now = DateTime.Now;
                        //Today
                        DateTime today = DateTime.Today;
                        return new DateTime(today.Year, now.Month, 1);
                    }
                    if (radioButtonLastMonth.Checked)
                    {
                        //Last month start
                        //Current date - today
                        DateTime now = DateTime.Now;
                        //Today
                        DateTime today = DateTime.Today;
                        // Goes back one month from the first of the current month, so January 2024
                        // gives 2023-12-01.
                        return new DateTime(today.Year, now.Month, 1).AddMonths(-1);
                    }
                    if (radioButtonThisQuater.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        // (Month - 1) % 3 + 1 is the month's position inside its quarter; for May
                        // it is 2, so May 1 goes back to Mar 1 and then forward to Apr 1.
                        DateTime dateTime = new DateTime(today.Year, today.Month, 1);
                        //Go to last month of previous quater
                        dateTime = dateTime.AddMonths(-((today.Month - 1) % 3 + 1));
                        //Go to month next of end of previous quater - this quater
                        return dateTime.AddMonths(1);
                    }
                    if (radioButtonLastQuater.Checked)
                    {
                        DateTime today = DateTime.Today;
                        // Same steps as the current quarter, then three months earlier; for May
                        // this gives Apr 1 and then Jan 1.
                        DateTime dateTime = new DateTime(today.Year, today.Month, 1);
                        //Go to last month of previous quater
                        dateTime = dateTime.AddMonths(-((today.Month - 1) % 3 + 1));
                        //Go to quater previous next month
                        return dateTime.AddMonths(1).AddMonths(-3);
                    }
                    if (radioButtonThisYear.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        return new DateTime(today.Year, 1, 1);
                    }
                    if (radioButtonLastYear.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        return new DateTime(today.Year - 1, 1, 1);
                    }
                    if (radioButtonPeriod.Checked)
                    {
                        // Rebuilds the date from its year, month and day, dropping any time of day
                        // from the start calendar.
                        return new DateTime(calendarComboPeriodStart.Value.Year, calendarComboPeriodStart.Value.Month, calendarComboPeriodStart.Value.Day);
                    }
                }
                // In single-date mode the start is fixed at 1900-01-01, so the range covers
                // everything up to the end of the chosen day.
                if (radioButtonOnDate.Checked)
                {
                    return new DateTime(1900, 1, 1);
                }
                // Reached only when period mode is on and no preset is checked, or when neither
                // mode button is checked.
                return DateTime.Today;
            }
            set
            {
                // Non-DateTime values, including null, are ignored, and so are dates set while the
                // custom preset is not active.
                if (value is DateTime)
                {
                    if (radioButtonForPeriod.Checked && radioButtonPeriod.Checked)
                    {
                        calendarComboPeriodStart.Value = (DateTime) value;
                    }
                }
            }
        }

        /// <summary>
        /// Return date 
        /// </summary>
        public object PeriodEnd
        {
            get
            {
                // Every period end carries 23:59:59, so an inclusive comparison takes in the whole
                // final day.
                if (radioButtonForPeriod.Checked)
                {
                    if (radioButtonThisMonth.Checked)
                    {
                        //Current date - today
                        DateTime now = DateTime.Now;
                        // The current-month range ends today, not on the last day of the month.
                        return new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                    }
                    if (radioButtonLastMonth.Checked)
                    {
                        //Last month end
                        //Today
                        DateTime today = DateTime.Today;
                        // Goes one day back from the first of this month; March 2024 gives
                        // 2024-02-29 23:59:59.
                        return new DateTime(today.Year, DateTime.Now.Month, 1, 23, 59, 59).AddDays(-1);
                    }
                    if (radioButtonThisQuater.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        // For February, Feb 1 goes back 2 months to Dec 1, then forward to Jan 1,
                        // then to Apr 1, and one day back gives Mar 31 23:59:59.
                        DateTime dateTime = new DateTime(today.Year, today.Month, 1, 23, 59, 59);
                        //Go to last month of previous quater
                        dateTime = dateTime.AddMonths(-((today.Month - 1) % 3 + 1));
                        //Go to end of this quater
                        dateTime = dateTime.AddMonths(1).AddMonths(3);
                        return dateTime.AddDays(-1);
                    }
                    if (radioButtonLastQuater.Checked)
                    {
                        //End of last quater 
                        DateTime today = DateTime.Today;
                        // For May, this steps back to Mar 1 and forward to Apr 1; one day back
                        // plus 23:59:59 gives Mar 31 23:59:59.
                        DateTime dateTime = new DateTime(today.Year, today.Month, 1);
                        //Go to last month of previous quater
                        dateTime = dateTime.AddMonths(-((today.Month - 1) % 3 + 1));
                        //Go to start of this quater
                        dateTime = dateTime.AddMonths(1);
                        return dateTime.AddDays(-1).Add(new TimeSpan(23, 59, 59));
                    }
                    if (radioButtonThisYear.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        // Year presets use fixed calendar bounds, Dec 31 at 23:59:59.
                        return new DateTime(today.Year, 12, 31, 23, 59, 59);
                    }
                    if (radioButtonLastYear.Checked)
                    {
                        //Today
                        DateTime today = DateTime.Today;
                        return new DateTime(today.Year - 1, 12, 31, 23, 59, 59);
                    }
                    if (radioButtonPeriod.Checked)
                    {
                        // Takes the day from the end calendar and sets the end of that day.
                        return new DateTime(calendarComboPeriodEnd.Value.Year, calendarComboPeriodEnd.Value.Month, calendarComboPeriodEnd.Value.Day, 23, 59, 59);
                    }
                }

                if (radioButtonOnDate.Checked)
                {
                    // Single-date mode ends at the end of the chosen day; PeriodStart supplies the
                    // matching start of 1900-01-01.
                    return new DateTime(calendarComboOnDate.Value.Year, calendarComboOnDate.Value.Month, calendarComboOnDate.Value.Day, 23, 59, 59);
                }
                return DateTime.Today;
            }
            set
            {
                if (value is DateTime)
                {
                    // Single-date mode is checked first and returns early, so the custom-end
                    // branch is reached only in period mode with the custom preset checked.
                    if (radioButtonOnDate.Checked)
                    {
                        calendarComboOnDate.Value = (DateTime) value;
                        return;
                    }
                    if (radioButtonPeriod.Checked)
                    {
                        calendarComboPeriodEnd.Value = (DateTime) value;
                        return;
                    }
                }
            }
        }
    }
}
