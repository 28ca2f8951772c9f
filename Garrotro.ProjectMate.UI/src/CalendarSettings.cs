/*
 * Edits one calendar entry: a date, a non-working-time flag, a recurrence flag and a description.
 * The parameterless constructor starts a new entry dated today. The row constructor loads an
 * existing entry and locks its date and recurrence. OK calls Save, which picks the create or
 * update procedure and passes the control values. Recurrent entries are stored with year 1753, so
 * only month and day carry meaning, and the date handler keeps 29 February out of recurrence.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Data;

using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
    // Represents the Calendar Settings dialog.
    public class CalendarSettings : Garrotro.Adf.UI.ModalDialog
    {
        #region user controls
        private ButtonEx buttonCancel;
        private ButtonEx buttonOK;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.Container components;
        #endregion

        #region private fields

        // Stores state: true if new calendar is created. 
        private bool isNew;
        private Garrotro.Adf.UI.CalendarCombo calendarDate;
        private CheckBoxEx checkNonWorkingTime;
        private CheckBoxEx checkRecurrent;
        private TextBoxEx textDescription;
        
        //Stores current calendar  data row
        DataRowView row;
        #endregion


        #region constructors

        public CalendarSettings()
        {
            InitializeComponent();
            isNew = true;
            calendarDate.Value = DateTime.Today;
        }

        public CalendarSettings(DataRowView row)
        {
            InitializeComponent();
            this.row = row;
            isNew = false;
            calendarDate.Value = (DateTime)this.row["Date"];
            checkNonWorkingTime.Checked = (bool)this.row["NonWorkingTime"];
            checkRecurrent.Checked = (bool)this.row["Recurrent"];
            textDescription.Text = this.row["Description"].ToString();
            // Runs after all values are loaded, so in edit mode only the non-working flag and the
            // description can change.
            calendarDate.Enabled = checkRecurrent.Enabled = false;
        }

        #endregion

        #region dispose

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">Specifies if this method is called for disposing resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Release the component container.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Release base class resources.
            base.Dispose(disposing);
        }
        #endregion

        #region Component designer generated code
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarSettings));
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
            this.label6 = new System.Windows.Forms.Label();
            this.checkNonWorkingTime = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkRecurrent = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.textDescription = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Name = "";
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.Nullable = true;
            this.calendarDate.Value = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // checkNonWorkingTime
            // 
            resources.ApplyResources(this.checkNonWorkingTime, "checkNonWorkingTime");
            this.checkNonWorkingTime.BackColor = System.Drawing.Color.Transparent;
            this.checkNonWorkingTime.Name = "checkNonWorkingTime";
            this.checkNonWorkingTime.UseVisualStyleBackColor = false;
            // 
            // checkRecurrent
            // 
            resources.ApplyResources(this.checkRecurrent, "checkRecurrent");
            this.checkRecurrent.BackColor = System.Drawing.Color.Transparent;
            this.checkRecurrent.Name = "checkRecurrent";
            this.checkRecurrent.UseVisualStyleBackColor = false;
            this.checkRecurrent.CheckedChanged += new System.EventHandler(this.checkRecurrent_CheckedChanged);
            // 
            // textDescription
            // 
            resources.ApplyResources(this.textDescription, "textDescription");
            this.textDescription.Name = "textDescription";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // CalendarSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.checkRecurrent);
            this.Controls.Add(this.checkNonWorkingTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.calendarDate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "CalendarSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        
        }

        #endregion
        
        #region private methods

        // Saves changes to data source.
        private bool Save()
        {
            // isNew is set only by the constructors and selects the procedure; both procedures get
            // the same four parameters.
            string methodName = (isNew) ? "pjm5CalendarCreate"
                                        : "pjm5CalendarUpdate";
            try
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    using (AdfCommand command = App.DataManager.GetCommand(methodName))
                    {
                        connection.Open();

                        // Recurrent dates keep month and day but take year 1753, so 25 December
                        // 2024 becomes 1753-12-25; other dates only drop the time part. 1753 is
                        // not a leap year, so 29 February would throw here, and
                        // calendarDate_ValueChanged prevents that case.
                        DateTime dat = (checkRecurrent.Checked) ? new DateTime(1753, calendarDate.Value.Month, calendarDate.Value.Day)
                                                                : calendarDate.Value.Date;
                        command.Connection = connection;
                        command.Parameters["@Date"].Value = dat;
                        command.Parameters["@NonWorkingTime"].Value = checkNonWorkingTime.Checked;
                        command.Parameters["@Recurrent"].Value = checkRecurrent.Checked;
                        command.Parameters["@Description"].Value = textDescription.Text;
                        command.ExecuteNonQuery();
                    }
                }

                // A non-critical failure from the connection or the command is shown to the user,
                // and the method then returns false.
                return true;
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
                return false;
            }
        }
        #endregion

        #region event handlers
        // OK button click event handler.
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None cancels the close that the OK button's DialogResult
            // would cause, keeping the input for the user to correct.
            if (!Save())
                DialogResult = DialogResult.None;
        }

        // Recurrent check changed.
        private void checkRecurrent_CheckedChanged(object sender, EventArgs e)
        {
            // MonthDay format hides the year, which matches how recurrent dates are stored.
            calendarDate.DateFormat = (checkRecurrent.Checked) ? DateFormat.MonthDay : DateFormat.ShortDate;
        }

        // Calendar date selected value changed event handler.
        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
            // 29 February cannot be stored as recurrent (see Save), so picking it clears and
            // disables the recurrence box; any other date enables it again.
            bool invalidDate = calendarDate.Value.Day == 29 && calendarDate.Value.Month == 2;
            if (invalidDate)
            {
                checkRecurrent.Checked = false;
                checkRecurrent.Enabled = false;
            }
            else
            {
                checkRecurrent.Enabled = true;
            }
        }
    #endregion

    }
}
