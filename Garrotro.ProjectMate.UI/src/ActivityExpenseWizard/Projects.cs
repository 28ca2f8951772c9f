/*
 * Shows the projects that match the filters from earlier wizard pages in a grid with a check
 * column, then records the checked ones in the shared wizard state. On each activation, OnActivate
 * fills any filter that is still null (cost centers, managers, customers, project types) with a
 * default list from the Fill methods and that list's ID XML. It then runs the project browse query
 * and rebuilds projectList and projectDict, keyed by project ID. RefreshLists loads the grid from
 * projectList with every row unchecked. Apply resolves each checked row's ID cell through the
 * dictionary, and ValidatePage refuses an empty grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;

using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Projects : InteriorWizardPage
    {
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        private System.Windows.Forms.ImageList imageList1;

        public Projects()
        {
            InitializeComponent();
        }

        public Data Data { get { return (Data)Wizard.StateData; } }

        /// <summary>
        /// Keeps the query's row order, which is the order rows are added to the grid.
        /// </summary>
        protected List<Project> projectList = new List<Project>();
        /// <summary>
        /// Maps project ID to Project so Apply can resolve a row from its ID cell; a duplicate ID
        /// from the query makes Add throw ArgumentException.
        /// </summary>
        protected Dictionary<Int32, Project> projectDict = new Dictionary<Int32, Project>();
        protected Dictionary<Int32, Project> ProjectDictionary { get { return projectDict; } }
        protected List<Project> ProjectList { get { return projectList; } }


        protected void RefreshLists()
        {
            // Every row is recreated unchecked, so checks made before leaving and reactivating the
            // page are lost.
            gridEX1.ClearItems();

            foreach (Project project in  projectList)
            {
                // Value order must match the layout's columns: check flag, code, name, ID; Apply
                // reads the "Selected" and "ID" cells by name.
                gridEX1.AddItem(new Object[] { false, 
                                              project.Code, 
                                              project.Name, 
                                              project.ID});
            }
            gridEX1.Refresh();
        }

        private String ConvertIntToString(Int32 intParameter)
        {
            return Convert.ToString(intParameter);
        }

        protected override void OnActivate(ActionEventArgs e)
        {
            base.OnActivate(e);

            // These flags reach the query as 0 or 1 through Convert.ToInt32; noMan is true only
            // when this method built the default manager list itself.
            Boolean noCus = false ;   // For the (not specified) group.
            Boolean noMan = false;
            Boolean noCC = false;

            // Clears any sort the user applied, so rows appear in query order again.
            gridEX1.RootTable.SortKeys.Clear();

            XmlDocument doc = new XmlDocument();
            // Null means no earlier page has stored a cost-center choice, so all cost centers plus
            // the -1 placeholder are used with false.
            if (this.Data.CostCentersID == null)
            {
                // Создание и заполнение изначального списка ЦФО.
                this.Data.CostCentersList = new List<CostCenter>();
                FillCostCenterList(this.Data.CostCentersList);
                // Создание изначального массива ID ЦФО.
                this.Data.CostCentersID = ListToXMLConverter.GetCostsCenterXML(this.Data.CostCentersList, false);
            }
            if (this.Data.ManagersID == null)
            {
                // Создание и заполнение изначального списка. 
                this.Data.ManagerList = new List<Manager>();
                FillManagerList(this.Data.ManagerList);
                // Создание изначального массива ID менеджеров проекта.
                this.Data.ManagersID = ListToXMLConverter.GetProjectManagersXML(this.Data.ManagerList, false);
                noMan = true;
            }
            if (this.Data.CustomersID == null)
            {
                // Создание и заполнение изначального списка заказчиков.
                this.Data.CustomerList = new List<Customer>();
                FillCustomerList(this.Data.CustomerList);
                // Создание изначального массива ID заказчиков.
                this.Data.CustomersID = ListToXMLConverter.GetCustomerXML(this.Data.CustomerList, false);
            }

            if (this.Data.ProjectTypesID == null)
            {
                // Создание и заполнение изначального списка типов проектов.
                this.Data.ProjectTypesList = new List<ProjectType>();
                FillProjectTypesList(this.Data.ProjectTypesList);
                // Создание изначального массива ID типов проектов.
                this.Data.ProjectTypesID = ListToXMLConverter.GetProjectTypesXML(this.Data.ProjectTypesList, false);
            }
            // A substring test on the XML text, not a parse of IDs; it is true when "-1" appears
            // anywhere in the string.
            if (this.Data.CostCentersID.Contains("-1"))
            {
                noCC = true;
            }
            if (this.Data.CustomersID.Contains("-1"))
            {
                noCus = true;
            }


            // Arguments are positional: the four ID XML strings, the three page-visibility flags,
            // then the three 0/1 flags, in this order.
            DataView projectView = App.DataManager.ExecuteDataTable("adfActivityExpenseWizardProjectsBrowse",
                                                                    this.Data.CostCentersID,
                                                                    this.Data.ManagersID,
                                                                    this.Data.CustomersID,
                                                                    this.Data.ProjectTypesID, this.Data.ShowCostCenterPage, this.Data.ShowProjectManagerPage,
                                                                    this.Data.ShowCustomerPage, Convert.ToInt32(noCC), Convert.ToInt32(noMan), Convert.ToInt32(noCus)).DefaultView;
            // Зачищаем списки проектов
            projectDict.Clear();
            projectList.Clear();

            for (int i = 0; i < projectView.Count; i++)
            {
                // Number is stored as the project's Code; a DBNull in any cast column throws an
                // InvalidCastException.
                Project pr = new Project((Int32)projectView[i]["ID"], (String)projectView[i]["Number"], (String)projectView[i]["FileAs"], false, (int)projectView[i]["State"]);

                projectList.Add(pr);
                projectDict.Add(pr.ID, pr);
            }

            
            RefreshLists();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }


        protected override void Apply()
        {
            List<Project> list = new List<Project>();
            GridEXRow[] gexRow = gridEX1.GetRows();
            for (int i = 0; i < gexRow.Length; i++)
            {
                // The null and RowType.Record checks skip non-record rows; the Selected cell value
                // is cast to bool directly.
                if ((gexRow[i] != null) && (gexRow[i].RowType == RowType.Record) && (bool)gexRow[i].Cells["Selected"].Value)
                {
                    int projectNumber = Convert.ToInt32(gexRow[i].Cells["ID"].Value);                    
                    
                    // Builds a new copy marked selected, so the Project objects in projectList
                    // keep Selected false.
                    Project p = new Project(ProjectDictionary[projectNumber].ID, ProjectDictionary[projectNumber].Code, ProjectDictionary[projectNumber].Name, true, ProjectDictionary[projectNumber].State);
                    
                    list.Add(p);
                }
            }
            
            // Записываем выбранные значения на текущей странице в общий список.
            this.Data.Selected = list;
        }

        private void FillProjectTypesList(List<ProjectType> list)
        {
            // Builds one unselected ProjectType per row of the "ProjectType" combo data source.
            DataView v = App.ComboDataSources["ProjectType"].GetDataView("","");

            for (int i = 0; i < v.Count; i++)
            {
                ProjectType vt = new ProjectType((Int32)v[i]["ID"], (String)v[i]["Name"], false);

                list.Add(vt);
            }
        }

        private void FillCustomerList(List<Customer> list)
        {
            // The LegalName column is read with "as string", so a DBNull becomes null and then an
            // empty string through ??.
            DataView v = App.DataManager.ExecuteDataTable("adfCustomerBrowse", new object[] { "AllWithOwn" }).DefaultView;

            // For the group (not specified).
            Customer cus = new Customer(-1, "(не указан)", "(не указан)", false);
            // The placeholder goes first, with ID -1, which is the value that OnActivate's "-1"
            // check looks for.
            list.Add(cus);

            for (int i = 0; i < v.Count; i++)
            {
                Customer cu = new Customer((Int32)v[i]["ID"], (String)v[i]["FileAs"], (v[i]["LegalName"] as string ?? string.Empty), false);

                list.Add(cu);
            }
        }

        private void FillManagerList(List<Manager> list)
        {
            DataView v = App.DataManager.ExecuteDataTable("adfProjectManagerEmployeeBrowse").DefaultView;

            for (int i = 0; i < v.Count; i++)
            {
                Manager m = new Manager((Int32)v[i]["ID"], (String)v[i]["FileAs"],  false);
                list.Add(m);
            }
        }

        private void FillCostCenterList(List<CostCenter> list)
        {
            // Unlike the customer list, a missing Code or FileAs here throws on the cast, because
            // no null handling is applied.
            DataView v = App.DataManager.ExecuteDataTable("adfCostCenterBrowse", new object[] { 0 }).DefaultView;

            // For the (not specified) group.
            CostCenter c = new CostCenter(-1, "", "(не указан)", false);
            // The placeholder has an empty code and the ID -1, the same convention used for
            // customers.
            list.Add(c);

            for (int i = 0; i < v.Count; i++)
            {
                CostCenter cc = new CostCenter((Int32)v[i]["ID"], (String)v[i]["Code"], (String)v[i]["FileAs"], false);

                list.Add(cc);
            }
        }


        protected override bool ValidatePage()
        {
            // An empty grid blocks the page with a message; otherwise the base class decides.
            if (gridEX1.RecordCount == 0)
            {
                App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.WizardNoProjects);
                return false;
            }
            
            return base.ValidatePage();

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid runs unbound, and its columns come from the design-time layout stored in
        /// resources; imageList1 is loaded from the resource stream.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Projects));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEX1
            // 
            this.gridEX1.AcceptsEscape = false;
            this.gridEX1.AccessibleDescription = null;
            this.gridEX1.AccessibleName = null;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.BackgroundImage = null;
            this.gridEX1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridEX1.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridEX1.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gridEX1.ImageList = this.imageList1;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.TableHeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;

            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "undefined.png");
            this.imageList1.Images.SetKeyName(1, "Contract_s.png");
            // 
            // Projects
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.gridEX1);
            this.Name = "Projects";
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
