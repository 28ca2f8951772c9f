/*
 * Task editor that lays out fields for end date, index, textWbs, man-hours and budget, with their
 * real and planned ratios, on a grid keyed by string names. PreInitialize builds a
 * Booking.Data.Task from the row's ID, and edits to the man-hour field pass into its Work through
 * a handler that WireEvents attaches. PostInitialize caps the index by the number of tasks in the
 * project, loads and caches the project's info to set the currency and hide budget controls, fills
 * the ratio fields, and locks man-hours when MsTask has rows. On save, the task's assignments and
 * their work entries are written back into the BusinessCard and TaskAssignmentBooking tables
 * together with Duration, and only then does the base save run.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
    using Garrotro.Adf;
    using Garrotro.Adf.UI;
    using Garrotro.ProjectMate.Booking.Data;

	/**
	 * <summary>
	 * Class which represent a detail form for Task entity.
	 * </summary>
	 */
	public sealed class TaskDetail : EditorControl
	{
		#region " Visual editor stuffs "

		/// <summary>
		/// The percent and indicator fields for man-hours and budget are read-only, show whole
		/// absolute percentages, start null, and get their values from SetIndicators.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericBudgetIndicator;
		private System.Windows.Forms.Label labelO2;
		private Garrotro.Adf.UI.NumericEditEx numericManHourIndicator;
		private System.Windows.Forms.Label labelO1;
		private Garrotro.Adf.UI.Separator separator4;
		private System.Windows.Forms.Label labelCurrency;
		private System.Windows.Forms.Label label7;
		private Garrotro.Adf.UI.NumericEditEx numericBudgetPercent;
		private Garrotro.Adf.UI.NumericEditEx numericManHourPercent;
		private System.Windows.Forms.Label labelF3;
		private System.Windows.Forms.Label labelF2;
		private Garrotro.Adf.UI.NumericEditEx numericRealBudget;
		private Garrotro.Adf.UI.NumericEditEx numericRealManHour;
		private Garrotro.Adf.UI.NumericEditEx numericBudget;
		private Garrotro.Adf.UI.NumericEditEx numericManHour;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelBudget;
		private Garrotro.Adf.UI.Separator separator1;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textEndDate;
		/// <summary>
		/// SetColumnKey and SetRowKey refer to the column and row definitions by their Key strings,
		/// so a Key and every string that names it must change together.
		/// </summary>
		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
		private Garrotro.Adf.UI.RowDefinition rowDefinition1;
		private Garrotro.Adf.UI.RowDefinition rowDefinition2;
		private Garrotro.Adf.UI.RowDefinition rowDefinition3;
		private Garrotro.Adf.UI.RowDefinition rowDefinition4;
		private Garrotro.Adf.UI.RowDefinition rowDefinition5;
		private Garrotro.Adf.UI.RowDefinition rowDefinition6;
		private Garrotro.Adf.UI.RowDefinition rowDefinition7;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textWbs;
        /// <summary>
        /// The designer gives this field a range of 1 to 65000 and a value of 1; SetIndexBounds
        /// then replaces Maximum based on the project's task count.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.IntegerUpDown integerIndex;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// rowDefinition8 is listed first in RowDefinitions, ahead of rowDefinition1, and holds
        /// textWbs, integerIndex and their labels.
        /// </summary>
        private RowDefinition rowDefinition8;

		public TaskDetail()
		{
			// This call is required by the Windows Form Designer.
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					// The container also holds gridLayoutManager1, which was created with it, so
					// that manager is disposed here too.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDetail));
            this.numericBudgetIndicator = new Garrotro.Adf.UI.NumericEditEx();
            this.labelO2 = new System.Windows.Forms.Label();
            this.numericManHourIndicator = new Garrotro.Adf.UI.NumericEditEx();
            this.labelO1 = new System.Windows.Forms.Label();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numericBudgetPercent = new Garrotro.Adf.UI.NumericEditEx();
            this.numericManHourPercent = new Garrotro.Adf.UI.NumericEditEx();
            this.labelF3 = new System.Windows.Forms.Label();
            this.labelF2 = new System.Windows.Forms.Label();
            this.numericRealBudget = new Garrotro.Adf.UI.NumericEditEx();
            this.numericRealManHour = new Garrotro.Adf.UI.NumericEditEx();
            this.numericBudget = new Garrotro.Adf.UI.NumericEditEx();
            this.numericManHour = new Garrotro.Adf.UI.NumericEditEx();
            this.label5 = new System.Windows.Forms.Label();
            this.labelBudget = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.label1 = new System.Windows.Forms.Label();
            this.textEndDate = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.textWbs = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.integerIndex = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // numericBudgetIndicator
            // 
            this.numericBudgetIndicator.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudgetIndicator, "columnDefinition6");
            this.numericBudgetIndicator.DecimalDigits = 0;
            this.numericBudgetIndicator.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.AbsolutePercent;
            this.numericBudgetIndicator.IsNull = true;
            resources.ApplyResources(this.numericBudgetIndicator, "numericBudgetIndicator");
            this.numericBudgetIndicator.Name = "numericBudgetIndicator";
            this.numericBudgetIndicator.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericBudgetIndicator.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetIndicator, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.numericBudgetIndicator, Garrotro.Adf.UI.Stretch.Resize);
            this.numericBudgetIndicator.TabStop = false;
            // 
            // labelO2
            // 
            this.gridLayoutManager1.SetAlignment(this.labelO2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelO2, "labelO2");
            this.gridLayoutManager1.SetColumnKey(this.labelO2, "columnDefinition5");
            this.labelO2.Name = "labelO2";
            this.gridLayoutManager1.SetRowKey(this.labelO2, "rowDefinition7");
            // 
            // numericManHourIndicator
            // 
            this.numericManHourIndicator.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericManHourIndicator, "columnDefinition6");
            this.numericManHourIndicator.DecimalDigits = 0;
            this.numericManHourIndicator.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.AbsolutePercent;
            this.numericManHourIndicator.IsNull = true;
            resources.ApplyResources(this.numericManHourIndicator, "numericManHourIndicator");
            this.numericManHourIndicator.Name = "numericManHourIndicator";
            this.numericManHourIndicator.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericManHourIndicator.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHourIndicator, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.numericManHourIndicator, Garrotro.Adf.UI.Stretch.Resize);
            this.numericManHourIndicator.TabStop = false;
            // 
            // labelO1
            // 
            this.gridLayoutManager1.SetAlignment(this.labelO1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelO1, "labelO1");
            this.gridLayoutManager1.SetColumnKey(this.labelO1, "columnDefinition5");
            this.labelO1.Name = "labelO1";
            this.gridLayoutManager1.SetRowKey(this.labelO1, "rowDefinition4");
            // 
            // separator4
            // 
            this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 7);
            resources.ApplyResources(this.separator4, "separator4");
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Resize);
            // 
            // labelCurrency
            // 
            this.gridLayoutManager1.SetAlignment(this.labelCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurrency, "labelCurrency");
            this.gridLayoutManager1.SetColumnKey(this.labelCurrency, "columnDefinition3");
            this.labelCurrency.Name = "labelCurrency";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency, "rowDefinition6");
            // 
            // label7
            // 
            this.gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label7, "label7");
            this.gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition3");
            this.label7.Name = "label7";
            this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition3");
            // 
            // numericBudgetPercent
            // 
            this.numericBudgetPercent.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudgetPercent, "columnDefinition3");
            this.numericBudgetPercent.DecimalDigits = 0;
            this.numericBudgetPercent.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.AbsolutePercent;
            this.numericBudgetPercent.IsNull = true;
            resources.ApplyResources(this.numericBudgetPercent, "numericBudgetPercent");
            this.numericBudgetPercent.Name = "numericBudgetPercent";
            this.numericBudgetPercent.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericBudgetPercent.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetPercent, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.numericBudgetPercent, Garrotro.Adf.UI.Stretch.Resize);
            this.numericBudgetPercent.TabStop = false;
            // 
            // numericManHourPercent
            // 
            this.numericManHourPercent.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericManHourPercent, "columnDefinition3");
            this.numericManHourPercent.DecimalDigits = 0;
            this.numericManHourPercent.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.AbsolutePercent;
            this.numericManHourPercent.IsNull = true;
            resources.ApplyResources(this.numericManHourPercent, "numericManHourPercent");
            this.numericManHourPercent.Name = "numericManHourPercent";
            this.numericManHourPercent.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericManHourPercent.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHourPercent, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.numericManHourPercent, Garrotro.Adf.UI.Stretch.Resize);
            this.numericManHourPercent.TabStop = false;
            // 
            // labelF3
            // 
            this.gridLayoutManager1.SetAlignment(this.labelF3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelF3, "labelF3");
            this.gridLayoutManager1.SetColumnKey(this.labelF3, "columnDefinition1");
            this.labelF3.Name = "labelF3";
            this.gridLayoutManager1.SetRowKey(this.labelF3, "rowDefinition7");
            // 
            // labelF2
            // 
            this.gridLayoutManager1.SetAlignment(this.labelF2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelF2, "labelF2");
            this.gridLayoutManager1.SetColumnKey(this.labelF2, "columnDefinition1");
            this.labelF2.Name = "labelF2";
            this.gridLayoutManager1.SetRowKey(this.labelF2, "rowDefinition4");
            // 
            // numericRealBudget
            // 
            resources.ApplyResources(this.numericRealBudget, "numericRealBudget");
            this.numericRealBudget.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericRealBudget, "columnDefinition2");
            this.numericRealBudget.IsNull = true;
            this.numericRealBudget.Name = "numericRealBudget";
            this.numericRealBudget.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericRealBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericRealBudget, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.numericRealBudget, Garrotro.Adf.UI.Stretch.Resize);
            this.numericRealBudget.TabStop = false;
            // 
            // numericRealManHour
            // 
            this.numericRealManHour.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericRealManHour, "columnDefinition2");
            this.numericRealManHour.IsNull = true;
            resources.ApplyResources(this.numericRealManHour, "numericRealManHour");
            this.numericRealManHour.Name = "numericRealManHour";
            this.numericRealManHour.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericRealManHour.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericRealManHour, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.numericRealManHour, Garrotro.Adf.UI.Stretch.Resize);
            this.numericRealManHour.TabStop = false;
            // 
            // numericBudget
            // 
            this.numericBudget.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudget, "columnDefinition2");
            this.numericBudget.IsNull = true;
            resources.ApplyResources(this.numericBudget, "numericBudget");
            this.numericBudget.Name = "numericBudget";
            this.numericBudget.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudget, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.numericBudget, Garrotro.Adf.UI.Stretch.Resize);
            // 
            // numericManHour
            // 
            this.numericManHour.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericManHour, "columnDefinition2");
            this.numericManHour.IsNull = true;
            resources.ApplyResources(this.numericManHour, "numericManHour");
            this.numericManHour.Name = "numericManHour";
            this.numericManHour.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.numericManHour.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHour, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.numericManHour, Garrotro.Adf.UI.Stretch.Resize);
            // 
            // label5
            // 
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label5, "label5");
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition1");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition3");
            // 
            // labelBudget
            // 
            this.gridLayoutManager1.SetAlignment(this.labelBudget, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelBudget, "labelBudget");
            this.gridLayoutManager1.SetColumnKey(this.labelBudget, "columnDefinition1");
            this.labelBudget.Name = "labelBudget";
            this.gridLayoutManager1.SetRowKey(this.labelBudget, "rowDefinition6");
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Resize);
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition1");
            // 
            // textEndDate
            // 
            this.gridLayoutManager1.SetColumnKey(this.textEndDate, "columnDefinition2");
            resources.ApplyResources(this.textEndDate, "textEndDate");
            this.textEndDate.Name = "textEndDate";
            this.textEndDate.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.textEndDate, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textEndDate, Garrotro.Adf.UI.Stretch.Resize);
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
            this.rowDefinition8,
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(60, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(60, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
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
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // textWbs
            // 
            this.gridLayoutManager1.SetColumnKey(this.textWbs, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textWbs, 2);
            resources.ApplyResources(this.textWbs, "textWbs");
            this.textWbs.Name = "textWbs";
            this.gridLayoutManager1.SetRowKey(this.textWbs, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.textWbs, Garrotro.Adf.UI.Stretch.Resize);
            // 
            // integerIndex
            // 
            this.gridLayoutManager1.SetAlignment(this.integerIndex, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.integerIndex, "columnDefinition2");
            resources.ApplyResources(this.integerIndex, "integerIndex");
            this.integerIndex.Maximum = 65000;
            this.integerIndex.MaxLength = 10;
            this.integerIndex.Minimum = 1;
            this.integerIndex.Name = "integerIndex";
            this.integerIndex.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.DBNull;
            this.gridLayoutManager1.SetRowKey(this.integerIndex, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.integerIndex, Garrotro.Adf.UI.Stretch.Resize);
            this.integerIndex.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.integerIndex.Value = 1;
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition5");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition8");
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition8");
            // 
            // TaskDetail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textWbs);
            this.Controls.Add(this.integerIndex);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textEndDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericBudgetIndicator);
            this.Controls.Add(this.labelO2);
            this.Controls.Add(this.numericManHourIndicator);
            this.Controls.Add(this.labelO1);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.labelCurrency);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericBudgetPercent);
            this.Controls.Add(this.numericManHourPercent);
            this.Controls.Add(this.labelF3);
            this.Controls.Add(this.labelF2);
            this.Controls.Add(this.numericRealBudget);
            this.Controls.Add(this.numericRealManHour);
            this.Controls.Add(this.numericBudget);
            this.Controls.Add(this.numericManHour);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelBudget);
            this.Controls.Add(this.separator1);
            this.Name = "TaskDetail";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#endregion

		/// <summary>
		/// Created in PreInitialize from the row's ID, updated by the man-hour handler, and read in
		/// OnSaving to rebuild the assignment tables and Duration.
		/// </summary>
		private Booking.Data.Task bookingTask;
		/// <summary>
		/// Cached project row from pjm5ProjectGetInfo, kept between calls so GetProjectInfo
		/// refetches only when the project ID changes.
		/// </summary>
		private DataRow projectInfo;

		#region " EditorForm implementations "
		/// <summary>
		/// Unwire events.
		/// </summary>
		protected override void UnwireEvents()
		{
			this.numericManHour.ValueChanged -= new EventHandler(this.numericManHour_ValueChanged);

			base.UnwireEvents ();
		}
		
		/// <summary>
		/// Wire events.
		/// </summary>
		protected override void WireEvents()
		{
			// Each call adds another subscription, so WireEvents and UnwireEvents must alternate;
			// two WireEvents calls in a row would make the handler run twice for each change.
			this.numericManHour.ValueChanged += new EventHandler(this.numericManHour_ValueChanged);

			base.WireEvents ();
		}
		
		/// <summary>
		/// Executed when the user requests to save new or modified data.
		/// </summary>
		/// <param name="e">CancelEventArgs</param>
		protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				DataTable assignments = DataSource.DataSet.Tables[ "BusinessCard" ];
				DataTable workList = DataSource.DataSet.Tables[ "TaskAssignmentBooking" ];

				// Both tables are emptied and rebuilt from bookingTask on every save, so any row
				// not held in bookingTask.Assignments is dropped.
				assignments.Clear();
				workList.Clear();

				foreach( TaskAssignment taskAssignment in bookingTask.Assignments )
				{
					DataRow row = assignments.NewRow();

					// The same assignment ID is written into every TaskAssignmentBooking row
					// below, which links each work entry to its BusinessCard row.
					row[ "ID" ] =  taskAssignment.Assignment.ID;
					row[ "Units" ] = taskAssignment.Units;
					// Work is stored as whole minutes; the cast truncates, so 1.5 becomes 90 and
					// 0.01 becomes 0.
					row[ "Work" ] = (int) ( taskAssignment.Work * 60 );
					row[ "TaskAssignmentState" ] = taskAssignment.State;

					assignments.Rows.Add( row );

					foreach( WorkEntry entry in taskAssignment.WorkList )
					{
						// The values go in by position and must follow the column order of
						// TaskAssignmentBooking: assignment ID, date, minutes, committed.
						workList.Rows.Add( new object[] 
										   {
											   taskAssignment.Assignment.ID, 
											   entry.Date, 
											   entry.WorkMinutes, 
											   entry.Committed
										   } );
					}
				}

				// Marks the rebuilt rows as unchanged, so the DataSet does not report them as
				// added rows.
				assignments.AcceptChanges();
				workList.AcceptChanges();

				// Duration is copied inside the try, so a failure here also cancels the save.
				DataSource[ "Duration" ] = bookingTask.Duration;
			}
			catch( Exception ex )
			{
				// Exceptions that Common.IsCriticalException flags are rethrown with a bare throw,
				// which keeps the original stack trace.
				if( Common.IsCriticalException( ex ) )
				{
					throw;
				}
				
				App.ShowError( ex );
				e.Cancel = true;
				return;
			}

			// Runs only when copying succeeded; a non-critical error has already been
			// shown to the user and cancels the save.
			base.OnSaving (e);
		}


		/// <summary>
		/// Both branches assign Enabled, so calling this again also re-enables the field once
		/// MsTask has become empty.
		/// </summary>
		private void SetLayout()
		{
			// When MsTask has rows, the man-hour field is locked.
			if( DataSource.DataSet.Tables["MsTask"].Rows.Count > 0 )
			{
				this.numericManHour.Enabled = false;
			}
			else
			{
				this.numericManHour.Enabled = true;
			}
		}


		private void SetIndexBounds()
		{
			// Without a project there is nothing to count; the bounds keep their designer values.
			if (DataSource["ProjectID"] == System.DBNull.Value)
			{
				return;
			}
			// The filter puts the project ID straight into the row filter text, and the number of
			// matching rows sets the upper bound of the index.
			DataView taskCodes = App.ComboDataSources[ "Task" ].GetDataView(
				string.Format("[ProjectID]={0}", DataSource["ProjectID"]), 
				string.Empty);
			// An empty view may mean the cached list is out of date, so it is reloaded once before
			// the bounds are set.
			if (taskCodes.Count == 0)
			{
				App.ComboDataSources[ "Task" ].Requery(true);
				taskCodes = App.ComboDataSources[ "Task" ].GetDataView(
					string.Format("[ProjectID]={0}", DataSource["ProjectID"]), 
					string.Empty);
			}
            // A new task is not yet counted in taskCodes, so it gets one extra slot and starts
            // last: with 4 tasks in the project, Maximum and Value become 5.
            if (DataSource.State == DataState.Inserted)
            {
                //we need one more in a new state cause the wbs value is calculated automaticaly!
                this.integerIndex.Maximum = taskCodes.Count + 1;
                this.integerIndex.Value = this.integerIndex.Maximum;
            }
            else
            {
                // For an existing task the bound equals the count, so with 4 tasks the index runs
                // from the designer's Minimum of 1 up to 4.
                this.integerIndex.Maximum = taskCodes.Count;
            }
			
		}

		/// <summary>
		/// Called before initialization takes place.
		/// </summary>
		protected override void PreInitialize()
		{
			// Requires a non-null integer ID; the cast throws otherwise.
			this.bookingTask = new Booking.Data.Task( (int) this.DataSource[ "ID" ] );
			
			base.PreInitialize ();
		}

		/// <summary>
		/// Called after initialization is completed.
		/// </summary>
		protected override void PostInitialize()
		{
            // Runs outside the try block below, so its exceptions reach the caller instead of
            // being shown.
            this.SetIndexBounds();
			
			// SetIndexBounds runs before the base call, while the three steps below run after it.
			base.PostInitialize ();

			try
			{
				// These steps share one try, so an error in SetCurrency skips both SetIndicators
				// and SetLayout.
				SetCurrency();
				SetIndicators();
				SetLayout();
			}
			catch( Exception ex )
			{
				if( Common.IsCriticalException( ex ) )
				{
					throw;
				}
				
				App.ShowError( ex );
			}
		}


		/// <summary>
		/// Called when data object should enable/disable some controls.
		/// </summary>
		protected override void OnUpdateUI()
		{
			base.OnUpdateUI();

            // Index and breakdown code apply only once a project is chosen.
            bool enabled = DataSource["ProjectID"] != DBNull.Value;
			this.integerIndex.Enabled = enabled;
            this.textWbs.Enabled = enabled;
		}

		#endregion

		/// <summary>
		/// Returns null when no project is set; otherwise returns the cached row, refreshing it
		/// when the ID differs.
		/// </summary>
		DataRow GetProjectInfo( object value )
		{
			if( value == DBNull.Value )
			{
				return null;
			}

			// The row is cached per project ID and refetched only when the project changes.
			if( this.projectInfo == null ||
				!this.projectInfo[ "ID" ].Equals( value ) )
			{
				try
				{
					// Only the first row of the first result table is used; an empty result throws
					// at Rows[0] and is caught below.
					DataSet set = App.DataManager.ExecuteDataSet( "pjm5ProjectGetInfo", value );
					this.projectInfo = set.Tables[ 0 ].Rows[ 0 ];
				}
				catch( Exception ex )
				{
					// On failure the previously cached row is returned, which is null if nothing
					// was loaded before.
					App.ShowError( ex );
				}
			}

			return this.projectInfo;
		}

		/// <summary>
		/// Without project info it returns early, so the currency label keeps its resource text and
		/// the budget controls stay as the designer set them.
		/// </summary>
		private void SetCurrency()
		{
			DataRow dtrowProjectInfo = GetProjectInfo( this.DataSource[ "ProjectID" ] );

			if( dtrowProjectInfo == null )
			{
				return;
			}

			object o = dtrowProjectInfo[ "CurrencyCode" ];

			this.labelCurrency.Text = o.ToString();
			
			#region "TimeMachine"
            // ... budget controls are shown only for projects of type 1...
            DataRow dtrowInfo = this.projectInfo.Table.Rows[ 0 ];
            // projectInfo is the row just returned by GetProjectInfo, so this reads the same
            // cached result; the cast needs ProjectTypeID to be a non-null int.
            int projectTypeId = (int) dtrowInfo[ "ProjectTypeID" ];
            // Every project type other than 1 has its budget controls both disabled and hidden.
            if (projectTypeId != 1)
            {
                // Disable and hide budget, budget indicators, real budget
                this.numericBudget.Enabled = false;
                this.numericBudgetIndicator.Enabled = false;
                this.numericBudgetPercent.Enabled = false;
                this.numericRealBudget.Enabled = false;
                this.labelO2.Enabled = false;
                this.labelF3.Enabled = false;
                this.labelBudget.Enabled = false;
                this.separator4.Enabled = false;
                this.labelCurrency.Enabled = false;

                this.numericBudget.Visible = false;
                this.numericBudgetIndicator.Visible = false;
                this.numericBudgetPercent.Visible = false;
                this.numericRealBudget.Visible = false;
                this.labelO2.Visible = false;
                this.labelF3.Visible = false;
                this.labelBudget.Visible = false;
                this.separator4.Visible = false;
                this.labelCurrency.Visible = false;
            }
			#endregion
		}

		/// <summary>
		/// Each ratio is actual or planned over the edited value; a null numerator counts as 0, and
		/// a null or zero denominator leaves the indicator null. For example, 30 real hours over 40
		/// hours gives 0.75, shown as 75%.
		/// </summary>
		private void SetIndicators()
		{
			// The cast needs the control to hold a boxed decimal; a cleared field counts as zero
			// real hours.
			decimal realMH = ( this.numericRealManHour.Value == DBNull.Value ) ? 
				0 : 
				(decimal) this.numericRealManHour.Value ;
			object percent = DBNull.Value;
			if( this.numericManHour.Value != DBNull.Value )
			{
				decimal mh = (decimal) this.numericManHour.Value;
				if( mh != 0 ) 
				{
					percent = realMH / mh;
				}
			}
			this.numericManHourPercent.Value = percent;

			// The planned figures come from the data row rather than from a control on this form.
			decimal plannedMH = ( this.DataSource[ "PlannedManHour" ] == DBNull.Value ) ? 
				0 : 
				(decimal) this.DataSource[ "PlannedManHour" ] ;
			percent = DBNull.Value;
			if( this.numericManHour.Value != DBNull.Value )
			{
				decimal mh = (decimal) this.numericManHour.Value;
				if( mh != 0 ) 
				{
					percent = plannedMH / mh;
				}
			}
			this.numericManHourIndicator.Value = percent;

			decimal realBudget = ( this.numericRealBudget.Value == DBNull.Value ) ? 
				0 : 
				(decimal) this.numericRealBudget.Value ;
			percent = DBNull.Value;
			if( this.numericBudget.Value != DBNull.Value )
			{
				decimal budget = (decimal) this.numericBudget.Value;
				if( budget != 0 ) 
				{
					percent = realBudget / budget;
				}
			}
			this.numericBudgetPercent.Value = percent;

			// Same rule as the man-hour ratios: with a budget of 200 and a planned budget of 50,
			// the indicator becomes 0.25, shown as 25%.
			decimal plannedBudget = ( this.DataSource[ "PlannedBudget" ] == DBNull.Value ) ? 
				0 : 
				(decimal) this.DataSource[ "PlannedBudget" ] ;
			percent = DBNull.Value;
			if( this.numericBudget.Value != DBNull.Value )
			{
				decimal budget = (decimal) this.numericBudget.Value;
				if( budget != 0 ) 
				{
					percent = plannedBudget / budget;
				}
			}
			this.numericBudgetIndicator.Value = percent;
		}

		#region " Events handlers "
		/// <summary>
		/// Changes only bookingTask, not the data row; OnSaving later copies the result into the
		/// tables.
		/// </summary>
		private void numericManHour_ValueChanged(object sender, EventArgs e)
		{
			// Detaches the handler while the task is updated so the change cannot fire it again;
			// the finally block reattaches it even if the update throws.
			UnwireEvents();
			
			try
			{
				if( this.numericManHour.Value != DBNull.Value )
				{
					// The cast needs a boxed decimal; any other type throws and is handled by the
					// catch below.
					this.bookingTask.Work = (decimal)this.numericManHour.Value;
				}
				else
				{
					// A cleared field is passed on as zero work.
					this.bookingTask.Work = 0;
				}
			}
			catch( Exception ex )
			{
				if( Common.IsCriticalException( ex ) )
				{
					throw;
				}
				
				App.ShowError( ex );
			}
			finally
			{
				WireEvents();
			}
		}
		#endregion
	}
}
