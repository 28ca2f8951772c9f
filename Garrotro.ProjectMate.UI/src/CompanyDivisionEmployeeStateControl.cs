/*
 * A Windows Forms user control for picking an own company, an optional division and an employee
 * from either a working or a dismissed list. Each choice narrows the other drop-downs by rewriting
 * their RowFilter strings, keyed on the company and division IDs. Picking an employee fills an
 * empty company or division by looking up that employee's CompanyID and DivisionID in the
 * EmployeeReportAccess source. The isReset flag is cleared around these programmatic assignments,
 * so any employee ValueChanged they cause skips its lookup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Контрол компании
    /// </summary>
    internal class CompanyDivisionEmployeeStateControl : UserControl
    {
        #region Designer

        protected Label label1;
        /// <summary>
        /// radioButton1, radioButton2 and radioButton3 sit in groupBox1, so checking one unchecks
        /// the others; DivisionSelector maps them to 0, 1 and 2, and only radioButton3 enables
        /// comboDivision.
        /// </summary>
        protected RadioButton radioButton3;
        protected RadioButton radioButton2;
        protected GroupBoxEx groupBox1;
        protected RadioButton radioButton1;
        protected DropDownList comboDivision;
        protected DropDownList comboCompany;
        /// <summary>
        /// radioButton4 picks the working list (EmployeeSelector 0) and radioButton5 the dismissed
        /// list (1); both sit in groupBoxEmployee and so exclude each other.
        /// </summary>
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        /// <summary>
        /// Both employee combos read EmployeeReportAccess and differ only by [State] in their
        /// filter; radioButtonEmployee_CheckedChanged keeps just one enabled.
        /// </summary>
        protected DropDownList comboDismissedEmployee;
        protected DropDownList comboWorkingEmployee;
        private GroupBoxEx groupBoxEmployee;

        /// <summary>
        /// Sizes, positions and texts come from the resources; radioButton1 and radioButton4 start
        /// checked, and radioButton4's CheckedChanged handler is attached only after it is checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyDivisionEmployeeStateControl));
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.comboDivision = new Garrotro.Adf.UI.DropDownList();
            this.comboCompany = new Garrotro.Adf.UI.DropDownList();
            this.groupBoxEmployee = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.comboDismissedEmployee = new Garrotro.Adf.UI.DropDownList();
            this.comboWorkingEmployee = new Garrotro.Adf.UI.DropDownList();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBoxEmployee.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.comboDivision);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // comboDivision
            // 
            resources.ApplyResources(this.comboDivision, "comboDivision");
            this.comboDivision.DisplayMember = "Name";
            this.comboDivision.ItemSource = "Division";
            this.comboDivision.Name = "comboDivision";
            this.comboDivision.Sort = "Name";
            this.comboDivision.ValueMember = "ID";
            this.comboDivision.ValueChanged += new System.EventHandler(this.comboDivision_ValueChanged);
            // 
            // comboCompany
            // 
            resources.ApplyResources(this.comboCompany, "comboCompany");
            this.comboCompany.DisplayMember = "Code";
            this.comboCompany.ItemSource = "Company";
            this.comboCompany.Name = "comboCompany";
            this.comboCompany.RowFilter = "[State]=1 AND [Own]=1";
            this.comboCompany.Sort = "Code";
            this.comboCompany.ValueMember = "ID";
            this.comboCompany.ValueChanged += new System.EventHandler(this.comboCompany_ValueChanged);
            // 
            // groupBoxEmployee
            // 
            resources.ApplyResources(this.groupBoxEmployee, "groupBoxEmployee");
            this.groupBoxEmployee.Controls.Add(this.comboDismissedEmployee);
            this.groupBoxEmployee.Controls.Add(this.comboWorkingEmployee);
            this.groupBoxEmployee.Controls.Add(this.radioButton5);
            this.groupBoxEmployee.Controls.Add(this.radioButton4);
            this.groupBoxEmployee.Name = "groupBoxEmployee";
            this.groupBoxEmployee.TabStop = false;
            // 
            // comboDismissedEmployee
            // 
            resources.ApplyResources(this.comboDismissedEmployee, "comboDismissedEmployee");
            this.comboDismissedEmployee.DisplayMember = "Name";
            this.comboDismissedEmployee.ItemSource = "EmployeeReportAccess";
            this.comboDismissedEmployee.Name = "comboDismissedEmployee";
            this.comboDismissedEmployee.RowFilter = "[State]=2 and [Own]=1 and [Strong]=1";
            this.comboDismissedEmployee.Sort = "Name";
            this.comboDismissedEmployee.ValueMember = "ID";
            this.comboDismissedEmployee.ValueChanged += new System.EventHandler(this.comboEmployee_ValueChanged);
            // 
            // comboWorkingEmployee
            // 
            resources.ApplyResources(this.comboWorkingEmployee, "comboWorkingEmployee");
            this.comboWorkingEmployee.DisplayMember = "Name";
            this.comboWorkingEmployee.ItemSource = "EmployeeReportAccess";
            this.comboWorkingEmployee.Name = "comboWorkingEmployee";
            this.comboWorkingEmployee.RowFilter = "[State]=1 and [Own]=1 and [Strong]=1";
            this.comboWorkingEmployee.Sort = "Name";
            this.comboWorkingEmployee.ValueMember = "ID";
            this.comboWorkingEmployee.ValueChanged += new System.EventHandler(this.comboEmployee_ValueChanged);
            // 
            // radioButton5
            // 
            resources.ApplyResources(this.radioButton5, "radioButton5");
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButtonEmployee_CheckedChanged);
            // 
            // radioButton4
            // 
            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.Checked = true;
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabStop = true;
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButtonEmployee_CheckedChanged);
            // 
            // CompanyDivisionEmployeeStateControl
            // 
            this.Controls.Add(this.groupBoxEmployee);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboCompany);
            this.Name = "CompanyDivisionEmployeeStateControl";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxEmployee.ResumeLayout(false);
            this.groupBoxEmployee.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// While false, comboEmployee_ValueChanged does nothing; the field starts false and is set
        /// true only at the end of the constructor.
        /// </summary>
        private bool isReset;
        
        /// <summary>
        /// When true, AdjustControlsPosition hides the division group and
        /// comboEmployee_ValueChanged no longer writes a division.
        /// </summary>
        private bool isWithoutDivision;

        #region Initialization

        /// <summary>
        /// AdjustControlsPosition runs here with isWithoutDivision still false, so it only sets the
        /// label text; isReset is turned on last, after the division value is set.
        /// </summary>
        public CompanyDivisionEmployeeStateControl()
        {
            InitializeComponent();
            AdjustControlsPosition();
            Division = NullTextDivision;
            isReset = true;
        }

#region Support

        /// <summary>
        /// Both DPI branches give 20, so with the flag set groupBoxEmployee moves up by 20 / 7 = 2
        /// pixels (integer division) and the control shrinks by 9 * 20 / 2 = 90. Each call with the
        /// flag set moves and shrinks again, and the false branch only sets the label text without
        /// showing groupBox1 or restoring the height.
        /// </summary>
        private void AdjustControlsPosition()
        {
            if (isWithoutDivision)
            {
                int height;

                if (SystemParameters.DpiX == 96D)
                {
                    height = 20;
                }
                else
                {
                    height = 20;
                }

                groupBox1.Visible = false;
                groupBoxEmployee.Location = new Point(groupBoxEmployee.Location.X, groupBoxEmployee.Location.Y - height / 7);

                Height = Height - 9 * height / 2;
            }
            else
            {
                label1.Text = Resources.OwnCompany;
            }
        }

        /// <summary>
        /// Использовать раздел вообще. Если не использовать - то и больше вообще никакой возможности его выбрать не будет
        /// По умолчанию вызывается измение размера и положения элменетов на форме
        /// </summary>
        public bool IsWithoutDivision
        {
            get { return isWithoutDivision; }
            set
            {
                isWithoutDivision = value;
                AdjustControlsPosition();
            }
        }

        /// <summary>
        /// A null value is turned into an empty string before it reaches comboCompany.
        /// </summary>
        public string NullText
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = string.Empty;
                this.comboCompany.NullText = value;
            }
            get { return comboCompany.NullText; }
        }

        public string NullTextDivision
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = string.Empty;
                this.comboDivision.NullText = value;
            }
            get { return comboDivision.NullText; }
        }

        /// <summary>
        /// The setter writes both employee combos, but the getter reads only the working one.
        /// </summary>
        public string NullTextEmployee
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = string.Empty;
                this.comboWorkingEmployee.NullText = value;
                this.comboDismissedEmployee.NullText = value;
            }
            get { return comboWorkingEmployee.NullText; }
        }

        /// <summary>
        /// Hiding radioButton2 moves radioButton3 and comboDivision up by 20 and shrinks groupBox1
        /// and the control by 20. Setting true does not move them back, and every false assignment
        /// shrinks them again.
        /// </summary>
        public bool NotSelectedVisible
        {
            get { return radioButton2.Visible; }
            set
            {
                radioButton2.Visible = value;

                if (value == false)
                {
                    radioButton3.Top -= 20;
                    comboDivision.Top -= 20;

                    groupBox1.Height -= 20;

                    this.Height -= 20;
                }
            }
        }

        /// <summary>
        /// Компания
        /// </summary>
        public object Company
        {
            // Null is ignored, so null cannot clear the company; DBNull.Value is passed through.
            set
            {
                if (value != null)
                {
                    comboCompany.Value = value;
                }
            }
            get { return comboCompany.Value; }
        }

        /// <summary>
        /// Какое фио выбрано {0 - работающие; 1 - уволенные}
        /// </summary>
        public int EmployeeSelector
        {
            // 0 checks radioButton4; any other value checks radioButton5. The unchecked partner
            // then fires radioButtonEmployee_CheckedChanged, which swaps the enabled combo.
            set
            {
                if (value == 0)
                {
                    radioButton4.Checked = true;
                }
                else
                {
                    radioButton5.Checked = true;
                }
            }
            get
            {
                if (radioButton4.Checked)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Фамилия Имя Отчество 
        /// </summary>
        public object Employee
        {
            // The value goes to the combo for the current selector, so EmployeeSelector must be
            // set first. Null is ignored.
            set
            {
                if (value != null)
                {
                    if (radioButton4.Checked) // Работающие
                    {
                        comboWorkingEmployee.Value = value;
                    }
                    else //Уволенные
                    {
                        if (radioButton5.Checked)
                        {
                            comboDismissedEmployee.Value = value;
                        }
                    }
                }
            }
            get
            {
                if (radioButton4.Checked)
                {
                    return comboWorkingEmployee.Value;
                }
                else
                {
                    return comboDismissedEmployee.Value;
                }
            }
        }

        /// <summary>
        /// Only 0, 1 and 2 are accepted; any other value throws ArgumentOutOfRangeException. The
        /// getter returns 2 whenever neither radioButton1 nor radioButton2 is checked.
        /// </summary>
        public int DivisionSelector
        {
            set
            {
                switch (value)
                {
                    case 0:
                        { this.radioButton1.Checked = true; break; }
                    case 1:
                        { radioButton2.Checked = true; break; }
                    case 2:
                        { radioButton3.Checked = true; break; }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            get
            {
                if (this.radioButton1.Checked)
                {
                    return 0;
                }
                else
                {
                    if (radioButton2.Checked)
                    {
                        return 1;
                    }
                    else
                    {
                        return 2;
                    }
                }
            }
        }

        /// <summary>
        /// Null is ignored; the constructor uses this setter to put the division combo's null text
        /// in as its value.
        /// </summary>
        public object Division
        {
            set
            {
                if (value != null)
                {
                    comboDivision.Value = value;
                }
            }
            get { return comboDivision.Value; }
        }

#endregion

#endregion

#region  EventHandlers

        /// <summary>
        /// Изменение Компании
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboCompany_ValueChanged(object sender, EventArgs e)
        {
            // DBNull.Value means no company. The division list is refiltered only while
            // radioButton3 is checked; otherwise it keeps the filter the radioButton3 handler
            // left. For company 5 the working filter becomes "[State]=1 and [Own]=1 and [Strong]=1
            // and [CompanyID]=5".
            if (comboCompany.Value != DBNull.Value)
            {
                if (radioButton3.Checked)
                {
                    comboDivision.RowFilter = string.Format("[State]=1 AND [CompanyID]={0}", comboCompany.Value);
                }
                comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value);
                comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value);
            }
            else
            {
                if (comboCompany.Value == DBNull.Value)
                {
                    // "1=0" matches no row, so the division list is empty until a company is
                    // chosen.
                    comboDivision.RowFilter = "1=0";
                    comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1");
                    comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1");
                }
            }
        }

        /// <summary>
        /// Изменение подразделения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboDivision_ValueChanged(object sender, EventArgs e)
        {
            // A concrete division checks radioButton3, which runs its handler if it was unchecked.
            // For company 5 and division 12 the working filter becomes "[State]=1 and [Own]=1 and
            // [Strong]=1 and [CompanyID]=5 and [DivisionID]=12".
            if (comboDivision.Value != DBNull.Value)
            {
                radioButton3.Checked = true;
                // The employee lists narrow to both company and division. If no company is chosen,
                // the company condition is left out and only the division narrows them.
                string companyFilter = comboCompany.Value != DBNull.Value ? string.Format(" and [CompanyID]={0}", comboCompany.Value) : string.Empty;
                comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1{0} and [DivisionID]={1}", companyFilter, comboDivision.Value);
                comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1{0} and [DivisionID]={1}", companyFilter, comboDivision.Value);
            }
            else
            {
                // With the division cleared, employees are narrowed by company alone; the extra
                // division argument has no placeholder in the format string, so it does not appear
                // in the filter.
                if (comboCompany.Value != DBNull.Value)
                {
                    comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value, comboDivision.Value);
                    comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value, comboDivision.Value);
                }
                else
                {
                    comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1");
                    comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1");
                }
            }
        }

        /// <summary>
        /// Показывать подразделение или нет
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Leaving the specific-division mode clears and disables comboDivision, empties its
            // list and drops the division condition from both employee filters.
            if (!radioButton3.Checked)
            {
                comboDivision.Value = DBNull.Value;
                comboDivision.RowFilter = "1=0";
                comboDivision.Enabled = false;
                if (comboCompany.Value != DBNull.Value)
                {
                    comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value);
                    comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1 and [CompanyID]={0}", comboCompany.Value);
                }
                else
                {
                    comboWorkingEmployee.RowFilter = string.Format("[State]=1 and [Own]=1 and [Strong]=1");
                    comboDismissedEmployee.RowFilter = string.Format("[State]=2 and [Own]=1 and [Strong]=1");
                }
            }
            else
            {
                // The division list shows the company's active divisions, or nothing if no company
                // is chosen. If the active employee combo already has a value, that employee's
                // DivisionID is looked up and assigned with isReset off, so the assignment does
                // not start another employee lookup.
                comboDivision.RowFilter = comboCompany.Value == DBNull.Value ? comboDivision.RowFilter = "1=0" : comboDivision.RowFilter = string.Format("[State]=1 AND [CompanyID]={0}", comboCompany.Value);

                comboDivision.Enabled = true;

                if ((comboWorkingEmployee.Value != DBNull.Value) && (radioButton4.Checked))
                {
                    object valD = App.ComboDataSources.LookUp("EmployeeReportAccess", "DivisionID", string.Format("[ID]={0}", comboWorkingEmployee.Value));
                    isReset = false;
                    comboDivision.Value = valD;
                    isReset = true;
                }
                if ((comboDismissedEmployee.Value != DBNull.Value) && (radioButton5.Checked))
                {
                    object valD = App.ComboDataSources.LookUp("EmployeeReportAccess", "DivisionID", string.Format("[ID]={0}", comboDismissedEmployee.Value));
                    isReset = false;
                    comboDivision.Value = valD;
                    isReset = true;
                }
            }
        }

        /// <summary>
        /// Изменение типа выборки рабюотающих или уволенных
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonEmployee_CheckedChanged(object sender, EventArgs e)
        {
            // Only the combo for the chosen list is enabled; the Employee getter reads the one
            // matching the checked radio button.
            if (radioButton5.Checked)
            {
                comboDismissedEmployee.Enabled = true;
                comboWorkingEmployee.Enabled = false;
            }
            else
            {
                comboDismissedEmployee.Enabled = false;
                comboWorkingEmployee.Enabled = true;
            }
        }

        /// <summary>
        /// Изменение Фамилии Имени Отчества
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboEmployee_ValueChanged(object sender, EventArgs e)
        {
            // When the user picks an employee and the company or division is still empty, the
            // empty one is filled from that employee's EmployeeReportAccess row, looked up by
            // [ID].
            if (isReset)
            {
                if ((sender as DropDownList).Value != DBNull.Value)
                {
                    object valC = comboCompany.Value;
                    // Both values are read before company is written, so the division check uses
                    // the division as it was before this handler ran.
                    object valD = comboDivision.Value;
                    if (valC == DBNull.Value)
                    {
                        object employeeCompany = App.ComboDataSources.LookUp("EmployeeReportAccess", "CompanyID", string.Format("[ID]={0}", (sender as DropDownList).Value));
                        isReset = false;
                        comboCompany.Value = employeeCompany;
                        isReset = true;
                    }
                    if (valD == DBNull.Value)
                    {
                        object employeeDivision = App.ComboDataSources.LookUp("EmployeeReportAccess", "DivisionID", string.Format("[ID]={0}", (sender as DropDownList).Value));
                        isReset = false;
                        // Without divisions the DivisionID lookup still runs, but its result is
                        // not assigned.
                        if (!isWithoutDivision)
                        {
                            comboDivision.Value = employeeDivision;
                        }
                        isReset = true;
                    }
                }
            }
        }
 #endregion
    }
}
