/*
 * Prints a Janus schedule whose visible hours come from the application settings. Before the base
 * print logic runs, each print run copies Settings.StartTime and Settings.EndTime into the base
 * StartTime and EndTime, and the page count is fixed at one.
 */
namespace Garrotro.Adf.UI
{
    using System;
    using System.Drawing.Printing;

    public class SchedulePrintDocument : Janus.Windows.Schedule.SchedulePrintDocument, IPrintDocument
    {
        public SchedulePrintDocument()
        {
            base.DayViewPrintMode = Janus.Windows.Schedule.DayViewPrintMode.MaximizeScheduleArea;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            TimeSpan startTime = Garrotro.Adf.App.Settings.StartTime;
            // The int cast truncates, so any start time under one millisecond counts as zero and
            // is moved forward by 1 ms before it is used.
            if ((int)startTime.TotalMilliseconds == 0)
            {
                startTime += new TimeSpan(0, 0, 0, 0, 1);
            }
            base.StartTime = startTime;
            startTime = Garrotro.Adf.App.Settings.EndTime;
            if ((int)startTime.TotalMilliseconds == 0)
            {
                // A zero end time is replaced by 23:59:59.999 from the hex parts (0x17 hours, 0x3b
                // minutes, 0x3b seconds, 0x3e7 ms).
                startTime += new TimeSpan(0, 0x17, 0x3b, 0x3b, 0x3e7);
            }
            base.EndTime = startTime;
            base.OnBeginPrint(e);
        }

        public int PageCount
        {
            get
            {
                return 1;
            }
        }
    }
}
