/*
 * Wizard page that lists, for one selected project at a time, the employees assigned to it in the
 * chosen period and lets the user tick them and edit their rates. Activation loads the rows for
 * Data.CurrentProjectID into employeeList and employeeDict and fills the grid from them.
 * ValidatePage copies the ticked rows into the shared wizard Data and, until the last project,
 * moves to the next project, reloads the grid and holds the page. The grid handlers keep
 * OvertimeRate equal to Rate while EqualRates is ticked, with MouseDown and cancelEditEvent
 * coordinating the two edit events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.RateWizard
{
	/// <summary>
	/// This is the interior page.
	/// </summary>
	public class Employees : Garrotro.Adf.UI.Wizard.InteriorWizardPage
	{
		#region Designer-generated code

		/// <summary>
		/// Window caption saved on activation, before RefreshLists replaces it with the project
		/// header; put back when the last project is validated.
		/// </summary>
		string oldHeader;
		/// <summary>
		/// Key of the column under the last mouse press, or empty when the press hit no column;
		/// read by gridEmployees_UpdatingCell.
		/// </summary>
		string columnName;
		/// <summary>
		/// Set when gridEmployees_UpdatingCell has already cleared EqualRates after a press on that
		/// column, so the following gridEmployees_EditingCell cancels its own edit and clears the
		/// flag.
		/// </summary>
		bool cancelEditEvent;
		protected List<Employee> employeeList = new List<Employee>();
		/// <summary>
		/// Keyed by employee and project ID; lets ValidatePage recover the name, project name and
		/// currency for a grid row from its ID and ProjectID cells.
		/// </summary>
		protected Dictionary<ProjectAssignment, Employee> employeeDict = new Dictionary<ProjectAssignment, Employee>();
		private System.ComponentModel.IContainer components;
		private GridEx gridEmployees;

		public Employees()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Janus.Windows.GridEX.GridEXLayout gridEmployees_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Employees));
            this.gridEmployees = new Garrotro.Adf.UI.BasicControl.GridEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridEmployees)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEmployees
            // 
            this.gridEmployees.AcceptsEscape = false;
            this.gridEmployees.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridEmployees.BoundMode = Janus.Windows.GridEX.BoundMode.Bound;
            this.gridEmployees.ColumnAutoResize = true;
            this.gridEmployees.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            resources.ApplyResources(gridEmployees_DesignTimeLayout, "gridEmployees_DesignTimeLayout");
            this.gridEmployees.DesignTimeLayout = gridEmployees_DesignTimeLayout;
            resources.ApplyResources(this.gridEmployees, "gridEmployees");
            this.gridEmployees.GroupByBoxVisible = false;
            this.gridEmployees.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gridEmployees.Name = "gridEmployees";
            this.gridEmployees.TableHeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gridEmployees.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Default;
            this.gridEmployees.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEmployees_EditingCell);
            this.gridEmployees.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridEmployees_UpdatingCell);
            this.gridEmployees.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridEmployees_MouseDown);
            // 
            // Employees
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gridEmployees);
            resources.ApplyResources(this, "$this");
            this.Name = "Employees";
            ((System.ComponentModel.ISupportInitialize)(this.gridEmployees)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Casts the wizard's StateData, so StateData must be a Data instance; the Period page
		/// writes StartDate and EndDate into it.
		/// </summary>
		public Data Data
		{
			get
			{
				return (Data)Wizard.StateData;
			}
		}

		protected Dictionary<ProjectAssignment, Employee> EmployeeDictionary
		{
			get
			{
				return employeeDict;
			}
		}

		protected List<Employee> EmployeeList
		{
			get
			{
				return employeeList;
			}
		}

		protected void RefreshLists()
		{
			this.ParentForm.Text = string.Format (Resources.WizardProjectHeader, this.Data.ProjectsSelected[this.Data.CurrentProjectID].Code, this.Data.ProjectsSelected[this.Data.CurrentProjectID].Name);
			gridEmployees.ClearItems();
			foreach (Employee employee in employeeList)
			{
				// Every row starts ticked (the first value); the order of values must match the
				// grid's column layout from the resources.
				gridEmployees.AddItem(new object[] { true, employee.Name, employee.ProjectName, employee.ID, employee.ProjectID, employee.Rate, employee.OvertimeRate, employee.EgualRates, employee.CurrencyCode });
			}
			gridEmployees.Refresh();
		}

		protected override void OnActivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			base.OnActivate(e);
			oldHeader = this.ParentForm.Text;

			// Requires the parent form to hold a control named button2, which is hidden while this
			// page is shown.
			this.ParentForm.Controls["button2"].Visible = false;
			LoadProjectEmployee();
		}
		

		private void LoadProjectEmployee()
		{
			// Sends the current project's ID, StartDate and EndDate plus one day to the stored
			// procedure.
			DataView dv = Garrotro.Adf.App.DataManager.ExecuteDataTable("pjm6AssignmentIntoPeriodBrowse",
				this.Data.ProjectsSelected[this.Data.CurrentProjectID].ID,
				this.Data.StartDate,
				this.Data.EndDate.AddDays(1)
				).DefaultView;

			// Both collections are cleared so each project's rows replace the previous project's
			// instead of adding to them.
			this.EmployeeList.Clear();
			this.EmployeeDictionary.Clear();
			ProjectAssignment assignment;

			for (int i = 0; i < dv.Count; i++)
			{
				// Direct casts throw InvalidCastException if a column holds DBNull.
				Employee employee = new Employee((int)dv[i]["ID"],	(string)dv[i]["FileAs"], (int)dv[i]["ProjectID"], (string)dv[i]["Number"], (decimal)dv[i]["StandardRate"], (decimal)dv[i]["OvertimeRate"], false, (string)dv[i]["CurrencyCode"]);
				this.EmployeeList.Add(employee);		
 
				// ProjectAssignment is a value type (its fields are set on an unassigned local); a
				// second row with the same employee and project makes Dictionary.Add throw
				// ArgumentException.
				assignment.EmployeeID = (int)dv[i]["ID"];
				assignment.ProjectID = (int)dv[i]["ProjectID"];
				this.EmployeeDictionary.Add(assignment, employee);
			}

            RefreshLists();
		}

		protected override bool ValidatePage()
		{
			List<Employee> list = new List<Employee>();
			GridEXRow[] rows = gridEmployees.GetRows();

			for (int i = 0; i < rows.Length; ++i)
			{
				if (rows[i] != null && rows[i].RowType == RowType.Record && (bool)rows[i].Cells["Selected"].Value)
				{
					// A ticked row without a Rate ends validation at once with an error; rows
					// gathered so far are dropped, since AddRange has not run yet.
					if (rows[i].Cells["Rate"].Value != null)
					{
						ProjectAssignment assignment;
						assignment.EmployeeID = Convert.ToInt32(rows[i].Cells["ID"].Value);
						assignment.ProjectID = Convert.ToInt32(rows[i].Cells["ProjectID"].Value);
						// Rates come from the grid cells and everything else from the loaded
						// Employee; the seventh argument is true here where LoadProjectEmployee
						// passes false.
						Employee employee = new Employee(EmployeeDictionary[assignment].ID, EmployeeDictionary[assignment].Name, EmployeeDictionary[assignment].ProjectID,
							EmployeeDictionary[assignment].ProjectName, System.Convert.ToDecimal(rows[i].Cells["Rate"].Value), System.Convert.ToDecimal(rows[i].Cells["OvertimeRate"].Value),
							true, this.EmployeeDictionary[assignment].CurrencyCode);
						list.Add(employee);
					}
					else
					{
						App.ShowError(Resources.WizardRates);
						return false;
					}
				}
			}

			// Runs before the count check and once per project, so EmployeesSelected accumulates
			// across projects as the page loops.
			Data.EmployeesSelected.AddRange(list);

			if (list.Count > 0 && EmployeeDictionary.Count > 0)
			{
				// Example: with three projects, CurrentProjectID 0 moves to 1, the grid reloads
				// and false keeps the wizard here; at 2 the caption is restored and true lets it
				// advance.
				if (this.Data.CurrentProjectID < (this.Data.ProjectsSelected.Count - 1))
				{
					this.Data.CurrentProjectID = this.Data.CurrentProjectID + 1;
					LoadProjectEmployee();
					return false;
				}
				else
				{
					this.ParentForm.Text = oldHeader;
					return true;
				}
			}
			else
			{
				// Reached when nothing is ticked or the project has no assignments in the period;
				// the page stays.
				App.ShowError(Resources.WizardSelectetEmployees);
				return false;
			}
		}

		private void gridEmployees_UpdatingCell(object sender, UpdatingCellEventArgs e)
		{
			// Reset on each update, so only an update that itself clears EqualRates can cancel the
			// next EqualRates edit.
			cancelEditEvent = false;
			GridEXRow row = gridEmployees.GetRow();

			if (e.Column.Key == "Rate")
			{
				// With EqualRates ticked, the new Rate is copied into OvertimeRate in the same row
				// and pushed to the data by UpdateData.
				if (row != null && row.RowType == RowType.Record && (bool)row.Cells["EqualRates"].Value)
				{
					row.BeginEdit();
					row.Cells["OvertimeRate"].Value = e.Value;
					gridEmployees.UpdateData();
					row.EndEdit();
				}
			}
			else if (e.Column.Key == "OvertimeRate")
			{
				// Editing OvertimeRate while EqualRates is ticked unticks it; if the mouse press
				// was on the EqualRates column, cancelEditEvent stops the EqualRates edit that
				// follows from changing the box again.
				if (row != null && row.RowType == RowType.Record && (bool)row.Cells["EqualRates"].Value &&
					row.Cells["OvertimeRate"].Value != row.Cells["Rate"].Value)
				{
					row.BeginEdit();
					row.Cells["EqualRates"].Value = false;
					if (columnName == "EqualRates")
					{
						cancelEditEvent = true;
					}
					gridEmployees.UpdateData();
					row.EndEdit();
				}
			}
		}

		private void gridEmployees_EditingCell(object sender, EditingCellEventArgs e)
		{
			GridEXRow row = gridEmployees.GetRow();

			if (e.Column.Key == "EqualRates")
			{
				if (row != null && row.RowType == RowType.Record)
				{
					if (!cancelEditEvent)
					{
						// When e.Value is false, OvertimeRate is set to the current Rate so both
						// rates agree once EqualRates is on.
						if (!(bool)e.Value)
						{
							row.BeginEdit();
							row.Cells["OvertimeRate"].Value = row.Cells["Rate"].Value;
							gridEmployees.UpdateData();
							row.EndEdit();
						}
					}
					else
					{
						// Consumes the flag and cancels this edit, since
						// gridEmployees_UpdatingCell has already set EqualRates.
						cancelEditEvent = false;
						e.Cancel = true;
					}
				}
			}
		}

		private void gridEmployees_MouseDown(object sender, MouseEventArgs e)
		{
			GridEXColumn column = gridEmployees.ColumnFromPoint(e.X, e.Y);
			if (column != null)
			{
				columnName = gridEmployees.ColumnFromPoint(e.X, e.Y).Key; 
			}
			else
			{
				columnName = string.Empty;
			}
		}
	}
}
