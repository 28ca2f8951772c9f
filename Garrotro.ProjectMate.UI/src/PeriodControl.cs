/*
 * Lets the user pick a date period as two separate choices: a start that is either unrestricted or
 * a chosen date, and an end that is either today or a chosen date. The constructor seeds both
 * calendars and adjusts the layout at 120 DPI. The selector properties map each pair of radio
 * buttons to 0 or 1. The date properties read a calendar only while its specific-date button is
 * checked. Opening a calendar's dropdown checks that button, so a date picked there is the one
 * returned.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;

using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI;
#endregion

namespace Garrotro.ProjectMate.UI
{
    // Управляющий элемент для одного периода 
    public class PeriodControl : UserControl
    {
        #region Fields
        private System.ComponentModel.IContainer components = null;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxForPeriodStart;
        private Garrotro.Adf.UI.CalendarCombo calendarComboPeriodStart;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonPeriodStart;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonAny;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxForPeriodEnd;
        private Garrotro.Adf.UI.CalendarCombo calendarComboPeriodEnd;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonPeriodEnd;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonToday;
        #endregion

        #region Constructor
        public PeriodControl()
        {
            InitializeComponent();

            // Defaults run from the first day of the current month to today, so the preset range
            // covers the month so far; the specific-date buttons are still unchecked, so these
            // values are not returned until the user selects them.
            this.calendarComboPeriodStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            this.calendarComboPeriodEnd.Value = DateTime.Today;

            // Изменяем положение и размер, при необходимости
            if (Garrotro.Adf.SystemParameters.DpiX == 120)
            {
                // At 120 DPI each upper radio button moves up 10, each lower one 21, and each
                // calendar 16 (20 less 4), which closes the vertical gaps inside both group boxes.
                this.radioButtonAny.Location = new Point(this.radioButtonAny.Location.X, this.radioButtonAny.Location.Y - 10);
                this.radioButtonPeriodStart.Location = new Point(this.radioButtonPeriodStart.Location.X, this.radioButtonPeriodStart.Location.Y - 20-1);
                this.calendarComboPeriodStart.Location = new Point(this.calendarComboPeriodStart.Location.X, this.calendarComboPeriodStart.Location.Y - 20+4);
                // Each group box loses 25 in height, so the 69 set in the designer becomes 44
                // before any font scaling.
                this.groupBoxForPeriodStart.Size = new Size(this.groupBoxForPeriodStart.Size.Width, this.groupBoxForPeriodStart.Size.Height - 25);

                // The end box moves up 22 to follow the shorter start box; its bottom edge
                // therefore rises by 22 + 25 = 47.
                this.groupBoxForPeriodEnd.Location = new Point(this.groupBoxForPeriodEnd.Location.X, this.groupBoxForPeriodEnd.Location.Y - 22);
                this.radioButtonToday.Location = new Point(this.radioButtonToday.Location.X, this.radioButtonToday.Location.Y - 10);
                this.radioButtonPeriodEnd.Location = new Point(this.radioButtonPeriodEnd.Location.X, this.radioButtonPeriodEnd.Location.Y - 20-1);
                this.calendarComboPeriodEnd.Location = new Point(this.calendarComboPeriodEnd.Location.X, this.calendarComboPeriodEnd.Location.Y - 20+4);
                this.groupBoxForPeriodEnd.Size = new Size(this.groupBoxForPeriodEnd.Size.Width, this.groupBoxForPeriodEnd.Size.Height - 25);

                // The control's height shrinks by 40, a little less than the 47 the end box rose,
                // which leaves a small margin below it.
                this.Size = new Size(this.Size.Width, this.Size.Height - 40);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Отвечает за переключатели для начала периода.
        /// 0 - отследивать с любой даты.
        /// 1 - отследивать с конкретной даты.
        /// </summary>
        public int PeriodStartSelector
        {
            get
            {
                // Returns -1 only when neither button is checked; the designer checks the "any
                // date" button at start.
                return this.radioButtonAny.Checked ? 0 :
                    this.radioButtonPeriodStart.Checked ? 1 : -1;
            }
            set
            {
                // Values other than 0 and 1 are ignored and leave the current choice as it is; no
                // exception is thrown.
                switch (value)
                {
                    case 0:
                        this.radioButtonAny.Checked = true;
                        break;
                    case 1:
                        this.radioButtonPeriodStart.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Отвечает за переключатели для окончания периода.
        /// 0 - отследивать по сегодняшний день.
        /// 1 - отследивать по конкретную дату.
        /// </summary>
        public int PeriodEndSelector
        {
            get
            {
                // Same mapping as the start selector: 0 for today, 1 for a chosen date, -1 when
                // neither button is checked.
                return this.radioButtonToday.Checked ? 0 :
                    this.radioButtonPeriodEnd.Checked ? 1 : -1;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        this.radioButtonToday.Checked = true;
                        break;
                    case 1:
                        this.radioButtonPeriodEnd.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Начало периода. Если конкретная дата не выбрана,
        /// возвращает сегодняшний день.
        /// </summary>
        public object PeriodStart
        {
            get
            {
                // Rebuilding the value from year, month and day drops any time of day, so a chosen
                // date is returned at midnight. When "any date" is checked this returns today, not
                // null, so callers must read PeriodStartSelector to tell the two cases apart.
                return this.radioButtonPeriodStart.Checked ?
                    new DateTime(this.calendarComboPeriodStart.Value.Year,
                        this.calendarComboPeriodStart.Value.Month,
                        this.calendarComboPeriodStart.Value.Day, 0, 0, 0) :
                    DateTime.Today;
            }
            set
            {
                // The calendar is written only if the specific-date button is already checked and
                // the value is a DateTime; null, DBNull or any other value is ignored. So set
                // PeriodStartSelector to 1 before assigning this property.
                if (value is DateTime && this.radioButtonPeriodStart.Checked)
                    this.calendarComboPeriodStart.Value = (DateTime)value;
            }
        }

        /// <summary>
        /// Конец периода. Если конкретная дата не выбрана,
        /// возвращает сегодняшний день.
        /// </summary>
        public object PeriodEnd
        {
            get
            {
                // Both the "today" case and the case with no button checked return today; only the
                // specific-date case reads the calendar.
                if (this.radioButtonToday.Checked)
                    return DateTime.Today;
                else if (this.radioButtonPeriodEnd.Checked)
                    return new DateTime(this.calendarComboPeriodEnd.Value.Year,
                        this.calendarComboPeriodEnd.Value.Month,
                        this.calendarComboPeriodEnd.Value.Day, 0, 0, 0);
                else
                    return DateTime.Today;
            }
            set
            {
                if (value is DateTime)
                {
                    // A DateTime is stored in the calendar while either button is checked. With
                    // "today" checked, the getter still returns today until the user switches to
                    // the specific-date button.
                    if (this.radioButtonPeriodEnd.Checked)
                        this.calendarComboPeriodEnd.Value = (DateTime)value;
                    if (this.radioButtonToday.Checked)
                        this.calendarComboPeriodEnd.Value = (DateTime)value;
                }
            }
        }
        #endregion

        #region Event handlers

        // Обработка события открытия календаря для первого периода
        private void calendarComboPeriodStart_DropDown(object sender, EventArgs e)
        {
            // Checking the specific-date button here makes the date chosen in the calendar the one
            // that PeriodStart returns.
            this.radioButtonPeriodStart.Checked = true;
        }

        // Обработка события открытия календаря для окончания периода
        private void calendarComboPeriodEnd_DropDown(object sender, EventArgs e)
        {
            // Same as for the start calendar: opening this dropdown makes PeriodEnd read the
            // calendar value.
            this.radioButtonPeriodEnd.Checked = true;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxForPeriodStart = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.calendarComboPeriodStart = new Garrotro.Adf.UI.CalendarCombo();
            this.radioButtonPeriodStart = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonAny = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.groupBoxForPeriodEnd = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.calendarComboPeriodEnd = new Garrotro.Adf.UI.CalendarCombo();
            this.radioButtonPeriodEnd = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonToday = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForPeriodStart)).BeginInit();
            this.groupBoxForPeriodStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForPeriodEnd)).BeginInit();
            this.groupBoxForPeriodEnd.SuspendLayout();
            this.SuspendLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriodControl));
            // 
            // groupBoxForPeriodStart
            // 
            this.groupBoxForPeriodStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxForPeriodStart.Controls.Add(this.calendarComboPeriodStart);
            this.groupBoxForPeriodStart.Controls.Add(this.radioButtonPeriodStart);
            this.groupBoxForPeriodStart.Controls.Add(this.radioButtonAny);
            this.groupBoxForPeriodStart.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.groupBoxForPeriodStart.Location = new System.Drawing.Point(0, 2);
            this.groupBoxForPeriodStart.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxForPeriodStart.Name = "groupBoxForPeriodStart";
            this.groupBoxForPeriodStart.Size = new System.Drawing.Size(244, 69);
            this.groupBoxForPeriodStart.TabIndex = 21;
            this.groupBoxForPeriodStart.Text = "Начало периода";
            resources.ApplyResources(this.groupBoxForPeriodStart, "groupBoxForPeriodStart");
            // 
            // calendarComboPeriodStart
            // 
            this.calendarComboPeriodStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboPeriodStart.DropDownCalendar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodStart.DropDownCalendar.HeaderFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.calendarComboPeriodStart.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodStart.Location = new System.Drawing.Point(50, 40);
            this.calendarComboPeriodStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboPeriodStart.Name = "calendarComboPeriodStart";
            this.calendarComboPeriodStart.Nullable = true;
            this.calendarComboPeriodStart.NullButtonText = "Нет";
            this.calendarComboPeriodStart.Size = new System.Drawing.Size(100, 21);
            this.calendarComboPeriodStart.TabIndex = 13;
            this.calendarComboPeriodStart.TodayButtonText = "Сегодня";
            this.calendarComboPeriodStart.DropDown += new System.EventHandler(this.calendarComboPeriodStart_DropDown);
            // 
            // radioButtonPeriodStart
            // 
            this.radioButtonPeriodStart.AutoSize = true;
            this.radioButtonPeriodStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonPeriodStart.Location = new System.Drawing.Point(8, 45);
            this.radioButtonPeriodStart.Name = "radioButtonPeriodStart";
            this.radioButtonPeriodStart.Size = new System.Drawing.Size(32, 17);
            this.radioButtonPeriodStart.TabIndex = 6;
            this.radioButtonPeriodStart.Text = "С";
            this.radioButtonPeriodStart.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonPeriodStart, "radioButtonPeriodStart");
            // 
            // radioButtonAny
            // 
            this.radioButtonAny.AutoSize = true;
            this.radioButtonAny.Checked = true;
            this.radioButtonAny.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonAny.Location = new System.Drawing.Point(8, 20);
            this.radioButtonAny.Name = "radioButtonAny";
            this.radioButtonAny.Size = new System.Drawing.Size(73, 17);
            this.radioButtonAny.TabIndex = 0;
            this.radioButtonAny.TabStop = true;
            this.radioButtonAny.Text = "Не важно";
            this.radioButtonAny.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonAny, "radioButtonAny");
            // 
            // groupBoxForPeriodEnd
            // 
            this.groupBoxForPeriodEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxForPeriodEnd.Controls.Add(this.calendarComboPeriodEnd);
            this.groupBoxForPeriodEnd.Controls.Add(this.radioButtonPeriodEnd);
            this.groupBoxForPeriodEnd.Controls.Add(this.radioButtonToday);
            this.groupBoxForPeriodEnd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.groupBoxForPeriodEnd.Location = new System.Drawing.Point(0, 75);
            this.groupBoxForPeriodEnd.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxForPeriodEnd.Name = "groupBoxForPeriodEnd";
            this.groupBoxForPeriodEnd.Size = new System.Drawing.Size(244, 69);
            this.groupBoxForPeriodEnd.TabIndex = 22;
            this.groupBoxForPeriodEnd.Text = "Окончание периода";
            resources.ApplyResources(this.groupBoxForPeriodEnd, "groupBoxForPeriodEnd");
            // 
            // calendarComboPeriodEnd
            // 
            this.calendarComboPeriodEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboPeriodEnd.DropDownCalendar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodEnd.DropDownCalendar.HeaderFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.calendarComboPeriodEnd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.calendarComboPeriodEnd.Location = new System.Drawing.Point(50, 40);
            this.calendarComboPeriodEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboPeriodEnd.Name = "calendarComboPeriodEnd";
            this.calendarComboPeriodEnd.Nullable = true;
            this.calendarComboPeriodEnd.NullButtonText = "Нет";
            this.calendarComboPeriodEnd.Size = new System.Drawing.Size(100, 21);
            this.calendarComboPeriodEnd.TabIndex = 13;
            this.calendarComboPeriodEnd.TodayButtonText = "Сегодня";
            this.calendarComboPeriodEnd.DropDown += new System.EventHandler(this.calendarComboPeriodEnd_DropDown);
            // 
            // radioButtonPeriodEnd
            // 
            this.radioButtonPeriodEnd.AutoSize = true;
            this.radioButtonPeriodEnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonPeriodEnd.Location = new System.Drawing.Point(8, 45);
            this.radioButtonPeriodEnd.Name = "radioButtonPeriodEnd";
            this.radioButtonPeriodEnd.Size = new System.Drawing.Size(38, 17);
            this.radioButtonPeriodEnd.TabIndex = 6;
            this.radioButtonPeriodEnd.Text = "По";
            this.radioButtonPeriodEnd.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonPeriodEnd, "radioButtonPeriodEnd");
            // 
            // radioButtonToday
            // 
            this.radioButtonToday.AutoSize = true;
            this.radioButtonToday.Checked = true;
            this.radioButtonToday.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonToday.Location = new System.Drawing.Point(8, 20);
            this.radioButtonToday.Name = "radioButtonToday";
            this.radioButtonToday.Size = new System.Drawing.Size(68, 17);
            this.radioButtonToday.TabIndex = 0;
            this.radioButtonToday.TabStop = true;
            this.radioButtonToday.Text = "Сегодня";
            this.radioButtonToday.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonToday, "radioButtonToday");
            // 
            // PeriodControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxForPeriodEnd);
            this.Controls.Add(this.groupBoxForPeriodStart);
            this.Name = "PeriodControl";
            this.Size = new System.Drawing.Size(244, 147);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForPeriodStart)).EndInit();
            this.groupBoxForPeriodStart.ResumeLayout(false);
            this.groupBoxForPeriodStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForPeriodEnd)).EndInit();
            this.groupBoxForPeriodEnd.ResumeLayout(false);
            this.groupBoxForPeriodEnd.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
