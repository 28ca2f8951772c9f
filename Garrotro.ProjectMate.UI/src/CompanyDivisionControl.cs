using System;
using System.Windows.Forms;

using Garrotro;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;

using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI;

namespace Garrotro.ProjectMate.UI
{
    public partial class CompanyDivisionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// When false, unchecking radioButton3 only disables the division list and keeps its
        /// selected value and current filter.
        /// </summary>
        protected bool clearDivisionsList = true;
        #endregion
        #region Constructor
        public CompanyDivisionControl()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets a text to display when a null value is set.
        /// This "null" value is the DBNull.Value object.        
        /// </summary>
        /// <remarks>
        /// While this property is a common placeholder to all value dropdowns
        /// typed and typeless.
        /// </remarks>
        public string NullText
        {
            get
            {
                return this.comboCompany.NullText;
            }
            set
            {
                // A null value is stored as an empty string.
                if (String.IsNullOrEmpty(value))
                    value = string.Empty;

                this.comboCompany.NullText = value;
            }
        }

        /// <summary>
        /// Gets or sets a text to display when a null value is set.
        /// This "null" value is the DBNull.Value object.        
        /// </summary>
        /// <remarks>
        /// While this property is a common placeholder to all value dropdowns
        /// typed and typeless.
        /// </remarks>
        public string NullTextDivision
        {
            get
            {
                return this.comboDivision.NullText;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    value = string.Empty;

                this.comboDivision.NullText = value;
            }
        }
        public bool NotSelectedVisible
        {
            get
            {
                return radioButton2.Visible;
            }
            set
            {
                radioButton2.Visible = value;
                if (!value)
                {
                    // Each false assignment moves radioButton3 up 20 pixels and shrinks the group
                    // box and the control by 20 more. Assigning true does not move anything back.
                    radioButton3.Top -= 20;
                    groupBox1.Height -= 20;
                    Height -= 20;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value of the CompanyID column.
        /// </summary>
        public object Company
        {
            get
            {
                return this.comboCompany.Value;
            }
            set
            {
                // A null value is ignored. Pass DBNull.Value to clear the selection.
                if (value != null)
                    this.comboCompany.Value = value;
            }
        }

        /// <summary>
        /// 0 - по любому подразделению
        /// 1 - без подразделения
        /// 2 - по определенному
        /// </summary>
        public int DivisionSelector
        {
            get
            {
                // Any state other than radioButton1 or radioButton2 being checked reads as 2.
                return this.radioButton1.Checked ? 0 :
                    this.radioButton2.Checked ? 1 : 2;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        this.radioButton1.Checked = true;
                        break;
                    case 1:
                        this.radioButton2.Checked = true;
                        break;
                    case 2:
                        this.radioButton3.Checked = true;
                        break;
                    default:
                        // Only 0, 1 and 2 are accepted.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
       
        /// <summary>
        /// Gets or sets a value of the DivisionID column.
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
                    this.comboDivision.Value = value;
            }
        }
        #endregion

        #region Event handlers
        #region comboCompany

        /// <summary>
        /// Подставляет подразделения, принадлежащие этой фирме
        /// </summary>
        private void comboCompany_ValueChanged(object sender, EventArgs e)
        {
            // The division filter is rebuilt only while radioButton3 is checked; otherwise
            // radioButton3_CheckedChanged builds it when the button gets checked. For company ID 5
            // the filter is "[State]=1 AND [CompanyID]=5". "1=0" matches no rows, so the list
            // empties when no company is selected.
            if (radioButton3.Checked && this.comboCompany.Value != DBNull.Value)
                this.comboDivision.RowFilter = string.Format(@"[State]=1 AND [CompanyID]={0}", this.comboCompany.Value);
            else if (this.comboCompany.Value == DBNull.Value && this.comboDivision.Enabled)
                this.comboDivision.RowFilter = @"1=0";
        }
        #endregion
        #region comboDivision

        /// <summary>
        /// Если выбираем подразделение, то "галочка" ставится на радиобаттоне
        /// "по определенному"
        /// </summary>
        private void comboDivision_ValueChanged(object sender, EventArgs e)
        {
            // Picking any real division checks radioButton3, which enables the list and filters it
            // by the selected company. DBNull does not check it, so clearing the value never
            // re-checks the button.
            if (this.comboDivision.Value != DBNull.Value)
                this.radioButton3.Checked = true;
        }
        #endregion
        #region radioButton

        // При выборе этой кнопки делаем список подразделений доступным
        // и подставляем подразделения, принадлежащие Компании, выбранной в списке
        // Company. При снятии галочки делаем список недоступным и, при необходимости,
        // очищаем Value списка Division и его содержимое
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // При снятии галочки с третьей кнопки очищаем список подразделений
            if (!this.radioButton3.Checked)
            {
                if (clearDivisionsList)
                {
                    // The value is cleared before the filter is emptied, so no selection is left
                    // pointing at a hidden row.
                    this.comboDivision.Value = DBNull.Value;
                    this.comboDivision.RowFilter = @"1=0";
                }
                this.comboDivision.Enabled = false;
            }
            else
            {
                // With no company the list is empty; otherwise it shows the active divisions of
                // that company.
                this.comboDivision.RowFilter = this.comboDivision.RowFilter = (this.comboCompany.Value == DBNull.Value) ?
                    this.comboDivision.RowFilter = @"1=0" :
                    this.comboDivision.RowFilter = string.Format(@"[State]=1 AND [CompanyID]={0}", this.comboCompany.Value);
                this.comboDivision.Enabled = true;
            }
        }
        #endregion
        #endregion
    }
}
