namespace Garrotro.ProjectMate.UI
{
    partial class OnDateOrForPeriodControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnDateOrForPeriodControl));
            this.groupBoxType = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioButtonForPeriod = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonOnDate = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.groupBoxOnDate = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.calendarComboOnDate = new Garrotro.Adf.UI.CalendarCombo();
            this.groupBoxForPeriod = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.calendarComboPeriodEnd = new Garrotro.Adf.UI.CalendarCombo();
            this.calendarComboPeriodStart = new Garrotro.Adf.UI.CalendarCombo();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.radioButtonPeriod = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonLastYear = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonThisYear = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonLastQuater = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonThisQuater = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonLastMonth = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButtonThisMonth = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButton5 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.groupBoxType.SuspendLayout();
            this.groupBoxOnDate.SuspendLayout();
            this.groupBoxForPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxType
            // 
            this.groupBoxType.AccessibleDescription = null;
            this.groupBoxType.AccessibleName = null;
            resources.ApplyResources(this.groupBoxType, "groupBoxType");
            this.groupBoxType.BackgroundImage = null;
            this.groupBoxType.Controls.Add(this.radioButtonForPeriod);
            this.groupBoxType.Controls.Add(this.radioButtonOnDate);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.TabStop = false;
            // 
            // radioButtonForPeriod
            // 
            this.radioButtonForPeriod.AccessibleDescription = null;
            this.radioButtonForPeriod.AccessibleName = null;
            resources.ApplyResources(this.radioButtonForPeriod, "radioButtonForPeriod");
            this.radioButtonForPeriod.BackgroundImage = null;
            this.radioButtonForPeriod.Font = null;
            this.radioButtonForPeriod.Name = "radioButtonForPeriod";
            this.radioButtonForPeriod.UseVisualStyleBackColor = true;
            this.radioButtonForPeriod.CheckedChanged += new System.EventHandler(this.radioButtonOnDateOrForPeriod_CheckedChanged);
            // 
            // radioButtonOnDate
            // 
            this.radioButtonOnDate.AccessibleDescription = null;
            this.radioButtonOnDate.AccessibleName = null;
            resources.ApplyResources(this.radioButtonOnDate, "radioButtonOnDate");
            this.radioButtonOnDate.BackgroundImage = null;
            this.radioButtonOnDate.Checked = true;
            this.radioButtonOnDate.Font = null;
            this.radioButtonOnDate.Name = "radioButtonOnDate";
            this.radioButtonOnDate.TabStop = true;
            this.radioButtonOnDate.UseVisualStyleBackColor = true;
            this.radioButtonOnDate.CheckedChanged += new System.EventHandler(this.radioButtonOnDateOrForPeriod_CheckedChanged);
            // 
            // groupBoxOnDate
            // 
            this.groupBoxOnDate.AccessibleDescription = null;
            this.groupBoxOnDate.AccessibleName = null;
            resources.ApplyResources(this.groupBoxOnDate, "groupBoxOnDate");
            this.groupBoxOnDate.BackgroundImage = null;
            this.groupBoxOnDate.Controls.Add(this.calendarComboOnDate);
            this.groupBoxOnDate.Name = "groupBoxOnDate";
            this.groupBoxOnDate.TabStop = false;
            // 
            // calendarComboOnDate
            // 
            this.calendarComboOnDate.AccessibleDescription = null;
            this.calendarComboOnDate.AccessibleName = null;
            resources.ApplyResources(this.calendarComboOnDate, "calendarComboOnDate");
            this.calendarComboOnDate.BackgroundImage = null;
            // 
            // 
            // 
            this.calendarComboOnDate.DropDownCalendar.AccessibleDescription = null;
            this.calendarComboOnDate.DropDownCalendar.AccessibleName = null;
            this.calendarComboOnDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarComboOnDate.DropDownCalendar.Anchor")));
            this.calendarComboOnDate.DropDownCalendar.BackgroundImage = null;
            this.calendarComboOnDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarComboOnDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarComboOnDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarComboOnDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarComboOnDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarComboOnDate.DropDownCalendar.Dock")));
            this.calendarComboOnDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarComboOnDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarComboOnDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboOnDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboOnDate.DropDownCalendar.Font")));
            this.calendarComboOnDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboOnDate.DropDownCalendar.HeaderFont")));
            this.calendarComboOnDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarComboOnDate.DropDownCalendar.ImeMode")));
            this.calendarComboOnDate.DropDownCalendar.Name = "";
            this.calendarComboOnDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarComboOnDate.DropDownCalendar.RightToLeft")));
            this.calendarComboOnDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarComboOnDate.DropDownCalendar.Visible")));
            this.calendarComboOnDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarComboOnDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarComboOnDate.DropDownCalendar.WeekNumbers")));
            this.calendarComboOnDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarComboOnDate.DropDownCalendar.WeekRule")));
            this.calendarComboOnDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboOnDate.Name = "calendarComboOnDate";
            this.calendarComboOnDate.Nullable = true;
            // 
            // groupBoxForPeriod
            // 
            this.groupBoxForPeriod.AccessibleDescription = null;
            this.groupBoxForPeriod.AccessibleName = null;
            resources.ApplyResources(this.groupBoxForPeriod, "groupBoxForPeriod");
            this.groupBoxForPeriod.BackgroundImage = null;
            this.groupBoxForPeriod.Controls.Add(this.calendarComboPeriodEnd);
            this.groupBoxForPeriod.Controls.Add(this.calendarComboPeriodStart);
            this.groupBoxForPeriod.Controls.Add(this.labelTo);
            this.groupBoxForPeriod.Controls.Add(this.labelFrom);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonPeriod);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonLastYear);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonThisYear);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonLastQuater);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonThisQuater);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonLastMonth);
            this.groupBoxForPeriod.Controls.Add(this.radioButtonThisMonth);
            this.groupBoxForPeriod.Name = "groupBoxForPeriod";
            this.groupBoxForPeriod.TabStop = false;
            // 
            // calendarComboPeriodEnd
            // 
            this.calendarComboPeriodEnd.AccessibleDescription = null;
            this.calendarComboPeriodEnd.AccessibleName = null;
            resources.ApplyResources(this.calendarComboPeriodEnd, "calendarComboPeriodEnd");
            this.calendarComboPeriodEnd.BackgroundImage = null;
            // 
            // 
            // 
            this.calendarComboPeriodEnd.DropDownCalendar.AccessibleDescription = null;
            this.calendarComboPeriodEnd.DropDownCalendar.AccessibleName = null;
            this.calendarComboPeriodEnd.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.Anchor")));
            this.calendarComboPeriodEnd.DropDownCalendar.BackgroundImage = null;
            this.calendarComboPeriodEnd.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.BackgroundImageLayout")));
            this.calendarComboPeriodEnd.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarComboPeriodEnd.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.Dock")));
            this.calendarComboPeriodEnd.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.FirstDayOfWeek")));
            this.calendarComboPeriodEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboPeriodEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.Font")));
            this.calendarComboPeriodEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.HeaderFont")));
            this.calendarComboPeriodEnd.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.ImeMode")));
            this.calendarComboPeriodEnd.DropDownCalendar.Name = "";
            this.calendarComboPeriodEnd.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.RightToLeft")));
            this.calendarComboPeriodEnd.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.Visible")));
            this.calendarComboPeriodEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarComboPeriodEnd.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.WeekNumbers")));
            this.calendarComboPeriodEnd.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarComboPeriodEnd.DropDownCalendar.WeekRule")));
            this.calendarComboPeriodEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboPeriodEnd.Name = "calendarComboPeriodEnd";
            this.calendarComboPeriodEnd.Nullable = true;
            // 
            // calendarComboPeriodStart
            // 
            this.calendarComboPeriodStart.AccessibleDescription = null;
            this.calendarComboPeriodStart.AccessibleName = null;
            resources.ApplyResources(this.calendarComboPeriodStart, "calendarComboPeriodStart");
            this.calendarComboPeriodStart.BackgroundImage = null;
            // 
            // 
            // 
            this.calendarComboPeriodStart.DropDownCalendar.AccessibleDescription = null;
            this.calendarComboPeriodStart.DropDownCalendar.AccessibleName = null;
            this.calendarComboPeriodStart.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.Anchor")));
            this.calendarComboPeriodStart.DropDownCalendar.BackgroundImage = null;
            this.calendarComboPeriodStart.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.BackgroundImageLayout")));
            this.calendarComboPeriodStart.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarComboPeriodStart.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.Dock")));
            this.calendarComboPeriodStart.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.FirstDayOfWeek")));
            this.calendarComboPeriodStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboPeriodStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.Font")));
            this.calendarComboPeriodStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.HeaderFont")));
            this.calendarComboPeriodStart.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.ImeMode")));
            this.calendarComboPeriodStart.DropDownCalendar.Name = "";
            this.calendarComboPeriodStart.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.RightToLeft")));
            this.calendarComboPeriodStart.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.Visible")));
            this.calendarComboPeriodStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarComboPeriodStart.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.WeekNumbers")));
            this.calendarComboPeriodStart.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarComboPeriodStart.DropDownCalendar.WeekRule")));
            this.calendarComboPeriodStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboPeriodStart.Name = "calendarComboPeriodStart";
            this.calendarComboPeriodStart.Nullable = true;
            // 
            // labelTo
            // 
            this.labelTo.AccessibleDescription = null;
            this.labelTo.AccessibleName = null;
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.Font = null;
            this.labelTo.Name = "labelTo";
            // 
            // labelFrom
            // 
            this.labelFrom.AccessibleDescription = null;
            this.labelFrom.AccessibleName = null;
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Font = null;
            this.labelFrom.Name = "labelFrom";
            // 
            // radioButtonPeriod
            // 
            this.radioButtonPeriod.AccessibleDescription = null;
            this.radioButtonPeriod.AccessibleName = null;
            resources.ApplyResources(this.radioButtonPeriod, "radioButtonPeriod");
            this.radioButtonPeriod.BackgroundImage = null;
            this.radioButtonPeriod.Font = null;
            this.radioButtonPeriod.Name = "radioButtonPeriod";
            this.radioButtonPeriod.UseVisualStyleBackColor = true;
            // 
            // radioButtonLastYear
            // 
            this.radioButtonLastYear.AccessibleDescription = null;
            this.radioButtonLastYear.AccessibleName = null;
            resources.ApplyResources(this.radioButtonLastYear, "radioButtonLastYear");
            this.radioButtonLastYear.BackgroundImage = null;
            this.radioButtonLastYear.Font = null;
            this.radioButtonLastYear.Name = "radioButtonLastYear";
            this.radioButtonLastYear.UseVisualStyleBackColor = true;
            // 
            // radioButtonThisYear
            // 
            this.radioButtonThisYear.AccessibleDescription = null;
            this.radioButtonThisYear.AccessibleName = null;
            resources.ApplyResources(this.radioButtonThisYear, "radioButtonThisYear");
            this.radioButtonThisYear.BackgroundImage = null;
            this.radioButtonThisYear.Font = null;
            this.radioButtonThisYear.Name = "radioButtonThisYear";
            this.radioButtonThisYear.UseVisualStyleBackColor = true;
            // 
            // radioButtonLastQuater
            // 
            this.radioButtonLastQuater.AccessibleDescription = null;
            this.radioButtonLastQuater.AccessibleName = null;
            resources.ApplyResources(this.radioButtonLastQuater, "radioButtonLastQuater");
            this.radioButtonLastQuater.BackgroundImage = null;
            this.radioButtonLastQuater.Font = null;
            this.radioButtonLastQuater.Name = "radioButtonLastQuater";
            this.radioButtonLastQuater.UseVisualStyleBackColor = true;
            // 
            // radioButtonThisQuater
            // 
            this.radioButtonThisQuater.AccessibleDescription = null;
            this.radioButtonThisQuater.AccessibleName = null;
            resources.ApplyResources(this.radioButtonThisQuater, "radioButtonThisQuater");
            this.radioButtonThisQuater.BackgroundImage = null;
            this.radioButtonThisQuater.Font = null;
            this.radioButtonThisQuater.Name = "radioButtonThisQuater";
            this.radioButtonThisQuater.UseVisualStyleBackColor = true;
            // 
            // radioButtonLastMonth
            // 
            this.radioButtonLastMonth.AccessibleDescription = null;
            this.radioButtonLastMonth.AccessibleName = null;
            resources.ApplyResources(this.radioButtonLastMonth, "radioButtonLastMonth");
            this.radioButtonLastMonth.BackgroundImage = null;
            this.radioButtonLastMonth.Font = null;
            this.radioButtonLastMonth.Name = "radioButtonLastMonth";
            this.radioButtonLastMonth.UseVisualStyleBackColor = true;
            // 
            // radioButtonThisMonth
            // 
            this.radioButtonThisMonth.AccessibleDescription = null;
            this.radioButtonThisMonth.AccessibleName = null;
            resources.ApplyResources(this.radioButtonThisMonth, "radioButtonThisMonth");
            this.radioButtonThisMonth.BackgroundImage = null;
            this.radioButtonThisMonth.Checked = true;
            this.radioButtonThisMonth.Font = null;
            this.radioButtonThisMonth.Name = "radioButtonThisMonth";
            this.radioButtonThisMonth.TabStop = true;
            this.radioButtonThisMonth.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AccessibleDescription = null;
            this.radioButton5.AccessibleName = null;
            resources.ApplyResources(this.radioButton5, "radioButton5");
            this.radioButton5.BackgroundImage = null;
            this.radioButton5.Font = null;
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.TabStop = true;
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // OnDateOrForPeriodControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBoxForPeriod);
            this.Controls.Add(this.groupBoxOnDate);
            this.Controls.Add(this.groupBoxType);
            this.Name = "OnDateOrForPeriodControl";
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            this.groupBoxOnDate.ResumeLayout(false);
            this.groupBoxForPeriod.ResumeLayout(false);
            this.groupBoxForPeriod.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxType;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonForPeriod;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonOnDate;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxOnDate;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxForPeriod;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonLastQuater;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonThisQuater;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonLastMonth;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonThisMonth;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonPeriod;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonLastYear;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButtonThisYear;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Label labelFrom;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton5;
        private Garrotro.Adf.UI.CalendarCombo calendarComboOnDate;
        private Garrotro.Adf.UI.CalendarCombo calendarComboPeriodEnd;
        private Garrotro.Adf.UI.CalendarCombo calendarComboPeriodStart;
    }
}
