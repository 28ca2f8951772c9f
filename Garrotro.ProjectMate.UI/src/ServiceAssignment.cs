/*
 * Loads a service assignment's linked project (or template) and service into two lists, copies the
 * contract currency and VAT flag, and for a new record pulls the service's price in that currency.
 * OnDataSourceChanged enables the price editors by record state and calls SetPaymentTerm, which
 * switches between a single price and a per-hour price or rate multiplier. PostInitialize selects
 * the radio, fills the planned and actual budget and man-hour figures, and sets the time entry
 * command's visibility. The price, multiplier and radio handlers each unwire all events while
 * writing the opposite editor, so a price and a rate multiplier cancel each other without looping.
 * _applyVAT is set from the contract and read by SetServicePrice and SetPaymentTerm, so the
 * contract must be loaded before either uses it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Properties;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Garrotro.Adf.CommandBars;
using Garrotro.ProjectMate;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Edits a service assignment on a project or template. The layout and the saved fields depend
	/// on the service payment term, and the planned versus actual budget and man-hour figures
	/// depend on the session parameters.
	/// </summary>
	public sealed class ServiceAssignment : Garrotro.Adf.UI.DocumentBaseControl
	{
		#region Fields

		/// <summary>
		/// Copied from App.Session.AdvancedTimeExpenseform in PreInitialize. PostInitialize uses it
		/// to decide whether the time entry command is visible.
		/// </summary>
		private bool _advancedForm = false;

		#endregion Fields

		#region Constructeurs								
			
		public ServiceAssignment()
		{
			this.InitializeComponent();

			// At 120 DPI, the bottom margin of textComments becomes 3 instead of 2. This runs
			// after InitializeComponent, so it overrides the designer value.
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
			{
							// Only exactly 120 matches. At any other DPI the designer margin of
							// (0, 2, 0, 2) stays.
							if (g.DpiX == 120)
				{
					gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 3));
				}
			}

		}

		#endregion Constructeurs

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		#region Control Variables

		/// <summary>
		/// Read-only in the designer, so its content changes only through PreInitialize and
		/// buttonProject_Click. listProject_TextChanged uses only its first item.
		/// </summary>
		private Garrotro.Adf.UI.TextListBox listProject;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonProject;
		private Garrotro.Adf.UI.TextListBox listService;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonService;
		private Garrotro.Adf.UI.Separator separator1;
		/// <summary>
		/// Per-hour price editor shown under the rate payment term. numericPrice is the single
		/// price editor for other terms, and the Price property writes both.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericPrice1;
		private System.ComponentModel.IContainer components;

		private Label labelCurrency1;
		private GridLayoutManager			gridLayoutManager1;
		private ColumnDefinition			columnDefinition1;
		private ColumnDefinition			columnDefinition2;
		private ColumnDefinition			columnDefinition3;
		private ColumnDefinition			columnDefinition4;
		private ColumnDefinition			columnDefinition5;
		private ColumnDefinition			columnDefinition6;
		private ColumnDefinition			columnDefinition7;
		private RowDefinition				rowDefinition1;
		private RowDefinition				rowService;
		private RowDefinition				rowDefinition3;
		private RowDefinition				rowDefinition4;
		private RowDefinition				rowDefinition5;
		private RowDefinition				rowDefinition6;
		private RowDefinition				rowDefinition7;
		private RowDefinition				rowDefinition8;
		private RowDefinition				rowServiceType;
		private RowDefinition				rowDefinition10;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioRate;
		/// <summary>
		/// Holds four decimal digits. A null value means the assignment is priced by numericPrice1
		/// instead of by a multiplier.
		/// </summary>
		private NumericEditEx				numericRateMultiplier;
		private ColumnDefinition			columnDefinition8;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioPrice1;
		private Label						labelCurrency;
		private NumericEditEx				numericPrice;
		private Label						labelPrice;
		private System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.DropDownList comboServiceType;
		private Garrotro.Adf.UI.RowDefinition rowManHour;
        private System.Windows.Forms.Label labelBudgetCurrency;
        private Garrotro.Adf.UI.NumericEditEx actualBudgetControl;
        private System.Windows.Forms.Label ActBudLabel;
        /// <summary>
        /// Actual man-hours. Its text form is copied into MHLabel, and its value is divided by
        /// manHourControl for PercentMH.
        /// </summary>
        private Garrotro.Adf.UI.DurationControl actualManHourControl;
        private System.Windows.Forms.Label ActMHLabel;
        private Garrotro.Adf.UI.DurationControl manHourControl;
        private System.Windows.Forms.Label manHourLabel;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition9;
		private Garrotro.Adf.UI.RowDefinition rowBudget;
        private System.Windows.Forms.Label budgetLabel;
        private Garrotro.Adf.UI.NumericEditEx budgetControl;
        /// <summary>
        /// Despite its name this is a read-only text box. PostInitialize fills it from
        /// actualManHourControl.ToString().
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.TextBoxEx MHLabel;
        /// <summary>
        /// Read-only. ShowBudgetAndManHour writes either a percentage or the NA resource text.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.TextBoxEx PercentBudget;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx PercentMH;
		private RowDefinition rowDefinition2;
		private Separator separator4;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkVATIsIncluded;
        /// <summary>
        /// Set from the contract's ApplyVAT in PreInitialize and buttonProject_Click. While false,
        /// checkVATIsIncluded is hidden and unchecked, so the price without VAT is used.
        /// </summary>
        private bool _applyVAT;
		#endregion

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceAssignment));
            this.listProject = new Garrotro.Adf.UI.TextListBox();
            this.buttonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listService = new Garrotro.Adf.UI.TextListBox();
            this.buttonService = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.numericPrice1 = new Garrotro.Adf.UI.NumericEditEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.labelCurrency1 = new System.Windows.Forms.Label();
            this.checkVATIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowService = new Garrotro.Adf.UI.RowDefinition();
            this.rowServiceType = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowManHour = new Garrotro.Adf.UI.RowDefinition();
            this.rowBudget = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.radioRate = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.numericRateMultiplier = new Garrotro.Adf.UI.NumericEditEx();
            this.numericPrice = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.radioPrice1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.labelPrice = new System.Windows.Forms.Label();
            this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.labelBudgetCurrency = new System.Windows.Forms.Label();
            this.actualBudgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.ActBudLabel = new System.Windows.Forms.Label();
            this.actualManHourControl = new Garrotro.Adf.UI.DurationControl();
            this.ActMHLabel = new System.Windows.Forms.Label();
            this.manHourControl = new Garrotro.Adf.UI.DurationControl();
            this.manHourLabel = new System.Windows.Forms.Label();
            this.budgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.budgetLabel = new System.Windows.Forms.Label();
            this.MHLabel = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.PercentMH = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.PercentBudget = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition3");
            // 
            // textComments
            // 
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 9);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Fill);

            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 7);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 

            resources.ApplyResources(this.listContacts, "listContacts");
            // 
            // listCategories
            // 

            resources.ApplyResources(this.listCategories, "listCategories");
            // 
            // buttonCategories
            // 

            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            // 
            // buttonContacts
            // 

            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            // 
            // listProject
            // 
            this.gridLayoutManager1.SetAlignment(this.listProject, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.listProject, "listProject");
            this.listProject.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLayoutManager1.SetColumnKey(this.listProject, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listProject, 7);
            this.listProject.Name = "listProject";
            this.listProject.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listProject, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.listProject, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonProject
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonProject, "columnDefinition1");
            resources.ApplyResources(this.buttonProject, "buttonProject");
            this.buttonProject.Name = "buttonProject";
            this.gridLayoutManager1.SetRowKey(this.buttonProject, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.buttonProject, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
            // 
            // listService
            // 
            this.gridLayoutManager1.SetAlignment(this.listService, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.listService, "listService");
            this.gridLayoutManager1.SetColumnKey(this.listService, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listService, 7);
            this.listService.Name = "listService";
            this.gridLayoutManager1.SetRowKey(this.listService, "rowService");
            this.gridLayoutManager1.SetStretch(this.listService, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonService
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonService, "columnDefinition1");
            resources.ApplyResources(this.buttonService, "buttonService");
            this.buttonService.Name = "buttonService";
            this.gridLayoutManager1.SetRowKey(this.buttonService, "rowService");
            this.gridLayoutManager1.SetStretch(this.buttonService, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonService.Click += new System.EventHandler(this.buttonService_Click);
            // 
            // numericPrice1
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPrice1, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericPrice1.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericPrice1, "columnDefinition2");
            this.numericPrice1.IsNull = true;
            resources.ApplyResources(this.numericPrice1, "numericPrice1");
            this.numericPrice1.Name = "numericPrice1";
            this.numericPrice1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericPrice1, "rowDefinition7");
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 9);
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetMargin(this.separator1, new Garrotro.Adf.UI.Thickness(0, 2, 2, 2));
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelCurrency1
            // 
            this.gridLayoutManager1.SetAlignment(this.labelCurrency1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurrency1, "labelCurrency1");
            this.gridLayoutManager1.SetColumnKey(this.labelCurrency1, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.labelCurrency1, 3);
            this.labelCurrency1.Name = "labelCurrency1";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency1, "rowDefinition7");
            // 
            // checkVATIsIncluded
            // 
            this.gridLayoutManager1.SetAlignment(this.checkVATIsIncluded, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkVATIsIncluded, "checkVATIsIncluded");
            this.gridLayoutManager1.SetColumnKey(this.checkVATIsIncluded, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.checkVATIsIncluded, 2);
            this.checkVATIsIncluded.Name = "checkVATIsIncluded";
            this.gridLayoutManager1.SetRowKey(this.checkVATIsIncluded, "rowDefinition6");
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition8,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7,
            this.columnDefinition9});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowService,
            this.rowServiceType,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition2,
            this.rowManHour,
            this.rowBudget,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition10});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(92, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(30, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(120, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(30, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowService
            // 
            this.rowService.Key = "rowService";
            // 
            // rowServiceType
            // 
            this.rowServiceType.Key = "rowServiceType";
            // 
            // rowDefinition3
            // 
            this.rowDefinition3.Key = "rowDefinition3";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowManHour
            // 
            this.rowManHour.Key = "rowManHour";
            // 
            // rowBudget
            // 
            this.rowBudget.Key = "rowBudget";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // radioRate
            // 
            this.gridLayoutManager1.SetAlignment(this.radioRate, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.radioRate, "radioRate");
            this.gridLayoutManager1.SetColumnKey(this.radioRate, "columnDefinition1");
            this.radioRate.Name = "radioRate";
            this.gridLayoutManager1.SetRowKey(this.radioRate, "rowDefinition8");
            this.radioRate.UseVisualStyleBackColor = true;
            // 
            // numericRateMultiplier
            // 
            this.gridLayoutManager1.SetAlignment(this.numericRateMultiplier, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericRateMultiplier.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericRateMultiplier, "columnDefinition2");
            this.numericRateMultiplier.DecimalDigits = 4;
            this.numericRateMultiplier.IsNull = false;
            resources.ApplyResources(this.numericRateMultiplier, "numericRateMultiplier");
            this.numericRateMultiplier.Name = "numericRateMultiplier";
            this.numericRateMultiplier.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericRateMultiplier, "rowDefinition8");
            // 
            // numericPrice
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPrice, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericPrice.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericPrice, "columnDefinition2");
            this.numericPrice.IsNull = true;
            resources.ApplyResources(this.numericPrice, "numericPrice");
            this.numericPrice.Name = "numericPrice";
            this.numericPrice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericPrice, "rowDefinition6");
            // 
            // labelCurrency
            // 
            this.gridLayoutManager1.SetAlignment(this.labelCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurrency, "labelCurrency");
            this.gridLayoutManager1.SetColumnKey(this.labelCurrency, "columnDefinition3");
            this.labelCurrency.Name = "labelCurrency";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency, "rowDefinition6");
            // 
            // radioPrice1
            // 
            this.gridLayoutManager1.SetAlignment(this.radioPrice1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.radioPrice1, "radioPrice1");
            this.gridLayoutManager1.SetColumnKey(this.radioPrice1, "columnDefinition1");
            this.radioPrice1.Name = "radioPrice1";
            this.gridLayoutManager1.SetRowKey(this.radioPrice1, "rowDefinition7");
            this.radioPrice1.UseVisualStyleBackColor = true;
            // 
            // labelPrice
            // 
            this.gridLayoutManager1.SetAlignment(this.labelPrice, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelPrice, "labelPrice");
            this.gridLayoutManager1.SetColumnKey(this.labelPrice, "columnDefinition1");
            this.labelPrice.Name = "labelPrice";
            this.gridLayoutManager1.SetRowKey(this.labelPrice, "rowDefinition6");
            // 
            // comboServiceType
            // 
            this.gridLayoutManager1.SetAlignment(this.comboServiceType, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboServiceType, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.comboServiceType, 7);
            this.comboServiceType.DisplayMember = "Name";
            resources.ApplyResources(this.comboServiceType, "comboServiceType");
            this.comboServiceType.ItemSource = "ServiceType";
            this.comboServiceType.Name = "comboServiceType";
            this.gridLayoutManager1.SetRowKey(this.comboServiceType, "rowServiceType");
            this.comboServiceType.ShowOpenButton = false;
            this.comboServiceType.Sort = "Name ASC";
            this.comboServiceType.ValueMember = "ID";
            this.gridLayoutManager1.SetStretch(this.comboServiceType, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowServiceType");
            // 
            // labelBudgetCurrency
            // 
            this.gridLayoutManager1.SetAlignment(this.labelBudgetCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelBudgetCurrency, "labelBudgetCurrency");
            this.gridLayoutManager1.SetColumnKey(this.labelBudgetCurrency, "columnDefinition7");
            this.labelBudgetCurrency.Name = "labelBudgetCurrency";
            this.gridLayoutManager1.SetRowKey(this.labelBudgetCurrency, "rowBudget");
            // 
            // actualBudgetControl
            // 
            this.gridLayoutManager1.SetAlignment(this.actualBudgetControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.actualBudgetControl.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.actualBudgetControl, "columnDefinition6");
            this.actualBudgetControl.IsNull = true;
            resources.ApplyResources(this.actualBudgetControl, "actualBudgetControl");
            this.actualBudgetControl.Name = "actualBudgetControl";
            this.actualBudgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.actualBudgetControl.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.actualBudgetControl, "rowBudget");
            this.gridLayoutManager1.SetStretch(this.actualBudgetControl, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // ActBudLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.ActBudLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.ActBudLabel, "ActBudLabel");
            this.gridLayoutManager1.SetColumnKey(this.ActBudLabel, "columnDefinition5");
            this.ActBudLabel.Name = "ActBudLabel";
            this.gridLayoutManager1.SetRowKey(this.ActBudLabel, "rowBudget");
            // 
            // actualManHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.actualManHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.actualManHourControl, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.actualManHourControl, 3);
            resources.ApplyResources(this.actualManHourControl, "actualManHourControl");
            this.actualManHourControl.Name = "actualManHourControl";
            this.gridLayoutManager1.SetRowKey(this.actualManHourControl, "rowDefinition10");
            // 
            // ActMHLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.ActMHLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.ActMHLabel, "ActMHLabel");
            this.gridLayoutManager1.SetColumnKey(this.ActMHLabel, "columnDefinition5");
            this.ActMHLabel.Name = "ActMHLabel";
            this.gridLayoutManager1.SetRowKey(this.ActMHLabel, "rowManHour");
            // 
            // manHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.manHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.manHourControl, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.manHourControl, 2);
            resources.ApplyResources(this.manHourControl, "manHourControl");
            this.manHourControl.Name = "manHourControl";
            this.gridLayoutManager1.SetRowKey(this.manHourControl, "rowManHour");
            // 
            // manHourLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.manHourLabel, System.Drawing.ContentAlignment.TopLeft);
            resources.ApplyResources(this.manHourLabel, "manHourLabel");
            this.gridLayoutManager1.SetColumnKey(this.manHourLabel, "columnDefinition1");
            this.manHourLabel.Name = "manHourLabel";
            this.gridLayoutManager1.SetRowKey(this.manHourLabel, "rowManHour");
            // 
            // budgetControl
            // 
            this.gridLayoutManager1.SetAlignment(this.budgetControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.budgetControl.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.budgetControl, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.budgetControl, 3);
            this.budgetControl.IsNull = true;
            resources.ApplyResources(this.budgetControl, "budgetControl");
            this.budgetControl.Name = "budgetControl";
            this.budgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.budgetControl, "rowBudget");
            this.gridLayoutManager1.SetStretch(this.budgetControl, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // budgetLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.budgetLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.budgetLabel, "budgetLabel");
            this.gridLayoutManager1.SetColumnKey(this.budgetLabel, "columnDefinition1");
            this.budgetLabel.Name = "budgetLabel";
            this.gridLayoutManager1.SetRowKey(this.budgetLabel, "rowBudget");
            // 
            // MHLabel
            // 
            this.gridLayoutManager1.SetColumnKey(this.MHLabel, "columnDefinition6");
            resources.ApplyResources(this.MHLabel, "MHLabel");
            this.MHLabel.Name = "MHLabel";
            this.MHLabel.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.MHLabel, "rowManHour");
            this.gridLayoutManager1.SetStretch(this.MHLabel, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // PercentMH
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentMH, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.PercentMH, "columnDefinition9");
            resources.ApplyResources(this.PercentMH, "PercentMH");
            this.PercentMH.Name = "PercentMH";
            this.PercentMH.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentMH, "rowManHour");
            // 
            // PercentBudget
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentBudget, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.PercentBudget, "columnDefinition9");
            resources.ApplyResources(this.PercentBudget, "PercentBudget");
            this.PercentBudget.Name = "PercentBudget";
            this.PercentBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentBudget, "rowBudget");
            // 
            // separator4
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 9);
            resources.ApplyResources(this.separator4, "separator4");
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // ServiceAssignment
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CommonFieldsVisible = false;
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.PercentBudget);
            this.Controls.Add(this.PercentMH);
            this.Controls.Add(this.MHLabel);
            this.Controls.Add(this.budgetLabel);
            this.Controls.Add(this.budgetControl);
            this.Controls.Add(this.labelBudgetCurrency);
            this.Controls.Add(this.actualBudgetControl);
            this.Controls.Add(this.ActBudLabel);
            this.Controls.Add(this.actualManHourControl);
            this.Controls.Add(this.ActMHLabel);
            this.Controls.Add(this.manHourControl);
            this.Controls.Add(this.manHourLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboServiceType);
            this.Controls.Add(this.labelPrice);
            this.Controls.Add(this.radioPrice1);
            this.Controls.Add(this.labelCurrency);
            this.Controls.Add(this.numericPrice);
            this.Controls.Add(this.numericRateMultiplier);
            this.Controls.Add(this.radioRate);
            this.Controls.Add(this.checkVATIsIncluded);
            this.Controls.Add(this.labelCurrency1);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.numericPrice1);
            this.Controls.Add(this.listService);
            this.Controls.Add(this.buttonService);
            this.Controls.Add(this.listProject);
            this.Controls.Add(this.buttonProject);
            resources.ApplyResources(this, "$this");
            this.Name = "ServiceAssignment";
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.buttonProject, 0);
            this.Controls.SetChildIndex(this.listProject, 0);
            this.Controls.SetChildIndex(this.buttonService, 0);
            this.Controls.SetChildIndex(this.listService, 0);
            this.Controls.SetChildIndex(this.numericPrice1, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.labelCurrency1, 0);
            this.Controls.SetChildIndex(this.checkVATIsIncluded, 0);
            this.Controls.SetChildIndex(this.radioRate, 0);
            this.Controls.SetChildIndex(this.numericRateMultiplier, 0);
            this.Controls.SetChildIndex(this.numericPrice, 0);
            this.Controls.SetChildIndex(this.labelCurrency, 0);
            this.Controls.SetChildIndex(this.radioPrice1, 0);
            this.Controls.SetChildIndex(this.labelPrice, 0);
            this.Controls.SetChildIndex(this.comboServiceType, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.manHourLabel, 0);
            this.Controls.SetChildIndex(this.manHourControl, 0);
            this.Controls.SetChildIndex(this.ActMHLabel, 0);
            this.Controls.SetChildIndex(this.actualManHourControl, 0);
            this.Controls.SetChildIndex(this.ActBudLabel, 0);
            this.Controls.SetChildIndex(this.actualBudgetControl, 0);
            this.Controls.SetChildIndex(this.labelBudgetCurrency, 0);
            this.Controls.SetChildIndex(this.budgetControl, 0);
            this.Controls.SetChildIndex(this.budgetLabel, 0);
            this.Controls.SetChildIndex(this.MHLabel, 0);
            this.Controls.SetChildIndex(this.PercentMH, 0);
            this.Controls.SetChildIndex(this.PercentBudget, 0);
            this.Controls.SetChildIndex(this.separator4, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

		#region Properties

		/// <summary>
		/// Typed as object so it can carry DBNull as well as a number. Handlers assign DBNull.Value
		/// to empty both price editors at once.
		/// </summary>
		public object Price
		{
			get
			{
				// SetPaymentTerm sets labelPrice.Visible, so the getter reads whichever editor is
				// currently shown. The setter writes both editors, so a value survives a change of
				// payment term.
				if (labelPrice.Visible)
				{
					return numericPrice.Value;
				}
				return numericPrice1.Value;
			}
			set
			{
				numericPrice.Value = value;
				numericPrice1.Value = value;
			}
		}

		#endregion

		#region DocumentBaseControl Members

		/// <summary>
		/// Each subscription here must match one in UnwireEvents, because the handlers rely on that
		/// pairing to suspend each other during programmatic changes.
		/// </summary>
		protected override void WireEvents()
		{
			listProject.TextChanged += new EventHandler(listProject_TextChanged);
			listService.TextChanged += new System.EventHandler(this.listService_TextChanged);
			this.numericPrice.ValueChanged +=new EventHandler(numericPrice_ValueChanged);
			this.numericPrice1.ValueChanged +=new EventHandler(numericPrice1_ValueChanged);
			this.numericRateMultiplier.ValueChanged +=new EventHandler(numericRateMultiplier_ValueChanged);
			// Both radio buttons share one handler, which decides by radioRate.Checked rather than
			// by the sender.
			this.radioPrice1.CheckedChanged +=new EventHandler(radioPrice_CheckedChanged);
			this.radioRate.CheckedChanged +=new EventHandler(radioPrice_CheckedChanged);
			base.WireEvents ();
		}

		protected override void UnwireEvents()
		{
			listProject.TextChanged -= new EventHandler(listProject_TextChanged);
			listService.TextChanged -= new System.EventHandler(this.listService_TextChanged);
			this.numericPrice.ValueChanged -=new EventHandler(numericPrice_ValueChanged);
			this.numericPrice1.ValueChanged -=new EventHandler(numericPrice1_ValueChanged);
			this.numericRateMultiplier.ValueChanged -=new EventHandler(numericRateMultiplier_ValueChanged);
			this.radioPrice1.CheckedChanged -=new EventHandler(radioPrice_CheckedChanged);
			this.radioRate.CheckedChanged -=new EventHandler(radioPrice_CheckedChanged);
			base.UnwireEvents ();
		}

		#endregion

		#region ProjectDocumentRecord Class

		/// <summary>
		/// Wraps a document row so the project list displays the contract subject through ToString.
		/// </summary>
		public class ProjectDocumentRecord : DocumentRecord
		{
			private string contractSubject = string.Empty;
			/// <summary>
			/// The base constructor reads the row. The subject then comes from the data item
			/// fetched by class GUID and ID.
			/// </summary>
			public ProjectDocumentRecord(IDataReader reader) : base(reader)
			{
				// FileAs
				Guid classId = App.DocumentManager.GetClassGuid(this.Class);
				IDataItem item = App.DocumentManager.Documents[classId].GetByID(this.ID);
				// An empty ContractSubject falls back to FileAs. ToString returns this text for
				// display in the project list.
				if (item["ContractSubject"].ToString() == string.Empty)
				{
					this.contractSubject = item["FileAs"].ToString();
				}
				else
				{
					this.contractSubject = item["ContractSubject"].ToString();
				}
			}
			public override string ToString()
			{
				return contractSubject;
			}
		}

		/// <summary>
		/// Opens its own connection and reads one row from adfDocumentGet.
		/// </summary>
		private ProjectDocumentRecord CreateProjectDocumentRecord(short classId, int id)
		{
			// The connection, command and reader are disposed by their using blocks, also when the
			// record is returned from inside them.
			using( AdfConnection conn = App.Session.CreateConnection() )
			{
				conn.Open();
				using( AdfCommand cmd = App.DataManager.GetCommand("adfDocumentGet") )
				{
					cmd.Parameters["@Class"].Value = classId;
					cmd.Parameters["@ID"].Value = id;
					cmd.Connection = conn;
					using( AdfDataReader reader = cmd.ExecuteReader() )
					{
						if( reader.Read() )
						{
							return new ProjectDocumentRecord(reader);
						}
					}
				}
			}
			// Reached only when no row matches the class and ID.
			throw new System.ArgumentException("cannot retrieve document information");
		}

		#endregion ProjectDocumentRecord Class

		#region DocumentControl methods
        private string ServiceTypeFilter()
        {
            if (DataSource["ServiceTypeID"] == DBNull.Value)
            {
                return "[State]=1";
            }
            // Rows with [State]=1 are offered, plus the type already stored, so an existing record
            // still shows its type.
            return string.Format("[State]=1 OR [ID]={0}", DataSource["ServiceTypeID"]);
        }
      
		/// <summary>
		/// All loading runs inside try, so base.PreInitialize runs in finally even when a lookup
		/// throws. With no catch, the exception still reaches the caller.
		/// </summary>
		protected override void PreInitialize()
		{
			#region Advanced Form
			_advancedForm = App.Session.AdvancedTimeExpenseform.Value;
			#endregion Advanced Form

			try
			{
				// Projet
                listProject.Text = string.Empty;
				// A project can be picked only while none is set. Once it is set, the button stays
				// disabled.
				buttonProject.Enabled = DataSource["ProjectID"] == DBNull.Value;
				if (DataSource["ProjectID"] != DBNull.Value)
				{
					// ProjectID is looked up as a project, unless the parent frame's owner item is
					// of class Pjm5.ProjectTemplate. In that case it names a template.
					string className = "Pjm5.Project";
					// dans le cas d'une creation de de service depuis un template 
					if (ParentFrame.Context != null && ParentFrame.Context.Owner.DataItem != null && App.DocumentManager.GetClassName(ParentFrame.Context.Owner.DataItem.Guid) == "Pjm5.ProjectTemplate")
					{
						className = "Pjm5.ProjectTemplate";
					}
                    // GetDocumentRecord yields the class and ID. The full data item is then
                    // fetched to read ApplyVAT and CurrencyCode.
                    DocumentRecord record = App.DataManager.GetDocumentRecord(className, (int)DataSource["ProjectID"]);
                    // get dataItem contract
                    Guid classGuid = App.DocumentManager.GetClassGuid(record.Class);
                    IDataItem dtiContract = App.DocumentManager.Documents[classGuid].GetByID(record.ID);
                    _applyVAT = (bool)dtiContract["ApplyVAT"];
					// A ProjectDocumentRecord is built, not the plain record, so the list shows
					// the contract subject.
					ProjectDocumentRecord newRecord = CreateProjectDocumentRecord(record.Class, record.ID);
					listProject.Items.Add(newRecord);
					// The contract currency is copied only when the assignment has none yet.
					if (DataSource["CurrencyCode"] == DBNull.Value)
					{
						DataSource["CurrencyCode"] = dtiContract["CurrencyCode"];
					}
				}

                // The filter depends on the stored ServiceTypeID, so an inactive type already
                // stored on the record stays selectable.
                comboServiceType.RowFilter = ServiceTypeFilter();

				// Service map
                listService.Text = string.Empty;
				if (DataSource["ServiceID"] != DBNull.Value)
				{
					DocumentRecord recordService = App.DataManager.GetDocumentRecord("Pjm5.Service", (int) DataSource["ServiceID"]);
					listService.Items.Add(recordService);
					// Only a new assignment takes its price from the service. Existing assignments
					// keep their stored price.
					if (DataSource.ID == null)
					{
						Guid classGuidService = App.DocumentManager.GetClassGuid(recordService.Class);
						IDataItem dtiService = App.DocumentManager.Documents[classGuidService].GetByID(recordService.ID);

						// SetServicePrice reads _applyVAT, which the project block above has
						// already set whenever a project exists.
						this.SetServicePrice(dtiService);
					}
				}


				// currency
				labelCurrency.Text = DataSource["CurrencyCode"].ToString();
				// The currency code fills the placeholder of the PricePerHour format resource.
				labelCurrency1.Text = string.Format(ProjectMate.UI.Properties.Resources.PricePerHour, DataSource["CurrencyCode"]);
                labelBudgetCurrency.Text = DataSource["CurrencyCode"].ToString();	

			}
			finally
			{
				base.PreInitialize ();
			}
		}

		/// <summary>
		/// Runs after the base has loaded the record. The radio is set before base.PostInitialize,
		/// and the budget display after it.
		/// </summary>
		protected override void PostInitialize()
		{
			// The radio choice comes from the stored RateMultiplier: a non-null value selects the
			// rate option.
			if (DataSource["RateMultiplier"] != DBNull.Value)
			{
				this.radioRate.Checked = true;
			}
			else
			{
				this.radioPrice1.Checked = true;
			}
			base.PostInitialize ();

            // Copies the control's text form, not a number.
            MHLabel.Text = actualManHourControl.ToString();
			
            ShowBudgetAndManHour();

            System.Guid serviceClassGuid = Garrotro.Adf.App.DocumentManager.GetClassGuid("Pjm5.Service");
            Garrotro.Adf.CommandBars.Command cmdCreateTimeEntry = this.ParentFrame.CommandManager.Commands["Pjm5.CreateTimeEntry"];
            // The frame may not define this command. In that case its visibility is left
            // unchanged.
            if (cmdCreateTimeEntry != null)
            {
                if (DataSource["ServiceID"] != DBNull.Value)
                {
                    
                    Garrotro.Adf.Data.IDataItem dtiService = Garrotro.Adf.App.DocumentManager.Documents[serviceClassGuid].GetByID((int)DataSource["ServiceID"]);
                    // For services with PaymentTermID 2, and when no service is set, the time
                    // entry command follows the advanced form setting. Every other term, or none,
                    // always shows it.
                    if (dtiService["PaymentTermID"].Equals(2))
                    {
                        cmdCreateTimeEntry.Visible = _advancedForm;
                        
                    }
                    else
                    {
                        cmdCreateTimeEntry.Visible = true;
                    }
                }
                else
                {
                    cmdCreateTimeEntry.Visible = _advancedForm; 
                }
            }
           
		}

        /// <summary>
        /// Fills the two percentage boxes first, then sets the visibility of the planned and actual
        /// rows from the AdvancedTimeExpensesForm parameter and the record's FinanceEnable flag.
        /// </summary>
        private void ShowBudgetAndManHour()
        {
            // Read through GetParameterValue, separately from the
            // App.Session.AdvancedTimeExpenseform value held in _advancedForm.
            bool accessGranted = (bool)Garrotro.Adf.App.Session.GetParameterValue("Pjm5", "AdvancedTimeExpensesForm", false);
            // A null FinanceEnable counts as false. The man-hour row is then shown without the
            // budget row.
            bool showAll = DataSource["FinanceEnable"] != DBNull.Value ? (bool)DataSource["FinanceEnable"] : false;

            // The NA text is left-aligned, and percentages are right-aligned.
            if (Convert.ToDecimal(manHourControl.Value) == 0)
            {
                PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            }
            else
            {
                PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            }
            // ToBudget maps a null budget to 0, so a blank budget takes the NA branch and the left
            // alignment.
            if (ToBudget(budgetControl.Value) == 0)
            {
                PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            }
            else
            {
                PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            }
            // A zero plan shows the NA text instead of dividing. Decimal division by zero would
            // throw, and double division would give Infinity or NaN. Example: 30 h actual over 40
            // h planned shows 75.00 % under "P", depending on culture.
            PercentMH.Text = Convert.ToDecimal(manHourControl.Value) == 0 ? ProjectMate.UI.Properties.Resources.NA : (Convert.ToDecimal(actualManHourControl.Value) / Convert.ToDecimal(manHourControl.Value)).ToString("P");
            // Budget figures go through ToBudget as doubles, so a null actual counts as 0.
            // Example: no actual over a budget of 500 gives 0 / 500 = 0, shown as 0.00 %.
            PercentBudget.Text = ToBudget(budgetControl.Value) == 0 ? ProjectMate.UI.Properties.Resources.NA : (ToBudget(actualBudgetControl.Value) / ToBudget(budgetControl.Value)).ToString("P");
            

            // Without the AdvancedTimeExpensesForm parameter, every planned, actual and percentage
            // control is hidden.
            if (accessGranted)
            {
                
                // With showAll, every control is shown. Without it, the budget row and
                // PercentBudget are hidden, while the man-hour row and PercentMH stay visible.
                if (showAll)
                {
                    // The currency label is refreshed only on this branch. Elsewhere it keeps the
                    // text set in PreInitialize.
                    labelBudgetCurrency.Text = DataSource["CurrencyCode"].ToString();
                    actualBudgetControl.Visible = true;
                    ActBudLabel.Visible = true;
                    labelBudgetCurrency.Visible = true;
                    budgetControl.Visible = true;
                    budgetLabel.Visible = true;


                    MHLabel.Visible = true;
                    manHourControl.Visible = true;
                    ActMHLabel.Visible = true;
                    manHourLabel.Visible = true;

                    PercentBudget.Visible = true;
                    PercentMH.Visible = true;
                }
                else
                {
                   
                    actualBudgetControl.Visible = false;
                    ActBudLabel.Visible = false;
                    labelBudgetCurrency.Visible = false;
                    budgetControl.Visible = false;
                    budgetLabel.Visible = false;

                    MHLabel.Visible = true;
                    manHourControl.Visible = true;
                    ActMHLabel.Visible = true;
                    manHourLabel.Visible = true;

                    PercentBudget.Visible = false;
                    PercentMH.Visible = true;

                }
               
            }
            else
            {
                actualBudgetControl.Visible = false;
                ActBudLabel.Visible = false;
                labelBudgetCurrency.Visible = false;
                MHLabel.Visible = false;
                manHourControl.Visible = false;
                ActMHLabel.Visible = false;
                manHourLabel.Visible = false;
                budgetControl.Visible = false;
                budgetLabel.Visible = false;
                PercentBudget.Visible = false;
                PercentMH.Visible = false;
            }
            
        }

		private static double ToBudget(object value)
		{
			return value == DBNull.Value ? 0 : Convert.ToDouble(value);
		}

		/// <summary>
		/// Calls the base first, then refreshes editability and layout for the new record.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged (e);
            // Prices are editable only in states up to 2 or in state 6.
            bool inputAllowed = DataSource.State <= 2 || DataSource.State == 6;
			numericPrice.Enabled = inputAllowed;
			// The record itself is then passed to SetPaymentTerm, so its own PaymentTermID and
			// RateMultiplier columns decide the layout and the radio. States 3, 4 and 5, and any
			// above 6, disable both price editors.
			numericPrice1.Enabled = inputAllowed;
			// payment term
			SetPaymentTerm(DataSource);
		}

		/// <summary>
		/// Copies the service price for the assignment currency into both price editors through
		/// Price. With no currency set, only the VAT check box changes.
		/// </summary>
		private void SetServicePrice(IDataItem dataItem)
		{
            // VAT is counted as included only when the service says so and the project applies
            // VAT. _applyVAT is set in PreInitialize, so it must run first.
            checkVATIsIncluded.Checked = (bool)dataItem["VATIsIncluded"] && _applyVAT;
			// Prix
			if (DataSource["CurrencyCode"] != DBNull.Value)
			{
				// Single quotes are doubled because the currency code is placed inside a RowFilter
				// string literal.
				DataView view = new DataView(dataItem.DataSet.Tables["ServicePrice"], string.Format("[CurrencyCode]='{0}'", DataSource["CurrencyCode"].ToString().Replace("'", "''")), string.Empty, DataViewRowState.CurrentRows);
				// When several ServicePrice rows share the currency, the first row of the view is
				// used.
				if (view.Count > 0)
				{
					if (checkVATIsIncluded.Checked)
					{
						// The VAT box was set just above from the service and _applyVAT, so it
						// picks the column here. If events are wired, writing Price can reach the
						// price handlers, which select the price radio and clear the multiplier.
						this.Price = view[0]["PriceWithVAT"];
					}
					else
					{
						this.Price = view[0]["PriceWOVAT"];
					}					
				}
				else
				{
					// A service with no price in the assignment currency gives 0, not an empty
					// price.
					this.Price = 0;
				}
			}
		}

		#endregion DocumentControl methods

		#region Control Handler

		/// <summary>
		/// Lets the user pick a contract, adds it to the project list, and reloads currency, VAT
		/// flag and service price from it.
		/// </summary>
		private void buttonProject_Click(object sender, System.EventArgs e)
		{
			try
			{
				using( SelectorDialog dialog = new SelectorDialog("ContractSelector", false) )
				{
					if( dialog.ShowDialog(this) ==  DialogResult.OK )
					{
						DocumentRecord selectedRecord = dialog.Selected;
						// Picking a record that is already in the list changes nothing and reloads
						// nothing.
						if (!listProject.Items.Contains(selectedRecord))
						{
							ProjectDocumentRecord newRecord = CreateProjectDocumentRecord(selectedRecord.Class, selectedRecord.ID);
							listProject.Text = string.Empty;
							listProject.Items.Add(newRecord);

							// get dataItem 
							Guid classGuidContract = App.DocumentManager.GetClassGuid(selectedRecord.Class);
							IDataItem dtiContract = App.DocumentManager.Documents[classGuidContract].GetByID(selectedRecord.ID);
							// Unlike PreInitialize, a newly chosen contract always replaces the
							// currency. The service price is then looked up again in that
							// currency.
							DataSource["CurrencyCode"] = dtiContract["CurrencyCode"];
							_applyVAT = (bool)dtiContract["ApplyVAT"];

							// Service
							if (DataSource["ServiceID"] != DBNull.Value)
							{
								//Service map
								DocumentRecord recordService = App.DataManager.GetDocumentRecord("Pjm5.Service", (int) DataSource["ServiceID"]);
								// get dataItem service
								Guid classGuid = App.DocumentManager.GetClassGuid(recordService.Class);
								IDataItem dtiService = App.DocumentManager.Documents[classGuid].GetByID(recordService.ID);

								// The service is looked up again so its price follows the new
								// currency and VAT flag. An assignment without a service keeps its
								// price.
								SetServicePrice(dtiService);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions are rethrown. Any other exception is shown to the user and
				// the click ends there.
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}
		/// <summary>
		/// Mirrors the list into ProjectID and marks the document dirty after every text change.
		/// </summary>
		private void listProject_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Only the first item is used. An empty list clears both the project and its
				// currency.
				if (listProject.Objects.Count > 0)
				{
					DocumentRecord record = ((DocumentRecord) listProject.Items[0]);
					DataSource["ProjectID"] = record.ID;
				}
				else
				{
					DataSource["ProjectID"] =  DBNull.Value;
					DataSource["CurrencyCode"] = DBNull.Value;
				}

				// Dirty is set even when the project was cleared.
				Dirty = true;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Lets the user pick a service and adds it to the service list. Project, price and
		/// currency are not changed here.
		/// </summary>
		private void buttonService_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A service can be chosen only after a project. The selector is limited by
				// @ProjectID and @Assigned false.
				if (DataSource["ProjectID"] == DBNull.Value)
				{
					App.ShowError(ProjectMate.UI.Properties.Resources.ProjectHasToDefined);
					return;
				}
				using (SelectorDialog dialog = new SelectorDialog("ServiceSelector", false))
				{
					// The parameters are set before ShowDialog so the selector's query uses them.
					dialog.SetDbParameter ("@ProjectID", DataSource["ProjectID"]);
					dialog.SetDbParameter ("@Assigned", false);
					if( dialog.ShowDialog(this) ==  DialogResult.OK )
					{
						DocumentRecord selectedRecord = dialog.Selected;
						// A service already in the list is not added again.
						if (!listService.Items.Contains(selectedRecord))
						{
							listService.Text = string.Empty;
							listService.Items.Add(selectedRecord);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		private void listService_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Events are unwired so that setting the price, type and payment term here does
				// not run the price, multiplier and radio handlers. Those handlers would clear the
				// value just written. The finally block rewires them even when a lookup fails.
				UnwireEvents();
				if (listService.Objects.Count > 0)
				{
					DocumentRecord record = (DocumentRecord) listService.Items[0];
					DataSource["ServiceID"] = record.ID;
					// get dataItem service
					Guid classGuid = App.DocumentManager.GetClassGuid(record.Class);
					IDataItem dtiService = App.DocumentManager.Documents[classGuid].GetByID(record.ID);

					// Service Type
					comboServiceType.Value = dtiService["ServiceTypeID"];
					// The name follows the service only for a new assignment, and only while the
					// name box still equals the stored FileAs. A name the user has edited is kept.
					if (this.DataSource.ID == null && DataSource["FileAs"].ToString() == textFileAs.Text)
					{
						// Both the record and the name box get the service's FileAs. The equality
						// test therefore still holds when the next service is picked, so the name
						// keeps following the service.
						DataSource["FileAs"] = textFileAs.Text = dtiService["FileAs"].ToString();
					}
					// The price is set before SetPaymentTerm. That call then picks the radio from
					// the service item, and selects the price option when the item has no
					// RateMultiplier column.
					SetServicePrice(dtiService);
					
                    SetPaymentTerm(dtiService);
				}
				else
				{
					// Clearing the service leaves the price, type and name as they were.
					DataSource["ServiceID"] = DBNull.Value;
				}

				Dirty = true;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
			finally
			{
				// Rewiring runs even after an error was shown, so later edits still reach the
				// handlers.
				WireEvents();
			}

		}	

		private void numericPrice_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// With events unwired, checking the radio and clearing the multiplier do not
				// cascade into radioPrice_CheckedChanged or numericRateMultiplier_ValueChanged.
				// The latter would clear the price just typed. A price and a multiplier are never
				// kept at the same time.
				UnwireEvents();
				this.radioPrice1.Checked = true;
				this.numericRateMultiplier.Value = DBNull.Value;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
				// Dirty is set in finally, so the edit counts even if clearing the multiplier
				// fails.
				Dirty = true;
			}
		}

		/// <summary>
		/// Same rule as numericPrice_ValueChanged, applied to the per-hour price editor.
		/// </summary>
		private void numericPrice1_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				UnwireEvents();
				this.radioPrice1.Checked = true;
				this.numericRateMultiplier.Value = DBNull.Value;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
				Dirty = true;
			}
		}

		/// <summary>
		/// Mirrors the price handlers: a typed multiplier selects the rate option and empties the
		/// price.
		/// </summary>
		private void numericRateMultiplier_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				UnwireEvents();
				this.radioRate.Checked = true;
				// Price set to DBNull clears both price editors, so only the multiplier remains.
				this.Price = DBNull.Value;
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
			finally
			{
				// Unlike the two price handlers, this handler does not set Dirty.
				WireEvents();
			}
		}
		/// <summary>
		/// Receives either the assignment record (from OnDataSourceChanged) or a service item (from
		/// listService_TextChanged). Both are read through PaymentTermID.
		/// </summary>
		private void SetPaymentTerm(IDataItem item)
		{
			// Equals on the boxed value also compares types, so the per-hour pair (rate or price
			// per hour) is shown only when PaymentTermID holds an Int32 of 3. Any other term shows
			// the single price, with the VAT check box only when the project applies VAT.
			bool paymentTermIsRate = item["PaymentTermID"].Equals(3);
			this.radioPrice1.Visible = paymentTermIsRate;
			this.labelCurrency1.Visible = paymentTermIsRate;
			this.numericPrice1.Visible = paymentTermIsRate;
			this.radioRate.Visible = paymentTermIsRate;
			this.numericRateMultiplier.Visible = paymentTermIsRate;

			this.labelPrice.Visible = !paymentTermIsRate;
			this.labelCurrency.Visible = !paymentTermIsRate;
			this.checkVATIsIncluded.Visible = !paymentTermIsRate && _applyVAT;
			this.numericPrice.Visible = !paymentTermIsRate;
			if (paymentTermIsRate)
			{
				// The item may be a service record without a RateMultiplier column, so the column
				// is tested before it is read. With no multiplier, the price option is selected.
				this.radioRate.Checked = item.Contains("RateMultiplier") && !(item["RateMultiplier"] == DBNull.Value);
				// Exactly one radio ends up checked, whatever the item holds.
				this.radioPrice1.Checked = !this.radioRate.Checked;
			}
			else
			{
				// Under a non-rate term only a price is stored, so any leftover multiplier is
				// dropped.
				this.radioPrice1.Checked = true;
				this.numericRateMultiplier.Value = DBNull.Value;
			}
		}

		/// <summary>
		/// Runs with events unwired, so clearing one editor does not call the value handlers back.
		/// Those handlers would otherwise flip the radio again.
		/// </summary>
		private void radioPrice_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				UnwireEvents();
				// This handler is shared by both radio buttons. Whichever option is left gets its
				// value cleared, and focus moves to the chosen editor.
				if (!this.radioRate.Checked)
				{
					this.numericRateMultiplier.Value = DBNull.Value;
					// After clearing the multiplier, focus moves to the per-hour price editor. The
					// single price editor is not shown under the rate term.
					this.numericPrice1.Focus();
				}
				else
				{
					this.Price = DBNull.Value;
					this.numericRateMultiplier.Focus();
				}

			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}

        #endregion

    }
}
