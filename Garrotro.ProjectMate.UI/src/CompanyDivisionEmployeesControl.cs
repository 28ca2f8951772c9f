/*
 * Holds the report filter for company, division, qualification, employee status and a hand-picked
 * set of employees, building on CompanyDivisionControl. The employee set lives in two forms that
 * must stay in step: _list holds every employee matching the current company and division, with a
 * Selected flag on each, and _employeeXml holds the chosen IDs as an Employees node. Any change of
 * company or division goes through ClearList, which reloads _list, empties the list box and resets
 * the XML. The link label opens a dialog over _list, and its result replaces both the XML and the
 * names shown in the list box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.StyledControls;
using System.ComponentModel;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Условия выборки: компания, дивизион, список работников
    /// </summary>
    public partial class CompanyDivisionEmployeesControl : CompanyDivisionControl
    {
        /// <summary>
        /// Starts empty, so EmployeeXml reads as no chosen employees until the dialog or the setter
        /// supplies IDs.
        /// </summary>
        private string _employeeXml = string.Empty;
        /// <summary>
        /// Rebuilt by RefreshEmployeeList and passed to the selection dialog; EmployeeXml relies on
        /// it being loaded before IDs can match.
        /// </summary>
        private readonly List<ReportEmployeeSettingsDialog.ReportEmployee> _list = new List<ReportEmployeeSettingsDialog.ReportEmployee>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public CompanyDivisionEmployeesControl()
        {
            InitializeComponent();
            clearDivisionsList = false;
            // Without App the list stays empty until a company or division change calls
            // RefreshEmployeeList.
            if (App.IsCreated)
                RefreshEmployeeList();
        }

        /// <summary>
        /// Наименование управляющего элемента, в котором выводится "пусто" вместо квалификации
        /// </summary>
        public string NullTextQualification
        {
            get { return qualificationControl1.NullTextQualification; }
            set
            {
                // Null becomes an empty string before it is passed on.
                if(string.IsNullOrEmpty(value))
                    value = string.Empty;

                qualificationControl1.NullTextQualification = value;
            }
        }

        /// <summary>
        /// Показывать/скрывать выбор условий по квалификации
        /// </summary>
        [DefaultValue(true)]
        public bool ShowQualification
        {
            get { return qualificationControl1.Visible; }
            set
            {
                qualificationControl1.Visible = value;
                if(value == false)
                {
                    // Hiding moves the status and employee groups up by 110 pixels and shrinks the
                    // control by the same amount, closing the gap the qualification control
                    // leaves.
                    groupStatus.Top -= 110;
                    groupEmployees.Top -= 110;
                    Height -= 110;
                }
            }
        }

        /// <summary>
        /// Показывать/скрывать выбор условий по состоянию работника
        /// </summary>
        [DefaultValue(true)]
        public bool ShowStatus
        {
            get { return groupStatus.Visible; }
            set
            {
                groupStatus.Visible = value;

                if (value == false)
                {
                    // Hiding moves only the employee group up by 64 pixels, since it is the only
                    // group below the status group, and shrinks the control to match.
                    groupEmployees.Top -= 64;
                    Height -= 64;
                }
            }
        }

        /// <summary>
        /// Работа в компании
        /// </summary>
        [DefaultValue(true)]
        public new bool NotSelectedVisible
        {
            get { return base.NotSelectedVisible; }
            set
            {
                base.NotSelectedVisible = value;
                if (!value)
                {
                    // Moves the three lower blocks up by 20 pixels but, unlike the other Show
                    // setters, leaves Height unchanged.
                    qualificationControl1.Top -= 20;
                    groupStatus.Top -= 20;
                    groupEmployees.Top -= 20;
                }
            }
        }

        /// <summary>
        /// Работа в дивизионе
        /// </summary>
        [DefaultValue(true)]
        public bool NotSelectedQualificationVisible
        {
            get { return qualificationControl1.NotSelectedVisible; }
            set
            { 
                qualificationControl1.NotSelectedVisible = value;
                // Shifts only the status and employee groups, which sit below the qualification
                // control, and trims Height by the same 20 pixels.
                if (!value)
                {
                    groupStatus.Top -= 20;
                    groupEmployees.Top -= 20;
                    Height -= 20;
                }
            }
        }

        /// <summary>
        /// Выбор "Все/Выбрано"
        /// 0 - все
        /// 1 - указанный
        /// 2 - исключить
        /// </summary>
        public int EmployeeSelector
        {
            get
            {
                if (radioEmployeesAll.Checked) return 0;
                if (radioEmployeesIncluded.Checked) return 1;
                // Any state other than All or Included reports 2, so this value also covers the
                // case where no radio is checked.
                return 2;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        radioEmployeesAll.Checked = true;
                        break;
                    case 1:
                        radioEmployeesIncluded.Checked = true;
                        break;
                    case 2:
                        radioEmployeesExcluded.Checked = true;
                        break;
                    default:
                        // Only 0, 1 and 2 are accepted; any other value throws and leaves the
                        // radios as they were.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        
        /// <summary>
        /// Состояние сотрудника (работающие/все)
        /// 0 - работающие
        /// 1 - все
        /// </summary>
        public int EmployeeState
        {
            get
            {
                if (radioStatusWorking.Checked) return 0;
                // Returns 1 whenever the working radio is not checked, not just when the all radio
                // is.
                return 1;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        radioStatusWorking.Checked = true;
                        break;
                    case 1:
                        radioStatusAll.Checked = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Выбор "Все/Выбрано/Не выбирать" по квалификации
        /// 0 - все
        /// 1 - указанная
        /// 2 - только пустые
        /// </summary>
        public int QualificationSelector
        {
            get { return qualificationControl1.QualificationSelector; }
            set { qualificationControl1.QualificationSelector = value; }
        }

        /// <summary>
        /// Уникальный ключ в выбранного пункта в выпадающем списке "По квалификации(?)"
        /// </summary>
        public object QualificationID
        {
            get { return qualificationControl1.QualificationID; }
            set { qualificationControl1.QualificationID = value; }
        }

        /// <summary>
        /// XML данные для узла &lt;Employees&gt;ID1ID2...&lt;/Employees&gt;
        /// </summary>
        public string EmployeeXml
        {
            get { return _employeeXml; }
            set
            {
                // An empty string skips parsing and only clears the stored XML, which is how
                // ClearList resets it.
                if (value != string.Empty)
                {
                    var doc = new XmlDocument();
                    // The value must be XML whose root is Employees with integer text in each ID
                    // child; other input throws here or below.
                    doc.LoadXml(value);

                    var xNode = doc.SelectSingleNode("Employees");
                    var xNodes = xNode.SelectNodes("ID");
                    foreach (XmlNode x in xNodes)
                    {
                        // Each ID is matched against _list, so IDs outside the current company and
                        // division are dropped silently. For example, with ID 5 in _list, that
                        // entry is marked Selected and its name is appended to the list box. An ID
                        // listed twice is added twice, and the list box is not cleared first.
                        for (int i = 0; i < _list.Count; i++)
                        {
                            if (_list[i].ID == Convert.ToInt32(x.InnerText))
                            {
                                _list[i].Selected = true;
                                listBox1.Items.Add(_list[i].Name);
                            }
                        }
                    }
                }

                _employeeXml = value;
            }
        }

        /// <summary>
        /// Обновить список сотрудников
        /// </summary>
        public void RefreshEmployeeList()
        {
            var company = Company;
            // When DivisionSelector is 1, division becomes null, which differs from DBNull.Value
            // and so selects the IS NULL condition below.
            var division = DivisionSelector == 1 ? null : Division;

            // Only employees with these three flag values are offered. For example, company 3 and
            // division 7 give this string plus " AND [CompanyID]=3 AND [DivisionID]=7".
            var filter = "[Own]=1 AND [State] = 1 AND [HideInReports] = 0";

            // DBNull.Value for either value adds no condition, so every company or division is
            // included.
            if (company != DBNull.Value)
            {
                // Выбор конкретной компании
                filter += string.Format(" AND [CompanyID]={0}", company);
            }

            if (division != DBNull.Value)
            {
                // Выбор конкретного дивизиона
                if (division == null)
                    filter += " AND [DivisionID] IS NULL";
                else
                    filter += string.Format(" AND [DivisionID]={0}", division);
            }

            // Each reload makes new entries with Selected false, so earlier choices are lost
            // unless EmployeeXml is set again afterwards.
            _list.Clear();
            // Sorted by Name, so the dialog and the list box show employees in alphabetical order.
            var dv = App.ComboDataSources["Employee"].GetDataView(filter,"[Name]");
            for (int i = 0; i < dv.Count; i++)
            {
                var employee = new ReportEmployeeSettingsDialog.ReportEmployee((int)dv[i]["ID"], (string)dv[i]["Name"], false);
                _list.Add(employee);
            }
        }

        /// <summary>
        /// Очистить список
        /// </summary>
        private void ClearList()
        {
            // Reload first, then clear the display, then reset the XML, leaving all three parts
            // describing the same empty choice.
            RefreshEmployeeList();
            listBox1.Items.Clear();
            EmployeeXml = string.Empty;
        }

        /// <summary>
        /// Обработка выбора компании
        /// </summary>
        private void comboCompany_ValueChanged(object sender, EventArgs e)
        {
            ClearList();
        }

        /// <summary>
        /// Обработка выбора компании
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                ClearList();
            }
        }

        /// <summary>
        /// Обработка выбора компании
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked)
            {
                ClearList();
            }
        }

        /// <summary>
        /// Обработка выбора дивизиона
        /// </summary>
        private void comboDivision_ValueChanged(object sender, EventArgs e)
        {
            // Checking radioButton3 raises its CheckedChanged handler, which calls ClearList, so
            // the list is cleared exactly once on either branch.
            if (!radioButton3.Checked)
                radioButton3.Checked = true;
            else
                ClearList();
        }

        /// <summary>
        /// Обработка выбора работников
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is built over _list, and on OK the XML and list box are both taken from
            // its result; cancelling changes nothing.
            using (var list = new ReportEmployeeSettingsDialog(_list))
            {
                if (list.ShowDialog(this) == DialogResult.OK)
                {
                    _employeeXml = list.GetXmlData();
                    listBox1.Items.Clear();
                    foreach (ReportEmployeeSettingsDialog.ReportEmployee e1 in list.List)
                    {
                        if (e1.Selected)
                        {
                            listBox1.Items.Add(e1.Name);
                        }
                    }

                    // Choosing employees while All is selected switches the mode to Included, so
                    // the choice takes effect without an extra click.
                    if (radioEmployeesAll.Checked)
                        radioEmployeesIncluded.Checked = true;
                }
            }
        }
    }
}
