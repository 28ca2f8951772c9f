/*
 * A user control that lays out a day planner: a toolbar for moving between dates, a time ruler,
 * and a canvas that draws the rows and the proposed meeting. The control keeps the selected date,
 * the working-time window and the meeting span, and pushes changes to the child controls. The
 * ruler holds the visible hour range, and the canvas is invalidated whenever something it draws
 * changes. BeginUpdate and EndUpdate can be nested, and only the outermost EndUpdate triggers a
 * repaint.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;
using System.Drawing;
using System.ComponentModel;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public partial class MeetingPlanner : UserControl
    {
        private MeetingPlannerRowCollection _rows;

        /// <summary>
        /// DateTime.MinValue here means "not set", and SelectedDate then reports today's date.
        /// </summary>
        private DateTime _selectedDate = DateTime.MinValue;

        private bool _showWorkingTimeOnly;

        private DateTime _meetingStart = DateTime.MinValue;

        private TimeSpan _meetingDuration = TimeSpan.Zero;

        /// <summary>
        /// The 10:00 and 18:00 defaults must match the values used by the ShouldSerialize and Reset
        /// methods below.
        /// </summary>
        private TimeSpan _workingTimeStart = new TimeSpan(10, 0, 0);

        private TimeSpan _workingTimeEnd = new TimeSpan(18, 0, 0);

        /// <summary>
        /// Nesting depth of BeginUpdate calls; EndUpdate brings it back toward zero.
        /// </summary>
        private int _updateCount;

        public MeetingPlanner()
        {
            // Opaque means the background is not erased before painting, so OnPaint and the child
            // controls must cover the whole client area.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer |
              ControlStyles.ResizeRedraw |
              ControlStyles.Opaque, true);

            InitializeComponent();

            // The row collection is created after InitializeComponent, so the child controls
            // already exist when it is built.
            this._rows = new MeetingPlannerRowCollection(this);

            this.toolStripLabel1.Text = this.SelectedDate.ToString("D");
        }

        private void toolStrip1_Layout(object sender, LayoutEventArgs e)
        {
            // Widens the date label to fill the space between the two arrow buttons. For example,
            // a 300 px strip whose first separator ends at x=30 gives 300-60-8=232; narrow strips
            // clamp the width to 0.
            this.toolStripLabel1.Width = Math.Max(0, this.toolStrip1.ClientSize.Width - this.toolStripSeparator1.Bounds.Right * 2 - 8);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen p = new Pen(ProfessionalColors.ToolStripBorder))
            {
                // The border is inset by one pixel so that its right and bottom edges fall inside
                // the client area.
                e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
            
            base.OnPaint(e);
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MeetingPlannerRowCollection Rows
        {
            get { return _rows; }
        }

        public DateTime SelectedDate
        {
            get
            {
                if (this._selectedDate == DateTime.MinValue)
                {
                    // While nothing is set, the date follows the clock, so a control left open
                    // past midnight moves to the next day.
                    return DateTime.Today;
                }
                return this._selectedDate;
            }
            set
            {
                // The setter compares against the stored field, not the getter, so assigning
                // MinValue returns to "today" mode. The label is then refreshed through the getter
                // and shows today's date.
                if (_selectedDate != value)
                {
                    _selectedDate = value;
                    this.toolStripLabel1.Text = this.SelectedDate.ToString("D");
                    this.OnSelectedDateChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnSelectedDateChanged(EventArgs e)
        {
            if (this.SelectedDateChanged != null)
            {
                this.SelectedDateChanged(this, e);
            }
        }

        public event EventHandler SelectedDateChanged;

        private bool ShouldSerializeSelectedDate()
        {
            // The date is persisted only when it was set explicitly; the "today" sentinel is never
            // written.
            return _selectedDate != DateTime.MinValue;
        }

        private void ResetSelectedDate()
        {
            this.SelectedDate = DateTime.MinValue;
        }

        public TimeSpan WorkingTimeStart
        {
            get { return _workingTimeStart; }
            set 
            {
                if (_workingTimeStart != value) 
                {
                    _workingTimeStart = value;

                    // The ruler only follows the working hours while that view is on; otherwise it
                    // keeps the full day.
                    if (this.ShowWorkingTimeOnly)
                    {
                        this.panel1.Start = value;
                    }
                    // The canvas can still be null when a setter runs during InitializeComponent.
                    if (this.canvas != null)
                    {
                        this.canvas.Invalidate();
                    }
                }
            }
        }

        private bool ShouldSerializeWorkingTimeStart()
        {
            return this.WorkingTimeStart != new TimeSpan(10, 0, 0);
        }

        private void ResetWorkingTimeStart()
        {
            this.WorkingTimeStart = new TimeSpan(10, 0, 0);
        }

        [DefaultValue(false)]
        public bool ShowWorkingTimeOnly
        {
            get { return _showWorkingTimeOnly; }
            set 
            {
                if (_showWorkingTimeOnly != value)
                {
                    _showWorkingTimeOnly = value;
                    // Switches the ruler between the working window and the full 0–24 h range, and
                    // keeps the menu check mark in step for itemWorkingTime_Click.
                    if (value)
                    {
                        this.panel1.Start = _workingTimeStart;
                        this.panel1.End = _workingTimeEnd;
                        this.itemWorkingTime.Checked = true;
                    }
                    else
                    {
                        this.panel1.Start = new TimeSpan();
                        this.panel1.End = new TimeSpan(24, 0, 0);
                        this.itemWorkingTime.Checked = false;
                    }
                    if (this.canvas != null)
                    {
                        this.canvas.Invalidate();
                    }

                    this.OnShowWorkingTimeOnlyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnShowWorkingTimeOnlyChanged(EventArgs e)
        {
            if (this.ShowWorkingTimeOnlyChanged != null)
            {
                this.ShowWorkingTimeOnlyChanged(this, e);
            }
        }

        public event EventHandler ShowWorkingTimeOnlyChanged;

        public TimeSpan WorkingTimeEnd
        {
            get { return _workingTimeEnd; }
            set 
            {
                if (_workingTimeEnd != value)
                {
                    _workingTimeEnd = value;

                    if (this.ShowWorkingTimeOnly)
                    {
                        this.panel1.End = value;
                    }
                    if (this.canvas != null)
                    {
                        this.canvas.Invalidate();
                    }
                }
            }
        }

        private bool ShouldSerializeWorkingTimeEnd()
        {
            return WorkingTimeEnd != new TimeSpan(18, 0, 0);
        }

        private void ResetWorkingTimeEnd()
        {
            this.WorkingTimeEnd = new TimeSpan(18, 0, 0);
        }

        public int RowHeight
        {
            get { return this.canvas.RowHeight; }
            set { this.canvas.RowHeight = value; }
        }

        private void ResetRowHeight()
        {
            // -1 is passed straight to the canvas; the canvas decides what it means and whether
            // the value is serialized.
            this.RowHeight = -1;
        }

        private bool ShouldSerializeRowHeight()
        {
            return this.canvas.ShouldSerializeRowHeight();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime MeetingStart
        {
            get { return _meetingStart; }
            set 
            {
                if (_meetingStart != value) 
                {
                    _meetingStart = value;
                    this.canvas.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TimeSpan MeetingDuration
        {
            get { return _meetingDuration; }
            set
            {
                // Negative durations are rejected before the equality check, so the stored value
                // is always zero or more.
                if (value < TimeSpan.Zero)
                {
                    throw new ArgumentException("duration must be greater or equal to 0", "value");
                }
                if (_meetingDuration != value)
                {
                    _meetingDuration = value;
                    this.canvas.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads the ruler's range, so it reflects the working-time window only while
        /// ShowWorkingTimeOnly is true.
        /// </summary>
        internal TimeSpan StartHour
        {
            get { return this.panel1.Start; }
        }

        internal TimeSpan EndHour
        {
            get { return this.panel1.End; }
        }

        private void buttonRight_Click(object sender, EventArgs e)
        {
            // Steps from the effective date. With no date set, today's date is used, so the result
            // is tomorrow.
            this.SelectedDate = this.SelectedDate.AddDays(1);
        }

        private void buttonLeft_Click(object sender, EventArgs e)
        {
            this.SelectedDate = this.SelectedDate.AddDays(-1);
        }


        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            // An EndUpdate without a matching BeginUpdate throws. After BeginUpdate twice, the
            // first EndUpdate leaves 1 and nothing is repainted; the second leaves 0 and
            // invalidates the canvas.
            if (_updateCount == 0)
            {
                throw new InvalidOperationException();
            }
            _updateCount--;
            if (_updateCount == 0)
            {
                this.canvas.Invalidate();
            }
        }

        private void itemWorkingTime_Click(object sender, EventArgs e)
        {
            try
            {
                // The check mark always mirrors ShowWorkingTimeOnly, so inverting it toggles the
                // view. Errors are shown to the user instead of escaping the click handler.
                this.ShowWorkingTimeOnly = !this.itemWorkingTime.Checked;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void itemToday_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectedDate = DateTime.Today;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
    }
}
