/*
 * Windows Forms editor for one assignment record that links an employee to a project, with a
 * qualification, a display name and standard and overtime rates. PreInitialize reads the bound
 * record to lock or free the project, show the project's currency, filter qualifications and
 * decide from permissions and project type whether the rates rows show. PostInitialize prefills
 * new records and only then attaches the display-name TextChanged handler. Picking a project or
 * employee feeds the shared currencyCode and the cached projectInfo row. SetQualificationRate then
 * reads the rate for the chosen qualification in that currency, so the currency must be set before
 * rates are looked up.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Security;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Data;
using Garrotro.Adf.UI.RichText;
using System.Data;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	public sealed class Assignment : DocumentBaseControl
	{
		private System.Windows.Forms.Label labelCostCenter;
		private Garrotro.Adf.UI.Separator separator1;
		private Garrotro.Adf.UI.Separator separator2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelCurrency1;
		private System.Windows.Forms.Label labelCurrency2;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFileAs;
		private Garrotro.Adf.UI.DropDownList comboQualificationID;
		private Garrotro.Adf.UI.NumericEditEx numericStandardRate;
		private Garrotro.Adf.UI.NumericEditEx numericOvertimeRate;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkApprover;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAdministrator;
		private Garrotro.Adf.UI.BasicControl.ButtonEx pictureButtonPerson;
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.BasicControl.ButtonEx pictureButtonProject;
		private Garrotro.Adf.UI.DocumentReference listEmployee;
		private Garrotro.Adf.UI.DocumentReference listProject;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkManager;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkRateVisible;
		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
		private Garrotro.Adf.UI.RowDefinition rowDefinition1;
		private Garrotro.Adf.UI.RowDefinition rowDefinition2;
		private Garrotro.Adf.UI.RowDefinition rowDefinition3;
		private Garrotro.Adf.UI.RowDefinition rowDefinition4;
		private Garrotro.Adf.UI.RowDefinition rowDefinition5;
		private Garrotro.Adf.UI.RowDefinition rowDefinition6;
		private Garrotro.Adf.UI.RowDefinition rowDefinition7;
		private Garrotro.Adf.UI.RowDefinition rowDefinition8;
		private Garrotro.Adf.UI.RowDefinition rowDefinition9;
		private Garrotro.Adf.UI.RowDefinition rowDefinition10;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAlwaysUseRate;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxEqualFileAs;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxFinanceManager;
		private Garrotro.Adf.UI.RowDefinition rowDefinition11;

		/// <summary>
		/// Currency of the current project, read by SetQualificationRate to pick a rate row; it
		/// stays DBNull until SetCurrencyCode runs.
		/// </summary>
		private object currencyCode = DBNull.Value;
		/// <summary>
		/// Permission result computed in PreInitialize, kept so a project picked later with
		/// ProjectTypeID 1 can reapply it.
		/// </summary>
		private bool financeSectionEnabled;

		public Assignment()
		{
			InitializeComponent();

			// At exactly 120 DPI the comments box gets a bottom margin of 3 instead of the
			// designer's 2.
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
				if (g.DpiX == 120) // you can't trust IntegralHeight at 120% DPI
					this.gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 3));
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Event handlers
		/// <summary>
		/// Wire and unwire use separate delegate instances, which still match because delegate
		/// equality compares target and method.
		/// </summary>
		protected override void WireEvents()
		{
			listEmployee.ValueChanged += new EventHandler(listEmployee_ValueChanged);
			comboQualificationID.ValueChanged += new EventHandler(comboQualificationID_ValueChanged);			
			base.WireEvents();
		}

		protected override void UnwireEvents()
		{
			listEmployee.ValueChanged -= new EventHandler(listEmployee_ValueChanged);
			comboQualificationID.ValueChanged -= new EventHandler(comboQualificationID_ValueChanged);
			base.UnwireEvents();
		}
		#endregion

		/// <summary>
		/// A new assignment cannot be saved without a project; focus moves to the project picker
		/// before the exception carries the resource message.
		/// </summary>
		protected override void OnBeforeValidate(EventArgs e)
		{
			if (listProject.Objects.Count == 0)
			{
				pictureButtonProject.Focus();
				throw new AdfException(Properties.Resources.FieldProjectIsRequired);
			}
			base.OnBeforeValidate(e);
		}

		#region Designer
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Assignment));
			this.listEmployee = new Garrotro.Adf.UI.DocumentReference();
			this.pictureButtonPerson = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.comboQualificationID = new Garrotro.Adf.UI.DropDownList();
			this.labelCostCenter = new System.Windows.Forms.Label();
			this.checkApprover = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkAdministrator = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.numericStandardRate = new Garrotro.Adf.UI.NumericEditEx();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.numericOvertimeRate = new Garrotro.Adf.UI.NumericEditEx();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboFileAs = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelCurrency1 = new System.Windows.Forms.Label();
			this.labelCurrency2 = new System.Windows.Forms.Label();
			this.listProject = new Garrotro.Adf.UI.DocumentReference();
			this.pictureButtonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.checkManager = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkRateVisible = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.checkAlwaysUseRate = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkBoxEqualFileAs = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
			this.checkBoxFinanceManager = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
			resources.ApplyResources(this.labelName, "labelName");
			this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition4");
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
			this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition7");
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition4");
			resources.ApplyResources(this.listContacts, "listContacts");
			resources.ApplyResources(this.listCategories, "listCategories");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			// 
			// listEmployee
			// 
			this.listEmployee.AutoCompleteList = "Employee";
			this.gridLayoutManager1.SetAlignment(this.listEmployee, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.listEmployee, "listEmployee");
			this.listEmployee.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
			this.listEmployee.BackColor = System.Drawing.SystemColors.Window;
			this.gridLayoutManager1.SetColumnKey(this.listEmployee, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listEmployee, 6);
			this.listEmployee.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.listEmployee.DocumentClass = "Adf.Employee";
			this.listEmployee.Name = "listEmployee";
			this.listEmployee.ReadOnly = true;
			this.listEmployee.RowFilter = "([Own]=1 OR [UserID] IS NOT NULL) AND [State]=1";
			this.gridLayoutManager1.SetRowKey(this.listEmployee, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.listEmployee, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// pictureButtonPerson
			// 
			this.gridLayoutManager1.SetColumnKey(this.pictureButtonPerson, "columnDefinition1");
			resources.ApplyResources(this.pictureButtonPerson, "pictureButtonPerson");
			this.pictureButtonPerson.Name = "pictureButtonPerson";
			this.gridLayoutManager1.SetRowKey(this.pictureButtonPerson, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.pictureButtonPerson, Garrotro.Adf.UI.Stretch.Horizontal);
			this.pictureButtonPerson.Click += new System.EventHandler(this.pictureButtonPerson_Click);
			// 
			// comboQualificationID
			// 
			this.gridLayoutManager1.SetAlignment(this.comboQualificationID, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboQualificationID, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.comboQualificationID, 5);
			this.comboQualificationID.DisplayMember = "Name";
			resources.ApplyResources(this.comboQualificationID, "comboQualificationID");
			this.comboQualificationID.ItemSource = "Qualification";
			this.comboQualificationID.Name = "comboQualificationID";
			this.gridLayoutManager1.SetRowKey(this.comboQualificationID, "rowDefinition3");
			this.comboQualificationID.SelectedIndex = -1;
			this.comboQualificationID.ShowOpenButton = false;
			this.comboQualificationID.Sort = "Name ASC";
			this.gridLayoutManager1.SetStretch(this.comboQualificationID, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboQualificationID.ValueMember = "ID";
			this.comboQualificationID.ValueChanged += new System.EventHandler(this.comboFileAs_Enter);
			// 
			// labelCostCenter
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCostCenter, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCostCenter, "labelCostCenter");
			this.gridLayoutManager1.SetColumnKey(this.labelCostCenter, "columnDefinition1");
			this.labelCostCenter.Name = "labelCostCenter";
			this.gridLayoutManager1.SetRowKey(this.labelCostCenter, "rowDefinition3");
			// 
			// checkApprover
			// 
			resources.ApplyResources(this.checkApprover, "checkApprover");
			this.checkApprover.BackColor = System.Drawing.Color.Transparent;
			this.checkApprover.Name = "checkApprover";
			this.gridLayoutManager1.SetRowKey(this.checkApprover, "rowDefinition9");
			this.gridLayoutManager1.SetColumnKey(this.checkApprover, "columnDefinition5");
			// 
			// checkAdministrator
			// 
			this.gridLayoutManager1.SetAlignment(this.checkAdministrator, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkAdministrator, "checkAdministrator");
			this.checkAdministrator.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkAdministrator, "columnDefinition1");
			this.checkAdministrator.Name = "checkAdministrator";
			this.gridLayoutManager1.SetRowKey(this.checkAdministrator, "rowDefinition9");
			// 
			// numericStandardRate
			// 
			this.gridLayoutManager1.SetAlignment(this.numericStandardRate, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericStandardRate.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericStandardRate, "columnDefinition2");
			this.numericStandardRate.IsNull = false;
			resources.ApplyResources(this.numericStandardRate, "numericStandardRate");
			this.numericStandardRate.Name = "numericStandardRate";
			this.numericStandardRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.gridLayoutManager1.SetRowKey(this.numericStandardRate, "rowDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.numericStandardRate, 2);
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separator2
			// 
			this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator2, 7);
			resources.ApplyResources(this.separator2, "separator2");
			this.separator2.Name = "separator2";
			this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericOvertimeRate
			// 
			this.gridLayoutManager1.SetAlignment(this.numericOvertimeRate, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericOvertimeRate.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericOvertimeRate, "columnDefinition2");
			this.numericOvertimeRate.IsNull = false;
			resources.ApplyResources(this.numericOvertimeRate, "numericOvertimeRate");
			this.numericOvertimeRate.Name = "numericOvertimeRate";
			this.numericOvertimeRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.gridLayoutManager1.SetRowKey(this.numericOvertimeRate, "rowDefinition7");
			this.gridLayoutManager1.SetColumnSpan(this.numericOvertimeRate, 2);
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition6");
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition7");
			// 
			// comboFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.comboFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboFileAs, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.comboFileAs, 5);
			this.comboFileAs.DropDownWidth = 301;
			resources.ApplyResources(this.comboFileAs, "comboFileAs");
			this.comboFileAs.MaxLength = 32767;
			this.comboFileAs.Name = "comboFileAs";
			this.gridLayoutManager1.SetRowKey(this.comboFileAs, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.comboFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboFileAs.Enter += new System.EventHandler(this.comboFileAs_Enter);
			// 
			// labelCurrency1
			// 
			resources.ApplyResources(this.labelCurrency1, "labelCurrency1");
			this.labelCurrency1.Name = "labelCurrency1";
			this.gridLayoutManager1.SetRowKey(this.labelCurrency1, "rowDefinition6");
			this.gridLayoutManager1.SetColumnKey(this.labelCurrency1, "columnDefinition5");
			// 
			// labelCurrency2
			// 
			resources.ApplyResources(this.labelCurrency2, "labelCurrency2");
			this.labelCurrency2.Name = "labelCurrency2";
			this.gridLayoutManager1.SetRowKey(this.labelCurrency2, "rowDefinition7");
			this.gridLayoutManager1.SetColumnKey(this.labelCurrency2, "columnDefinition5");
			// 
			// listProject
			// 
			this.listProject.AutoCompleteList = "OwnProjects";
			this.gridLayoutManager1.SetAlignment(this.listProject, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.listProject, "listProject");
			this.listProject.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
			this.gridLayoutManager1.SetColumnKey(this.listProject, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listProject, 6);
			this.listProject.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.listProject.DocumentClass = "Pjm5.Project";
			this.listProject.Name = "listProject";
			this.listProject.RowFilter = "[State] = 2";
			this.gridLayoutManager1.SetRowKey(this.listProject, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.listProject, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// pictureButtonProject
			// 
			this.gridLayoutManager1.SetColumnKey(this.pictureButtonProject, "columnDefinition1");
			resources.ApplyResources(this.pictureButtonProject, "pictureButtonProject");
			this.pictureButtonProject.Name = "pictureButtonProject";
			this.gridLayoutManager1.SetRowKey(this.pictureButtonProject, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.pictureButtonProject, Garrotro.Adf.UI.Stretch.Horizontal);
			this.pictureButtonProject.Click += new System.EventHandler(this.pictureButtonProject_Click);
			// 
			// checkManager
			// 
			this.gridLayoutManager1.SetAlignment(this.checkManager, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkManager, "checkManager");
			this.checkManager.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkManager, "columnDefinition7");
			this.checkManager.Name = "checkManager";
			this.gridLayoutManager1.SetRowKey(this.checkManager, "rowDefinition3");
			// 
			// checkRateVisible
			// 
			resources.ApplyResources(this.checkRateVisible, "checkRateVisible");
			this.checkRateVisible.BackColor = System.Drawing.Color.Transparent;
			this.checkRateVisible.Name = "checkRateVisible";
			this.gridLayoutManager1.SetRowKey(this.checkRateVisible, "rowDefinition6");
			this.gridLayoutManager1.SetColumnKey(this.checkRateVisible, "columnDefinition7");
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
																									  this.columnDefinition1,
																									  this.columnDefinition2,
																									  this.columnDefinition3,
																									  this.columnDefinition4,
																									  this.columnDefinition5,
																									  this.columnDefinition6,
																									  this.columnDefinition7});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
																								  this.rowDefinition1,
																								  this.rowDefinition2,
																								  this.rowDefinition3,
																								  this.rowDefinition4,
																								  this.rowDefinition5,
																								  this.rowDefinition6,
																								  this.rowDefinition7,
																								  this.rowDefinition8,
																								  this.rowDefinition9,
																								  this.rowDefinition11,
																								  this.rowDefinition10});
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Auto);
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Auto);
			this.rowDefinition1.Key = "rowDefinition1";
			this.rowDefinition2.Key = "rowDefinition2";
			this.rowDefinition3.Key = "rowDefinition3";
			this.rowDefinition4.Key = "rowDefinition4";
			this.rowDefinition5.Key = "rowDefinition5";
			this.rowDefinition6.Key = "rowDefinition6";
			this.rowDefinition7.Key = "rowDefinition7";
			this.rowDefinition8.Key = "rowDefinition8";
			this.rowDefinition9.Key = "rowDefinition9";
			this.rowDefinition10.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Auto);
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// checkAlwaysUseRate
			// 
			resources.ApplyResources(this.checkAlwaysUseRate, "checkAlwaysUseRate");
			this.checkAlwaysUseRate.BackColor = System.Drawing.Color.Transparent;
			this.checkAlwaysUseRate.Name = "checkAlwaysUseRate";
			this.gridLayoutManager1.SetRowKey(this.checkAlwaysUseRate, "rowDefinition7");
			this.gridLayoutManager1.SetColumnKey(this.checkAlwaysUseRate, "columnDefinition7");
			// 
			// checkBoxEqualFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.checkBoxEqualFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkBoxEqualFileAs, "checkBoxEqualFileAs");
			this.checkBoxEqualFileAs.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkBoxEqualFileAs, "columnDefinition7");
			this.checkBoxEqualFileAs.Name = "checkBoxEqualFileAs";
			this.gridLayoutManager1.SetRowKey(this.checkBoxEqualFileAs, "rowDefinition4");
			this.checkBoxEqualFileAs.CheckedChanged += new System.EventHandler(this.checkBoxEqualFileAs_CheckedChanged);
			// 
			// rowDefinition11
			// 
			this.rowDefinition11.Key = "rowDefinition11";
			// 
			// checkBoxFinanceManager
			// 
			this.checkBoxFinanceManager.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.checkBoxFinanceManager, "checkBoxFinanceManager");
			this.checkBoxFinanceManager.Name = "checkBoxFinanceManager";
			this.gridLayoutManager1.SetRowKey(this.checkBoxFinanceManager, "rowDefinition11");
			// 
			// Assignment
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CommonFieldsVisible = false;
			this.Controls.Add(this.checkBoxFinanceManager);
			this.Controls.Add(this.checkBoxEqualFileAs);
			this.Controls.Add(this.checkAlwaysUseRate);
			this.Controls.Add(this.checkRateVisible);
			this.Controls.Add(this.checkManager);
			this.Controls.Add(this.listProject);
			this.Controls.Add(this.pictureButtonProject);
			this.Controls.Add(this.labelCurrency2);
			this.Controls.Add(this.labelCurrency1);
			this.Controls.Add(this.comboFileAs);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericOvertimeRate);
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.numericStandardRate);
			this.Controls.Add(this.checkAdministrator);
			this.Controls.Add(this.checkApprover);
			this.Controls.Add(this.comboQualificationID);
			this.Controls.Add(this.labelCostCenter);
			this.Controls.Add(this.listEmployee);
			this.Controls.Add(this.pictureButtonPerson);
			this.Name = "Assignment";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.pictureButtonPerson, 0);
			this.Controls.SetChildIndex(this.listEmployee, 0);
			this.Controls.SetChildIndex(this.labelCostCenter, 0);
			this.Controls.SetChildIndex(this.comboQualificationID, 0);
			this.Controls.SetChildIndex(this.checkApprover, 0);
			this.Controls.SetChildIndex(this.checkAdministrator, 0);
			this.Controls.SetChildIndex(this.numericStandardRate, 0);
			this.Controls.SetChildIndex(this.separator1, 0);
			this.Controls.SetChildIndex(this.separator2, 0);
			this.Controls.SetChildIndex(this.numericOvertimeRate, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.comboFileAs, 0);
			this.Controls.SetChildIndex(this.labelCurrency1, 0);
			this.Controls.SetChildIndex(this.labelCurrency2, 0);
			this.Controls.SetChildIndex(this.pictureButtonProject, 0);
			this.Controls.SetChildIndex(this.listProject, 0);
			this.Controls.SetChildIndex(this.checkManager, 0);
			this.Controls.SetChildIndex(this.checkRateVisible, 0);
			this.Controls.SetChildIndex(this.checkAlwaysUseRate, 0);
			this.Controls.SetChildIndex(this.checkBoxEqualFileAs, 0);
			this.Controls.SetChildIndex(this.checkBoxFinanceManager, 0);
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The chosen qualification, read as an int, narrows the employee dialog. Setting
		/// listEmployee.Value on OK raises its ValueChanged, which refreshes the display name and
		/// qualification. Errors are shown, not rethrown.
		/// </summary>
		private void pictureButtonPerson_Click(object sender, EventArgs e)
		{
			try
			{
				using (EmployeeSingleSelectorDialog dlg = new EmployeeSingleSelectorDialog())
				{
					if (comboQualificationID.Value != DBNull.Value)
						dlg.QualificationId = (int)comboQualificationID.Value;

					if (dlg.ShowDialog(this) == DialogResult.OK)
						listEmployee.Value = dlg.SelectedItem.ID;
				}
			}
			catch (Exception ex)
			{
				Adf.App.ShowError(ex);
			}
		}

		private void pictureButtonProject_Click(object sender, EventArgs e)
		{
			try
			{
				using (ProjectSelectorDialog dlg = new ProjectSelectorDialog())
				{
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						listProject.Value = dlg.SelectedItem.ID;
						// Currency is set before SetQualificationRate because the rate lookup
						// filters on currencyCode.
						SetCurrencyCode(dlg.SelectedItem.ID);
						SetQualificationRate();
						// A project type other than 1 always hides the rates; type 1 follows the
						// permission result from PreInitialize.
						if ((int)GetProjectInfo(dlg.SelectedItem.ID)["ProjectTypeID"] != 1)
						{
							HideRatesSection(true);
						}
						else
						{
							HideRatesSection(!financeSectionEnabled);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Adf.App.ShowError(ex);
			}
		}

		/// <summary>
		/// One-row cache of project info, reused while the requested ID matches its ID column.
		/// </summary>
		private DataRow projectInfo;

		/// <summary>
		/// Returns null for DBNull and reloads only when the ID differs from the cached row. If
		/// loading fails, the error is shown and the previously cached row, which may be null, is
		/// returned.
		/// </summary>
		private DataRow GetProjectInfo(object value)
		{
			if (value == DBNull.Value)
				return null;

			if (projectInfo == null || !projectInfo["ID"].Equals(value))
				try
				{
					// The stored procedure gets the project ID, and the first row of its first
					// table becomes the cache.
					DataSet data = Adf.App.DataManager.ExecuteDataSet("pjm5ProjectGetInfo", 
						value);
					projectInfo = data.Tables[0].Rows[0];
				}
				catch (Exception ex)
				{
					Adf.App.ShowError(ex);
				}

			return projectInfo;
		}

		private void SetCurrencyCode(int projectID)
		{
			// Both currency labels, beside the standard and overtime rates, show the same code.
			currencyCode = GetProjectInfo(projectID)["CurrencyCode"];
			labelCurrency1.Text = labelCurrency2.Text = currencyCode.ToString();
		}

		/// <summary>
		/// If the assignment has MsResource rows then its
		/// rates and comment are read-only.
		/// </summary>
		private void SetLayout()
		{
			if (DataSource.DataSet.Tables["MsResource"].Rows.Count > 0)
			{
				numericStandardRate.ReadOnly = numericOvertimeRate.ReadOnly = true;
				textComments.ReadOnly = true;
				checkAlwaysUseRate.Enabled = false;
			}
			else
			{
				numericStandardRate.ReadOnly = numericOvertimeRate.ReadOnly = false;
				textComments.ReadOnly = false;
				checkAlwaysUseRate.Enabled = true;
			}
		}

		/// <summary>
		/// Runs before base.PreInitialize, so the project lock, currency and qualification filter
		/// are in place before the base initialisation.
		/// </summary>
		protected override void PreInitialize()
		{
			// A project can be chosen only while the record has none; once set, the reference is
			// read-only.
			pictureButtonProject.Enabled = (DataSource["ProjectID"] == DBNull.Value);
			listProject.ReadOnly = !pictureButtonProject.Enabled;
			

			if ((DataSource["ProjectID"]) != DBNull.Value)
			{
				SetCurrencyCode((int)DataSource["ProjectID"]);
				if ((int)GetProjectInfo(DataSource["ProjectID"])["ProjectTypeID"] != 1)
				{
					this.HideRatesSection(true);
					checkBoxFinanceManager.Visible = false;
				}
			}

			// Active qualifications plus the record's own. For QualificationID 7 the filter is
			// "[State]=1 OR [ID]=7", so an existing assignment still shows an inactive
			// qualification.
			string filter = "[State]=1";
			if (DataSource["QualificationID"] != DBNull.Value)
			{
				filter += string.Format(" OR [ID]={0}", DataSource["QualificationID"]);
			}
			this.comboQualificationID.RowFilter = filter;
			
			base.PreInitialize();
			// Assistant access needs both the Assistant and EditAssignment rights.
			bool AssistantAccess = Adf.Security.User.Current.HasAccess("Assistant") && Adf.Security.User.Current.HasAccess("EditAssignment");
			bool viewFinance = Adf.Security.User.Current.HasAccess("ViewFinance");
			bool viewAllFinance = Adf.Security.User.Current.HasAccess("ViewAllFinance");
			bool isManager = false;

			Object projectManagerID;
			Object resourceID;
			if ((DataSource["ProjectID"]) != DBNull.Value)
			{
				// The current employee counts as manager only when both IDs are present and equal
				// as ints.
				projectManagerID = App.ComboDataSources.LookUp("ProjectAll", "ManagerID", "ID = " + DataSource["ProjectID"]);
				resourceID = ProjectMate.Data.Utils.GetCurrentEmployeeID();
				if (projectManagerID != DBNull.Value  && resourceID != DBNull.Value)
				{
					isManager = ((int)projectManagerID == (int)resourceID);
				}
				else
				{
					isManager = false;
				}
			}
			bool enableFinanceSection = (false);
			// Rates show for ViewAllFinance, for the project's manager, or for ViewFinance
			// combined with assistant access.
			if (viewAllFinance || isManager || (viewFinance && AssistantAccess))
			{
				enableFinanceSection = true;
			}
			financeSectionEnabled = enableFinanceSection;
			if (!(enableFinanceSection))
			{
				this.HideRatesSection(true);
			}
			
            // These casts need the ManagerAssistant, FinanceManager and CanManageFinance columns
            // to hold booleans.
            bool managerAssistant = (bool)(DataSource["ManagerAssistant"]);
            checkApprover.Enabled = !(managerAssistant);
            checkAdministrator.Enabled = !(managerAssistant);

			// Finance manager can be granted only when it is not already set and CanManageFinance
			// is true.
			checkBoxFinanceManager.Enabled = !(bool)(DataSource["FinanceManager"]) && (bool)(DataSource["CanManageFinance"]);
		}


		/// <summary>
		/// Rows 5 to 7 become Auto-sized so they shrink when their controls are hidden; passing
		/// false shows the controls again.
		/// </summary>
		private void HideRatesSection(bool hide)
		{
			rowDefinition5.Height = GridLength.Auto;
			rowDefinition6.Height = GridLength.Auto;
			rowDefinition7.Height = GridLength.Auto;
			separator1.Visible = !hide;
			numericOvertimeRate.Visible = !hide;
			numericStandardRate.Visible = !hide;
			checkAlwaysUseRate.Visible = !hide;
			checkRateVisible.Visible = !hide;
			label1.Visible = !hide;
			label2.Visible = !hide;
			labelCurrency1.Visible = !hide;
			labelCurrency2.Visible = !hide;
		}

		/// <summary>
		/// A display name typed to differ from the employee's FileAs clears the "same as employee"
		/// box and marks the document dirty.
		/// </summary>
		private void comboFileAs_TextChanged(object sender, EventArgs e)
		{
			if (comboFileAs.Text != listEmployee.FileAs)
			{
				checkBoxEqualFileAs.Checked = false;
				Dirty = true;
			}
		}

		/// <summary>
		/// For new records only: the rate-visible box comes from the session parameter (default
		/// false), then the employee's qualification and its rates are filled in.
		/// </summary>
		protected override void PostInitialize()
		{
			if (DataSource.State == DataItemState.Added)
			{
				// prepopulate user setting when adding an assignment
				try
				{
					checkRateVisible.Checked = (bool)App.Session.GetParameterValue("Pjm5", "ShowRateInTimeEntry", false);

					RefreshQualificationEmployee();
					SetQualificationRate();
				}
				catch (Exception ex)
				{
					Adf.App.ShowError(ex);
				}
			}
			base.PostInitialize();
			SetLayout();
			// Attached after base.PostInitialize, so text set during loading does not reach
			// comboFileAs_TextChanged.
			this.comboFileAs.TextChanged += new EventHandler(comboFileAs_TextChanged);
            
		}

		/// <summary>
		/// Copies the employee's FileAs into the display name only while the box is checked;
		/// unchecking leaves the text alone.
		/// </summary>
		private void SetAssignmentFileAs()
		{
			if (checkBoxEqualFileAs.Checked)
			{
				comboFileAs.Text = listEmployee.FileAs;
			}
		}

		private void listEmployee_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Detached so the programmatic text changes below neither uncheck the box nor mark
				// the document dirty; reattached at the end.
				this.comboFileAs.TextChanged -= new EventHandler(comboFileAs_TextChanged);

				// because of the "live" DocumentReference that may not start as null 
				// in add, need to explicitly set to DBNull.Value
				if (DataSource.State == DataItemState.Added && 
					DataSource["EmployeeID"] != DBNull.Value &&
					listEmployee.Value == DBNull.Value)
				{
					DataSource["EmployeeID"] = DBNull.Value;
				}
				// The list is rebuilt first, then the qualification defaults from the employee,
				// then the name is copied if the box is checked.
				RefreshFileAsCombo();
				RefreshQualificationEmployee();
				SetAssignmentFileAs();
				
				this.comboFileAs.TextChanged += new EventHandler(comboFileAs_TextChanged);

			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		/// <summary>
		/// Takes the employee's own qualification only when none is chosen yet, so a user's choice
		/// is not overwritten.
		/// </summary>
		private void RefreshQualificationEmployee()
		{
			if (comboQualificationID.Value == DBNull.Value && listEmployee.Value != DBNull.Value)
			{
				IDataItem employee = Adf.App.DocumentManager.Documents["Adf.Employee"].GetByID(listEmployee.Value);
				comboQualificationID.Value = employee["QualificationID"];
			}
		}

		/// <summary>
		/// Rebuilds the display-name choices. With FileAs "A" and qualification "Q" the items are
		/// "A", "A (Q)" and "Q (A)". Without an employee the item is just "Q". Non-empty earlier
		/// text not in the list is kept as an extra item.
		/// </summary>
		private void RefreshFileAsCombo()
		{
			string oldValue = comboFileAs.Text;
			comboFileAs.Items.Clear();

			if (listEmployee.Value != DBNull.Value)
			{
				string fileAs = listEmployee.FileAs;

				comboFileAs.Items.Add(fileAs);

				if (comboQualificationID.Value != DBNull.Value)
				{
					comboFileAs.Items.Add(string.Format("{0} ({1})", fileAs, comboQualificationID.Text));
					comboFileAs.Items.Add(string.Format("{1} ({0})", fileAs, comboQualificationID.Text));
				}

				if (oldValue.Length > 0 && !comboFileAs.Items.Contains(oldValue))
				{
					comboFileAs.Items.Add(oldValue);
				}
			}
			else
			{
				if (comboQualificationID.Value != DBNull.Value)
				{
					comboFileAs.Items.Add(string.Format("{0}", comboQualificationID.Text));
				}

				if (oldValue.Length > 0 && !comboFileAs.Items.Contains(oldValue))
				{
					comboFileAs.Items.Add(oldValue);
				}
				
			}

			// Empty text is replaced by the first choice; existing text is never replaced here.
			if (oldValue.Length <= 0 && comboFileAs.Items.Count > 0)
			{
				comboFileAs.Text = comboFileAs.Items[0].ToString();
			}
		}

		/// <summary>
		/// Also wired in the designer to the qualification's ValueChanged, so the choices rebuild
		/// on focus and on qualification change.
		/// </summary>
		private void comboFileAs_Enter(object sender, EventArgs e)
		{
			try
			{
				RefreshFileAsCombo();
			}
			catch (Exception ex)
			{
				Adf.App.ShowError(ex);
			}
		}

		private void SetQualificationRate()
		{
			// Skipped when MsResource rows exist, matching the read-only rates set by SetLayout.
			if (comboQualificationID.Value != DBNull.Value && DataSource.DataSet.Tables["MsResource"].Rows.Count == 0)
			{
				Guid classGuid = App.DocumentManager.GetClassGuid("Pjm5.Qualification");
				IDataItem qual = App.DocumentManager.Documents[classGuid].GetByID(comboQualificationID.Value);

				// Apostrophes in the code are doubled for the filter expression. Only current rows
				// count, and the first match wins.
				DataView rates = new DataView(qual.DataSet.Tables["QualificationRate"],
					string.Format("[CurrencyCode]='{0}'", currencyCode.ToString().Replace("'", "''")), string.Empty, DataViewRowState.CurrentRows);
				if (rates.Count > 0)
				{
					DataRowView rate = rates[0];
					numericStandardRate.Value = rate["Standard"];
					numericOvertimeRate.Value = rate["Overtime"];
				}
				else
				{
					// No rate for this currency resets both rates to 0.
					numericStandardRate.Value = 0;
					numericOvertimeRate.Value = 0;
				}
			}			
		}

		private void comboQualificationID_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				SetQualificationRate();
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		/// <summary>
		/// The employee can be picked only once a project is set. A new record that arrived with an
		/// employee but no project keeps the employee locked.
		/// </summary>
		protected override void OnUpdateUI()
		{
			base.OnUpdateUI ();
			
			bool isProjectAssigned = (listProject.Value != DBNull.Value);

			// The qualification follows the frame's read-only state on every UI update.
			comboQualificationID.ReadOnly = ParentFrame.ReadOnly;

			if (DataSource.State == DataItemState.Added &&
				DataSource["EmployeeID"] != DBNull.Value &&
				!(isProjectAssigned))
			{
				pictureButtonPerson.Enabled = false;
				listEmployee.ReadOnly = true;
			}
			else
			{
				pictureButtonPerson.Enabled = isProjectAssigned;
				listEmployee.ReadOnly = !(isProjectAssigned);
			}


		}

		private void checkBoxEqualFileAs_CheckedChanged(object sender, EventArgs e)
		{
			SetAssignmentFileAs();
		}
	}
}
