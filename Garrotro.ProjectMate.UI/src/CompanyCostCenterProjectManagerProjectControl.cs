/*
 * Lets a user pick an own company, a cost center, a project manager and then a project, and
 * exposes each choice as a property for the hosting form. The project comes from one of two
 * dropdowns, active or non-active, chosen through three radio buttons; the third radio, "all",
 * yields no project. Whenever a project dropdown gains focus, GetProjectRowFilter rebuilds its row
 * filter from the current company, cost center, manager and ContractProject, so the project list
 * narrows to those choices. Changing the company, the manager, the cost center mode or the project
 * radio clears both project dropdowns, so a project picked under old criteria is dropped. Most
 * other public properties forward directly to a child dropdown.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
    public partial class CompanyCostCenterProjectManagerProjectControl : UserControl
    {
        #region Row filter

        /// <summary>
        /// Leading state clause for the active-project dropdown; GetProjectRowFilter appends the
        /// other criteria after it.
        /// </summary>
        private const string ActiveProjectRowFilter = "[State]=2";
        /// <summary>
        /// Leading state clause for the non-active dropdown, which matches either of two state
        /// values.
        /// </summary>
        private const string NonActiveProjectRowFilter = "[State] IN (3, 4)";

        #endregion

        public CompanyCostCenterProjectManagerProjectControl()
        {
            // InitializeComponent creates the child dropdowns and wires the handlers below; every
            // forwarding property dereferences these children, so none is usable before this call.
            InitializeComponent();
        }

        #region Enter handlers

        /// <summary>
        /// Runs on focus: rebuilds the list's filter from the current company, cost center, manager
        /// and ContractProject, then switches the project radio to active. Example: company value
        /// 5, cost center value DBNull, manager value 7 and ContractProject false give "[State]=2
        /// AND [SupplierCompany]=5 AND [ProjectManagerEmployee]=7".
        /// </summary>
        private void DropDownActiveProjectEnter(object sender, EventArgs e)
        {

            dropDownActiveProject.ItemSource = "Project";
            dropDownActiveProject.ValueMember = "ID";
            dropDownActiveProject.RowFilter = GetProjectRowFilter(ActiveProjectRowFilter);
            // When the radio's state changes, checking it raises
            // radioButtonProject_CheckedChanged, which sets ValueMember of both project dropdowns
            // to null and their text to the null text.
            radioButtonActiveProject.Checked = true;
            // ValueMember must therefore be set again after the radio change; without this line
            // the dropdown would keep the null value member that the handler above left.
            dropDownActiveProject.ValueMember = "ID";
        }

        /// <summary>
        /// Mirror of DropDownActiveProjectEnter for the non-active list, using
        /// NonActiveProjectRowFilter and radioButtonNonActiveProject.
        /// </summary>
        private void DropDownNonActiveProjectEnter(object sender, EventArgs e)
        {
            dropDownNonActiveProject.ItemSource = "Project";
            dropDownNonActiveProject.ValueMember = "ID";
            dropDownNonActiveProject.RowFilter = GetProjectRowFilter(NonActiveProjectRowFilter);
            radioButtonNonActiveProject.Checked = true;
            // Restores the ValueMember cleared by the radio change, as in the active handler.
            dropDownNonActiveProject.ValueMember = "ID";
        }

        #endregion

        #region GetProjectRowFilter

        /// <summary>
        /// Builds the filter string: the given state clause, then one AND term for each dropdown
        /// whose Value is not DBNull, in the fixed order company, cost center, manager, and last
        /// the project type term. Values are appended through their string form, without quotes. It
        /// reads dropDownCostCenter.Value directly rather than CostCenterID, so the cost center
        /// radio is not consulted here.
        /// </summary>
        private string GetProjectRowFilter(string stateFilter)
        {
            StringBuilder rowFilter = new StringBuilder();
            rowFilter.Append(stateFilter);
            // Type names are compared, so a term is skipped only when Value is DBNull itself.
            if (dropDownCompany.Value.GetType().Name != typeof(DBNull).Name)
            {
                rowFilter.Append(" AND [SupplierCompany]=")
                         .Append(dropDownCompany.Value);
            }
            if (dropDownCostCenter.Value.GetType().Name != typeof(DBNull).Name)
            {
                rowFilter.Append(" AND [CostCenter]=")
                         .Append(dropDownCostCenter.Value);
            }
            if (dropDownProjectManager.Value.GetType().Name != typeof(DBNull).Name)
            {
                rowFilter.Append(" AND [ProjectManagerEmployee]=")
                         .Append(dropDownProjectManager.Value);
            }
            // ContractProject is read only here, so changing it affects the list at the next Enter
            // of a project dropdown, not immediately.
            if (ContractProject)
            {
                rowFilter.Append(" AND [ProjectType]=1");
            }
            return rowFilter.ToString();
        }
        #endregion
        
        #region ItemsValueChanged

        /// <summary>
        /// Handler for the company and manager ValueChanged events, also called from the cost
        /// center handlers. It clears both project dropdowns because their filter was built from
        /// the values that just changed. It does not rebuild the filter; that waits for the next
        /// Enter.
        /// </summary>
        private void ItemsValueChanged(object sender, EventArgs e)
        {
            // ValueMember is nulled before Text is set to NullText; the Enter handlers later set
            // it back to "ID".
            dropDownActiveProject.ValueMember = null;
            dropDownActiveProject.Text = dropDownActiveProject.NullText;
            dropDownNonActiveProject.ValueMember = null;
            dropDownNonActiveProject.Text = dropDownNonActiveProject.NullText;
        }

        #endregion

        #region ActiveProject properties

        /// <summary>
        /// Properties in this region forward to dropDownActiveProject. DefaultValue tells the
        /// designer which value it need not serialize, and Localizable lets the text come from
        /// resources.
        /// </summary>
        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string ActiveProjectDefaultText
        {

            get
            {
                return dropDownActiveProject.DefaultText;
            }
            set
            {
                dropDownActiveProject.DefaultText = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string ActiveProjectDisplayMember
        {

            get
            {
                return dropDownActiveProject.DisplayMember;
            }
            set
            {
                dropDownActiveProject.DisplayMember = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string ActiveProjectSort
        {

            get
            {
                return dropDownActiveProject.Sort;
            }
            set
            {
                dropDownActiveProject.Sort = value;
            }
        }

        /// <summary>
        /// NullText is also the text that ItemsValueChanged and radioButtonProject_CheckedChanged
        /// put into this dropdown when they clear it.
        /// </summary>
        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string ActiveProjectNullText
        {

            get
            {
                return dropDownActiveProject.NullText;
            }
            set
            {
                dropDownActiveProject.NullText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean ActiveProjectSorted
        {

            get
            {
                return dropDownActiveProject.Sorted;
            }
            set
            {
                dropDownActiveProject.Sorted = value;
            }
        }
        #endregion

        #region NonActiveProject properties

        /// <summary>
        /// Same forwarding as the active-project region, to dropDownNonActiveProject.
        /// </summary>
        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string NonActiveProjectDefaultText
        {

            get
            {
                return dropDownNonActiveProject.DefaultText;
            }
            set
            {
                dropDownNonActiveProject.DefaultText = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string NonActiveProjectDisplayMember
        {

            get
            {
                return dropDownNonActiveProject.DisplayMember;
            }
            set
            {
                dropDownNonActiveProject.DisplayMember = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string NonActiveProjectSort
        {

            get
            {
                return dropDownNonActiveProject.Sort;
            }
            set
            {
                dropDownNonActiveProject.Sort = value;
            }
        }

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string NonActiveProjectNullText
        {

            get
            {
                return dropDownNonActiveProject.NullText;
            }
            set
            {
                dropDownNonActiveProject.NullText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean NonActiveProjectSorted
        {

            get
            {
                return dropDownNonActiveProject.Sorted;
            }
            set
            {
                dropDownNonActiveProject.Sorted = value;
            }
        }
        #endregion

        #region ProjectID, ProjectSelector

        /// <summary>
        /// Returns the Value of the dropdown that matches the checked project radio; with the "all"
        /// radio checked it returns DBNull. The setter writes only to that same dropdown and
        /// discards the value when "all" is checked, so a host must set ProjectSelector first.
        /// </summary>
        public object ProjectID
        {

            get
            {
                if (radioButtonNonActiveProject.Checked)
                {
                    return dropDownNonActiveProject.Value;
                }
                else if (radioButtonActiveProject.Checked)
                {
                    return dropDownActiveProject.Value;
                }
                else
                {
                    return DBNull.Value;
                }
            }

            set
            {
                if (radioButtonNonActiveProject.Checked)
                {
                    dropDownNonActiveProject.Value = value;
                }
                else if (radioButtonActiveProject.Checked)
                {
                    dropDownActiveProject.Value = value;
                }
            }
        }

        /// <summary>
        /// Encodes the project radio as an int: 2 for non-active, 1 for active, 0 for all. The
        /// setter ignores any non-int value, and any other int, such as 5 or -1, selects all. A
        /// change raises radioButtonProject_CheckedChanged, which clears both project dropdowns, so
        /// set this before ProjectID.
        /// </summary>
        public object ProjectSelector
        {

            get
            {
                if (radioButtonNonActiveProject.Checked)
                {
                    return 2;
                }
                else if (radioButtonActiveProject.Checked)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                if (value is int)
                {
                    if ((int)value == 2)
                    {
                        radioButtonNonActiveProject.Checked = true;
                    }
                    else if ((int)value == 1)
                    {
                        radioButtonActiveProject.Checked = true;
                    }
                    else
                    {
                        radioButtonProjectAll.Checked = true;
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// When true, GetProjectRowFilter adds the project type term; it has no other effect in
        /// this control.
        /// </summary>
        public Boolean ContractProject { get; set; }

        #region CompanyID

        /// <summary>
        /// Forwards to dropDownCompany, whose ValueChanged event is wired to ItemsValueChanged,
        /// which clears both project dropdowns.
        /// </summary>
        public object CompanyID
        {

            get
            {
                return dropDownCompany.Value;
            }

            set
            {
                dropDownCompany.Value = value;
            }
        }
        #endregion

        #region Company properties

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string CompanyDefaultText
        {

            get
            {
                return dropDownCompany.DefaultText;
            }

            set
            {
                dropDownCompany.DefaultText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean CompanyShowOpenButton
        {

            get
            {
                return dropDownCompany.ShowOpenButton;
            }
            set
            {
                dropDownCompany.ShowOpenButton = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string CompanyDisplayMember
        {

            get
            {
                return dropDownCompany.DisplayMember;
            }
            set
            {
                dropDownCompany.DisplayMember = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string CompanySort
        {

            get
            {
                return dropDownCompany.Sort;
            }
            set
            {
                dropDownCompany.Sort = value;
            }
        }

        /// <summary>
        /// Setting this replaces the filter InitializeComponent gives the company list, which
        /// limits it to rows with State 1 and Own 1.
        /// </summary>
        [
        DefaultValue("")
        ]
        public string CompanyRowFilter
        {

            get
            {
                return dropDownCompany.RowFilter;
            }
            set
            {
                dropDownCompany.RowFilter = value;
            }
        }

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string CompanyNullText
        {

            get
            {
                return dropDownCompany.NullText;
            }
            set
            {
                dropDownCompany.NullText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean CompanySorted
        {

            get
            {
                return dropDownCompany.Sorted;
            }
            set
            {
                dropDownCompany.Sorted = value;
            }
        }
        #endregion

        #region CostCenterID, CostCenterSelector

        /// <summary>
        /// Returns the cost center only when the from-list radio is checked, and DBNull otherwise.
        /// The setter is dropped unless that radio is checked; InitializeComponent checks the other
        /// radio, so a host restoring state must set CostCenterSelector to 1 before CostCenterID.
        /// </summary>
        public object CostCenterID
        {

            get
            {
                if (radioButtonCostCenterFromList.Checked)
                {
                    return dropDownCostCenter.Value;
                }
                else
                {
                    return DBNull.Value;
                }
            }

            set
            {
                if (radioButtonCostCenterFromList.Checked)
                {
                    dropDownCostCenter.Value = value;
                }
            }
        }

        /// <summary>
        /// 1 means the from-list radio and 0 the other radio. The setter ignores non-int values and
        /// maps every int other than 1 to radioButtonCostCentrDM, whose CheckedChanged then clears
        /// the cost center and both project dropdowns if a value member was set.
        /// </summary>
        public object CostCenterSelector
        {

            get
            {
                if (radioButtonCostCenterFromList.Checked)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                if (value is int)
                {
                    if ((int)value == 1)
                    {
                        radioButtonCostCenterFromList.Checked = true;
                    }
                    else
                    {
                        radioButtonCostCentrDM.Checked = true;
                    }
                }
            }

        }
        #endregion

        #region CostCenter properties

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string CostCenterDefaultText
        {

            get
            {
                return dropDownCostCenter.DefaultText;
            }

            set
            {
                dropDownCostCenter.DefaultText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean CostCenterShowOpenButton
        {

            get
            {
                return dropDownCostCenter.ShowOpenButton;
            }
            set
            {
                dropDownCostCenter.ShowOpenButton = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string CostCenterDisplayMember
        {

            get
            {
                return dropDownCostCenter.DisplayMember;
            }
            set
            {
                dropDownCostCenter.DisplayMember = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string CostCenterSort
        {

            get
            {
                return dropDownCostCenter.Sort;
            }
            set
            {
                dropDownCostCenter.Sort = value;
            }
        }

        /// <summary>
        /// Setting this replaces the State filter InitializeComponent puts on the cost center list.
        /// </summary>
        [
        DefaultValue("")
        ]
        public string CostCenterRowFilter
        {

            get
            {
                return dropDownCostCenter.RowFilter;
            }
            set
            {
                dropDownCostCenter.RowFilter = value;
            }
        }

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string CostCenterNullText
        {

            get
            {
                return dropDownCostCenter.NullText;
            }
            set
            {
                dropDownCostCenter.NullText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean CostCenterSorted
        {

            get
            {
                return dropDownCostCenter.Sorted;
            }
            set
            {
                dropDownCostCenter.Sorted = value;
            }
        }
        #endregion

        #region ProjectManagerEmployeeID

        /// <summary>
        /// Forwards to dropDownProjectManager, whose ValueChanged event is wired to
        /// ItemsValueChanged, as on the company dropdown.
        /// </summary>
        public object ProjectManagerID
        {

            get
            {
                return dropDownProjectManager.Value;
            }

            set
            {
                dropDownProjectManager.Value = value;
            }
        }
        #endregion

        #region ProjectManager properties

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string ProjectManagerDefaultText
        {

            get
            {
                return dropDownProjectManager.DefaultText;
            }

            set
            {
                dropDownProjectManager.DefaultText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean ProjectManagerShowOpenButton
        {

            get
            {
                return dropDownProjectManager.ShowOpenButton;
            }
            set
            {
                dropDownProjectManager.ShowOpenButton = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string ProjectManagerDisplayMember
        {

            get
            {
                return dropDownProjectManager.DisplayMember;
            }
            set
            {
                dropDownProjectManager.DisplayMember = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string ProjectManagerSort
        {

            get
            {
                return dropDownProjectManager.Sort;
            }
            set
            {
                dropDownProjectManager.Sort = value;
            }
        }

        [
        DefaultValue("")
        ]
        public string ProjectManagerRowFilter
        {

            get
            {
                return dropDownProjectManager.RowFilter;
            }
            set
            {
                dropDownProjectManager.RowFilter = value;
            }
        }

        [
        DefaultValue(""),
        Localizable(true)
        ]
        public string ProjectManagerNullText
        {

            get
            {
                return dropDownProjectManager.NullText;
            }
            set
            {
                dropDownProjectManager.NullText = value;
            }
        }

        [
        DefaultValue(true)
        ]
        public Boolean ProjectManagerSorted
        {

            get
            {
                return dropDownProjectManager.Sorted;
            }
            set
            {
                dropDownProjectManager.Sorted = value;
            }
        }
        #endregion

        #region Events handlers

        /// <summary>
        /// Wired only to radioButtonCostCentrDM, so it runs both when that radio becomes checked
        /// and when it is unchecked; only the checked case acts. The ValueMember test skips the
        /// reset when the dropdown is already cleared, so a repeated event does nothing.
        /// </summary>
        private void RadioButtonCostCentrCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCostCentrDM.Checked && dropDownCostCenter.ValueMember != null)
            {
                dropDownCostCenter.ValueMember = null;
                dropDownCostCenter.Text = CostCenterNullText;
                ItemsValueChanged(sender, e);
                // The radio is normally still checked here, and assigning true to an already
                // checked radio raises no further CheckedChanged.
                radioButtonCostCentrDM.Checked = true;
            }
        }
        
        /// <summary>
        /// Focusing the cost center list switches to the from-list radio and restores ValueMember,
        /// which the reset above sets to null. The project dropdowns are cleared because the cost
        /// center term in their filter may change.
        /// </summary>
        private void DropDownCostCenterEnter(object sender, EventArgs e)
        {
            // Unchecking radioButtonCostCentrDM raises its CheckedChanged, which does nothing
            // because that radio is no longer checked.
            radioButtonCostCenterFromList.Checked = true;
            dropDownCostCenter.ValueMember = "ID";
            ItemsValueChanged(sender, e);
        }

        /// <summary>
        /// Shared by all three project radios. Each switch raises it once for the radio being
        /// unchecked and once for the one being checked, and both calls clear both project
        /// dropdowns, so a previous project never carries over to a new mode.
        /// </summary>
        private void radioButtonProject_CheckedChanged(object sender, EventArgs e)
        {
            dropDownNonActiveProject.ValueMember = null;
            dropDownNonActiveProject.Text = NonActiveProjectNullText;
            dropDownActiveProject.ValueMember = null;
            dropDownActiveProject.Text = ActiveProjectNullText;
        }
        #endregion
    }
}
