/*
 * A user control that lists the people involved in a task request in a grid. InitializeGrid reads
 * the request through DataSource and builds one AssignmentTaskRequest per entry: the supervisor,
 * then one per row of the TaskRequestAssignmentResponse table. It then sets up icon value lists
 * for the type and response columns and binds the list to the grid. DataSource must hold a
 * TaskRequest before InitializeGrid runs, or the TaskRequest property returns null and the first
 * lookup throws. Each cell update in the grid is forwarded to DataChanged subscribers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Janus.Windows.GridEX;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf.UI.BasicControl;


namespace Garrotro.ProjectMate.UI
{
    public class TaskRequestAssignmentGrid : UserControl
    {
        /// <summary>
        /// The grid is bound to this list, and Items exposes the same instance, so it is cleared
        /// and refilled rather than replaced.
        /// </summary>
        private BindingList<AssignmentTaskRequest> list = new BindingList<AssignmentTaskRequest>();
        private IContainer components;
        private GridEx gridEXAssignment;
        private IDataItem _dataSource;
        /// <summary>
        /// Backing delegate for the DataChanged event, which uses explicit add and remove
        /// accessors.
        /// </summary>
        private EventHandler DataChangedHandler;
        private ImageList imageList1;

        public TaskRequestAssignmentGrid()
        {
            InitializeComponent();
            // Each committed cell edit is raised again as DataChanged.
            this.gridEXAssignment.CellUpdated += gridEX1_CellUpdated;
        }


        #region Properties

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IDataItem DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        public Garrotro.ProjectMate.Data.TaskRequest TaskRequest
        {
            get
            {
                return DataSource as Garrotro.ProjectMate.Data.TaskRequest;
            }
        }


        #endregion

        #region Form/Control Events

        protected override void OnLoad(EventArgs e)
        {
            // Application.Idle is static, so this subscription is removed in OnHandleDestroyed. A
            // new delegate with the same target and method matches the one added here.
            Application.Idle += new EventHandler(Application_Idle);
            
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.Idle -= new EventHandler(Application_Idle);

            base.OnHandleDestroyed(e);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            OnUpdateUI();
        }

        public void InitializeGrid()
        {

            // Clearing first keeps repeated calls from adding duplicate entries.
            list.Clear();
            //First, add the originator
            int origID = 0;
            string label;
            // The supervisor entry is added only when the ID is not null. It is given type 3 with
            // no row, so its ResponseType is always true.
            if (TaskRequest["SupervisorEmployeeID"] != DBNull.Value)
            {
                origID = (int)TaskRequest["SupervisorEmployeeID"];
                label = (string)Garrotro.Adf.App.ComboDataSources.LookUp("Employee", "Name", "[ID]=" + origID);
                list.Add(new AssignmentTaskRequest(3, label, null));
            }
            //Now the the employee
            int empID = TaskRequest["EmployeeID"] != DBNull.Value ? (int)TaskRequest["EmployeeID"] : 0;
            string ename = string.Empty;
            DataTable responsesTable = this.DataSource.DataSet.Tables["TaskRequestAssignmentResponse"];

            foreach (DataRow row in responsesTable.Rows)
            {
                
                // With empID 5, a row for employee 7 gets type 2 and a row for employee 5 gets
                // type 1. When empID is 0, the condition is false, so every row gets type 1.
                if ((int)row["EmployeeID"] != empID && empID != 0)
                {
                    ename = (string)Garrotro.Adf.App.ComboDataSources.LookUp("Employee", "Name", "[ID]=" + row["EmployeeID"].ToString());
                    list.Add(new AssignmentTaskRequest(2, ename, row));
                }
                else
                {
                    ename = (string)Garrotro.Adf.App.ComboDataSources.LookUp("Employee", "Name", "[ID]=" + row["EmployeeID"].ToString());
                    list.Add(new AssignmentTaskRequest(1, ename, row));
                }
            }

            // Maps AssignmentType values 1 to 3 to resource texts. The third argument picks an
            // entry from imageList1, whose keys are set in InitializeComponent.
            this.gridEXAssignment.RootTable.Columns["AssignmentType"].HasValueList = true;

            GridEXValueListItemCollection col = this.gridEXAssignment.RootTable.Columns["AssignmentType"].ValueList;
            col.Clear();
            col.Add(new GridEXValueListItem(1, Resources.Executive, 0));
            col.Add(new GridEXValueListItem(2, Resources.Assignment, 1));
            col.Add(new GridEXValueListItem(3, Resources.Supervisor, 2));

            this.gridEXAssignment.RootTable.Columns["ResponseType"].HasValueList = true;

            col = this.gridEXAssignment.RootTable.Columns["ResponseType"].ValueList;
            col.Clear();
            // Response values 1 and 2 show only an icon, at image indices 4 and 6.
            col.Add(new GridEXValueListItem(1, string.Empty, 4));
            col.Add(new GridEXValueListItem(2, string.Empty, 6));

            // Binding comes after the value lists are set up, so the columns show text and icons
            // as soon as rows appear.
            gridEXAssignment.SetDataBinding(list, null);

            // At 120 DPI, 3 pixels move from column 1 to column 0 and rows are 23 high. At 96 DPI,
            // rows are 19 high. Other DPI values keep the layout as designed.
            if (SystemParameters.DpiX == 120 && this.gridEXAssignment.RootTable.Columns.Count > 2)
            {
                this.gridEXAssignment.RootTable.Columns[0].Width += 3;
                this.gridEXAssignment.RootTable.Columns[1].Width -= 3;
                this.gridEXAssignment.RootTable.RowHeight = 23;
            }
            else if(SystemParameters.DpiX == 96)
            {
                this.gridEXAssignment.RootTable.RowHeight = 19;
            }
        }

        #endregion

        #region Workers

        /// <summary>
        /// Runs on every idle pass while the control has a handle. The body is empty.
        /// </summary>
        private void OnUpdateUI()
        {

        }


        #endregion

        private void gridEX1_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            // The null check covers the case where nobody has subscribed.
            if (DataChangedHandler != null)
            { DataChangedHandler(this, EventArgs.Empty); }
        }

        public event EventHandler DataChanged
        {
            add { DataChangedHandler = (EventHandler)Delegate.Combine(DataChangedHandler, value); }
            remove { DataChangedHandler = (EventHandler)Delegate.Remove(DataChangedHandler, value); }
        }

        /// <summary>
        /// Changes made to this list appear in the bound grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal BindingList<AssignmentTaskRequest> Items
        {
            get { return list; }
        }

        #region Clean Up

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridEXAssignment_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestAssignmentGrid));
            this.gridEXAssignment = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridEXAssignment)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEXAssignment
            // 
            this.gridEXAssignment.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEXAssignment.AutomaticSort = false;
            this.gridEXAssignment.ColumnAutoResize = true;
            resources.ApplyResources(gridEXAssignment_DesignTimeLayout, "gridEXAssignment_DesignTimeLayout");
            this.gridEXAssignment.DesignTimeLayout = gridEXAssignment_DesignTimeLayout;
            resources.ApplyResources(this.gridEXAssignment, "gridEXAssignment");
            this.gridEXAssignment.EmptyRows = true;
            this.gridEXAssignment.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEXAssignment.GroupByBoxVisible = false;
            this.gridEXAssignment.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridEXAssignment.ImageList = this.imageList1;
            this.gridEXAssignment.Name = "gridEXAssignment";
            this.gridEXAssignment.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.gridEXAssignment.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlSuppliesTabs;
            this.gridEXAssignment.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Optional");
            this.imageList1.Images.SetKeyName(1, "Required");
            this.imageList1.Images.SetKeyName(2, "Originator");
            this.imageList1.Images.SetKeyName(3, "Resource");
            this.imageList1.Images.SetKeyName(4, "Accept");
            this.imageList1.Images.SetKeyName(5, "Tentative");
            this.imageList1.Images.SetKeyName(6, "Decline");
            // 
            // TaskRequestAssignmentGrid
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gridEXAssignment);
            this.Name = "TaskRequestAssignmentGrid";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridEXAssignment)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// One grid row, wrapping an optional response DataRow. AssignmentType 1 is the assigned
    /// employee, or every responder when no employee is set. Type 2 is another responder and type 3
    /// is the supervisor.
    /// </summary>
    internal class AssignmentTaskRequest
    {
        private int _type;
        private string _name;
        private DataRow _row;

        public AssignmentTaskRequest(int type, string name, DataRow row)
        {
            _type = type;
            _name = name;
            _row = row;
        }

        public int AssignmentType
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Types 1 and 2 read the Response column of the wrapped row, so they need a non-null row.
        /// Type 3 has no row and returns true. Any other value returns DBNull.
        /// </summary>
        public object ResponseType
        {
            get
            {
                if (AssignmentType == 1 || AssignmentType == 2)
                { return _row["Response"]; }
                else if (AssignmentType == 3)
                { return true;}
                else
                { return DBNull.Value;}
            }
        }

        public DataRow DataRow
        {
            get { return _row; }
        }
    }
}
