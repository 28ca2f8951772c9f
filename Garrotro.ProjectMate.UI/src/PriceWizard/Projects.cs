/*
 * Shows a grid of projects queried with the wizard's first service ID and the cost-center, manager
 * and customer filters from earlier pages, and records which rows the user ticks along with their
 * new prices. On each activation, OnActivate fills any filter the user skipped with the full list
 * and runs the query. It then rebuilds projectList and projectDict, which key each Project by its
 * project and assignment IDs. Apply later reads the ticked grid rows back, looks each one up in
 * that dictionary and stores fresh selected Project objects in Data.Selected.
 */
using System;
using System.Collections.Generic;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Properties;
using System.Data;
using System.Xml;
using Janus.Windows.GridEX;
using Garrotro.Adf.UI.BasicControl;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public partial class Projects : InteriorWizardPage
    {
        #region Constructor

        public Projects()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties
        public Data Data
        {
            get
            {
                return (Data)Wizard.StateData;
            }
        }

        #endregion

        #region Protected Properties
        protected Dictionary<ProjectService, Project> ProjectDictionary
        {
            get { return projectDict; }
        }

        protected List<Project> ProjectList
        {
            get { return projectList; }
        }
        #endregion


        #region Protected Methods

        /// <summary>
        /// The method refreshes the projects lists
        /// </summary>
        protected void RefreshLists()
        {
            //clear the projects lists
            gridEX1.ClearItems();

            //insert projects into list
            foreach (Project project in projectList)
            {
                // Values go in grid column order: an unticked Selected box, code, name, current
                // price, new price, currency, then the two IDs that Apply reads back to find the
                // stored Project.
                gridEX1.AddItem(new object[] {
                            false,
                            project.Code,
                            project.Name,
                            project.CurrentPrice,
                            project.NewPrice,
                            project.CurrencyCode,
                            project.ID,
                            project.AssignmentID
                        });
            }

            gridEX1.Refresh();
        }
        #endregion



        private string ConvertIntToString(int intParameter)
        {
            return intParameter.ToString();
        }

        /// <summary>
        /// The method is called when the wizard page is about to be displayed.
        /// </summary>
        /// <param name="e">Event Argument.</param>
        protected override void OnActivate(ActionEventArgs e)
        {

            base.OnActivate(e);
            // A filter counts as unset when its page was not shown; the checks below can turn a
            // flag on but never back off.
            bool isCustomerNull = !Data.ShowCustomerPage;
            bool isCostCenterNull = !Data.ShowCostCenterPage;
            bool isManagerNull = !Data.ShowProjectManagerPage;

            gridEX1.RootTable.SortKeys.Clear();
            XmlDocument doc = new XmlDocument();
            // When no cost-center XML exists yet, every cost center is loaded unselected and
            // converted, and the filter is still passed as unset; the manager and customer blocks
            // below follow the same pattern.
            if (Data.CostCentersID == null)
            {
                Data.CostCentersList = new List<CostCenter>();
                FillCostCenterList(Data.CostCentersList);
                Data.CostCentersID = ListToXMLConverter.GetCostsCenterXML(Data.CostCentersList, false);
                isCostCenterNull = true;
            }
            if (Data.ManagersID == null)
            {
                Data.ManagerList = new List<Manager>();
                FillManagerList(Data.ManagerList);
                Data.ManagersID = ListToXMLConverter.GetProjectManagersXML(Data.ManagerList, false);
                isManagerNull = true;
            }
            if (Data.CustomersID == null)
            {
                Data.CustomerList = new List<Customer>();
                FillCustomerList(Data.CustomerList);
                Data.CustomersID = ListToXMLConverter.GetCustomerXML(Data.CustomerList, false);
                isCustomerNull = true;
            }
            // Any occurrence of the text "-1" in the cost-center or customer XML also makes that
            // filter count as unset; the manager XML gets no such check.
            if (Data.CostCentersID.Contains("-1"))
            {
                isCostCenterNull = true;
            }
            if (Data.CustomersID.Contains("-1"))
            {
                isCustomerNull = true;
            }

            // A missing currency, or a name-only change, is replaced by the literal text "NULL",
            // not by a null reference.
            if (Data.CurrencyCode == null || Data.IsOnlyNameChanging)
                Data.CurrencyCode = "NULL";




            // Arguments are the first service ID, the three filter XML strings and the three
            // flags, each turned into 1 for true or 0 for false.
            DataView pw = App.DataManager.ExecuteDataTable("adfServicePWProjectsBrowse", new object[] {
                Data.Service.ID[0],
                Data.CostCentersID,
                Data.ManagersID,
                Data.CustomersID,
                Convert.ToInt32(isCostCenterNull),
                Convert.ToInt32(isManagerNull),
                Convert.ToInt32(isCustomerNull) }).DefaultView;

            // Both collections are cleared first because OnActivate runs each time the page is
            // shown; without this, going back and forward would add every project again.
            ProjectList.Clear();
            ProjectDictionary.Clear();
            for (int i = 0; i < pw.Count; i++)
            {
                Project pr = null;
                // When prices change, a row whose currency has no entry in Data.prices is skipped:
                // with prices holding only EUR, a project priced in USD never appears. Kept
                // projects start with that preset as their new price.
                if (Data.ChangePrice)
                {
                    if (!Data.prices.ContainsKey((string)pw[i]["CurrencyCode"]))
                    {
                        continue;
                    }
                    pr = new Project(
                            (int)pw[i]["ID"], //ProjectID
                            (string)pw[i]["Number"], //ProjectCode
                            (string)pw[i]["FileAs"], //ProjectName
                            false,                      //selected
                            (int)pw[i]["AssignmentID"], //ServiceAssignmentID
                            Convert.ToDouble(((decimal)pw[i]["Price"])), //Current price
                            (string)pw[i]["ServiceName"], //ServiceSsignmentName
                            Data.prices[(string)pw[i]["CurrencyCode"]], //NewPrice
                            (string)pw[i]["CurrencyCode"],//currency code
                            (string)pw[i]["ServiceCode"] //service code
                            );
                }
                else
                    pr = new Project(
                            (int)pw[i]["ID"], //ProjectID
                            (string)pw[i]["Number"], //ProjectCode
                            (string)pw[i]["FileAs"], //ProjectName
                            false,                      //selected
                            (int)pw[i]["AssignmentID"], //ServiceAssignmentID
                            (string)pw[i]["ServiceName"], //ServiceSsignmentName
                            (string)pw[i]["ServiceCode"] //service code
                            );
                ProjectList.Add(pr);
                // The key carries only the two IDs; Apply builds a new key from the grid cells' ID
                // and AssignmentID to find this Project again.
                ProjectService ps = new ProjectService();
                ps.ProjectID = pr.ID;
                ps.AssignmentID = pr.AssignmentID;
                ProjectDictionary.Add(ps, pr);
            }

            RefreshLists();
            if (Data.IsOnlyNameChanging)
            {
                // For a name-only change the fifth grid column is made read-only, so the new price
                // shown cannot be edited.
                gridEX1.RootTable.Columns[4].EditType = EditType.NoEdit;
            }
            // Without a price change the three price columns are hidden rather than removed, so
            // the row layout used by AddItem and Apply stays the same.
            if (!Data.ChangePrice)
            {
                gridEX1.RootTable.Columns["Price"].Visible = false;
                gridEX1.RootTable.Columns["NewPrice"].Visible = false;
                gridEX1.RootTable.Columns["CurrencyCode"].Visible = false;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        protected override void Apply()
        {
            List<Project> selectedList = new List<Project>();
            GridEXRow[] rows = gridEX1.GetRows();
            for (int i = 0; i < rows.Length; i++)
            {
                // Only non-null record rows with a ticked Selected cell are collected; other row
                // types are skipped, and ticking nothing leaves Data.Selected empty.
                if (rows[i] != null && rows[i].RowType == RowType.Record && (bool)rows[i].Cells["Selected"].Value)
                {
                    int pID = Convert.ToInt32(rows[i].Cells["ID"].Value);
                    int sID = Convert.ToInt32(rows[i].Cells["AssignmentID"].Value);
                    double newPrice;

                    ProjectService ps = new ProjectService();
                    ps.ProjectID = pID;
                    ps.AssignmentID = sID;
                    Project liData = null;
                    if (Data.ChangePrice)
                    {
                        string liCurrency = (string)rows[i].Cells["CurrencyCode"].Value;
                        // A new price equal to the current one is replaced by the preset for that
                        // currency; any other value is kept. Example: current 100, preset 120,
                        // cell starts at 120: left alone it stays 120, edited to 110 it becomes
                        // 110, edited back to 100 it is reset to 120.
                        newPrice = Convert.ToDouble(rows[i].Cells["NewPrice"].Value) == ProjectDictionary[ps].CurrentPrice ?
                            Data.prices[liCurrency] :
                             Convert.ToDouble(rows[i].Cells["NewPrice"].Value);
                        // A name-only change takes the cell value as it stands, overriding that
                        // substitution.
                        if (Data.IsOnlyNameChanging)
                        {
                            newPrice = Convert.ToDouble(rows[i].Cells["NewPrice"].Value);
                        }
                        // A new Project is built rather than the stored one reused: it is marked
                        // selected and takes its currency from the grid cell, while the other
                        // fields come from the dictionary entry.
                        liData = new Project
                            (ProjectDictionary[ps].ID,
                        ProjectDictionary[ps].Code,
                        ProjectDictionary[ps].Name,
                        true,
                        ProjectDictionary[ps].AssignmentID,
                        ProjectDictionary[ps].CurrentPrice,
                        ProjectDictionary[ps].AssignmentName,
                        newPrice,
                        liCurrency,
                        ProjectDictionary[ps].ServiceCode
                        );
                    }
                    else
                        liData = new Project
                            (ProjectDictionary[ps].ID,
                        ProjectDictionary[ps].Code,
                        ProjectDictionary[ps].Name,
                        true,
                        ProjectDictionary[ps].AssignmentID,
                        ProjectDictionary[ps].AssignmentName,
                        ProjectDictionary[ps].ServiceCode
                        );
                    selectedList.Add(liData);
                }
            }
            // Replaces any earlier selection wholesale each time the page is applied.
            Data.Selected = selectedList;
        }

        private void FillCustomerList(List<Customer> list)
        {
            // Customers are fetched with the argument "All"; a DBNull legal name becomes an empty
            // string.
            DataView users = App.DataManager.ExecuteDataTable("adfCustomerBrowse", new object[] { "All" }).DefaultView;

            for (int i = 0; i < users.Count; i++)
            {
                Customer user = new Customer((int)users[i]["ID"], (string)users[i]["FileAs"],
                    users[i]["LegalName"] == DBNull.Value ? string.Empty : (string)users[i]["LegalName"], false);
                list.Add(user);
            }
        }

        private void FillManagerList(List<Manager> list)
        {
            // The same procedure the Managers page uses, called here with 0 as its single
            // argument; every manager starts unselected.
            DataView users = App.DataManager.ExecuteDataTable("adfProjectManagerEmployeeBrowse", new object[] { 0 }).DefaultView;

            for (int i = 0; i < users.Count; i++)
            {
                Manager user = new Manager((int)users[i]["ID"], (string)users[i]["FileAs"], false);
                list.Add(user);
            }
        }

        private void FillCostCenterList(List<CostCenter> list)
        {
            // Cost centers start unselected and carry both their code and display name.
            DataView users = App.DataManager.ExecuteDataTable("adfCostCenterBrowse", new object[] { 0 }).DefaultView;

            for (int i = 0; i < users.Count; i++)
            {
                CostCenter user = new CostCenter((int)users[i]["ID"], (string)users[i]["Code"], (string)users[i]["FileAs"], false);
                list.Add(user);
            }
        }

        protected override bool ValidatePage()
        {
            // Passes when the grid holds at least one record, even if none is ticked; otherwise it
            // shows a message and keeps the user on the page.
            if (gridEX1.RecordCount == 0)
            {
                App.ShowMessage(Resources.WizardNoProjects);
                return false;
            }
            return base.ValidatePage();
        }

    }
}
