/*
 * Shows one user's activity for a chosen date in two read-only grids: a summary page and a detail
 * page. On load, the form shows the employee linked to the stored user ID and sets the date to
 * today. Data is loaded only from the date control's ValueChanged handler. That handler runs two
 * stored commands with the date and user ID and binds each result table to its grid. The summary
 * grid rewrites its Duration cells as rows load.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using Garrotro.Adf;
	using Garrotro.Adf.Data;
	using Garrotro.Adf.UI;
	using Janus.Windows.GridEX;

	public class ActivityMonitorForm: System.Windows.Forms.Form
	{
		/// <summary>
		/// User whose activity is queried. It stays 0 when no application instance exists, as in
		/// the designer.
		/// </summary>
		private int _userID;

		/// <summary>
        /// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private Garrotro.Adf.UI.CalendarCombo calendarDate;
		private System.Windows.Forms.Label labelDate;
		protected System.Windows.Forms.Label labelType;
		private Garrotro.Adf.UI.BasicControl.GridEx gridLines;
		private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
		private Garrotro.Adf.UI.DocumentReference listEmployee;

		public ActivityMonitorForm()
		{
			InitializeComponent();

			// Without a created App there is no session, so the user ID is left at 0.
			if (App.IsCreated)
				this._userID = App.Session.User.ID;
		}

		/// <summary>
		/// Shows a given user's activity rather than the session user's. The ID is kept only when
		/// App is created.
		/// </summary>
		public ActivityMonitorForm(int userID)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			if (App.IsCreated)
				this._userID = userID;
		}

		private void Initialize()
		{
			// A DBNull result means no employee has this user ID, so the employee box is left
			// empty.
			object o = App.ComboDataSources.LookUp("Employee", "ID", "[UserID]=" + this._userID);
			if (o != System.DBNull.Value)
				this.listEmployee.Value = o;

			this.calendarDate.Value = DateTime.Today;
		}

		/// <summary>
		/// Each call opens its own connection and replaces the grid's source with a fresh table, so
		/// repeated date changes never append rows.
		/// </summary>
		private void FillFirstPageData()
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
	
				using (AdfCommand command = App.DataManager.GetCommand("pjm6UserActivityBrowse"))
				{
					command.Connection = connection;
					command.Parameters["@Date"].Value = this.calendarDate.Value;
					command.Parameters["@UserID"].Value = this._userID;

					DataTable data = new DataTable();
					AdfDataAdapter adapter = new AdfDataAdapter(command);
					adapter.Fill(data);

					this.gridLines.DataSource = data;
				}

				connection.Close();
			}
		}

		private void FillSecondPageData()
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
	
				using (AdfCommand command = App.DataManager.GetCommand("pjm6UserActivityDetailBrowse"))
				{
					command.Connection = connection;
					command.Parameters["@Date"].Value = this.calendarDate.Value;
					command.Parameters["@UserID"].Value = this._userID;

					DataTable data = new DataTable();
					AdfDataAdapter adapter = new AdfDataAdapter(command);
					adapter.Fill(data);

					this.gridEX1.DataSource = data;
				}

				connection.Close();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Base load runs first, so Load event subscribers run before the employee and date are
			// set.
			base.OnLoad(e);
			Initialize();
		}

        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
				// If the first fill throws, the second page is not refreshed and keeps its
				// previous data.
				this.FillFirstPageData();
				this.FillSecondPageData();
            }
            catch (Exception exception)
            {
                App.ShowError(exception);
            }
            finally
            {
                // Restores the cursor whether or not either fill failed.
                this.Cursor = Cursors.Default;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityMonitorForm));
			Janus.Windows.GridEX.GridEXLayout gridLines_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridEX1_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.gridLines = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.listEmployee = new Garrotro.Adf.UI.DocumentReference();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridLines)).BeginInit();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.gridLines);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// gridLines
			// 
			this.gridLines.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridLines.ColumnAutoResize = true;
			resources.ApplyResources(this.gridLines, "gridLines");
			this.gridLines.GroupByBoxVisible = false;
			gridLines_Layout_0.IsCurrentLayout = true;
			gridLines_Layout_0.Key = "Default";
			resources.ApplyResources(gridLines_Layout_0, "gridLines_Layout_0");
			this.gridLines.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gridLines_Layout_0});
			this.gridLines.Name = "gridLines";
			this.gridLines.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridLines.LoadingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridLines_LoadingRow);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.gridEX1);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// gridEX1
			// 
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridEX1.ColumnAutoResize = true;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.GroupByBoxVisible = false;
			gridEX1_Layout_0.IsCurrentLayout = true;
			gridEX1_Layout_0.Key = "Default";
			resources.ApplyResources(gridEX1_Layout_0, "gridEX1_Layout_0");
			this.gridEX1.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gridEX1_Layout_0});
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
			// 
			// calendarDate
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Name = "";
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarDate, "calendarDate");
			this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarDate.Name = "calendarDate";
			this.calendarDate.Nullable = true;
			this.calendarDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
			this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
			// 
			// labelDate
			// 
			resources.ApplyResources(this.labelDate, "labelDate");
			this.labelDate.Name = "labelDate";
			// 
			// labelType
			// 
			resources.ApplyResources(this.labelType, "labelType");
			this.labelType.Name = "labelType";
			// 
			// listEmployee
			// 
			resources.ApplyResources(this.listEmployee, "listEmployee");
			this.listEmployee.AutoCompleteList = "Employee";
			this.listEmployee.BackColor = System.Drawing.Color.WhiteSmoke;
			this.listEmployee.DocumentClass = "Adf.Employee";
			this.listEmployee.Name = "listEmployee";
			this.listEmployee.ReadOnly = true;
			// 
			// ActivityMonitorForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.listEmployee);
			this.Controls.Add(this.calendarDate);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.tabControl1);
			this.Name = "ActivityMonitorForm";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridLines)).EndInit();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void gridLines_LoadingRow(object sender, RowLoadEventArgs e)
		{
			try
			{
				// Total rows are formatted too, so the summed duration shows in the same format as
				// each record.
				if (e.Row != null && (e.Row.RowType == RowType.Record || e.Row.RowType == RowType.TotalRow))
					foreach (GridEXCell cell in e.Row.Cells)
					{
						if (cell.Column.Key == "Duration")
						{
							// A null value converts to 0. A non-numeric value throws, and the
							// exception is handled below.
							int duration = Convert.ToInt32(cell.Value);
							Duration d = new Duration(duration);
							cell.Text = d.ToString();
						}
					}
			}
			catch (Exception exception)
			{
				// Critical exceptions propagate. Others are shown, and the row's remaining cells
				// keep their default text.
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
		}
	}
}
