/*
 * Shows one reminder setting as either a minutes-before duration picker or a time-of-day picker,
 * plus a checkbox or a fixed label. The three-argument constructor stores the subtype, description
 * and mode, then Init sets which child controls are visible. Interval turns the visible picker
 * into one signed integer: a positive duration in interval mode, or negative minutes past midnight
 * in time mode. CheckInterval checks only the duration picker and is meant to be called before the
 * value is read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification.Reminder
{
    public class ReminderControl : UserControl
    {
        private IContainer components;
        private CalendarCombo calendarReminder;
        private DurationControl durationReminder;
        private CheckBoxEx checkState;
        private Label labelDescription;

        public string Subtype => _reminderSubtype;

        public bool State
        {
            get => checkState.Checked;
            set => checkState.Checked = value;
        }

        /// <summary>
        /// In interval mode the duration is returned as is; otherwise only the time of day counts,
        /// e.g. 10:30 gives -(10*60+30) = -630.
        /// </summary>
        public int Interval
        {
            get
            {
                if (_interval) return (int)durationReminder.Value;
                var d = calendarReminder.Value;
                return -(d.Hour * 60 + d.Minute);
            }
            set
            {
                if (_interval)
                    durationReminder.Value = value;
                else
                {
                    // Undoes the getter's encoding on today's date: for -630, i = 630, so the hour
                    // moves to 630/60 = 10 and the minute to 630%60 = 30, giving 10:30 today.
                    var i = -value;
                    var now = DateTime.Now;
                    now = now.AddHours(i / 60 - now.Hour);
                    now = now.AddMinutes(i % 60 - now.Minute);
                    calendarReminder.Value = now;
                }
            }
        }

        /// <summary>
        /// These stay at their initializers when the parameterless constructor is used, which also
        /// skips Init, so visibility stays as the resources set it.
        /// </summary>
        private readonly string _reminderSubtype = string.Empty;

        private readonly bool _interval = true;

        private readonly string _description = string.Empty;

        public ReminderControl()
        {
            InitializeComponent();
        }

        public ReminderControl(string subtype, string description, bool interval)
        {
            InitializeComponent();
            _reminderSubtype = subtype;
            _description = description;
            _interval = interval;
            Init();
        }

        private void Init()
        {
            // A null subtype throws here; "UR" and "CB" ignore the description and show a fixed
            // resource text in place of the checkbox.
            if (_reminderSubtype.Equals("UR"))
            {
                checkState.Visible = false;
                labelDescription.Visible = true;
                labelDescription.Text = Resources.UserReminder;
            }
            else if (_reminderSubtype.Equals("CB"))
            {
                checkState.Visible = false;
                labelDescription.Visible = true;
                labelDescription.Text = Resources.ReminderDescriptionEmployee;
            }
            else
            {
                checkState.Visible = true;
                labelDescription.Visible = false;
                checkState.Text = _description;
            }

            if (_interval)
            {
                durationReminder.Visible = true;
                calendarReminder.Visible = false;
            }
            else
            {
                durationReminder.Visible = false;
                calendarReminder.Visible = true;
            }
        }

        /// <summary>
        /// Only interval mode is checked; an empty duration (DBNull) raises an ApplicationException
        /// with a localized message, while time mode always passes.
        /// </summary>
        public void CheckInterval()
        {
            if (_interval && durationReminder.Value == DBNull.Value)
            {
                throw new ApplicationException(Resources.WrongReminderInterval);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and applies layout, fonts and text from resources; the time
        /// picker steps in 15-minute increments and accepts null.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReminderControl));
            calendarReminder = new CalendarCombo();
            durationReminder = new DurationControl();
            checkState = new CheckBoxEx();
            labelDescription = new Label();
            SuspendLayout();
            // 
            // calendarReminder
            // 
            resources.ApplyResources(calendarReminder, "calendarReminder");
            calendarReminder.DropDownCalendar.FirstMonth = new DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarReminder.DropDownCalendar.Font = (Font)resources.GetObject("calendarReminder.DropDownCalendar.Font");
            calendarReminder.DropDownCalendar.HeaderFont = (Font)resources.GetObject("calendarReminder.DropDownCalendar.HeaderFont");
            calendarReminder.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Default;
            calendarReminder.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarReminder.MinDate = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            calendarReminder.MinuteIncrement = 15;
            calendarReminder.Name = "calendarReminder";
            calendarReminder.Nullable = true;
            calendarReminder.ShowDropDown = false;
            calendarReminder.ShowUpDown = true;
            calendarReminder.Value = new DateTime(2005, 8, 26, 10, 0, 0, 0);
            // 
            // durationReminder
            // 
            resources.ApplyResources(durationReminder, "durationReminder");
            durationReminder.Name = "durationReminder";
            durationReminder.ValueListType = ValueListType.Reminder;
            // 
            // checkState
            // 
            resources.ApplyResources(checkState, "checkState");
            checkState.BackColor = Color.Transparent;
            checkState.Checked = true;
            checkState.CheckState = CheckState.Checked;
            checkState.Name = "checkState";
            // 
            // labelDescription
            // 
            resources.ApplyResources(labelDescription, "labelDescription");
            labelDescription.Name = "labelDescription";
            // 
            // ReminderControl
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.Transparent;
            Controls.Add(calendarReminder);
            Controls.Add(durationReminder);
            Controls.Add(checkState);
            Controls.Add(labelDescription);
            resources.ApplyResources(this, "$this");
            Name = "ReminderControl";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
