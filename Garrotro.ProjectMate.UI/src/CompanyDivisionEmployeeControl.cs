/*
 * Lets the user pick one of their own active companies, then narrow the division and employee
 * lists to it by rewriting those drop-downs' row filters whenever the company or division value
 * changes. Employees are filtered by the chosen division if there is one, otherwise by the
 * company, and show nothing when neither is chosen. The Company, Division and Employee properties
 * expose the drop-down values as plain objects, and their setters ignore null.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.Data;
namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Selection of an own company, one of its divisions and an employee.
    /// </summary>
    public partial class CompanyDivisionEmployeeControl : UserControl
    {
        public CompanyDivisionEmployeeControl()
        {
            // This wires both ValueChanged handlers and gives the division and employee lists the
            // filter 1=0, which matches no row, so both stay empty until a company is chosen.
            InitializeComponent();
        }

        /// <summary>
        /// NullText the Company ddl.
        /// </summary>
        public string NullText
        {
            get
            {
                return this.comboCompany.NullText;
            }
            set
            {
                // A null is stored as an empty string, so the drop-down never receives null; the
                // two properties below do the same.
                if (value == null) value = string.Empty;
                this.comboCompany.NullText = value;
            }
        }

        /// <summary>
        /// NullText the Division ddl.
        /// </summary>
        public string NullTextDivision
        {
            get
            {
                return this.comboDivision.NullText;
            }
            set
            {
                if (value == null) value = string.Empty;
                this.comboDivision.NullText = value;
            }
        }

        /// <summary>
        /// NullText the Employee ddl.
        /// </summary>
        public string NullTextEmployee
        {
            get
            {
                return this.comboEmployee.NullText;
            }
            set
            {
                if (value == null) value = string.Empty;
                this.comboEmployee.NullText = value;
            }
        }

        /// <summary>
        /// Gets or sets selected Company.
        /// </summary>
        public object Company
        {
            get
            {
                return this.comboCompany.Value;
            }
            set
            {
                // Null is ignored and the current selection is kept, so it cannot be used to clear
                // the choice.
                if (value != null)
                {
                    this.comboCompany.Value = value;
                }
            }
        }

        private void comboCompany_ValueChanged(object sender, EventArgs e)
        {
            // An empty-string value means no company is chosen, and both dependent lists fall back
            // to the match-nothing filter. For example, a company value of 5 gives "[State] = 1
            // AND [CompanyID] = 5" to both divisions and employees.
            if (this.comboCompany.Value.ToString() != string.Empty)
            {
                this.comboDivision.RowFilter = string.Format("[State] = 1 AND [CompanyID] = {0}", this.comboCompany.Value);
                this.comboEmployee.RowFilter = string.Format("[State] = 1 AND [CompanyID] = {0}", this.comboCompany.Value);
            }
            else
            {
                 this.comboDivision.RowFilter = "1=0";
                 this.comboEmployee.RowFilter = "1=0";
            }
            
        }

        private void comboDivision_ValueChanged(object sender, EventArgs e)
        {
            // Division takes precedence over company, so clearing the division widens the
            // employees back to the whole company and not to an empty list.
            if (this.comboDivision.Value.ToString() != string.Empty)
            {
                this.comboEmployee.RowFilter = string.Format("[State] = 1 AND [DivisionID] = {0}", this.comboDivision.Value);
            }
            else if (this.comboCompany.Value.ToString() != string.Empty)
            {
                this.comboEmployee.RowFilter = string.Format("[State] = 1 AND [CompanyID] = {0}", this.comboCompany.Value);
            }
            else
            { 
                this.comboEmployee.RowFilter = "1=0";
            }
        }

        /// <summary>
        /// Gets or sets selected Division.
        /// </summary>
        public object Division
        {
            get
            {
                return this.comboDivision.Value;
            }
            set
            {
                if (value != null)
                {
                    this.comboDivision.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets selected Employee.
        /// </summary>
        public object Employee
        {
            get
            {
                return this.comboEmployee.Value;
            }
            set
            {
                if (value != null)
                {
                    this.comboEmployee.Value = value;
                }
            }
        }
    }
}
