/*
 * Edits the calendar work-week settings: seven day check boxes, the first day of the week, and the
 * start and end times of the work day. OnLoad reads App.Settings into workDays, which is indexed
 * by DayOfWeek with Sunday as 0, and into the time fields. Selecting the first day then relabels
 * the check boxes so that the first box shows that day. OnCheckedChanged maps a box back to its
 * weekday in workDays, and Apply validates the values and writes them to App.Settings, with bit k
 * of WorkWeek standing for weekday k.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
    public class CalendarOptions : UserControl
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay2;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay3;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay4;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay5;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay6;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay7;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFirstDayOfWeek;
        private CalendarCombo timeStart;
        private CalendarCombo timeEnd;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFirstWeekOfYear;

        private Garrotro.Adf.UI.BasicControl.CheckBoxEx[] checkDays;

        private int firstDayOfWeek;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Indexed by DayOfWeek with Sunday at 0; the default marks Monday to Friday, which packs
        /// to 0x3E.
        /// </summary>
        private bool[] workDays = new bool[] { false, true, true, true, true, true, false };
        private TimeSpan startTime = new TimeSpan(10, 0, 0);
        private TimeSpan endTime = new TimeSpan(18, 30, 0);

        public CalendarOptions()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            checkDay1.Anchor = AnchorStyles.None;
            checkDay2.Anchor = AnchorStyles.None;
            checkDay3.Anchor = AnchorStyles.None;
            checkDay4.Anchor = AnchorStyles.None;
            checkDay5.Anchor = AnchorStyles.None;
            checkDay6.Anchor = AnchorStyles.None;
            checkDay7.Anchor = AnchorStyles.None;

            // Boxes in screen order; box i shows weekday (i + first day) mod 7.
            checkDays = new Garrotro.Adf.UI.BasicControl.CheckBoxEx[] {
				checkDay1, checkDay2, checkDay3, checkDay4, 
				checkDay5, checkDay6, checkDay7 }; 

            CultureInfo culture = CultureInfo.CurrentCulture;
            System.Globalization.DateTimeFormatInfo mfi = culture.DateTimeFormat;

            // DayNames and AbbreviatedDayNames both start at Sunday, so the combo index equals the
            // DayOfWeek value that Apply casts back.
            for (int index = 0; index < 7; index++)
            {
                comboFirstDayOfWeek.Items.Add(mfi.DayNames[index]);
                checkDays[index].CheckedChanged += new EventHandler(this.OnCheckedChanged);
            }

            comboFirstDayOfWeek.SelectedIndexChanged += new EventHandler(this.OnFirstDayOfWeekChanged);

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarOptions));
            this.checkDay1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay2 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay3 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay4 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay5 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay6 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDay7 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.comboFirstDayOfWeek = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.timeStart = new CalendarCombo();
            this.timeEnd = new CalendarCombo();
            this.label3 = new System.Windows.Forms.Label();
            this.comboFirstWeekOfYear = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkDay1
            // 
            resources.ApplyResources(this.checkDay1, "checkDay1");
            this.checkDay1.Name = "checkDay1";
            // 
            // checkDay2
            // 
            resources.ApplyResources(this.checkDay2, "checkDay2");
            this.checkDay2.Name = "checkDay2";
            // 
            // checkDay3
            // 
            resources.ApplyResources(this.checkDay3, "checkDay3");
            this.checkDay3.Name = "checkDay3";
            // 
            // checkDay4
            // 
            resources.ApplyResources(this.checkDay4, "checkDay4");
            this.checkDay4.Name = "checkDay4";
            // 
            // checkDay5
            // 
            resources.ApplyResources(this.checkDay5, "checkDay5");
            this.checkDay5.Name = "checkDay5";
            // 
            // checkDay6
            // 
            resources.ApplyResources(this.checkDay6, "checkDay6");
            this.checkDay6.Name = "checkDay6";
            // 
            // checkDay7
            // 
            resources.ApplyResources(this.checkDay7, "checkDay7");
            this.checkDay7.Name = "checkDay7";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboFirstDayOfWeek
            // 
            resources.ApplyResources(this.comboFirstDayOfWeek, "comboFirstDayOfWeek");
            this.comboFirstDayOfWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFirstDayOfWeek.Name = "comboFirstDayOfWeek";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // timeStart
            // 
            resources.ApplyResources(this.timeStart, "timeStart");
            this.timeStart.DateFormat = Janus.Windows.CalendarCombo.DateFormat.LongTime;
            this.timeStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.timeStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("timeStart.DropDownCalendar.Font")));
            this.timeStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("timeStart.DropDownCalendar.HeaderFont")));
            this.timeStart.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("timeStart.DropDownCalendar.Location")));
            this.timeStart.DropDownCalendar.Name = "";
            this.timeStart.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("timeStart.DropDownCalendar.Size")));
            this.timeStart.DropDownCalendar.TabIndex = ((int)(resources.GetObject("timeStart.DropDownCalendar.TabIndex")));
            this.timeStart.MinuteIncrement = 15;
            this.timeStart.Name = "timeStart";
            this.timeStart.Nullable = true;
            this.timeStart.ShowDropDown = false;
            this.timeStart.ShowTodayButton = false;
            this.timeStart.ShowUpDown = true;
            this.timeStart.Value = new System.DateTime(2002, 12, 13, 0, 0, 0, 0);
            // 
            // timeEnd
            // 
            resources.ApplyResources(this.timeEnd, "timeEnd");
            this.timeEnd.DateFormat = Janus.Windows.CalendarCombo.DateFormat.LongTime;
            this.timeEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.timeEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("timeEnd.DropDownCalendar.Font")));
            this.timeEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("timeEnd.DropDownCalendar.HeaderFont")));
            this.timeEnd.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("timeEnd.DropDownCalendar.Location")));
            this.timeEnd.DropDownCalendar.Name = "";
            this.timeEnd.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("timeEnd.DropDownCalendar.Size")));
            this.timeEnd.DropDownCalendar.TabIndex = ((int)(resources.GetObject("timeEnd.DropDownCalendar.TabIndex")));
            this.timeEnd.MinuteIncrement = 15;
            this.timeEnd.Name = "timeEnd";
            this.timeEnd.Nullable = true;
            this.timeEnd.ShowDropDown = false;
            this.timeEnd.ShowTodayButton = false;
            this.timeEnd.ShowUpDown = true;
            this.timeEnd.Value = new System.DateTime(2002, 12, 13, 0, 0, 0, 0);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboFirstWeekOfYear
            // 
            resources.ApplyResources(this.comboFirstWeekOfYear, "comboFirstWeekOfYear");
            this.comboFirstWeekOfYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFirstWeekOfYear.Name = "comboFirstWeekOfYear";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.checkDay2);
            this.groupBox1.Controls.Add(this.checkDay5);
            this.groupBox1.Controls.Add(this.checkDay6);
            this.groupBox1.Controls.Add(this.checkDay7);
            this.groupBox1.Controls.Add(this.checkDay3);
            this.groupBox1.Controls.Add(this.checkDay4);
            this.groupBox1.Controls.Add(this.checkDay1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // CalendarOptions
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboFirstWeekOfYear);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.timeEnd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.timeStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboFirstDayOfWeek);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "CalendarOptions";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            try
            {

                // Without a created App nothing is loaded and no first day is selected, so the
                // boxes keep their designer text.
                if (App.IsCreated)
                {
                    ReadApplicationSettings();

                    timeStart.Value = DateTime.Today.Add(startTime);
                    timeEnd.Value = DateTime.Today.Add(endTime);
                    // Changing the index raises SelectedIndexChanged, which labels and checks the
                    // boxes from workDays.
                    comboFirstDayOfWeek.SelectedIndex = firstDayOfWeek;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                base.OnLoad(e);
            }
        }

        private void OnFirstDayOfWeekChanged(object sender, EventArgs e)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            System.Globalization.DateTimeFormatInfo mfi = culture.DateTimeFormat;
            int index;

            for (int k = 0; k < 7; k++)
            {
                // Inverse of the mapping in OnCheckedChanged: with Monday (1) first, Monday (k =
                // 1) goes to box 0 and Sunday (k = 0) to box 6; setting Checked fires
                // OnCheckedChanged, which maps the box back to the same k.
                index = (k + 7 - comboFirstDayOfWeek.SelectedIndex) % 7;
                checkDays[index].Text = mfi.AbbreviatedDayNames[k];
                checkDays[index].Checked = workDays[k];
            }
        }

        private void ReadApplicationSettings()
        {
            int value = App.Settings.WorkWeek;
            for (int k = 0; k < 7; k++)
            {
                // Bit k of WorkWeek marks weekday k; for example, 0x3E gives Monday to Friday.
                workDays[k] = ((value & (1 << k)) != 0);
            }

            firstDayOfWeek = (int)App.Settings.FirstDayOfWeek;

            startTime = App.Settings.StartTime;
            endTime = App.Settings.EndTime;
        }

        public void Apply()
        {
            // work week
            int mask = 0x0001;
            int value = 0;
            for (int k = 0; k < 7; k++)
            {
                if (workDays[k])
                {
                    value |= mask;
                }
                mask <<= 1;
            }

            // Both checks run before any setting is written, so a rejected work week or work day
            // leaves App.Settings unchanged.
            if (value == 0)
            {
                throw new InvalidOperationException(Properties.Resources.CO_InvalidWorkWeek);
            }

            DateTime dtStart = timeStart.Value;
            TimeSpan startTime = dtStart.TimeOfDay;
            DateTime dtEnd = timeEnd.Value;
            // Only times of day are compared, so an end time equal to or earlier than the start,
            // such as 18:00 to 09:00, is rejected.
            if (startTime >= dtEnd.TimeOfDay)
            {
                throw new InvalidOperationException(Properties.Resources.CO_InvalidWorkDay);
            }

            App.Settings.WorkWeek = value;

            App.Settings.FirstDayOfWeek = (DayOfWeek)comboFirstDayOfWeek.SelectedIndex;
            App.Settings.StartTime = timeStart.Value.TimeOfDay;
            App.Settings.EndTime = timeEnd.Value.TimeOfDay;

        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            int index = Array.IndexOf(checkDays, sender);
            bool value = checkDays[index].Checked;
            // Maps a box to its weekday; with Monday (1) first, box 6 gives (6 + 1) % 7 = 0, which
            // is Sunday.
            index = (index + comboFirstDayOfWeek.SelectedIndex) % 7;
            workDays[index] = value;
        }
    }
}
