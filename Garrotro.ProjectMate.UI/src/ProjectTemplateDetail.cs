/*
 * Builds a project-template editor laid out on a seven-column, five-row grid. Its rows are two
 * separators, read-only man-hour and budget fields, and an editable approved-budget field, all
 * shown to two decimals with null shown as zero. PostInitialize reads the currency code from the
 * data source before calling the base step.
 */
using System.Collections.Generic;
using Garrotro.Adf.UI;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Detail editor for a project template. Man-hours and budget are read-only; only the approved
	/// budget is editable.
	/// </summary>
	public class ProjectTemplateDetail : EditorControl
	{
		private Separator separator4;
		private Label label7;
		/// <summary>
		/// Read-only with TabStop off, so tabbing skips it; numericManHour is read-only but still a
		/// tab stop.
		/// </summary>
		private NumericEditEx numericBudget;
		private NumericEditEx numericManHour;
		private Label label5;
		private Label labelBudget;
		private Separator separator1;
		private Label label1;
		/// <summary>
		/// The only numeric field left writable.
		/// </summary>
		private NumericEditEx numericBudgetApproved;
		private Label labelCurrency2;
		private Label labelCurrency1;
		/// <summary>
		/// Places controls by row and column keys. The two zero-star columns absorb spare width,
		/// and both separators span all seven columns.
		/// </summary>
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private ColumnDefinition columnDefinition5;
		private ColumnDefinition columnDefinition6;
		private ColumnDefinition columnDefinition7;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		private System.ComponentModel.IContainer components;		

		public ProjectTemplateDetail()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is null only if construction stopped before InitializeComponent assigned
			// it.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void PostInitialize()
		{
			// Both currency labels show the same code, one beside the budget row and one beside
			// the approved budget row. ToString is called directly on the looked-up value, so a
			// null value throws here instead of leaving the labels blank.
			labelCurrency1.Text = labelCurrency2.Text = base.DataSource["CurrencyCode"].ToString();
			base.PostInitialize();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTemplateDetail));
			this.separator4 = new Garrotro.Adf.UI.Separator();
			this.labelCurrency2 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.numericBudget = new Garrotro.Adf.UI.NumericEditEx();
			this.numericManHour = new Garrotro.Adf.UI.NumericEditEx();
			this.label5 = new System.Windows.Forms.Label();
			this.labelBudget = new System.Windows.Forms.Label();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.numericBudgetApproved = new Garrotro.Adf.UI.NumericEditEx();
			this.label1 = new System.Windows.Forms.Label();
			this.labelCurrency1 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// separator4
			// 
			this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.separator4, "separator4");
			this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator4, 7);
			this.separator4.Name = "separator4";
			this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelCurrency2
			// 
			resources.ApplyResources(this.labelCurrency2, "labelCurrency2");
			this.labelCurrency2.Name = "labelCurrency2";
			this.gridLayoutManager1.SetRowKey(this.labelCurrency2, "rowDefinition4");
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition2");
			// 
			// numericBudget
			// 
			this.gridLayoutManager1.SetAlignment(this.numericBudget, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.numericBudget, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.numericBudget, 2);
			this.numericBudget.DecimalDigits = 2;
			this.numericBudget.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericBudget, "numericBudget");
			this.numericBudget.Name = "numericBudget";
			this.numericBudget.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.numericBudget.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericBudget, "rowDefinition4");
			this.numericBudget.TabStop = false;
			this.numericBudget.Value = ((object)(resources.GetObject("numericBudget.Value")));
			// 
			// numericManHour
			// 
			this.gridLayoutManager1.SetAlignment(this.numericManHour, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.numericManHour, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.numericManHour, 2);
			this.numericManHour.DecimalDigits = 2;
			this.numericManHour.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericManHour, "numericManHour");
			this.numericManHour.Name = "numericManHour";
			this.numericManHour.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.numericManHour.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericManHour, "rowDefinition2");
			this.numericManHour.Value = ((object)(resources.GetObject("numericManHour.Value")));
			// 
			// label5
			// 
			this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition1");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition2");
			// 
			// labelBudget
			// 
			this.gridLayoutManager1.SetAlignment(this.labelBudget, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelBudget, "labelBudget");
			this.gridLayoutManager1.SetColumnKey(this.labelBudget, "columnDefinition1");
			this.labelBudget.Name = "labelBudget";
			this.gridLayoutManager1.SetRowKey(this.labelBudget, "rowDefinition4");
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.separator1, "separator1");
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
			this.separator1.Name = "separator1";
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericBudgetApproved
			// 
			this.gridLayoutManager1.SetAlignment(this.numericBudgetApproved, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.numericBudgetApproved, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.numericBudgetApproved, 2);
			this.numericBudgetApproved.DecimalDigits = 2;
			this.numericBudgetApproved.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericBudgetApproved, "numericBudgetApproved");
			this.numericBudgetApproved.Name = "numericBudgetApproved";
			this.numericBudgetApproved.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.gridLayoutManager1.SetRowKey(this.numericBudgetApproved, "rowDefinition5");
			this.numericBudgetApproved.Value = ((object)(resources.GetObject("numericBudgetApproved.Value")));
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition5");
			// 
			// labelCurrency1
			// 
			resources.ApplyResources(this.labelCurrency1, "labelCurrency1");
			this.labelCurrency1.Name = "labelCurrency1";
			this.gridLayoutManager1.SetRowKey(this.labelCurrency1, "rowDefinition5");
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
            this.rowDefinition5});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
			// ProjectTemplateDetail
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelCurrency1);
			this.Controls.Add(this.numericBudgetApproved);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.separator4);
			this.Controls.Add(this.labelCurrency2);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.numericBudget);
			this.Controls.Add(this.numericManHour);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.labelBudget);
			this.Controls.Add(this.separator1);
			this.Name = "ProjectTemplateDetail";
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
