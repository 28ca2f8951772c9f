/*
 * Edits a statement's advance payment in a dialog with two amounts, net and with VAT. The
 * constructor reads from the project row whether VAT applies. OnLoad fills both fields and picks
 * the VAT rate. While the dialog is open, each net change recomputes the with-VAT field. OnOK
 * writes both amounts back, plus their difference as PaidVAT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Janus.Windows.CalendarCombo;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Edits the advance paid on a statement. Paid and PaidWithVAT are stored as entered, and
    /// PaidVAT is stored as their difference.
    /// </summary>
    public class StatementPaid : DialogBase
    {
        /// <summary>
        /// Item read in OnLoad and written in OnOK through its Paid, PaidWithVAT and PaidVAT
        /// fields.
        /// </summary>
        private IDataItem _data;
        private DataRow _projectInfo;
        /// <summary>
        /// Starts true and is replaced by the project row's ApplyVAT value in the data constructor.
        /// </summary>
        private bool _applyVAT = true;
        /// <summary>
        /// Stays 0 until OnLoad sets it, so the net-to-gross formula multiplies by 1 until then.
        /// </summary>
        private decimal _vatRate;

        private IContainer components;
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition8;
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
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition11;
        private RowDefinition rowDefinition12;
        private RowDefinition rowDefinition13;
        private Separator separator2;
        private Label label4;
        private Label label1;
        private NumericEditEx numericPaidWithVAT;
        private NumericEditEx numericPaid;

        /// <summary>
        /// Leaves _data null, so OnLoad fills nothing.
        /// </summary>
        public StatementPaid()
        {
            InitializeComponent();
        }

        public StatementPaid(IDataItem data, DataRow projectInfo) 
            : this()
        {
            _data = data;
            _projectInfo = projectInfo;

            // ApplyVAT must hold a bool, because a DBNull value makes this cast throw.
            _applyVAT = (bool)_projectInfo["ApplyVAT"];

            if (_data["PaymentValue"] != DBNull.Value) { decimal paymentValue = (decimal)_data["PaymentValue"]; }
            if (_data["PaymentVAT"] != DBNull.Value) { decimal paymentVAT = (decimal)_data["PaymentVAT"]; }
        }

        /// <summary>
        /// _vatRate is assigned only after both fields are filled, so any recompute triggered while
        /// loading uses a rate of 0.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_data != null)
            {
                numericPaid.Value = _data["Paid"];
                // Set after numericPaid so that the stored with-VAT figure wins over any value
                // recomputed when numericPaid changes.
                numericPaidWithVAT.Value = _data["PaidWithVAT"];
                // When VAT does not apply, the user can change the with-VAT amount only by editing
                // the net amount.
                numericPaidWithVAT.ReadOnly = !_applyVAT;
                // Without VAT the rate stays 0, so the with-VAT field mirrors the net amount and
                // is read-only.
                if (_applyVAT) { _vatRate = GlobalSettings.VATRate; }
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Writes the raw field values, which may be DBNull, before deriving PaidVAT from them.
        /// </summary>
        protected override void OnOK()
        {
            _data["Paid"] = numericPaid.Value;
            _data["PaidWithVAT"] = numericPaidWithVAT.Value;
            // An empty field counts as 0 for PaidVAT only. For example, net 100 and 118 with VAT
            // give PaidVAT 18.
            decimal value = (numericPaid.Value == DBNull.Value) ? 0 : (decimal)numericPaid.Value;
            decimal valueWithVAT = (numericPaidWithVAT.Value == DBNull.Value) ? 0 : (decimal)numericPaidWithVAT.Value;
            _data["PaidVAT"] = valueWithVAT - value;

            base.OnOK();
        }

        /// <summary>
        /// Wired only to numericPaid, so typing in the with-VAT field never changes the net amount.
        /// </summary>
        private void numericPaid_ValueChanged(object sender, EventArgs e)
        {
            if (numericPaid.Value != DBNull.Value)
            {
                // The rate is a fraction: at 0.18, 100 becomes 118. This overwrites any with-VAT
                // figure already typed.
                numericPaidWithVAT.Value = (decimal)numericPaid.Value * (1 + _vatRate);
            }
            else
            {
                // Clearing the net amount clears the with-VAT amount too.
                numericPaidWithVAT.Value = numericPaid.Value;
            }
        }

        /// <summary>
        /// components owns gridLayoutManager1, so disposing it releases the layout manager too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places both labels and both amount fields on row rowDefinition7 of the grid, with OK and
        /// Cancel on rowDefinition12 in the last two 80-pixel columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.gridLayoutManager1 = new GridLayoutManager(this.components);
            this.columnDefinition1 = new ColumnDefinition();
            this.columnDefinition8 = new ColumnDefinition();
            this.columnDefinition2 = new ColumnDefinition();
            this.columnDefinition3 = new ColumnDefinition();
            this.columnDefinition4 = new ColumnDefinition();
            this.columnDefinition5 = new ColumnDefinition();
            this.columnDefinition6 = new ColumnDefinition();
            this.columnDefinition7 = new ColumnDefinition();
            this.rowDefinition1 = new RowDefinition();
            this.rowDefinition2 = new RowDefinition();
            this.rowDefinition3 = new RowDefinition();
            this.rowDefinition4 = new RowDefinition();
            this.rowDefinition5 = new RowDefinition();
            this.rowDefinition6 = new RowDefinition();
            this.rowDefinition7 = new RowDefinition();
            this.rowDefinition8 = new RowDefinition();
            this.rowDefinition9 = new RowDefinition();
            this.rowDefinition10 = new RowDefinition();
            this.rowDefinition11 = new RowDefinition();
            this.rowDefinition12 = new RowDefinition();
            this.separator2 = new Separator();
            this.label1 = new Label();
            this.label4 = new Label();
            this.numericPaid = new NumericEditEx();
            this.numericPaidWithVAT = new NumericEditEx();
            this.rowDefinition13 = new RowDefinition();
            ((ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((ISupportInitialize)(this.separator2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonOK, "columnDefinition6");
            this.buttonOK.Location = new Point(206, 50);
            this.gridLayoutManager1.SetRowKey(this.buttonOK, "rowDefinition12");
            this.buttonOK.Size = new Size(76, 23);
            this.gridLayoutManager1.SetStretch(this.buttonOK, Stretch.Horizontal);
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition7");
            this.buttonCancel.Location = new Point(286, 50);
            this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition12");
            this.buttonCancel.Size = new Size(76, 23);
            this.gridLayoutManager1.SetStretch(this.buttonCancel, Stretch.Horizontal);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new ColumnDefinition[] {
                this.columnDefinition1,
                this.columnDefinition8,
                this.columnDefinition2,
                this.columnDefinition3,
                this.columnDefinition4,
                this.columnDefinition5,
                this.columnDefinition6,
                this.columnDefinition7});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new RowDefinition[] {
                this.rowDefinition1,
                this.rowDefinition2,
                this.rowDefinition3,
                this.rowDefinition4,
                this.rowDefinition5,
                this.rowDefinition6,
                this.rowDefinition7,
                this.rowDefinition8,
                this.rowDefinition9,
                this.rowDefinition10,
                this.rowDefinition11,
                this.rowDefinition12,
                this.rowDefinition13});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new GridLength(8, GridUnitType.Pixel);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new GridLength(20, GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new GridLength(80, GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new GridLength(28, GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new GridLength(52, GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new GridLength(16, GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new GridLength(80, GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new GridLength(80, GridUnitType.Pixel);
            // 
            // rowDefinition1 - rowDefinition10
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            this.rowDefinition2.Key = "rowDefinition2";
            this.rowDefinition3.Key = "rowDefinition3";
            this.rowDefinition4.Key = "rowDefinition4";
            this.rowDefinition5.Key = "rowDefinition5";
            this.rowDefinition6.Key = "rowDefinition6";
            this.rowDefinition7.Key = "rowDefinition7";
            this.rowDefinition8.Key = "rowDefinition8";
            this.rowDefinition9.Key = "rowDefinition9";
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinition11
            // 
            this.rowDefinition11.Height = new GridLength(0, GridUnitType.Star);
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, ContentAlignment.MiddleLeft);
            this.separator2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 11);
            this.separator2.Location = new Point(10, 2);
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition6");
            this.separator2.Size = new Size(352, 14);
            this.gridLayoutManager1.SetStretch(this.separator2, Stretch.Horizontal);
            this.separator2.TabIndex = 16;
            this.separator2.TabStop = false;
            this.separator2.Text = "В валюте платежа";
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, ContentAlignment.MiddleLeft);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition8");
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(10, 25);
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition7");
            this.label1.Size = new Size(87, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Сумма без НДС:";
            // 
            // label4
            // 
            this.gridLayoutManager1.SetAlignment(this.label4, ContentAlignment.MiddleLeft);
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition6");
            this.label4.ImeMode = ImeMode.NoControl;
            this.label4.Location = new Point(206, 25);
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition7");
            this.label4.Size = new Size(75, 13);
            this.label4.TabIndex = 25;
            this.label4.Text = "Сумма с НДС:";
            // 
            // numericPaid
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaid, ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaid, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.numericPaid, 2);
            this.numericPaid.Location = new Point(110, 20);
            this.numericPaid.Name = "numericPaid";
            this.numericPaid.NullBehavior = default(Janus.Windows.GridEX.NumericEditNullBehavior);
            this.gridLayoutManager1.SetRowKey(this.numericPaid, "rowDefinition7");
            this.numericPaid.Size = new Size(76, 21);
            this.gridLayoutManager1.SetStretch(this.numericPaid, Stretch.Horizontal);
            this.numericPaid.TabIndex = 27;
            this.numericPaid.WordWrap = false;
            this.numericPaid.ValueChanged += new EventHandler(this.numericPaid_ValueChanged);
            // 
            // numericPaidWithVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaidWithVAT, ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaidWithVAT, "columnDefinition7");
            this.numericPaidWithVAT.Location = new Point(286, 20);
            this.numericPaidWithVAT.Name = "numericPaidWithVAT";
            this.numericPaidWithVAT.NullBehavior = default(Janus.Windows.GridEX.NumericEditNullBehavior);
            this.gridLayoutManager1.SetRowKey(this.numericPaidWithVAT, "rowDefinition7");
            this.numericPaidWithVAT.Size = new Size(76, 21);
            this.gridLayoutManager1.SetStretch(this.numericPaidWithVAT, Stretch.Horizontal);
            this.numericPaidWithVAT.TabIndex = 29;
            this.numericPaidWithVAT.WordWrap = false;
            // 
            // rowDefinition13
            // 
            this.rowDefinition13.Height = new GridLength(4, GridUnitType.Pixel);
            this.rowDefinition13.Key = "rowDefinition13";
            this.rowDefinition13.MinHeight = new GridLength(4, GridUnitType.Pixel);
            // 
            // StatementPaid
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(368, 79);
            this.Controls.Add(this.numericPaidWithVAT);
            this.Controls.Add(this.numericPaid);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.separator2);
            this.Name = "StatementPaid";
            this.Padding = new Padding(4);
            this.Text = "Сумма авансовых платежей";
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.numericPaid, 0);
            this.Controls.SetChildIndex(this.numericPaidWithVAT, 0);
            ((ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((ISupportInitialize)(this.separator2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
