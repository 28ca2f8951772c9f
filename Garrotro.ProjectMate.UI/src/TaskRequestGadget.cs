/*
 * Lists task requests from the "Pjm5.TaskRequest" document, returned by the
 * "pjm5TaskRequestBrowse" call with "ForMeNext7Days", in a single-column list view split into a
 * today group and a next-seven-days group. OnLoad fills the image list from the document's states,
 * builds the list and subscribes to the application's DocumentOperationCompleted event;
 * OnHandleDestroyed unsubscribes. The list is rebuilt whenever a non-read operation completes on
 * that document and on requery. Two toolbar buttons create a new item or open the selected one. A
 * single left click on a row opens that row's item by the ID stored in its Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.Workflow;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for TaskRequestGadget.
	/// </summary>
	public class TaskRequestGadget : Gadget
	{
	    /// <summary>
	    /// Built once in Initialize and returned as-is by ToolStripItems, holding buttonAdd then
	    /// buttonOpen.
	    /// </summary>
	    private ToolStripItem[] items;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="TaskRequestGadget"/> class.
	    /// </summary>
		public TaskRequestGadget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent; the buttons it creates start disabled and are only
			// enabled by OnUpdateUI.
			Initialize();			
		}


		private void Initialize()
		{
			buttonAdd = new ToolStripButton(Properties.Resources.Command_New, Properties.Resources.PlusGreen);
			buttonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
			buttonAdd.Enabled = false;
			buttonAdd.Click += buttonAdd_Click;

			buttonOpen = new ToolStripButton(Properties.Resources.Command_Open, Properties.Resources.OpenImage);
			buttonOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
			buttonOpen.Enabled = false;
			buttonOpen.Click += buttonOpen_Click;

			// The same array instance is handed out on every ToolStripItems read, so the buttons
			// stay the ones OnUpdateUI enables.
			items = new ToolStripItem[] { this.buttonAdd, this.buttonOpen };
		}

        /// <summary>
        /// Raises the <see cref="M:System.Windows.Forms.Form.OnLoad(System.EventArgs)"></see> method.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/></PermissionSet>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Images are keyed "State" plus the state value, such as "State3" for value 3, which
            // is the key ReadTaskRequests sets on each row.
            foreach (State state in App.DocumentManager.Documents["Pjm5.TaskRequest"].States)
                imageList.Images.Add("State" + state.Value, state.Image);
			listView.SmallImageList = imageList;
            ReadTaskRequests();
            // Subscribed after the first read; the matching unsubscribe is in OnHandleDestroyed.
            App.DocumentOperationCompleted += App_DocumentOperationCompleted;
        }

        /// <summary>
        /// Raises the HandleDestroyed event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Without this the application event would keep calling into a gadget whose window is
            // gone.
            App.DocumentOperationCompleted -= App_DocumentOperationCompleted;
        }

        void App_DocumentOperationCompleted(object sender, DocumentOperationEventArgs e)
        {
            try
            {
                // Reads do not change data, and operations on other documents are filtered out by
                // comparing the document GUID.
                if (e.Operation != Operation.Read &&
                    e.DocumentGuid == App.DocumentManager.Documents["Pjm5.TaskRequest"].Guid)
                {
                    ReadTaskRequests();
                }
            }
            catch (Exception x)
            {
                // Errors are shown here rather than thrown back into whoever raised the
                // application event.
                App.ShowError(x);
            }
        }

        private void ReadTaskRequests()
        {
            // Clearing first makes every call a full rebuild, so repeated requeries do not
            // duplicate rows.
            listView.Items.Clear();
            // Only the first table of the result is read; rows must carry FileAs, ID, DueTime and
            // State.
            DataSet ds = App.DataManager.ExecuteDataSet("pjm5TaskRequestBrowse", "ForMeNext7Days", 0, DBNull.Value, 
                DBNull.Value, 0, DBNull.Value, DBNull.Value, 0);
            // Midnight at the start of tomorrow is the group boundary, so anything due before it,
            // overdue items included, lands in the today group.
            DateTime tommorrow = DateTime.Today.AddDays(1);
            DateTime now = DateTime.Now;
            // A new strikeout font is made on each rebuild and shared by all published rows.
            Font strikeout = new Font(listView.Font, FontStyle.Strikeout);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ListViewItem item = new ListViewItem((string)row["FileAs"]);
                item.Tag = row["ID"];
                // A missing due time counts as now, so such a row goes to the today group and is
                // not red, because now is not earlier than itself.
                DateTime dueTime = row["DueTime"] == DBNull.Value ? now : (DateTime)row["DueTime"];
                if (dueTime < tommorrow)
                    item.Group = listView.Groups["groupToday"];
                else
                    item.Group = listView.Groups["groupNext7Days"];
                // Overdue rows turn red; for example due 09:00 today with now at 10:00 gives the
                // today group and red text.
                if (dueTime < now)
                    item.ForeColor = Color.Red;
				int state = (int)row["State"];
				// Published rows override the red colour with gray and get the strikeout font.
				if (state == (int)StateValue.Published)
				{
					item.Font = strikeout;
					item.ForeColor = Color.Gray;
				}
                item.ImageKey = "State" + state.ToString();
                listView.Items.Add(item);
            }
        }

        #region Implementation of ToolStripItems

        /// <summary>
        /// Возвращает элементы добавляемые в ToolStrip.
        /// </summary>
        protected override ToolStripItem[] ToolStripItems
        {
            get { return items; }
        }

        /// <summary>
        /// Raises the UpdateUI event.
        /// </summary>
        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            buttonAdd.Enabled = true;
            // Open needs a selected row, because buttonOpen_Click reads the first selected item,
            // and is also off while the gadget is minimized.
            buttonOpen.Enabled = listView.SelectedIndices.Count > 0 && Minimized == false;
        }

        private ToolStripButton buttonAdd;
        private ToolStripButton buttonOpen;

        #endregion

        #region Event handling
        
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag holds the row's ID as read from the data row, so the cast needs that column
                // to be an int.
                Open((int)listView.SelectedItems[0].Tag);
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        /// <summary>
        /// Shared by the open button and the list click: looks up the item by ID in the task
        /// request document and opens it in a window.
        /// </summary>
        private void Open(int id)
        {
            IDataItem item = App.DocumentManager.Documents["Pjm5.TaskRequest"].GetByID(id);
            App.WindowManager.Open(item, null);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Creates a new item from the task request document and opens it in a window.
                IDataItem item = App.DocumentManager.Documents["Pjm5.TaskRequest"].CreateDataItem(null);
                App.WindowManager.Open(item, null);
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        /// <summary>
        /// Sizes the one column to fill the list, leaving room for the vertical scrollbar when it
        /// can scroll plus 4 pixels; for example width 300 with a 17-pixel scrollbar gives 279.
        /// </summary>
        private void listView_Layout(object sender, LayoutEventArgs e)
        {
            if (listView.Scrollable)
                listView.Columns[0].Width = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
            else
                listView.Columns[0].Width = listView.ClientSize.Width - 4;
        }

        /// <summary>
        /// Opens the item under the cursor, found by hit test rather than by selection, and only
        /// when the last mouse button pressed, as recorded in listView_MouseDown, was the left one.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            try
            {
                if (button == MouseButtons.Left)
                {
                    Point loc = listView.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo info = listView.HitTest(loc);
                    if (info.Item != null)
                        Open((int)info.Item.Tag);
                }
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        // управляем кнопкой мыши
        MouseButtons button;
        /// <summary>
        /// Records the button so listView_Click, whose event data does not carry it, can skip
        /// non-left clicks.
        /// </summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            button = e.Button;
        }

        #endregion


        #region Implementation of Requery

        /// <summary>
        /// Возвращает признак поддержки обновления.
        /// </summary>
        protected override bool SupportsRequery
        {
            get { return true; }
        }

        /// <summary>
        /// Обновляет данные гаджета.
        /// </summary>
        protected override void OnRequery(EventArgs e)
        {
            // A requery is a full rebuild of the list through the same browse call.
            ReadTaskRequests();
        }

        #endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestGadget));
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.listView);
            resources.ApplyResources(this.panelContent, "panelContent");
            // 
            // listView
            // 
            this.listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.listView, "listView");
            // Mono leaves a deserialized empty ListViewGroup without its item list (adding it throws): built from captions.
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            new System.Windows.Forms.ListViewGroup("groupToday", resources.GetString("groupToday.Header")),
            new System.Windows.Forms.ListViewGroup("groupNext7Days", resources.GetString("groupNext7Days.Header"))});
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HotTracking = true;
            this.listView.HoverSelection = true;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Layout += new System.Windows.Forms.LayoutEventHandler(this.listView_Layout);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            this.listView.Click += new System.EventHandler(this.listView_Click);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TaskRequestGadget
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = ((System.Drawing.Image)(Properties.Resources.TaskRequestIcon));
            this.MinimumSize = new System.Drawing.Size(0, 150);
            this.Name = "TaskRequestGadget";
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList;
		#endregion
	}
}
