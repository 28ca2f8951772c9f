/*
 * Edits one line of a parent invoice or statement through a DocumentLine model. The line holds a
 * type, a linked source document, a service, an amount, VAT, a UOM, a sort key, a description, and
 * a project price and an invoice price. The constructor builds the model and subscribes to its two
 * price objects. OnLoad fills the controls with the control events unwired and then wires handlers
 * that write each edit back into the model; a price change in the model refills the controls,
 * again with the events unwired. The line-type button decides which source can be linked, and its
 * editor button opens a selector for that type; picking several records saves each one as its own
 * line and closes the dialog. OK validates the line and saves it with a stored procedure chosen by
 * the parent's class, and defaults for unattached lines are kept in App.Settings per session and
 * parent class.
 */
#region Using directives

using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.RichText;
using Garrotro.Adf.CommandBars;
using System.Drawing;
using Janus.Windows.GridEX.EditControls;


#endregion

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Dialog for booking info.
	/// </summary>
	public class DocumentLineForm : ModalDialog
	{
		// Instance
		private DocumentLine documentLine;

        /// <summary>
        /// Set once a multi-selection has been saved as separate lines; OnUpdateUI then closes the
        /// dialog with OK.
        /// </summary>
        private bool HasToBeClosed;

        /// <summary>
        /// Set by CheckReadOnly when the parent cannot be edited. SetFieldsAccess and
        /// buttonLineType_ValueChanged read it so they do not re-enable radioButton2 or comboUOM on
        /// a locked line. It stays false until CheckReadOnly has run, which OnLoad does after the
        /// first RefreshControls.
        /// </summary>
        private bool readOnly;

		/// <summary>
		/// This key stores the last chosen line type in the application settings.
		/// </summary>
		private string buttonLineTypeValueSetting = "ButtonLineTypeValueSetting";
        /// <summary>
        /// Class name of the data source, resolved in the settings constructor. SelectCalculation
        /// compares it with "Pjm5.Statement" to choose the selector caption. It stays empty when
        /// the parameterless constructor is used.
        /// </summary>
        private string documentClass = "";

        // Indicates that accelerators were added to context menu
        bool accelsAdded;

        // Holds all accelerators
        AcceleratorCollection acc = new AcceleratorCollection();

        // Stores CustomerCompanyID value.
        public int CustomerCompanyID;
		
		#region Constructors

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public DocumentLineForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Settings constructor.
		/// </summary>
		public DocumentLineForm(IDataItem dataSource, DataRow projectInfo, DataRowView row)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Unboxing to int throws if projectInfo holds DBNull here.
            CustomerCompanyID = (int)projectInfo["CustomerCompanyID"];
			// SetButtonType later treats a null Row on this model as a new line that may still
			// choose its type.
			documentLine = new DocumentLine(dataSource, projectInfo, row);
            // Resolved from the data source Guid, not from the parent row, so it names the class
            // of the document that owns the dialog.
            documentClass = App.DocumentManager.GetClassName(dataSource.Guid);
	
			// Price recalculations in the model are pushed back into the finance line controls.
			documentLine.ProjectPrice.PropertyChanged += new PropertyChangedEventHandler(ProjectPrice_PropertyChanged);
			// Each handler refreshes only the finance line of its own price, so a change to one
			// price does not reinitialise the other line.
			documentLine.PaymentPrice.PropertyChanged += new PropertyChangedEventHandler(PaymentPrice_PropertyChanged);

			//Create instances of the external editors and apply them to the editboxes.
            buttonLineType.Editor = new ExternalEditor(this);
        }

		#endregion

		#region Protected methods

        protected override void OnLoad(EventArgs e)
		{
            // Events are unwired so that filling the controls does not write values back into
            // documentLine. SetButtonType must run first because RefreshControls reads
            // buttonLineType.Value. CheckReadOnly must run after RefreshControls because it ORs
            // the lock into the states that SetFieldsAccess has just set.
            UnwireEvents();
            // buttonLineType.ValueChanged is wired in InitializeComponent, not in WireEvents, so
            // setting the value here already runs buttonLineType_ValueChanged.
            this.SetButtonType();
            RefreshControls();
            CheckReadOnly();
   			WireEvents();

			// The base call comes last, so anything listening to Load sees filled, locked and
			// wired controls.
			base.OnLoad (e);
		}

        protected override void OnUpdateUI(EventArgs e)
        {
            // Closing is deferred to the UI update pass rather than done inside SetSelectedItems.
            if (HasToBeClosed)
            {
                // Setting DialogResult on a modal form closes it, and the base UI update is
                // skipped for this pass.
                DialogResult = DialogResult.OK;
            }
            else
                base.OnUpdateUI(e);
        }


        /// <summary>
        /// Maps an existing line's linked class code to the type values 2 to 6 by comparing it with
        /// the codes DocumentManager returns for each class name. It is called only from
        /// SetButtonType for an existing line. Setting buttonLineType.Value raises
        /// buttonLineType_ValueChanged, which is wired in the designer code.
        /// </summary>
        private void SetButtonTypeValue()
        {
            // A line without a document class is unattached, which is type 1.
            if (documentLine.DocumentClass == DBNull.Value)
                buttonLineType.Value = 1;
            else
            {
                // Unboxing to short succeeds only if DocumentClass holds a boxed short; any other
                // boxed type throws InvalidCastException.
                short documentClass = (short)documentLine.DocumentClass;
                
                if (documentClass == App.DocumentManager.GetClass("Pjm5.Calculation"))
                    buttonLineType.Value = 2;
                else if (documentClass == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
                    buttonLineType.Value = 3;
                else if (documentClass == App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
                    buttonLineType.Value = 4;
                else if (documentClass == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
                    buttonLineType.Value = 5;
                else if (documentClass == App.DocumentManager.GetClass("Pjm5.Expense"))
                    buttonLineType.Value = 6;
                // The linked record is listed even when the class matches none of the five types;
                // in that case the button value is left as it was.
                listDocument.Items.Add(App.DataManager.GetDocumentRecord(documentClass, (int)documentLine.DocumentID));

            }
        }

        /// <summary>
        /// Chooses the starting line type and whether the user may change it. It must run before
        /// RefreshControls, because SetFieldsAccess reads the value chosen here.
        /// </summary>
        private void SetButtonType()
		{
			// An existing line keeps its type; only a new line may choose one.
			if (documentLine.Row != null)
			{
                this.SetButtonTypeValue();
                buttonLineType.Enabled = false;
			}
			else
			{
				// A missing key and DBNull are both treated as "nothing stored".
				object buttonTypeValue = App.Settings[buttonLineTypeValueSetting];				
                // The last type used is remembered in the settings; type 1 is the default when
                // nothing is stored.
                int buttonLineTypeValue = (buttonTypeValue == null || buttonTypeValue == DBNull.Value) ? 1 : (int)buttonTypeValue;

                // A parent in state 6 offers only types 1 and 3, and a remembered type outside
                // these falls back to 1.
                if (this.documentLine.Parent.State == 6)
                {
                    // This replaces the designer filter "[State]=1" on the type menu, so only IDs
                    // 1 and 3 are listed.
                    this.buttonLineType.RowFilter = "ID IN (1, 3)";
                    switch (buttonLineTypeValue)
                    {
                        case 3:
                        case 1:
                            break;
                        default:
                            buttonLineTypeValue = 1;
                            break;
                    }
                }
				
				// Raises buttonLineType_ValueChanged, which stores the type again in the settings
				// and, for type 1 on a new line, loads the stored unattached-line defaults.
				buttonLineType.Value = buttonLineTypeValue;
                buttonLineType.Enabled = true;
			}
		}

		/// <summary>
		/// Only active services are offered, but the line's current service is kept selectable. For
		/// example, service 12 gives "[State]=1 OR [ID]=12".
		/// </summary>
		private string ServiceTypeFilter(DocumentLine documentLine)
		{
			// Only DBNull selects the plain filter; any other ServiceID is formatted into the ID
			// clause as it stands.
			if (documentLine.ServiceID == DBNull.Value)
				return "[State]=1";
			else
				return string.Format("[State]=1 OR [ID]={0}", documentLine.ServiceID);
		}


		/// <summary>
		/// Copies the model's scalar fields into the controls. It is called from RefreshControls
		/// and from both price handlers, always while WireEvents handlers are removed.
		/// comboServiceType, comboUOM and autoTextName keep the handlers wired in
		/// InitializeComponent, so setting them here writes the same values back into documentLine.
		/// </summary>
		private void SetControlValues()
		{
            // The filter is set before the value, so the line's current service is among the
            // listed rows when it is selected.
            comboServiceType.RowFilter = this.ServiceTypeFilter(documentLine);
            comboServiceType.Value = documentLine.ServiceID;
            
            numericAmount.Value = documentLine.Amount;
            numericVatRate.Value = documentLine.VatRate;
            // The VAT rate is locked when VAT does not apply; nothing here unlocks it again.
            if (!documentLine.ApplyVAT)
                numericVatRate.ReadOnly = true;
            checkVATIsIncluded.Checked = documentLine.VatIsIncluded;


			// Mirrors comboUOM_ValueChanged, which also ignores a hidden combo, so a hidden UOM is
			// never copied in either direction.
			if(comboUOM.Visible)
				comboUOM.Value = documentLine.UOM;
            
            // textSortKey_TextChanged is attached only through WireEvents, so filling the box here
            // does not write the key back.
            textSortKey.Text = documentLine.SortKey;

			autoTextName.Text = documentLine.Description;
            // BaseCurrency 1 is the project price (radioButton1), and any other value means the
            // invoice price (radioButton2).
            if (documentLine.BaseCurrency == 1)
                radioButton1.Checked = true;
            else
                radioButton2.Checked = true;
		}

        /// <summary>
        /// Does a full refresh: scalar fields, then both finance lines from their own prices, then
        /// access rules.
        /// </summary>
        private void RefreshControls()
        {
            SetControlValues();

            financeLineInvoice.InitializeValues(documentLine.Amount, 
                        documentLine.VatIsIncluded,
                        documentLine.PaymentPrice.CurrencyCode,
                        documentLine.PaymentPrice.PriceWithoutVAT,
                        documentLine.PaymentPrice.PriceWithVAT,
                        documentLine.PaymentPrice.VAT,
                        documentLine.PaymentPrice.Value,
                        documentLine.PaymentPrice.ValueWithVAT);

            financeLineProject.InitializeValues(documentLine.Amount,
                        documentLine.VatIsIncluded,
                        documentLine.ProjectPrice.CurrencyCode,
                        documentLine.ProjectPrice.PriceWithoutVAT,
                        documentLine.ProjectPrice.PriceWithVAT,
                        documentLine.ProjectPrice.VAT,
                        documentLine.ProjectPrice.Value,
                        documentLine.ProjectPrice.ValueWithVAT);

            // Runs last because SetFieldsAccess compares the CurrencyCode values that
            // InitializeValues has just put into the two finance lines.
            SetFieldsAccess(buttonLineType.Value);
        }

        /// <summary>
        /// Events stay unwired while the controls are refreshed from the model, so the refresh does
        /// not write back into the model and loop. Only the invoice finance line is reinitialised.
        /// </summary>
        private void PaymentPrice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Unwired first because InitializeValues and SetControlValues set controls whose
            // handlers would write the same prices back and raise this event again.
            UnwireEvents();

            SetControlValues();

            financeLineInvoice.InitializeValues(documentLine.Amount, 
                        documentLine.VatIsIncluded,
                        documentLine.PaymentPrice.CurrencyCode,
                        documentLine.PaymentPrice.PriceWithoutVAT,
                        documentLine.PaymentPrice.PriceWithVAT,
                        documentLine.PaymentPrice.VAT,
                        documentLine.PaymentPrice.Value,
                        documentLine.PaymentPrice.ValueWithVAT);
                            
            // Access is re-evaluated because a new currency code can change whether both prices
            // share one currency.
            SetFieldsAccess(buttonLineType.Value);
            WireEvents();
        }

        /// <summary>
        /// The same as the payment handler, but only the project finance line is reinitialised.
        /// </summary>
        private void ProjectPrice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            UnwireEvents();
   
            SetControlValues();

            financeLineProject.InitializeValues(documentLine.Amount,
                        documentLine.VatIsIncluded,
                        documentLine.ProjectPrice.CurrencyCode,
                        documentLine.ProjectPrice.PriceWithoutVAT,
                        documentLine.ProjectPrice.PriceWithVAT,
                        documentLine.ProjectPrice.VAT,
                        documentLine.ProjectPrice.Value,
                        documentLine.ProjectPrice.ValueWithVAT);

            SetFieldsAccess(buttonLineType.Value);
            WireEvents();

        }

        /// <summary>
        /// VAT-included can only be toggled for types 1 and 3. The amount is editable for types 1,
        /// 3 and 5, and the UOM for type 1 only. When the amount is locked, both finance lines are
        /// limited to VAT edits.
        /// </summary>
        private void SetFieldsAccess(int buttonLineTypeValue)
		{
			// Type 5, for example, leaves VAT-included disabled, keeps the amount editable and
			// disables the UOM; type 2 locks all three.
			checkVATIsIncluded.Enabled = 
				(buttonLineTypeValue == 1
				|| buttonLineTypeValue == 3);

			numericAmount.ReadOnly = 
				(buttonLineTypeValue != 1
				 && buttonLineTypeValue != 3
				 && buttonLineTypeValue != 5);

            // Only an unattached line has its own unit; buttonLineType_ValueChanged sets or clears
            // the UOM for the linked types.
            comboUOM.Enabled = (buttonLineTypeValue == 1);

            // With one currency only the project price is entered, so the base is forced to
            // radioButton1 and the invoice line is locked. Otherwise only the line matching the
            // checked base currency is editable.
            if (financeLineInvoice.CurrencyCode == financeLineProject.CurrencyCode)
            {
                // If radioButton1 was not checked, this raises radioButton_CheckedChanged, which
                // sets BaseCurrency to 1 and calls this method again; the repeat pass finds it
                // already checked and changes nothing further.
                radioButton1.Checked = true;
                radioButton2.Enabled = false;
                financeLineInvoice.ReadOnly = true;
            }
            else
            {
                // readOnly is still false on the first call from OnLoad, and CheckReadOnly applies
                // the lock afterwards.
                radioButton2.Enabled = !readOnly;
                financeLineInvoice.ReadOnly = !radioButton2.Checked;
                financeLineProject.ReadOnly = !radioButton1.Checked;
            }


            
            // This reads the amount lock set above from the type alone, so types 2, 4 and 6 give
            // VAT-only finance lines and types 1, 3 and 5 do not.
            financeLineProject.VATOnly = numericAmount.ReadOnly;
            financeLineInvoice.VATOnly = financeLineProject.VATOnly;
        }

		/// <summary>
		/// Every handler added here must also be removed in UnwireEvents; removing a handler that
		/// is not subscribed does nothing.
		/// </summary>
		private void WireEvents()
		{
			// WireEvents removes every handler first, so calling it twice never doubles a
			// subscription. This lets each handler call it in a finally block without tracking
			// whether events are currently wired.
			UnwireEvents();
			// Only the handlers that write control edits into the price or amount fields are
			// managed here; the service, UOM, description and type handlers stay wired from
			// InitializeComponent.
			numericAmount.ValueChanged+=new EventHandler(numericAmount_ValueChanged);
			numericVatRate.ValueChanged +=new EventHandler(numericVatRate_ValueChanged);
			checkVATIsIncluded.CheckedChanged+=new EventHandler(checkVATIsIncluded_CheckedChanged);

			textSortKey.TextChanged +=new EventHandler(textSortKey_TextChanged);

            // radioButton_CheckedChanged is also attached in InitializeComponent, so while wired
            // it runs twice per change and while unwired it still runs once.
            radioButton1.CheckedChanged+=new EventHandler(radioButton_CheckedChanged);
            radioButton2.CheckedChanged+=new EventHandler(radioButton_CheckedChanged);

			financeLineProject.PriceChanged +=new EventHandler(financeLineProject_PriceChanged);
			financeLineProject.VATChanged +=new EventHandler(financeLineProject_VATChanged);

			financeLineInvoice.PriceChanged += new EventHandler(financeLineInvoice_PriceChanged);
			financeLineInvoice.VATChanged +=new EventHandler(financeLineInvoice_VATChanged);

		}

		/// <summary>
		/// A new delegate for the same method and target compares equal to the subscribed one, so
		/// each removal finds and removes it. Removing one that is absent does nothing.
		/// </summary>
		private void UnwireEvents()
		{
			numericAmount.ValueChanged-=new EventHandler(numericAmount_ValueChanged);
			numericVatRate.ValueChanged-=new EventHandler(numericVatRate_ValueChanged);
			checkVATIsIncluded.CheckedChanged-=new EventHandler(checkVATIsIncluded_CheckedChanged);

			textSortKey.TextChanged -=new EventHandler(textSortKey_TextChanged);

            // Removing one copy leaves the designer subscription of radioButton_CheckedChanged in
            // place.
            radioButton1.CheckedChanged-=new EventHandler(radioButton_CheckedChanged);
            radioButton2.CheckedChanged-=new EventHandler(radioButton_CheckedChanged);

			financeLineProject.PriceChanged -=new EventHandler(financeLineProject_PriceChanged);
			financeLineProject.VATChanged-=new EventHandler(financeLineProject_VATChanged);

			financeLineInvoice.PriceChanged -= new EventHandler(financeLineInvoice_PriceChanged);
			financeLineInvoice.VATChanged-=new EventHandler(financeLineInvoice_VATChanged);
		}

		/// <summary>
		/// For an invoice the period is the calendar month of the invoice date. An invoice dated
		/// the 17th gives AddDays(1 - 17), which is the 1st, and the period ends the day before the
		/// 1st of the next month. Other parents use their own PeriodStart and PeriodEnd.
		/// </summary>
		private void SetSelectionPeriod(CalculationSelectorDialog dialog)
		{
			if((short)documentLine.Parent["Class"] == App.DocumentManager.GetClass("Pjm5.Invoice"))
			{
				DateTime invoiceDate = (DateTime)documentLine.Parent["Date"];
				// .Date drops the time part, so the period starts at midnight.
				DateTime invoiceMonthStart = invoiceDate.AddDays(1 - invoiceDate.Day);
				DateTime periodStart = invoiceMonthStart.Date;
				dialog.PeriodStart = periodStart;
				// AddMonths(1) from the 1st always lands on the next 1st, so the day before is the
				// month's last day: the 17th of a 30-day month gives the 1st to the 30th.
				dialog.PeriodEnd = periodStart.AddMonths(1).AddDays(-1);
			}
			else
			{
				// Unboxing to DateTime throws if the parent holds DBNull in either period column.
				dialog.PeriodStart = (DateTime)documentLine.Parent["PeriodStart"];
				dialog.PeriodEnd = (DateTime)documentLine.Parent["PeriodEnd"];
			}
		}

        /// <summary>
        /// Sets selection period for <see cref="SelectorDialog"/> object.
        /// </summary>
        /// <param name="dialog"><see cref="SelectorDialog"/> object.</param>
        private void SetSelectionPeriod(SelectorDialog dialog)
        {
            // Does the same calculation as the overload above, but passes the values as named
            // parameters. Non-invoice parents pass their raw column values uncast, so DBNull goes
            // through to the selector.
            if ((short)documentLine.Parent["Class"] == App.DocumentManager.GetClass("Pjm5.Invoice"))
            {
                DateTime invoiceDate = (DateTime)documentLine.Parent["Date"];
                DateTime invoiceMonthStart = invoiceDate.AddDays(1 - invoiceDate.Day);
                DateTime periodStart = invoiceMonthStart.Date;
                dialog.SetParameterValue("PeriodStart", periodStart);
                dialog.SetParameterValue("PeriodEnd", periodStart.AddMonths(1).AddDays(-1));
            }
            else
            {
                dialog.SetParameterValue("PeriodStart", documentLine.Parent["PeriodStart"]);
                dialog.SetParameterValue("PeriodEnd", documentLine.Parent["PeriodEnd"]);
            }
        }

		/// <summary>
		/// Links one or more calculations to the line. The two branches differ only in the caption
		/// resource shown for the calculation class. This is the only selector that also receives
		/// the parent's own ID.
		/// </summary>
		private void SelectCalculation()
		{
			if(documentClass == "Pjm5.Statement")
			{
		
				using(CalculationSelectorDialog dialog = new CalculationSelectorDialog(true, false))
				{
                    dialog.CustomerCompanyID = CustomerCompanyID;
					dialog.ParentDocumentClass = documentLine.Parent["Class"];
					dialog.ProjectID = documentLine.Parent["ProjectID"];
					dialog.DocumentID = documentLine.Parent["ID"];
					dialog.DocumentClass = new NamedObject(
								App.DocumentManager.GetClass("Pjm5.Calculation"),
								Resources.Statement);
					SetSelectionPeriod(dialog);

					// Selected is read only after OK; Cancel leaves the line and the list
					// untouched.
					if(dialog.ShowDialog() == DialogResult.OK)
					{
						// Confirming with nothing selected leaves the line unchanged.
						if(dialog.Selected.Count == 0)
							return;

						// A single selection only links the record, and several selections are
						// saved at once as separate lines.
						SetSelectedItems(dialog.Selected);
					}

				}
			}
			else
			{
				using(CalculationSelectorDialog dialog = new CalculationSelectorDialog(true, false))
				{
                    dialog.CustomerCompanyID = CustomerCompanyID;
                    dialog.ParentDocumentClass = documentLine.Parent["Class"];
					dialog.ProjectID = documentLine.Parent["ProjectID"];
					dialog.DocumentID = documentLine.Parent["ID"];
					dialog.DocumentClass = new NamedObject(
									App.DocumentManager.GetClass("Pjm5.Calculation"),
									Resources.Pjm5Expense);
					SetSelectionPeriod(dialog);

					if(dialog.ShowDialog() == DialogResult.OK)
					{
						if(dialog.Selected.Count == 0)
							return;
						
						SetSelectedItems(dialog.Selected);
					}
				}
			}
		}

        /// <summary>
        /// Select service price list.
        /// </summary>
        private void SelectPriceList()
        {
            // Uses a single-record selector for service assignments of the parent's project,
            // restricted by @Assigned to assigned services. The chosen record goes straight to
            // SetSelectedItem, so this type never saves several lines.
            using (SelectorDialog dialog = new SelectorDialog("ServiceSelector", true))
            {
                dialog.SetDbParameter("@ProjectID", documentLine.Parent["ProjectID"]);
                dialog.SetDbParameter("@Assigned", true);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Adf.Data.DocumentRecord record = dialog.Selected;
                    SetSelectedItem(record);
                }
            }
        }

		/// <summary>
		/// Time entries are offered by project and period; unlike the calculation selector, no
		/// parent document ID is passed.
		/// </summary>
		private void SelectTimeEntry()
		{
            // The first constructor argument is false here, as it is for expenses and service
            // requests, and true only for calculations.
            using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
			{
                dialog.CustomerCompanyID = CustomerCompanyID;
                dialog.ParentDocumentClass = documentLine.Parent["Class"];
                dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentClass = new NamedObject(
								App.DocumentManager.GetClass("Pjm5.TimeEntry"),
								Resources.Pjm5TimeEntry);
				SetSelectionPeriod(dialog);

				if(dialog.ShowDialog() == DialogResult.OK)
				{
					if(dialog.Selected.Count == 0)
						return;

					SetSelectedItems(dialog.Selected);
				}
			}
		}

		/// <summary>
		/// Follows the same flow as SelectTimeEntry, with the expense class and its caption.
		/// </summary>
		private void SelectExpense()
		{
            using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
            {
                dialog.CustomerCompanyID = CustomerCompanyID;
                dialog.ParentDocumentClass = documentLine.Parent["Class"];
                dialog.ProjectID = documentLine.Parent["ProjectID"];
                dialog.DocumentClass = new NamedObject(
                                App.DocumentManager.GetClass("Pjm5.Expense"),
                                Resources.Pjm5Expense);
                SetSelectionPeriod(dialog);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (dialog.Selected.Count == 0)
                        return;

                    SetSelectedItems(dialog.Selected);
                }
            }
		}
	
		/// <summary>
		/// Follows the same flow as SelectTimeEntry, with the service-request class and its
		/// caption.
		/// </summary>
		private void SelectServiceRequest()
		{
            using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
			{
                dialog.CustomerCompanyID = CustomerCompanyID;
                dialog.ParentDocumentClass = documentLine.Parent["Class"];
                dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentClass = new NamedObject(
								App.DocumentManager.GetClass("Pjm5.ServiceRequest"),
								Resources.Pjm5ServiceRequest);
				SetSelectionPeriod(dialog);

				if(dialog.ShowDialog() == DialogResult.OK)
				{
					if(dialog.Selected.Count == 0)
						return;

					SetSelectedItems(dialog.Selected);
				}
			}
		}

		/// <summary>
		/// With one selected item, the item is only linked to the current line and is saved on OK.
		/// With several, each item is saved at once as its own line through the same documentLine,
		/// and the dialog then closes. Sort keys continue after the parent's existing lines: with 4
		/// lines and 3 items the keys are 5, 6 and 7.
		/// </summary>
		private void SetSelectedItems(ArrayList selected)
		{
			// One item is wrapped in a DocumentRecord and only linked; it is saved later by
			// buttonOk_Click.
			if(selected.Count == 1)
			{
				SetSelectedItem(new Garrotro.Adf.Data.DocumentRecord((DataRowView)selected[0]));
				return;
			}

            try
            {
                // DataTable.Rows.Count includes rows that are marked deleted but not yet accepted,
                // so these also advance the first key.
                int sortKeyValue = documentLine.Parent.DataSet.Tables["Line"].Rows.Count + 1;
                DocumentRecord record;
                Guid documentClass;

                foreach (DataRowView row in selected)
                {
                    record = new DocumentRecord(row);
                    documentClass = App.DocumentManager.GetClassGuid(record.Class);
                    // The key is written as text before each record is loaded, so every saved line
                    // gets the next number.
                    documentLine.SortKey = sortKeyValue.ToString();
                    if (App.DocumentManager.GetClassName(documentClass) == "Pjm5.TimeEntry")
                        documentLine.DataItem = App.DocumentManager.Documents[documentClass].GetInfoByID(record.ID);
                    else
                        documentLine.DataItem = App.DocumentManager.Documents[documentClass].GetByID(record.ID);
                    // If a save throws part-way, the lines already saved stay saved, HasToBeClosed
                    // stays false and the error is shown.
                    documentLine.Save(SaveProcedure);
                    // Incremented only after a successful save, so keys stay gapless among the
                    // lines saved before a failure.
                    sortKeyValue++;
                }
                // Reached only when every save succeeded; OnUpdateUI reads this flag to close the
                // dialog.
                HasToBeClosed = true;

            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
		}

		/// <summary>
		/// Links one record to the line and lists it. Contains depends on how DocumentRecord
		/// compares for equality.
		/// </summary>
		private void SetSelectedItem(Garrotro.Adf.Data.DocumentRecord record)
		{
			// Picking a record that is already listed changes nothing.
			if(!listDocument.Items.Contains(record))
            {
                // The visible text is cleared before the record is added so the list shows the new
                // record.
                listDocument.Text = string.Empty; 
				listDocument.Items.Add(record);

				// record.Class is a class code; the class Guid is needed to index
				// DocumentManager.Documents.
				Guid documentClass = App.DocumentManager.GetClassGuid(record.Class);

				// Time entries are loaded with GetInfoByID, and other classes with GetByID.
				if(App.DocumentManager.GetClassName(documentClass) 
					== "Pjm5.TimeEntry")
					documentLine.DataItem = App.DocumentManager.Documents[documentClass].GetInfoByID(record.ID);
				else
                {
                    documentLine.DataItem = App.DocumentManager.Documents[documentClass].GetByID(record.ID);
                }
			}
		}

		/// <summary>
		/// Events stay unwired while a source is linked, because changing DataItem rewrites the
		/// controls. Type 1 has no dialog. The rewire runs after the catch, so it happens even
		/// after an error.
		/// </summary>
		private void OpenSelectDialog()
		{
			UnwireEvents();

			try
			{
				// Type 1 and any value outside 2 to 6 match no case, so the editor button then
				// does nothing.
				switch(buttonLineType.Value)
				{
					case 2:
						this.SelectCalculation();
						break;

					case 3:
						// Show service dialog.
						this.SelectPriceList();
						break;

					case 4:
						this.SelectServiceRequest();
						break;

					case 5:
						this.SelectTimeEntry();
						break;

					case 6:
						this.SelectExpense();
						break;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}

			// Reached after both success and a caught error, so handlers are never left unwired.
			WireEvents();
		}

        #region Event handlers

        private void numericAmount_ValueChanged(object sender, EventArgs e)
        {
            // A DBNull value is ignored and the model keeps its amount.
            if (numericAmount.Value != DBNull.Value)
            {
                // Setting Amount raises PropertyChanged, which refreshes these controls, so the
                // control events are unwired meanwhile.
                UnwireEvents();

                try
                {
                    // Unboxing expects a decimal; a value of another boxed type throws and is
                    // shown by the catch.
                    documentLine.Amount = (decimal)numericAmount.Value;
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
                finally
                {
                    // In finally, so the rewire also runs after a failed assignment.
                    WireEvents();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the amount handler: DBNull is ignored and the model is
        /// written with events unwired.
        /// </summary>
        private void numericVatRate_ValueChanged(object sender, EventArgs e)
        {
            if (numericVatRate.Value != DBNull.Value)
            {
                UnwireEvents();

                try
                {
                    // Setting VatRate may recalculate the prices, and that refresh runs while
                    // these control events are unwired.
                    documentLine.VatRate = (decimal)numericVatRate.Value;
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
                finally
                {
                    WireEvents();
                }
            }
        }

        /// <summary>
        /// Wired in InitializeComponent and never unwired, so it also runs when SetControlValues
        /// fills the box, writing the same text back.
        /// </summary>
        private void autoTextName_TextChanged(object sender, EventArgs e)
        {
            documentLine.Description = autoTextName.Text;
        }

        /// <summary>
        /// A hidden combo never changes the model's UOM, matching SetControlValues.
        /// </summary>
        private void comboUOM_ValueChanged(object sender, EventArgs e)
        {
            if (comboUOM.Visible)
                documentLine.UOM = comboUOM.Value;
        }

        /// <summary>
        /// Attached only through WireEvents, so changes made while events are unwired do not reach
        /// the model unless written explicitly, as LoadSettingValues does.
        /// </summary>
        private void checkVATIsIncluded_CheckedChanged(object sender, EventArgs e)
        {
            documentLine.VatIsIncluded = checkVATIsIncluded.Checked;
        }

        /// <summary>
        /// Wired in InitializeComponent, so setting the value in SetControlValues writes it
        /// straight back to ServiceID.
        /// </summary>
        private void comboServiceType_ValueChanged(object sender, EventArgs e)
        {
            documentLine.ServiceID = comboServiceType.Value;
        }

        /// <summary>
        /// Setting OriginalPrice may raise ProjectPrice_PropertyChanged inside the assignment, and
        /// that handler rewires events before returning. The rewire in finally is still harmless
        /// because WireEvents unwires first.
        /// </summary>
        private void financeLineProject_PriceChanged(object sender, EventArgs e)
        {
            if (financeLineProject.Price != DBNull.Value)
            {
                UnwireEvents();

                try
                {
                    // The boxed price must be a decimal; a failed cast is reported through the
                    // ComplexSeparator branch below.
                    documentLine.ProjectPrice.OriginalPrice = (decimal)financeLineProject.Price;
                }
                catch (Exception ex)
                {
                    // A cast failure is wrapped with the ComplexSeparator message before it is
                    // shown.
                    if (ex is InvalidCastException)
                        App.ShowError(new Exception(Garrotro.ProjectMate.UI.Properties.Resources.ComplexSeparator, ex));
                    else
                        App.ShowError(ex);
                }
                finally
                {
                    WireEvents();
                }
            }
        }

        private void financeLineProject_VATChanged(object sender, EventArgs e)
        {
            // A DBNull VAT is ignored and the project price keeps its VAT.
            if (financeLineProject.VAT != DBNull.Value)
            {
                UnwireEvents();
                
                try
                {
                    // Writing VAT may raise ProjectPrice_PropertyChanged, which refills the
                    // project finance line while events are unwired.
                    documentLine.ProjectPrice.VAT = (decimal)financeLineProject.VAT;
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException)
                        App.ShowError(new Exception(Garrotro.ProjectMate.UI.Properties.Resources.ComplexSeparator, ex));
                    else
                        App.ShowError(ex);
                }
                
                // Every exception is caught above, so this rewire is always reached.
                WireEvents();
            }
        }

        /// <summary>
        /// Mirrors the project price handler for the invoice price, writing to PaymentPrice
        /// instead.
        /// </summary>
        private void financeLineInvoice_PriceChanged(object sender, EventArgs e)
        {
            if (financeLineInvoice.Price != DBNull.Value)
            {
                UnwireEvents();

                try
                {
                    // May raise PaymentPrice_PropertyChanged inside the assignment, which
                    // refreshes only the invoice finance line.
                    documentLine.PaymentPrice.OriginalPrice = (decimal)financeLineInvoice.Price;
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException)
                        App.ShowError(new Exception(Garrotro.ProjectMate.UI.Properties.Resources.ComplexSeparator, ex));
                    else
                        App.ShowError(ex);
                }
                finally
                {
                    WireEvents();
                }
            }
            
        }

        /// <summary>
        /// Mirrors the project VAT handler for the invoice price, writing to PaymentPrice.
        /// </summary>
        private void financeLineInvoice_VATChanged(object sender, EventArgs e)
        {
            if (financeLineInvoice.VAT != DBNull.Value)
            {
                UnwireEvents();
                
                try
                {
                    // Unboxing a non-decimal value throws InvalidCastException, which is wrapped
                    // before it is shown.
                    documentLine.PaymentPrice.VAT = (decimal)financeLineInvoice.VAT;
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException)
                        App.ShowError(new Exception(Garrotro.ProjectMate.UI.Properties.Resources.ComplexSeparator, ex));
                    else
                        App.ShowError(ex);
                }
                
                // Every exception is caught above, so this rewire is always reached.
                WireEvents();
            }
        }

        /// <summary>
        /// Restores the last saved UOM and VAT-included state for a new unattached line. It is
        /// called from buttonLineType_ValueChanged when type 1 is chosen.
        /// </summary>
        private void LoadSettingValues()
		{
			
			// Stored defaults apply only to a new, unattached line. They are keyed by session and
			// parent class, for example "UnattachedLineUOM.<session guid>.<class guid>".
			if(buttonLineType.Value == 1 && documentLine.Row == null)
			{
                // The parent is read through IValueMap to get its class code, which is then turned
                // into the class Guid used in the key.
                string classGuid = App.DocumentManager.GetClassGuid((short)((IValueMap)
                            this.documentLine.Parent)["Class"]).ToString();

				object settingValue = App.Settings["UnattachedLineUOM." +
                     App.Session.Guid + "." + classGuid];
				// Null means no value was stored for this session and parent class, so the control
				// keeps its current value.
				if(settingValue != null)
				{
					comboUOM.Value = settingValue;
                    // comboUOM_ValueChanged already writes UOM when the combo is visible; this
                    // explicit write covers a hidden combo.
                    this.documentLine.UOM = comboUOM.Value;
				}

				settingValue = App.Settings["UnattachedLineVATIsIncluded." +
                                App.Session.Guid + "." + classGuid];
				if(settingValue != null)
				{
                    // The stored object must be a boxed CheckState, as SaveSettingValues stores
                    // it; any other type throws on unboxing.
                    checkVATIsIncluded.CheckState = (CheckState)settingValue;
					// Written directly because this can run while
					// checkVATIsIncluded_CheckedChanged is unwired, as it is during OnLoad.
					documentLine.VatIsIncluded = checkVATIsIncluded.Checked;
				}
			}

		}

		/// <summary>
		/// Stores the current UOM and VAT-included state as defaults for the next unattached line.
		/// It is called after a successful save and when the type changes away from 1.
		/// </summary>
		private void SaveSettingValues()
		{
			
			// Defaults are saved only for unattached lines, so linked lines never overwrite them.
			if(documentLine.DocumentClass == DBNull.Value)
			{
                string classGuid = App.DocumentManager.GetClassGuid((short)((IValueMap)
                            this.documentLine.Parent)["Class"]).ToString();

                // The key is the same one LoadSettingValues reads, so the two must stay in step.
                App.Settings["UnattachedLineUOM." +
                     App.Session.Guid + "." + classGuid] = comboUOM.Value;

                // CheckState is stored rather than the bool Checked, so LoadSettingValues can
                // restore it through CheckState.
                App.Settings["UnattachedLineVATIsIncluded." +
                                App.Session.Guid + "." + classGuid] = checkVATIsIncluded.CheckState;
				
			}

		}

        /// <summary>
        /// The line is locked when the parent cannot be edited or is an invoice in state 2. Each
        /// control keeps any lock it already has, so type-specific restrictions survive.
        /// </summary>
        private void CheckReadOnly()
        {
            // A null parent skips every lock, and readOnly stays false.
            IDataItem parentInvoice = documentLine.Parent;
            if (parentInvoice != null)
            {
                // CanEdit gives the first answer; the invoice test below can only turn editable
                // off, never on.
                bool editable = Garrotro.Adf.DocumentManager.CanEdit(parentInvoice);
                // The parent's Guid is compared with the invoice class Guid, the same test
                // SaveProcedure and buttonOk_Click use.
                if (editable && parentInvoice.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice"))
                {
                   editable = (parentInvoice.State != 2);
                }
                readOnly = !editable;
                // ORing keeps the locks SetFieldsAccess set for the type, so a locked parent can
                // only add locks.
                numericAmount.ReadOnly = readOnly || numericAmount.ReadOnly;
                numericVatRate.ReadOnly = readOnly || numericVatRate.ReadOnly;
                comboUOM.Enabled = !readOnly && comboUOM.Enabled;
                financeLineProject.ReadOnly = readOnly || financeLineProject.ReadOnly;
                financeLineInvoice.ReadOnly = readOnly || financeLineInvoice.ReadOnly;
                autoTextName.ReadOnly = readOnly || autoTextName.ReadOnly;
                comboServiceType.ReadOnly = readOnly || comboServiceType.ReadOnly;
                textSortKey.ReadOnly = readOnly || textSortKey.ReadOnly;
                // Assigned directly rather than combined, because SetFieldsAccess never disables
                // radioButton1.
                radioButton1.Enabled = !readOnly;
                // Repeats the one-currency rule from SetFieldsAccess, now applying the lock to
                // radioButton2.
                if (financeLineInvoice.CurrencyCode == financeLineProject.CurrencyCode)
                {
                    radioButton1.Checked = true;
                    radioButton2.Enabled = false;
                }
                else
                {
                    radioButton2.Enabled = !readOnly;
                }

                checkVATIsIncluded.Enabled = !readOnly && checkVATIsIncluded.Enabled;
                // Only OK is disabled; Cancel stays available to close a locked dialog.
                buttonOk.Enabled = !readOnly && buttonOk.Enabled;
            }

        }

        /// <summary>
        /// The chosen type is stored in the settings as the default for the next new line. When
        /// leaving type 1, the unattached-line defaults are saved before the stored type changes.
        /// </summary>
        private void buttonLineType_ValueChanged(object sender, EventArgs e)
		{
			// Access is applied first so the controls match the new type before the linked
			// document and UOM are adjusted.
			SetFieldsAccess(buttonLineType.Value);

			// The previously stored type is read before it is overwritten; -1 means nothing was
			// stored, so the first choice never saves defaults.
			object oldValue = App.Settings[buttonLineTypeValueSetting];
			int oldSettingValue = (oldValue == null || oldValue == DBNull.Value)? -1 : (int)oldValue;

			// For example, a stored 1 with a new choice of 3 saves the unattached defaults, while
			// a stored 3 with a new choice of 1 does not.
			if(oldSettingValue == 1 && oldSettingValue != buttonLineType.Value)
				SaveSettingValues();

			// The new type becomes the default that SetButtonType offers for the next new line.
			App.Settings[buttonLineTypeValueSetting] = buttonLineType.Value;

			Garrotro.Adf.Data.DocumentRecord record = null;
			string classGuid = string.Empty;
			
			if(buttonLineType.Value == 1)
			{
				// The filter keeps the line's current UOM listed even when its State is outside 1
				// and 100, for example "[State] IN (1, 100) OR [ID]=7".
				if(documentLine.UOM == DBNull.Value)
				{
                    comboUOM.RowFilter = "[State] IN (1, 100)";
				}
				else
				{
                    comboUOM.RowFilter = string.Format("[State] IN (1, 100) OR [ID]={0}", documentLine.UOM);
				}
				// The UOM is enabled for type 1 unless the line is locked.
				comboUOM.Enabled = !readOnly;

				// Choosing type 1 drops any linked source document before the defaults are loaded.
				listDocument.Text = string.Empty;
				documentLine.DataItem = null;
				// Loads defaults only for a new line; an existing line keeps its own values.
				LoadSettingValues();
				return;
		    }

			// Linked types clear the UOM filter and disable the combo; the value is then set from
			// the switch below.
			comboUOM.RowFilter = string.Empty;
			comboUOM.Enabled = false;

			// DBNull is the UOM for every linked type except time entries.
			object uomValue = DBNull.Value;
			switch(buttonLineType.Value)
			{
				case 2:
					classGuid = "Pjm5.Calculation";
					break;
				case 3:
					classGuid = "Pjm5.ServiceAssignment";
					break;
				case 4:
					classGuid = "Pjm5.ServiceRequest";
					break;

				case 5:
					classGuid = "Pjm5.TimeEntry";
					// A time-entry line always gets UOM 1; every other linked type clears the UOM.
					uomValue = 1;
					break;
				case 6:
					classGuid = "Pjm5.Expense";
					break;
					
				default:
					// For a type outside 2 to 6 the class name is "Adf.Document", so any linked
					// record whose class differs from it is unlinked.
					classGuid = "Adf.Document";
					break;
			}

			// Through comboUOM_ValueChanged, this also updates the model's UOM when the combo is
			// visible.
			comboUOM.Value  = uomValue;

			// A document linked under a different type is dropped, so the line never keeps a
			// source whose class does not match the chosen type.
			if(listDocument.Items.Count > 0)
			{
				// Only the first listed record is checked against the chosen class.
				record = (Garrotro.Adf.Data.DocumentRecord)listDocument.Items[0];
				// GetClass turns the class name into the code that record.Class holds, so the
				// comparison is code to code.
				if(record.Class != App.DocumentManager.GetClass(classGuid))
				{
					listDocument.Text = string.Empty;
					documentLine.DataItem = null;
				}
			}
		}

		/// <summary>
		/// The name of the stored procedure used for saving; invoices use their own, and every
		/// other parent uses the statement one.
		/// </summary>
		private string SaveProcedure
		{
			// The parent's Guid is compared with the invoice class Guid, the same test used in
			// CheckReadOnly and buttonOk_Click.
			get
			{
				if(documentLine.Parent.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice"))
					return "pjm5InvoiceLineUpdate";
				else
					return "pjm5StatementLineUpdate";
			}
		}

		/// <summary>
		/// buttonOk has DialogResult OK, so each failed check resets it to None to keep the dialog
		/// open.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Every type other than 1 needs a linked source document.
			if(buttonLineType.Value > 1 && listDocument.Items.Count ==0 )
			{
				// Values 2 to 6 all need a listed document, and type 1 passes this check.
				string message = Garrotro.ProjectMate.UI.Properties.Resources.DocumentIsNotSelected;

				App.ShowError(message);
				DialogResult = DialogResult.None;
				return;
			}


			// The project value with VAT must be present and not negative; both failures show the
			// same message.
			if(documentLine.ProjectPrice.ValueWithVAT == DBNull.Value)
			{
				// The message is chosen by the parent's class, with the statement text for every
				// parent that is not an invoice.
				string message = (documentLine.Parent.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice"))?
											Resources.WrongInvoiceLineSum:
											Resources.WrongStatementLineSum;

				App.ShowError(message);
				DialogResult = DialogResult.None;
				return;
			}
			else if((decimal)documentLine.ProjectPrice.ValueWithVAT < 0)
			{
				string message = (documentLine.Parent.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice"))?
											Resources.WrongInvoiceLineSum:
											Resources.WrongStatementLineSum;

				App.ShowError(message);
				DialogResult = DialogResult.None;
				return;
			}

			// A description of only white space is treated as empty.
			if(documentLine.Description.Trim() == string.Empty)
			{
				string message =  (documentLine.Parent.Guid == App.DocumentManager.GetClassGuid("Pjm5.Invoice"))?
											Resources.WrongInvoicetLineDescription:
											Resources.WrongStatementLineDescription;

				App.ShowError(message);
				DialogResult = DialogResult.None;
				return;
			}

			try
			{
				// Defaults are saved only after this call succeeds, because a failure jumps
				// straight to the catch.
				documentLine.Save(SaveProcedure);
				// The unattached-line defaults are stored only after a successful save.
				SaveSettingValues();
			}
			catch(Exception error)
			{
				// Keeps the dialog open after a failed save so the user can correct the line.
				DialogResult = DialogResult.None;
				App.ShowError(error);
			}
		}

		private void textSortKey_TextChanged(object sender, EventArgs e)
		{
			// Attached only through WireEvents, so refreshing the box from the model does not
			// write the key back.
			documentLine.SortKey = textSortKey.Text;
		}

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The change can make the other finance line editable, so access is re-evaluated.
            documentLine.BaseCurrency = radioButton1.Checked ? 1 : 2;
            SetFieldsAccess(buttonLineType.Value);
        }

        /// <summary>
        /// Checks whether text has been selected
        /// If so, initializes accelerators with selected text and adds them to context menu
        /// </summary>
        private void autoTextName_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right click prepares the accelerators, just before the context menu opens.
            if (e.Button == MouseButtons.Right)
            {
                if (!accelsAdded)
                {
                    // Add accelerators to context menu and save a flag indicating that accelerators have been added already
                    AddAccelsToContextMenu();
                }
                else
                {
                    // After the first set-up, only the visibility of the existing items is updated
                    // for the current selection.
                    acc.SetAcceleratorsVisibility();
                }
            }
        }

        /// <summary>
        /// Sets accelerators, adds them to the context menu and subscribes their click events
        /// </summary>
        private void AddAccelsToContextMenu()
        {
            
            // Without a context menu nothing is added, but accelsAdded is still set, so later
            // right clicks only update visibility.
            if (autoTextName.ContextMenu != null)
            {
                //Add accelerators to context menu

                autoTextName.ContextMenu.MenuItems.AddRange(acc.GetAllItems());
                // Visibility is set at once so the first menu shown already matches the current
                // text.
                acc.SetAcceleratorsVisibility();
                //AdditionalAccelerators has to be set, because menu is accessed only when some text is selected
                //For 'always-set-accelerators'
                acc.AdditionalAcceleratorsUpdated += new AdditionalAcceleratorsUpdatedEventHandler(acc_AdditionalAcceleratorsUpdated);

                // Handlers are removed before being added, so repeated runs never
                // double-subscribe.
                foreach (Garrotro.Adf.CommandBars.MenuItem item in autoTextName.ContextMenu.MenuItems)
                {
                    //remove first, because this method can be executed more than once 
                    item.Click -= OnMenuItemClick;
                    item.Click += OnMenuItemClick;

                    if (item.MenuItems.Count > 0)
                    {
                        // Sub-items are handled as plain Windows Forms menu items, so they reach
                        // OnMenuItemClick only by their Click event.
                        foreach (System.Windows.Forms.MenuItem subItem in item.MenuItems)
                        {
                            //remove first, because this method can be executed more than once 
                            subItem.Click -= OnMenuItemClick;
                            subItem.Click += OnMenuItemClick;
                        }
                    }
                }
            }
            // The form takes focus if it does not already have it.
            if (!Focused)
            {
                // Focus is moved only when the form does not already have it.
                this.Focus();
            }
            // Set even when no context menu existed, so this set-up runs at most once per dialog.
            accelsAdded = true;
        }

        /// <summary>
        /// Hands an accelerator click to acc with the text to act on. Only Garrotro menu items
        /// whose command ID is one of acc's commands trigger an action; other items only set
        /// TextToSearch.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // An accelerator works on the selected text, or on the whole description when nothing
            // is selected.
            acc.TextToSearch = (!String.IsNullOrEmpty(autoTextName.SelectedText)) ? autoTextName.SelectedText : autoTextName.Text;
            // Plain Windows Forms sub-items fail this test and trigger no action here.
            if (sender is Garrotro.Adf.CommandBars.MenuItem)
            {
                Command command = ((Garrotro.Adf.CommandBars.MenuItem)sender).Command;
                if (command != null)
                {
                    CommandID commandId = command.CommandID;
                    if (acc.CommandIDs.Contains(commandId))
                    {
                        acc.OnAcceleratorClick(commandId);
                    }
                }
            }
        }

        /// <summary>
        /// Adds events for menu items in accelerator's MenuItem
        /// </summary>
        void acc_AdditionalAcceleratorsUpdated(object sender, EventArgs e)
        {
            // Items of the additional submenu are rebuilt on update and need their click handler
            // re-attached.
            if (autoTextName.ContextMenu.MenuItems.Contains(acc.AdditionalMenuItem))
            {
                // Contains tests by reference, and the submenu is then found by name among the
                // top-level items only.
                System.Windows.Forms.MenuItem additionalMenu = autoTextName.ContextMenu.MenuItems.Find(acc.AdditionalMenuItem.Name, false)[0];
                foreach (System.Windows.Forms.MenuItem item in additionalMenu.MenuItems)
                {
                    item.Click -= OnMenuItemClick;
                    item.Click += OnMenuItemClick;
                }
            }
        }
        #endregion //Event handlers

        #endregion

        #region Nested classes

        /// <summary>
        /// This editor is attached to buttonLineType; its editor button opens the source selection
        /// for the current type.
        /// </summary>
        private class ExternalEditor : IExternalEditor
		{
			/// <summary>
			/// The form whose OpenSelectDialog the editor button calls.
			/// </summary>
			DocumentLineForm parent;

			public ExternalEditor(DocumentLineForm parent)
			{
				this.parent = parent;
			}
			
			/// <summary>
			/// Opens the dialog box, which is used for selecting the source document of the line.
			/// </summary>
			/// <param name="owner">The owner window of this dialog.</param>
			public void ShowEditor(IWin32Window owner)
			{
				// The owner window is not used; the selector dialogs are shown from the form's own
				// methods.
				parent.OpenSelectDialog();
			}
		}


		#endregion

		#region Component Designer generated code
		
        /// <summary>
        /// Only the designer component container is disposed here, and the base class disposes the
        /// form's child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garrotro.ProjectMate.UI.DocumentLineForm));
            this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.separator3 = new Garrotro.Adf.UI.Separator();
            this.checkVATIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.numericVatRate = new Garrotro.Adf.UI.NumericEditEx();
            this.numericAmount = new Garrotro.Adf.UI.NumericEditEx();
            this.autoTextName = new Garrotro.Adf.UI.AutoTextBox();
            this.separatorPaymentPrice = new Garrotro.Adf.UI.Separator();
            this.labelUOM = new System.Windows.Forms.Label();
            this.comboUOM = new Garrotro.Adf.UI.DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.listDocument = new Garrotro.Adf.UI.TextListBox();
            this.buttonLineType = new Garrotro.Adf.UI.ButtonMenu();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.labelAmount = new System.Windows.Forms.Label();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.radioButton1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButton2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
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
            this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition12 = new Garrotro.Adf.UI.ColumnDefinition();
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
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.financeLineInvoice = new Garrotro.ProjectMate.UI.FinanceDocumentLineDetail();
            this.financeLineProject = new Garrotro.ProjectMate.UI.FinanceDocumentLineDetail();
            this.label3 = new System.Windows.Forms.Label();
            this.textSortKey = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorPaymentPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboServiceType
            // 
            this.gridLayoutManager1.SetAlignment(this.comboServiceType, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboServiceType, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.comboServiceType, 9);
            this.comboServiceType.DisplayMember = "Name";
            resources.ApplyResources(this.comboServiceType, "comboServiceType");
            this.comboServiceType.ItemSource = "ServiceType";
            this.comboServiceType.Name = "comboServiceType";
            this.gridLayoutManager1.SetRowKey(this.comboServiceType, "rowDefinition3");
            this.comboServiceType.SelectedIndex = -1;
            this.comboServiceType.ShowOpenButton = false;
            this.comboServiceType.Sort = "Name ASC";
            this.gridLayoutManager1.SetStretch(this.comboServiceType, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboServiceType.ValueMember = "ID";
            this.comboServiceType.ValueChanged += new System.EventHandler(this.comboServiceType_ValueChanged);
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition3");
            // 
            // separator3
            // 
            this.gridLayoutManager1.SetAlignment(this.separator3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator3, "separator3");
            this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.separator3, 11);
            this.separator3.Name = "separator3";
            this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // checkVATIsIncluded
            // 
            this.gridLayoutManager1.SetAlignment(this.checkVATIsIncluded, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkVATIsIncluded, "checkVATIsIncluded");
            this.checkVATIsIncluded.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkVATIsIncluded, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.checkVATIsIncluded, 5);
            this.checkVATIsIncluded.Name = "checkVATIsIncluded";
            this.gridLayoutManager1.SetRowKey(this.checkVATIsIncluded, "rowDefinition5");
            // 
            // numericVatRate
            // 
            this.gridLayoutManager1.SetAlignment(this.numericVatRate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericVatRate, "columnDefinition7");
            this.numericVatRate.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            this.numericVatRate.FormatString = "0.##%";
            this.numericVatRate.IsNull = false;
            resources.ApplyResources(this.numericVatRate, "numericVatRate");
            this.numericVatRate.Name = "numericVatRate";
            this.numericVatRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Minimum;
            this.gridLayoutManager1.SetRowKey(this.numericVatRate, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.numericVatRate, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericAmount
            // 
            this.gridLayoutManager1.SetAlignment(this.numericAmount, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericAmount, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.numericAmount, 2);
            this.numericAmount.IsNull = false;
            resources.ApplyResources(this.numericAmount, "numericAmount");
            this.numericAmount.Name = "numericAmount";
            this.numericAmount.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Minimum;
            this.gridLayoutManager1.SetRowKey(this.numericAmount, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.numericAmount, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // autoTextName
            // 
            this.gridLayoutManager1.SetAlignment(this.autoTextName, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.autoTextName, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.autoTextName, 11);
            resources.ApplyResources(this.autoTextName, "autoTextName");
            this.autoTextName.Multiline = true;
            this.autoTextName.Name = "autoTextName";
            this.gridLayoutManager1.SetRowKey(this.autoTextName, "rowDefinition11");
            this.autoTextName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.autoTextName.TextChanged += new System.EventHandler(this.autoTextName_TextChanged);
            this.autoTextName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.autoTextName_MouseDown);
            this.gridLayoutManager1.SetStretch(this.autoTextName, Garrotro.Adf.UI.Stretch.Both);
            // 
            // separatorPaymentPrice
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorPaymentPrice, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separatorPaymentPrice, "separatorPaymentPrice");
            this.gridLayoutManager1.SetColumnKey(this.separatorPaymentPrice, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.separatorPaymentPrice, 10);
            this.separatorPaymentPrice.Name = "separatorPaymentPrice";
            this.gridLayoutManager1.SetRowKey(this.separatorPaymentPrice, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.separatorPaymentPrice, Garrotro.Adf.UI.Stretch.Horizontal);
            this.separatorPaymentPrice.TabStop = false;
            // 
            // labelUOM
            // 
            this.gridLayoutManager1.SetAlignment(this.labelUOM, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelUOM, "labelUOM");
            this.labelUOM.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelUOM, "columnDefinition10");
            this.labelUOM.Name = "labelUOM";
            this.gridLayoutManager1.SetRowKey(this.labelUOM, "rowDefinition4");
            // 
            // comboUOM
            // 
            this.gridLayoutManager1.SetAlignment(this.comboUOM, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboUOM, "columnDefinition11");
            this.gridLayoutManager1.SetColumnSpan(this.comboUOM, 2);
            this.comboUOM.DisplayMember = "Name";
            resources.ApplyResources(this.comboUOM, "comboUOM");
            this.comboUOM.ItemSource = "UOM";
            this.comboUOM.Name = "comboUOM";
            this.gridLayoutManager1.SetRowKey(this.comboUOM, "rowDefinition4");
            this.comboUOM.SelectedIndex = -1;
            this.comboUOM.ShowOpenButton = false;
            this.comboUOM.Sort = "Name ASC";
            this.gridLayoutManager1.SetStretch(this.comboUOM, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboUOM.ValueMember = "ID";
            this.comboUOM.ValueChanged += new System.EventHandler(this.comboUOM_ValueChanged);
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition6");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition4");
            // 
            // listDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.listDocument, System.Drawing.ContentAlignment.BottomLeft);
            resources.ApplyResources(this.listDocument, "listDocument");
            this.listDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.System;
            this.listDocument.BackColor = System.Drawing.SystemColors.Window;
            this.gridLayoutManager1.SetColumnKey(this.listDocument, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.listDocument, 8);
            this.listDocument.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.gridLayoutManager1.SetMargin(this.listDocument, new Garrotro.Adf.UI.Thickness(2, 0, 2, 2));
            this.listDocument.Name = "listDocument";
            this.listDocument.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listDocument, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.listDocument, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonLineType
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonLineType, System.Drawing.ContentAlignment.BottomLeft);
            this.buttonLineType.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.buttonLineType, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.buttonLineType, 3);
            resources.ApplyResources(this.buttonLineType, "buttonLineType");
            this.buttonLineType.ItemSource = "InvoiceLineType";
            this.buttonLineType.Name = "buttonLineType";
            this.buttonLineType.RowFilter = "[State]=1";
            this.gridLayoutManager1.SetRowKey(this.buttonLineType, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.buttonLineType, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonLineType.Value = -1;
            this.buttonLineType.ValueChanged += new System.EventHandler(this.buttonLineType_ValueChanged);
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 11);
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator2, "separator2");
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 10);
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            this.separator2.TabStop = false;
            // 
            // labelAmount
            // 
            this.gridLayoutManager1.SetAlignment(this.labelAmount, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelAmount, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.labelAmount, 2);
            this.labelAmount.Name = "labelAmount";
            this.gridLayoutManager1.SetRowKey(this.labelAmount, "rowDefinition4");
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCancel, System.Drawing.ContentAlignment.MiddleRight);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition12");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.gridLayoutManager1.SetMargin(this.buttonCancel, new Garrotro.Adf.UI.Thickness(2, 2, 4, 2));
            this.buttonCancel.Name = "buttonCancel";
            this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition12");
            // 
            // buttonOk
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonOk, System.Drawing.ContentAlignment.MiddleRight);
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.gridLayoutManager1.SetColumnKey(this.buttonOk, "columnDefinition10");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.gridLayoutManager1.SetRowKey(this.buttonOk, "rowDefinition12");
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // radioButton1
            // 
            this.gridLayoutManager1.SetAlignment(this.radioButton1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.BackColor = System.Drawing.Color.Transparent;
            this.radioButton1.Checked = true;
            this.gridLayoutManager1.SetColumnKey(this.radioButton1, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.radioButton1, 3);
            this.radioButton1.Name = "radioButton1";
            this.gridLayoutManager1.SetRowKey(this.radioButton1, "rowDefinition6");
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.gridLayoutManager1.SetAlignment(this.radioButton2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.radioButton2, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.radioButton2, 3);
            this.radioButton2.Name = "radioButton2";
            this.gridLayoutManager1.SetRowKey(this.radioButton2, "rowDefinition8");
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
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
            this.columnDefinition9,
            this.columnDefinition10,
            this.columnDefinition11,
            this.columnDefinition12});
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
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(20, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(80, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(28, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(52, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(16, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(80, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(80, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(16, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(76, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition12
            // 
            this.columnDefinition12.Key = "columnDefinition12";
            this.columnDefinition12.Width = new Garrotro.Adf.UI.GridLength(76, Garrotro.Adf.UI.GridUnitType.Pixel);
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
            this.rowDefinition11.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // financeLineInvoice
            // 
            this.gridLayoutManager1.SetAlignment(this.financeLineInvoice, System.Drawing.ContentAlignment.MiddleLeft);
            this.financeLineInvoice.Amount = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.financeLineInvoice.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.financeLineInvoice, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.financeLineInvoice, 11);
            this.financeLineInvoice.CurrencyCode = "";
            resources.ApplyResources(this.financeLineInvoice, "financeLineInvoice");
            this.financeLineInvoice.Name = "financeLineInvoice";
            this.financeLineInvoice.Price = ((object)(resources.GetObject("financeLineInvoice.Price")));
            this.financeLineInvoice.PriceWithoutVAT = ((object)(resources.GetObject("financeLineInvoice.PriceWithoutVAT")));
            this.financeLineInvoice.PriceWithVAT = ((object)(resources.GetObject("financeLineInvoice.PriceWithVAT")));
            this.financeLineInvoice.ReadOnly = false;
            this.gridLayoutManager1.SetRowKey(this.financeLineInvoice, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.financeLineInvoice, Garrotro.Adf.UI.Stretch.Horizontal);
            this.financeLineInvoice.VAT = ((object)(resources.GetObject("financeLineInvoice.VAT")));
            this.financeLineInvoice.VATIsIncluded = false;
            this.financeLineInvoice.VATOnly = false;
            // 
            // financeLineProject
            // 
            this.gridLayoutManager1.SetAlignment(this.financeLineProject, System.Drawing.ContentAlignment.MiddleLeft);
            this.financeLineProject.Amount = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.financeLineProject.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.financeLineProject, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.financeLineProject, 11);
            this.financeLineProject.CurrencyCode = "";
            resources.ApplyResources(this.financeLineProject, "financeLineProject");
            this.financeLineProject.Name = "financeLineProject";
            this.financeLineProject.Price = ((object)(resources.GetObject("financeLineProject.Price")));
            this.financeLineProject.PriceWithoutVAT = ((object)(resources.GetObject("financeLineProject.PriceWithoutVAT")));
            this.financeLineProject.PriceWithVAT = ((object)(resources.GetObject("financeLineProject.PriceWithVAT")));
            this.financeLineProject.ReadOnly = false;
            this.gridLayoutManager1.SetRowKey(this.financeLineProject, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.financeLineProject, Garrotro.Adf.UI.Stretch.Horizontal);
            this.financeLineProject.VAT = ((object)(resources.GetObject("financeLineProject.VAT")));
            this.financeLineProject.VATIsIncluded = false;
            this.financeLineProject.VATOnly = false;
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition6");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition5");
            // 
            // textSortKey
            // 
            this.gridLayoutManager1.SetAlignment(this.textSortKey, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textSortKey, "columnDefinition7");
            resources.ApplyResources(this.textSortKey, "textSortKey");
            this.textSortKey.Name = "textSortKey";
            this.gridLayoutManager1.SetRowKey(this.textSortKey, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.textSortKey, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // DocumentLineForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textSortKey);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.comboServiceType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.separator3);
            this.Controls.Add(this.checkVATIsIncluded);
            this.Controls.Add(this.financeLineInvoice);
            this.Controls.Add(this.financeLineProject);
            this.Controls.Add(this.numericVatRate);
            this.Controls.Add(this.numericAmount);
            this.Controls.Add(this.autoTextName);
            this.Controls.Add(this.separatorPaymentPrice);
            this.Controls.Add(this.labelUOM);
            this.Controls.Add(this.comboUOM);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listDocument);
            this.Controls.Add(this.buttonLineType);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "DocumentLineForm";
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorPaymentPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Fields

		/// <summary>
		/// The list is filtered by SetControlValues to active services plus the line's current one.
		/// </summary>
		private DropDownList comboServiceType;
		private Label label2;
		private Separator separator3;
		private CheckBoxEx checkVATIsIncluded;
		/// <summary>
		/// Shows the project price; SetFieldsAccess leaves it editable when radioButton1 is checked
		/// and the two currencies differ.
		/// </summary>
		private FinanceDocumentLineDetail financeLineProject;
		/// <summary>
		/// Shows the invoice price; it is locked whenever its currency equals the project currency.
		/// </summary>
		private FinanceDocumentLineDetail financeLineInvoice;
		private NumericEditEx numericVatRate;
		private NumericEditEx numericAmount;
		private AutoTextBox autoTextName;
		private Separator separatorPaymentPrice;
		private Label labelUOM;
		/// <summary>
		/// Used only for type 1 lines; its value is saved as an unattached-line default.
		/// </summary>
		private DropDownList comboUOM;
		private Label label1;
		/// <summary>
		/// Holds the linked source record, and buttonOk_Click requires at least one entry for types
		/// 2 to 6.
		/// </summary>
		private TextListBox listDocument;
		/// <summary>
		/// Holds the line type from 1 to 6, and its editor opens the selector for the chosen type.
		/// </summary>
		private ButtonMenu buttonLineType;
		private Separator separator1;
		private Separator separator2;
		private Label labelAmount;
		private System.ComponentModel.IContainer components;
		private ButtonEx buttonCancel;
		private ButtonEx buttonOk;
        /// <summary>
        /// Checked means the project price is the base currency, which is written as BaseCurrency
        /// 1.
        /// </summary>
        private RadioButtonEx radioButton1;
        /// <summary>
        /// Checked means the invoice price is the base currency, which is written as BaseCurrency
        /// 2.
        /// </summary>
        private RadioButtonEx radioButton2;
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
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition10;
        private ColumnDefinition columnDefinition9;
        private ColumnDefinition columnDefinition10;
        private ColumnDefinition columnDefinition11;
        private ColumnDefinition columnDefinition12;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition11;
        private RowDefinition rowDefinition12;
        /// <summary>
        /// Edits the line's sort key as text; SetSelectedItems fills it with consecutive numbers
        /// for multi-line saves.
        /// </summary>
        private TextBoxEx textSortKey;
        private System.Windows.Forms.Label label3;

        #endregion //Fields
    }
}
