/*
 * Edits one calculation line held in a DataRowView. The constructor loads the line's document,
 * amount, price, VAT flag and description into the controls, then attaches ValueChanged handlers
 * so that later edits recalculate the total label. On OK, the amount, price and description are
 * written back through the "pjm5CalculationUpdateLine" command. Only time-entry lines have
 * editable amount and price, and only those are priced from the controls; other classes show their
 * stored sums. Right-clicking the description merges accelerator items into its context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using MenuItem = System.Windows.Forms.MenuItem;
using Garrotro.Adf.Data;

using System.Data.SqlClient;

namespace Garrotro.ProjectMate.UI
{
	public class CalculationLineForm : DialogBase
	{
		private Garrotro.Adf.UI.AutoTextBox autoTextName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Garrotro.Adf.UI.NumericEditEx numericAmount;
		private System.Windows.Forms.Label labelAmount;
		private Garrotro.Adf.UI.TextListBox listDocument;
		private System.Windows.Forms.Label label10;
		private Garrotro.Adf.UI.NumericEditEx numericPrice;
		private System.Windows.Forms.Label lp4;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkVATIsIncluded;
		private System.Windows.Forms.Label labelTotal;
		/// <summary>
		/// The line being edited: read for display and totals, and its ID keys the update in Save.
		/// </summary>
		private DataRowView row;
		/// <summary>
		/// Cast to IValueMap to read "Scale" for rounding and "VATRate" for time-entry totals.
		/// </summary>
		private IDataItem dataSource;
		private Garrotro.Adf.UI.Separator separator1;
		/// <summary>
		/// Set after the first right-click so that later right-clicks only refresh visibility
		/// instead of adding items again.
		/// </summary>
		private bool accelsAdded;
		private AcceleratorCollection acc = new AcceleratorCollection();

		public CalculationLineForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

		/// <summary>
		/// Takes the currency text from the project's CurrencyCode column.
		/// </summary>
		public CalculationLineForm(DataRowView row, IDataItem dataSource, DataRow projectInfo)
			: this(row, dataSource, projectInfo["CurrencyCode"].ToString())
		{
		}
		
		public CalculationLineForm(DataRowView row, IDataItem dataSource, string currencyCode)
		{
			InitializeComponent();			
			// The numeric values are set below, and the handlers stay detached until WireEvents so
			// SetLineTotal runs once, after lp4 holds the currency.
			UnwireEvents();
			this.row = row;
			this.dataSource = dataSource;

			Garrotro.Adf.Data.DocumentRecord docRec;

			short documentClass = (short)this.row["DocumentClass"];
			docRec = App.DataManager.GetDocumentRecord(documentClass, (int)this.row["DocumentID"]);
			listDocument.Items.Add(docRec);
			numericAmount.Value = this.row["Amount"];
			checkVATIsIncluded.Checked = (bool)this.row["VATIsIncluded"];
			// With VAT included, the price shown is the gross price, matching how SetLineTotal
			// then extracts VAT from the product.
			numericPrice.Value = (bool)this.row["VATIsIncluded"] ? this.row["PriceWithVat"] : this.row["Price"];

			bool isTimeEntry = documentClass == App.DocumentManager.GetClass("Pjm5.TimeEntry");
			numericAmount.ReadOnly = !isTimeEntry;
			numericPrice.ReadOnly = !isTimeEntry;

			autoTextName.Text = this.row["Description"].ToString();
			lp4.Text = currencyCode;
			SetLineTotal();

			WireEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationLineForm));
            this.labelAmount = new System.Windows.Forms.Label();
            this.numericAmount = new Garrotro.Adf.UI.NumericEditEx();
            this.numericPrice = new Garrotro.Adf.UI.NumericEditEx();
            this.lp4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkVATIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.labelTotal = new System.Windows.Forms.Label();
            this.autoTextName = new Garrotro.Adf.UI.AutoTextBox();
            this.listDocument = new Garrotro.Adf.UI.TextListBox();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelAmount
            // 
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.BackColor = System.Drawing.Color.Transparent;
            this.labelAmount.Name = "labelAmount";
            // 
            // numericAmount
            // 
            this.numericAmount.AllowNegative = true;
            this.numericAmount.IsNull = false;
            resources.ApplyResources(this.numericAmount, "numericAmount");
            this.numericAmount.Name = "numericAmount";
            this.numericAmount.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            // 
            // numericPrice
            // 
            this.numericPrice.AllowNegative = true;
            this.numericPrice.IsNull = false;
            resources.ApplyResources(this.numericPrice, "numericPrice");
            this.numericPrice.Name = "numericPrice";
            this.numericPrice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            // 
            // lp4
            // 
            resources.ApplyResources(this.lp4, "lp4");
            this.lp4.BackColor = System.Drawing.Color.Transparent;
            this.lp4.Name = "lp4";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // checkVATIsIncluded
            // 
            resources.ApplyResources(this.checkVATIsIncluded, "checkVATIsIncluded");
            this.checkVATIsIncluded.BackColor = System.Drawing.Color.Transparent;
            this.checkVATIsIncluded.Name = "checkVATIsIncluded";
            // 
            // labelTotal
            // 
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.BackColor = System.Drawing.Color.Transparent;
            this.labelTotal.Name = "labelTotal";
            // 
            // autoTextName
            // 
            resources.ApplyResources(this.autoTextName, "autoTextName");
            this.autoTextName.MinimumSize = new System.Drawing.Size(0, 21);
            this.autoTextName.Multiline = true;
            this.autoTextName.Name = "autoTextName";
            this.autoTextName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.autoTextName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.autoTextName_MouseDown);
            // 
            // listDocument
            // 
            resources.ApplyResources(this.listDocument, "listDocument");
            this.listDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Plain;
            this.listDocument.BackColor = System.Drawing.SystemColors.Window;
            this.listDocument.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listDocument.Name = "listDocument";
            this.listDocument.ReadOnly = true;
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.checkVATIsIncluded);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.numericPrice);
            this.Controls.Add(this.numericAmount);
            this.Controls.Add(this.autoTextName);
            this.Controls.Add(this.lp4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.listDocument);
            this.Controls.Add(this.labelAmount);
            this.Name = "CalculationLineForm";
            this.Controls.SetChildIndex(this.labelAmount, 0);
            this.Controls.SetChildIndex(this.listDocument, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.lp4, 0);
            this.Controls.SetChildIndex(this.autoTextName, 0);
            this.Controls.SetChildIndex(this.numericAmount, 0);
            this.Controls.SetChildIndex(this.numericPrice, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.checkVATIsIncluded, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Unboxes directly, so a boxed non-decimal throws InvalidCastException, which the
		/// ValueChanged handler reports.
		/// </summary>
		private decimal IsNull(object value, decimal defaultValue)
		{
			if (value == null || value == System.DBNull.Value)
				return defaultValue;
			return (decimal)value;
		}
		private decimal Round(decimal value)
		{
			// Scale 4 rounds to four decimals; any other scale rounds to two.
			if ((int)((IValueMap)dataSource)["Scale"] == 4)
				return MathUtility.Round4(value);
			return MathUtility.Round2(value);
		}
		private void SetLineTotal()
		{
			short documentClass = (short)row["DocumentClass"];
			decimal sumTotal = 0;
			decimal sumVAT = 0;
			if (documentClass == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
			{
				sumTotal = IsNull(numericAmount.Value, 0) * IsNull(numericPrice.Value, 0);
				decimal rate = IsNull(((IValueMap)dataSource)["VATRate"], 0);
				if(checkVATIsIncluded.Checked)
				{
					// VAT is extracted from a gross sum: amount 2, price 100, rate 0.25 gives
					// total 200, VAT 200*0.25/1.25 = 40, and the label shows net 160 plus VAT 40.
					sumVAT = Round(sumTotal * rate / (1 + rate));
					sumTotal = Round(sumTotal);
				}
				else
				{
					// VAT is added to a net sum: with the same inputs, VAT is 50 and the total is
					// 250, so the label shows net 200 plus VAT 50.
					sumVAT = Round(sumTotal * rate);
					sumTotal = Round(sumTotal + sumTotal * rate);
				}
			}
			else
			{
				// Other document classes use the stored gross sum unrounded; only the stored VAT
				// is rounded.
				sumTotal = IsNull(row["SumWithVAT"], 0);
				sumVAT = Round(IsNull(row["VAT"], 0));
			}
			// With zero VAT the shorter format shows just the total and currency.
			if (sumVAT == 0)
				labelTotal.Text = string.Format(Properties.Resources.CalculationTotal, sumTotal, lp4.Text);
			else
				labelTotal.Text = string.Format(Properties.Resources.CalculationTotalWithVAT, sumTotal - sumVAT, sumVAT, lp4.Text);
		}
		protected override void OnOK()
		{
			if (string.IsNullOrEmpty(autoTextName.Text.Trim())) 
			{
				string message = Properties.Resources.WrongCalculationLineDescription;
				App.ShowError(message);
				// None keeps the dialog open so the user can correct the description.
				DialogResult = DialogResult.None;
				return;
			}
			Save();
		}
		private void Save()
		{
			using (AdfCommand cmd = App.DataManager.GetCommand("pjm5CalculationUpdateLine"))
			{
				cmd.Parameters["@ID"].Value = row["ID"];
				cmd.Parameters["@Amount"].Value = numericAmount.Value;
				cmd.Parameters["@Price"].Value = numericPrice.Value;
				cmd.Parameters["@Description"].Value = (!string.IsNullOrEmpty(autoTextName.Text) ? autoTextName.Text : (object)DBNull.Value);
				
				// Opens a connection just for this update and disposes it afterwards.
				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					cmd.Connection = connection;
					cmd.ExecuteNonQuery();
				}
			}
		}

		#region Event Subscriptions
		private void WireEvents()
		{
			numericAmount.ValueChanged += new EventHandler(numericAmount_ValueChanged);
			// Both numeric controls share one handler, so either edit recalculates the total.
			numericPrice.ValueChanged += new EventHandler(numericAmount_ValueChanged);
		}
		private void UnwireEvents()
		{
			numericAmount.ValueChanged -= new EventHandler(numericAmount_ValueChanged);
			numericPrice.ValueChanged -= new EventHandler(numericAmount_ValueChanged);
		}
		#endregion

		#region Event Handling

		private void numericAmount_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				SetLineTotal();
			}
			catch (Exception exc)
			{
				if (Common.IsCriticalException(exc))
					throw;
				// Critical exceptions propagate; a cast failure is wrapped under a resource
				// message, and other errors are shown as they are.
				if (exc is System.InvalidCastException)
				{
					App.ShowError(new Exception(Properties.Resources.ComplexSeparator, exc));
				}
				else
					App.ShowError(exc);
			}
		}
		#endregion

		#region Implementation of Accelerators in edit Box
		private void autoTextName_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (!accelsAdded)
					AddAccelsToContextMenu();
				else
					acc.SetAcceleratorsVisibility();
			}
		}
		private void AddAccelsToContextMenu()
		{
			// Without a context menu nothing is added, yet accelsAdded still becomes true, so this
			// is not retried.
			if (autoTextName.ContextMenu != null)
			{
				autoTextName.ContextMenu.MenuItems.AddRange(acc.GetAllItems());
				acc.SetAcceleratorsVisibility();
				acc.AdditionalAcceleratorsUpdated += new AdditionalAcceleratorsUpdatedEventHandler(acc_AdditionalAcceleratorsUpdated);
				foreach (Garrotro.Adf.CommandBars.MenuItem mi in autoTextName.ContextMenu.MenuItems)
				{
					// Removing before adding keeps each item from holding the handler twice if
					// this runs again.
					mi.Click -= this.OnMenuItemClick;
					mi.Click += this.OnMenuItemClick;
					if (mi.MenuItems.Count > 0)
					{
						foreach (Garrotro.Adf.CommandBars.MenuItem mi1 in mi.MenuItems)
						{
							mi1.Click -= this.OnMenuItemClick;
							mi1.Click += this.OnMenuItemClick;
						}
					}
				}
			}
			if(!this.Focused)
				this.Focus();
			accelsAdded = true;
		}
		private void acc_AdditionalAcceleratorsUpdated(object sender, EventArgs e)
		{
			// When the additional accelerators change, the children of that submenu are rehooked.
			if (autoTextName.ContextMenu.MenuItems.Contains(acc.AdditionalMenuItem))
			{
				Garrotro.Adf.CommandBars.MenuItem mi = (Garrotro.Adf.CommandBars.MenuItem)autoTextName.ContextMenu.MenuItems.Find(acc.AdditionalMenuItem.Name, false)[0];
				foreach (Garrotro.Adf.CommandBars.MenuItem mi1 in mi.MenuItems)
				{
					mi1.Click -= this.OnMenuItemClick;
					mi1.Click += this.OnMenuItemClick;
				}
			}
		}

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			// Accelerators act on the selected text, or on the whole description when nothing is
			// selected.
			acc.TextToSearch = !string.IsNullOrEmpty(autoTextName.SelectedText) ? autoTextName.SelectedText : autoTextName.Text;
			Garrotro.Adf.CommandBars.MenuItem mi = sender as Garrotro.Adf.CommandBars.MenuItem;
			if (mi != null && mi.Command != null)
			{
				Garrotro.Adf.CommandID commandID = mi.Command.CommandID;
				// Only commands that acc owns are forwarded; other menu items keep their own
				// behaviour.
				if (acc.CommandIDs.Contains(commandID))
					acc.OnAcceleratorClick(commandID);
			}
		}
		#endregion

	
	}
}
