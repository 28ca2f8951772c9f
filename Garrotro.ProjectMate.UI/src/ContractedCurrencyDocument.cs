/*
 * Adds a currency link to a contracted document and keeps the rate fields of its data item in step
 * with that link. PreInitialize gives the link the document's own data item. PostInitialize then
 * copies the link's rates into the item and gives the link the calendar date if it has none. Later
 * changes of contract, currency or date are passed to the link, and UpdateRates writes its
 * contract and base rates back into the item.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Garrotro.Adf.Data;
	using Garrotro.Adf.UI;
	using Garrotro.Adf.StyledControls;
	using Garrotro.ProjectMate.UI;

	public class ContractedCurrencyDocument : Garrotro.ProjectMate.UI.ContractedBaseDocument
	{
		protected Garrotro.ProjectMate.UI.CurrencyLinkLabel linkCurrencyRate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ContractedCurrencyDocument()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Properties

		/// <summary>
		/// Has no storage of its own and reads and writes the link's code, unless a subclass
		/// overrides it.
		/// </summary>
		public virtual object CurrencyCode
		{
			get {return this.linkCurrencyRate.CurrencyCode;}
			set {this.linkCurrencyRate.CurrencyCode = value;}
		}

		#endregion

		#region Methods

		#region Overrides

		/// <summary>
		///		Initializes the document.
		/// </summary>
		protected override void PreInitialize()
		{
			// The link reads and writes the same data item as the document, after the base has
			// given a new one its date.
			base.PreInitialize();
			this.linkCurrencyRate.DataSource = (IDataItem)DataSource;
		}

		/// <summary>
		///		Initializes the document.
		/// </summary>
		protected override void PostInitialize()
		{
			// Copies the link's rates into the item before the base finishes initializing.
			this.UpdateRates();
			base.PostInitialize();
			// A null or DBNull date means the item brought no date, so the link falls back to the
			// calendar's current value.
			if (this.linkCurrencyRate.Date==null || this.linkCurrencyRate.Date==DBNull.Value)
				this.linkCurrencyRate.Date = this.calendarDate.Value;
		}

		/// <summary>
		///		Unwires the events.
		/// </summary>
		protected override void UnwireEvents()
		{
			this.calendarDate.ValueChanged -= new EventHandler(this.calendarDate_ValueChanged);
			this.linkCurrencyRate.CurrencyChange -= new EventHandler(this.linkCurrencyRate_CurrencyChange);
			base.UnwireEvents();
		}

		/// <summary>
		///		Wires the events.
		/// </summary>
		protected override void WireEvents()
		{
			this.calendarDate.ValueChanged += new EventHandler(this.calendarDate_ValueChanged);
			this.linkCurrencyRate.CurrencyChange += new EventHandler(this.linkCurrencyRate_CurrencyChange);
			base.WireEvents();
		}

		#endregion

		/// <summary>
		///		Returns the currency code for the contract.
		/// </summary>
		protected virtual object GetContractCurrency()
		{
			return this.linkCurrencyRate.ContractCurrency;
		}

		protected virtual void OnDocumentCurrencyChange()
		{
			this.UpdateRates();
		}

		protected override void OnContractChange()
		{
			base.OnContractChange ();
			// The link gets the new contract before the rates are copied, so the copied rates come
			// from that contract.
			this.linkCurrencyRate.Contract = this.dropContract.Value;
			this.UpdateRates();
		}

		protected void UpdateRates()
		{
			// Each field is written only when the data item has it, so items without rate fields
			// are left untouched.
			if (this.DataSource.Contains("CurrencyRate")) this.DataSource["CurrencyRate"] = this.linkCurrencyRate.ContractCurrencyRate;
			if (this.DataSource.Contains("BaseCurrencyRate")) this.DataSource["BaseCurrencyRate"] = this.linkCurrencyRate.BaseCurrencyRate;
		}

		#endregion

		#region Event Handlers

		private void linkCurrencyRate_CurrencyChange(object sender, System.EventArgs e)
		{
			// Unless a subclass overrides CurrencyCode, both sides read the same link value, so
			// this branch runs only for such subclasses.
			if (this.linkCurrencyRate.CurrencyCode != this.CurrencyCode)
			{
				this.CurrencyCode = this.linkCurrencyRate.CurrencyCode;
				this.OnDocumentCurrencyChange();
			}
			this.UpdateRates();
			// Marks the document changed on every currency event, even when the code stayed the
			// same.
			this.Dirty = true;
		}

		private void calendarDate_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the link's date matched to the calendar whenever the user picks a new one.
			this.linkCurrencyRate.Date = this.calendarDate.Value;
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractedCurrencyDocument));
			this.linkCurrencyRate = new Garrotro.ProjectMate.UI.CurrencyLinkLabel();
			this.SuspendLayout();
			// 
			// pictureButton2
			// 
			resources.ApplyResources(this.pictureButton2, "pictureButton2");
			// 
			// calendarDate
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Name = "";
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
			// 
			// linkCurrencyRate
			// 
			resources.ApplyResources(this.linkCurrencyRate, "linkCurrencyRate");
			this.linkCurrencyRate.BackColor = System.Drawing.Color.Transparent;
			this.linkCurrencyRate.DataSource = null;
			this.linkCurrencyRate.Name = "linkCurrencyRate";
			this.linkCurrencyRate.TabStop = true;
			// 
			// ContractedCurrencyDocument
			// 
			this.Controls.Add(this.linkCurrencyRate);
			resources.ApplyResources(this, "$this");
			this.Name = "ContractedCurrencyDocument";
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.documentCustomer, 0);
			this.Controls.SetChildIndex(this.documentSupplier, 0);
			this.Controls.SetChildIndex(this.dropContract, 0);
			this.Controls.SetChildIndex(this.labelContract, 0);
			this.Controls.SetChildIndex(this.pictureButton2, 0);
			this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
	}
}
