/*
 * Builds a read-only panel of balance figures (aging bands, average days to pay, sales and payment
 * totals, lifetime totals and bad debt) for the parent frame's primary selection.
 * InitializeComponent places every control on a grid by the string keys of its row and column
 * definitions. PreInitialize calls InitializeDate, which calls GetBalance. GetBalance runs a named
 * command on a new connection, with parameters chosen by whether the selection is a project or a
 * company. InitializeDate then copies the first result row into the editors, or blanks them all
 * when no row comes back.
 */
#region using

using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

#endregion

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Read-only balance panel for the primary selection of the parent frame. Its fields are filled
	/// once, before the base class initializes.
	/// </summary>
	public class ContractBalance : EditorControl
	{
		/// <summary>
		/// Controls are placed through SetColumnKey and SetRowKey using each definition's Key
		/// string, so a Key and every placement string that refers to it must change together.
		/// </summary>
		private GridLayoutManager gridLayoutManager1;
		/// <summary>
		/// Grid column order is 2, 9, 8, 6, 3, 4, 1, 5: 112 px, proportional (min 96 px), 8 px, 120
		/// px, proportional (min 96 px), 8 px, 96 px, proportional.
		/// </summary>
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private ColumnDefinition columnDefinition5;
		private Separator separator2;
		private Separator separator1;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		/// <summary>
		/// Rows are laid out in RowDefinitions order, not by name. The aging rows therefore read 4,
		/// 5, 2, 6, 7, 8: overdue, d30, d60, d90, over 90, total.
		/// </summary>
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition6;
		private RowDefinition rowDefinition7;
		private RowDefinition rowDefinition8;
		private RowDefinition rowDefinition9;
		private Label label7;
		private Label label6;
		private RowDefinition rowDefinition10;
		private RowDefinition rowDefinition11;
		private RowDefinition rowDefinition12;
		private RowDefinition rowDefinition13;
		private RowDefinition rowDefinition14;
		private RowDefinition rowDefinition15;
		private RowDefinition rowDefinition16;
		private Label label4;
		private Label label5;
		private ColumnDefinition columnDefinition8;
		private ColumnDefinition columnDefinition9;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label12;
		private Label label13;
		private Label label14;
		private Label label15;
		private Separator separator3;
		private ColumnDefinition columnDefinition6;
		private Label label2;
		private Label label16;
		private Label label31;
		private Label label61;
		/// <summary>
		/// Every value editor is read-only and allows negatives, and uses ControlBlank null
		/// behavior for the DBNull values that InitializeDate writes.
		/// </summary>
		private NumericEditEx numericInvoiceMTD;
		private NumericEditEx numericInvoiceYTD;
		private NumericEditEx numericPaymentMTD;
		private NumericEditEx numericInvoiceAll;
		private NumericEditEx numericStatementAll;
		private NumericEditEx numericInvoiceLY;
		private NumericEditEx numericPaymentLY;
		private NumericEditEx numericPaymentYTD;
		private NumericEditEx numericOverdue;
		private NumericEditEx numericTotal;
		private NumericEditEx numeric91;
		private NumericEditEx numeric1;
		/// <summary>
		/// numericAvgYTD and numericAvg use the Integer value type; the other editors keep their
		/// default type.
		/// </summary>
		private NumericEditEx numericAvgYTD;
		private NumericEditEx numericAvg;
		private NumericEditEx numeric61;
		private NumericEditEx numeric31;
		private ColumnDefinition columnDefinition1;
        private NumericEditEx badDebtTextBox;
        private Label badDebtLabel;
		/// <summary>
		/// Owns gridLayoutManager1, which is constructed with this container, so Dispose releases
		/// it through components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only builds the layout; the editors stay empty until PreInitialize loads the balance.
		/// </summary>
		public ContractBalance()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components!=null )
				components.Dispose();
			base.Dispose( disposing );
		}
		/// <summary>
		/// Loads the balance before base.PreInitialize runs, so the fields already hold data when
		/// base initialization proceeds.
		/// </summary>
		protected override void PreInitialize()
		{
			InitializeDate();

			base.PreInitialize();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractBalance));
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition14 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition15 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition16 = new Garrotro.Adf.UI.RowDefinition();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label61 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.numericInvoiceMTD = new Garrotro.Adf.UI.NumericEditEx();
			this.numericInvoiceYTD = new Garrotro.Adf.UI.NumericEditEx();
			this.numericPaymentMTD = new Garrotro.Adf.UI.NumericEditEx();
			this.numericInvoiceAll = new Garrotro.Adf.UI.NumericEditEx();
			this.numericStatementAll = new Garrotro.Adf.UI.NumericEditEx();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.numericInvoiceLY = new Garrotro.Adf.UI.NumericEditEx();
			this.numericPaymentLY = new Garrotro.Adf.UI.NumericEditEx();
			this.numericPaymentYTD = new Garrotro.Adf.UI.NumericEditEx();
			this.separator3 = new Garrotro.Adf.UI.Separator();
			this.numericOverdue = new Garrotro.Adf.UI.NumericEditEx();
			this.numericTotal = new Garrotro.Adf.UI.NumericEditEx();
			this.numeric91 = new Garrotro.Adf.UI.NumericEditEx();
			this.numeric61 = new Garrotro.Adf.UI.NumericEditEx();
			this.numeric31 = new Garrotro.Adf.UI.NumericEditEx();
			this.numeric1 = new Garrotro.Adf.UI.NumericEditEx();
			this.numericAvgYTD = new Garrotro.Adf.UI.NumericEditEx();
			this.numericAvg = new Garrotro.Adf.UI.NumericEditEx();
			this.label2 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.badDebtLabel = new System.Windows.Forms.Label();
			this.badDebtTextBox = new Garrotro.Adf.UI.NumericEditEx();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
			this.SuspendLayout();
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition2,
            this.columnDefinition9,
            this.columnDefinition8,
            this.columnDefinition6,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition1,
            this.columnDefinition5});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition2,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12,
            this.rowDefinition13,
            this.rowDefinition14,
            this.rowDefinition15,
            this.rowDefinition16});
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(112, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition9
			// 
			this.columnDefinition9.Key = "columnDefinition9";
			this.columnDefinition9.MinWidth = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
			// 
			// columnDefinition8
			// 
			this.columnDefinition8.Key = "columnDefinition8";
			this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(120, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition5
			// 
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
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
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// rowDefinition6
			// 
			this.rowDefinition6.Key = "rowDefinition6";
			// 
			// rowDefinition7
			// 
			this.rowDefinition7.Key = "rowDefinition7";
			// 
			// rowDefinition8
			// 
			this.rowDefinition8.Key = "rowDefinition8";
			// 
			// rowDefinition9
			// 
			this.rowDefinition9.Key = "rowDefinition9";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// rowDefinition11
			// 
			this.rowDefinition11.Key = "rowDefinition11";
			// 
			// rowDefinition12
			// 
			this.rowDefinition12.Key = "rowDefinition12";
			// 
			// rowDefinition13
			// 
			this.rowDefinition13.Key = "rowDefinition13";
			this.rowDefinition13.MinHeight = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// rowDefinition14
			// 
			this.rowDefinition14.Key = "rowDefinition14";
			// 
			// rowDefinition15
			// 
			this.rowDefinition15.Key = "rowDefinition15";
			// 
			// rowDefinition16
			// 
			this.rowDefinition16.Key = "rowDefinition16";
			// 
			// separator2
			// 
			this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.TopLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.separator2, 2);
			resources.ApplyResources(this.separator2, "separator2");
			this.separator2.Name = "separator2";
			this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 8);
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label7
			// 
			this.gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label7, "label7");
			this.gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition2");
			this.label7.Name = "label7";
			this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition5");
			// 
			// label6
			// 
			this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label6, "label6");
			this.gridLayoutManager1.SetColumnKey(this.label6, "columnDefinition2");
			this.label6.Name = "label6";
			this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition4");
			// 
			// label31
			// 
			this.gridLayoutManager1.SetAlignment(this.label31, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label31, "label31");
			this.gridLayoutManager1.SetColumnKey(this.label31, "columnDefinition2");
			this.label31.Name = "label31";
			this.gridLayoutManager1.SetRowKey(this.label31, "rowDefinition2");
			// 
			// label61
			// 
			this.gridLayoutManager1.SetAlignment(this.label61, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label61, "label61");
			this.gridLayoutManager1.SetColumnKey(this.label61, "columnDefinition2");
			this.label61.Name = "label61";
			this.gridLayoutManager1.SetRowKey(this.label61, "rowDefinition6");
			// 
			// label4
			// 
			this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label4, "label4");
			this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition2");
			this.label4.Name = "label4";
			this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition7");
			// 
			// label5
			// 
			this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition2");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition8");
			// 
			// label8
			// 
			this.gridLayoutManager1.SetAlignment(this.label8, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label8, "label8");
			this.gridLayoutManager1.SetColumnKey(this.label8, "columnDefinition2");
			this.label8.Name = "label8";
			this.gridLayoutManager1.SetRowKey(this.label8, "rowDefinition11");
			// 
			// label9
			// 
			this.gridLayoutManager1.SetAlignment(this.label9, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label9, "label9");
			this.gridLayoutManager1.SetColumnKey(this.label9, "columnDefinition2");
			this.label9.Name = "label9";
			this.gridLayoutManager1.SetRowKey(this.label9, "rowDefinition12");
			// 
			// label10
			// 
			this.gridLayoutManager1.SetAlignment(this.label10, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.label10, "columnDefinition9");
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			this.gridLayoutManager1.SetRowKey(this.label10, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.label10, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label12
			// 
			this.gridLayoutManager1.SetAlignment(this.label12, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label12, "label12");
			this.gridLayoutManager1.SetColumnKey(this.label12, "columnDefinition2");
			this.label12.Name = "label12";
			this.gridLayoutManager1.SetRowKey(this.label12, "rowDefinition16");
			// 
			// label13
			// 
			this.gridLayoutManager1.SetAlignment(this.label13, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label13, "label13");
			this.gridLayoutManager1.SetColumnKey(this.label13, "columnDefinition2");
			this.label13.Name = "label13";
			this.gridLayoutManager1.SetRowKey(this.label13, "rowDefinition15");
			// 
			// numericInvoiceMTD
			// 
			this.gridLayoutManager1.SetAlignment(this.numericInvoiceMTD, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericInvoiceMTD.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericInvoiceMTD, "columnDefinition9");
			this.numericInvoiceMTD.IsNull = false;
			resources.ApplyResources(this.numericInvoiceMTD, "numericInvoiceMTD");
			this.numericInvoiceMTD.Name = "numericInvoiceMTD";
			this.numericInvoiceMTD.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericInvoiceMTD.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericInvoiceMTD, "rowDefinition11");
			this.gridLayoutManager1.SetStretch(this.numericInvoiceMTD, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericInvoiceYTD
			// 
			this.gridLayoutManager1.SetAlignment(this.numericInvoiceYTD, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericInvoiceYTD.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericInvoiceYTD, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.numericInvoiceYTD, 2);
			this.numericInvoiceYTD.IsNull = false;
			resources.ApplyResources(this.numericInvoiceYTD, "numericInvoiceYTD");
			this.numericInvoiceYTD.Name = "numericInvoiceYTD";
			this.numericInvoiceYTD.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericInvoiceYTD.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericInvoiceYTD, "rowDefinition11");
			this.gridLayoutManager1.SetStretch(this.numericInvoiceYTD, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericPaymentMTD
			// 
			this.gridLayoutManager1.SetAlignment(this.numericPaymentMTD, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericPaymentMTD.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericPaymentMTD, "columnDefinition9");
			this.numericPaymentMTD.IsNull = false;
			resources.ApplyResources(this.numericPaymentMTD, "numericPaymentMTD");
			this.numericPaymentMTD.Name = "numericPaymentMTD";
			this.numericPaymentMTD.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericPaymentMTD.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericPaymentMTD, "rowDefinition12");
			this.gridLayoutManager1.SetStretch(this.numericPaymentMTD, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericInvoiceAll
			// 
			this.gridLayoutManager1.SetAlignment(this.numericInvoiceAll, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericInvoiceAll.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericInvoiceAll, "columnDefinition9");
			this.numericInvoiceAll.IsNull = false;
			resources.ApplyResources(this.numericInvoiceAll, "numericInvoiceAll");
			this.numericInvoiceAll.Name = "numericInvoiceAll";
			this.numericInvoiceAll.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericInvoiceAll.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericInvoiceAll, "rowDefinition15");
			this.gridLayoutManager1.SetStretch(this.numericInvoiceAll, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericStatementAll
			// 
			this.gridLayoutManager1.SetAlignment(this.numericStatementAll, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericStatementAll.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericStatementAll, "columnDefinition9");
			this.numericStatementAll.IsNull = false;
			resources.ApplyResources(this.numericStatementAll, "numericStatementAll");
			this.numericStatementAll.Name = "numericStatementAll";
			this.numericStatementAll.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericStatementAll.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericStatementAll, "rowDefinition16");
			this.gridLayoutManager1.SetStretch(this.numericStatementAll, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label14
			// 
			this.gridLayoutManager1.SetAlignment(this.label14, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.label14, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.label14, 2);
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			this.gridLayoutManager1.SetRowKey(this.label14, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.label14, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label15
			// 
			this.gridLayoutManager1.SetAlignment(this.label15, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.label15, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.label15, 2);
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			this.gridLayoutManager1.SetRowKey(this.label15, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.label15, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericInvoiceLY
			// 
			this.gridLayoutManager1.SetAlignment(this.numericInvoiceLY, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericInvoiceLY.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericInvoiceLY, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.numericInvoiceLY, 2);
			this.numericInvoiceLY.IsNull = false;
			resources.ApplyResources(this.numericInvoiceLY, "numericInvoiceLY");
			this.numericInvoiceLY.Name = "numericInvoiceLY";
			this.numericInvoiceLY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericInvoiceLY.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericInvoiceLY, "rowDefinition11");
			this.gridLayoutManager1.SetStretch(this.numericInvoiceLY, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericPaymentLY
			// 
			this.numericPaymentLY.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericPaymentLY, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.numericPaymentLY, 2);
			this.numericPaymentLY.IsNull = false;
			resources.ApplyResources(this.numericPaymentLY, "numericPaymentLY");
			this.numericPaymentLY.Name = "numericPaymentLY";
			this.numericPaymentLY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericPaymentLY.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericPaymentLY, "rowDefinition12");
			this.gridLayoutManager1.SetStretch(this.numericPaymentLY, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericPaymentYTD
			// 
			this.numericPaymentYTD.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericPaymentYTD, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.numericPaymentYTD, 2);
			this.numericPaymentYTD.IsNull = false;
			resources.ApplyResources(this.numericPaymentYTD, "numericPaymentYTD");
			this.numericPaymentYTD.Name = "numericPaymentYTD";
			this.numericPaymentYTD.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericPaymentYTD.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericPaymentYTD, "rowDefinition12");
			this.gridLayoutManager1.SetStretch(this.numericPaymentYTD, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separator3
			// 
			this.gridLayoutManager1.SetAlignment(this.separator3, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.separator3, 2);
			resources.ApplyResources(this.separator3, "separator3");
			this.separator3.Name = "separator3";
			this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericOverdue
			// 
			this.gridLayoutManager1.SetAlignment(this.numericOverdue, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericOverdue.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericOverdue, "columnDefinition9");
			this.numericOverdue.IsNull = false;
			resources.ApplyResources(this.numericOverdue, "numericOverdue");
			this.numericOverdue.Name = "numericOverdue";
			this.numericOverdue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericOverdue.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericOverdue, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.numericOverdue, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericTotal
			// 
			this.numericTotal.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericTotal, "columnDefinition9");
			this.numericTotal.IsNull = false;
			resources.ApplyResources(this.numericTotal, "numericTotal");
			this.numericTotal.Name = "numericTotal";
			this.numericTotal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericTotal.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericTotal, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.numericTotal, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numeric91
			// 
			this.numeric91.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numeric91, "columnDefinition9");
			this.numeric91.IsNull = false;
			resources.ApplyResources(this.numeric91, "numeric91");
			this.numeric91.Name = "numeric91";
			this.numeric91.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numeric91.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numeric91, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.numeric91, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numeric61
			// 
			this.numeric61.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numeric61, "columnDefinition9");
			this.numeric61.IsNull = false;
			resources.ApplyResources(this.numeric61, "numeric61");
			this.numeric61.Name = "numeric61";
			this.numeric61.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numeric61.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numeric61, "rowDefinition6");
			this.gridLayoutManager1.SetStretch(this.numeric61, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numeric31
			// 
			this.numeric31.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numeric31, "columnDefinition9");
			this.numeric31.IsNull = false;
			resources.ApplyResources(this.numeric31, "numeric31");
			this.numeric31.Name = "numeric31";
			this.numeric31.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numeric31.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numeric31, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.numeric31, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numeric1
			// 
			this.numeric1.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numeric1, "columnDefinition9");
			this.numeric1.IsNull = false;
			resources.ApplyResources(this.numeric1, "numeric1");
			this.numeric1.Name = "numeric1";
			this.numeric1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numeric1.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numeric1, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.numeric1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// numericAvgYTD
			// 
			this.gridLayoutManager1.SetAlignment(this.numericAvgYTD, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericAvgYTD.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericAvgYTD, "columnDefinition3");
			this.numericAvgYTD.IsNull = false;
			resources.ApplyResources(this.numericAvgYTD, "numericAvgYTD");
			this.numericAvgYTD.Name = "numericAvgYTD";
			this.numericAvgYTD.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericAvgYTD.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericAvgYTD, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.numericAvgYTD, Garrotro.Adf.UI.Stretch.Horizontal);
			this.numericAvgYTD.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
			// 
			// numericAvg
			// 
			this.gridLayoutManager1.SetAlignment(this.numericAvg, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericAvg.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.numericAvg, "columnDefinition3");
			this.numericAvg.IsNull = false;
			resources.ApplyResources(this.numericAvg, "numericAvg");
			this.numericAvg.Name = "numericAvg";
			this.numericAvg.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.numericAvg.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericAvg, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.numericAvg, Garrotro.Adf.UI.Stretch.Horizontal);
			this.numericAvg.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition6");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition5");
			// 
			// label16
			// 
			this.gridLayoutManager1.SetAlignment(this.label16, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label16, "label16");
			this.gridLayoutManager1.SetColumnKey(this.label16, "columnDefinition6");
			this.label16.Name = "label16";
			this.gridLayoutManager1.SetRowKey(this.label16, "rowDefinition4");
			// 
			// badDebtLabel
			// 
			this.gridLayoutManager1.SetAlignment(this.badDebtLabel, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.badDebtLabel, "badDebtLabel");
			this.gridLayoutManager1.SetColumnKey(this.badDebtLabel, "columnDefinition6");
			this.badDebtLabel.Name = "badDebtLabel";
			this.gridLayoutManager1.SetRowKey(this.badDebtLabel, "rowDefinition8");
			// 
			// badDebtTextBox
			// 
			this.badDebtTextBox.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.badDebtTextBox, "columnDefinition3");
			this.badDebtTextBox.IsNull = false;
			resources.ApplyResources(this.badDebtTextBox, "badDebtTextBox");
			this.badDebtTextBox.Name = "badDebtTextBox";
			this.badDebtTextBox.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ControlBlank;
			this.badDebtTextBox.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.badDebtTextBox, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.badDebtTextBox, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// ContractBalance
			// 
			this.Controls.Add(this.badDebtTextBox);
			this.Controls.Add(this.badDebtLabel);
			this.Controls.Add(this.numericAvgYTD);
			this.Controls.Add(this.numericAvg);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.numeric1);
			this.Controls.Add(this.numeric31);
			this.Controls.Add(this.numeric61);
			this.Controls.Add(this.numeric91);
			this.Controls.Add(this.numericTotal);
			this.Controls.Add(this.numericOverdue);
			this.Controls.Add(this.separator3);
			this.Controls.Add(this.numericPaymentLY);
			this.Controls.Add(this.numericPaymentYTD);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.numericInvoiceLY);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.numericStatementAll);
			this.Controls.Add(this.numericInvoiceAll);
			this.Controls.Add(this.numericPaymentMTD);
			this.Controls.Add(this.numericInvoiceYTD);
			this.Controls.Add(this.numericInvoiceMTD);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label61);
			this.Controls.Add(this.label31);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.separator2);
			this.Name = "ContractBalance";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	
		/// <summary>
		/// Returns the first row of the balance query. Returns null when the query yields no rows
		/// or a non-critical error occurs.
		/// </summary>
		private DataRow GetBalance()
		{
			try
			{
				// A new connection is opened for each call, and the using blocks close it even
				// when the catch below handles an error.
				using( AdfConnection conn = App.Session.CreateConnection() )
				{
					conn.Open();
					// The command's parameters are looked up by the names @CompanyID and
					// @ProjectID, so both must exist on it.
					using( AdfCommand cmd = App.DataManager.GetCommand( "pjm5ProjectBalanceGet" ) )
					{
						cmd.Connection = conn;
                        // For a project, the company parameter comes from the project's customer
                        // company and the project ID narrows the query.
                        if (base.ParentFrame.PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Pjm5.Project"))
                        {
                            cmd.Parameters["@CompanyID"].Value = ((IValueMap)base.ParentFrame.PrimarySelection)["CustomerCompanyID"];
                            cmd.Parameters["@ProjectID"].Value = ((IValueMap)base.ParentFrame.PrimarySelection)["ID"];
                        }
                        else if (base.ParentFrame.PrimarySelection.Guid == App.DocumentManager.GetClassGuid("Adf.Company"))
                        {
                            // If the selection is neither a project nor a company, this method
                            // sets neither parameter.
                            cmd.Parameters["@CompanyID"].Value = ((IValueMap)base.ParentFrame.PrimarySelection)["ID"];
                            // For a company, no project is passed, so the query runs with DBNull
                            // as the project ID.
                            cmd.Parameters["@ProjectID"].Value = DBNull.Value;
                        }
						
						DataTable repTable = new DataTable();
						// Fill runs the command on the already opened connection and loads every
						// returned row into repTable.
						AdfDataAdapter adapter = new AdfDataAdapter( cmd );
						adapter.Fill( repTable );
						// Only the first row is read and any further rows are ignored.
						if( repTable.Rows.Count > 0 )
							return repTable.Rows[ 0 ];
					}
				}
			}
			catch( Exception ex )
			{
				// Critical exceptions are rethrown with their stack intact. Other errors are shown
				// to the user and end in a null result.
				if( Common.IsCriticalException( ex ) )
				{
					throw ;
				} 
				
				// After the error is shown, control falls through to return null, and
				// InitializeDate then blanks every field.
				App.ShowError( ex );
			}
			return null;
		}

		/// <summary>
		/// Column names are read with the DataRow indexer, which throws for a missing column. That
		/// exception is outside GetBalance's try, so it is not shown to the user here.
		/// </summary>
		private void InitializeDate()
		{
			// A null row clears every field instead of leaving stale values behind.
			DataRow dr = GetBalance() ;
			
			if( dr != null )
			{
				// Each cell is assigned as an object, so a DBNull in a single column blanks only
				// that editor.
				numericOverdue.Value = dr[ "Overdue" ];
				// Control names and column names are offset by band: numeric1 shows d30, numeric31
				// shows d60, numeric61 shows d90 and numeric91 shows Over90.
				numeric1.Value = dr[ "d30" ] ;
				numeric31.Value = dr[ "d60" ] ;
				numeric61.Value = dr[ "d90" ] ;
				numeric91.Value = dr[ "Over90" ] ;
				numericTotal.Value = dr[ "Total" ] ;
				// These two values go into the integer-typed editors.
				numericAvg.Value = dr["AverageDaysToPay"];
				numericAvgYTD.Value = dr["AverageDaysToPayYTD"];
				
				numericInvoiceMTD.Value = dr[ "SalesMTD" ] ;
				numericInvoiceYTD.Value = dr[ "SalesYTD" ] ;
				numericInvoiceLY.Value = dr[ "SalesLY" ] ;
				numericPaymentMTD.Value = dr[ "PaymentMTD" ] ;
				numericPaymentYTD.Value = dr[ "PaymentYTD" ] ;
				numericPaymentLY.Value = dr[ "PaymentLY" ] ;
				numericInvoiceAll.Value = dr[ "LifetimeSales" ] ;
				numericStatementAll.Value = dr[ "LifetimeStatements" ] ;

				badDebtTextBox.Value = dr["BadDebt"];
			}
			else
			{
				// This branch clears the same 17 editors the other branch fills, so a new field
				// needs a line in both branches.
				numericOverdue.Value = DBNull.Value ;
				numeric1.Value = DBNull.Value ;
				numeric31.Value = DBNull.Value ;
				numeric61.Value = DBNull.Value ;
				numeric91.Value = DBNull.Value ;
				numericTotal.Value = DBNull.Value ;
				numericAvg.Value = DBNull.Value;
				numericAvgYTD.Value = DBNull.Value;
				
				numericInvoiceMTD.Value = DBNull.Value ;
				numericInvoiceYTD.Value = DBNull.Value ;
				numericInvoiceLY.Value = DBNull.Value ;
				numericPaymentMTD.Value = DBNull.Value ;
				numericPaymentYTD.Value = DBNull.Value ;
				numericPaymentLY.Value = DBNull.Value ;
				numericInvoiceAll.Value = DBNull.Value ;
				numericStatementAll.Value = DBNull.Value ;

				badDebtTextBox.Value = DBNull.Value;
			}
		}
	}
}
