/*
 * Runs a modal dialog that edits one invoice line stored in a FactureDocumentLine, which holds the
 * line's values and its two price objects. OnLoad fills the controls from that object. It then
 * sets which fields are editable for the chosen line type and for the invoice's edit rights, and
 * only then attaches the control events. A depth counter lets nested detach and attach calls
 * restore the events once, at the outermost level. The line-type button opens a selector for the
 * linked document. Several picked records are each saved as their own line, and the dialog then
 * closes; OK checks and saves the single line.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf.UI.RichText;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Edits one invoice line held in a FactureDocumentLine. Control events write into that object,
	/// and its price PropertyChanged events repaint the controls, so each path that writes detaches
	/// the control events first to stop values echoing back.
	/// </summary>
	public class FactureLine : Garrotro.Adf.UI.ModalDialog
	{

		/// <summary>
		/// The line being edited. Only the three-argument constructor sets it, and almost every
		/// method reads it, so the parameterless constructor leaves the dialog without data to work
		/// on.
		/// </summary>
		FactureDocumentLine documentLine;
		/// <summary>
		/// Set by CheckReadOnly from the invoice's edit rights. Until then it is false, so a call
		/// to buttonLineType_ValueChanged during OnLoad enables the unit combo, and CheckReadOnly
		/// narrows that access afterwards.
		/// </summary>
		private bool readOnly=false;
		/// <summary>
		/// Set only by SetSelectedItems, after every record of a multiple selection has been saved.
		/// OnUpdateUI reads it.
		/// </summary>
		bool HasToBeClosed;
		/// <summary>
		/// Taken from the project row once in the constructor and passed to each
		/// CalculationSelectorDialog.
		/// </summary>
		int CustomerCompanyID;
		/// <summary>
		/// Nesting depth of UnwireEvents calls. Events are detached when it goes from 0 to 1 and
		/// reattached when it returns to 0, so each UnwireEvents must be matched by exactly one
		/// WireEvents.
		/// </summary>
		int unwireDepth = 0;

        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;
        private Garrotro.Adf.UI.NumericEditEx numericVatRate;
        private Garrotro.Adf.UI.NumericEditEx numericAmount;
        private System.Windows.Forms.Label labelUOM;
        private Garrotro.Adf.UI.DropDownList comboUOM;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only list showing the linked document record. Item 0 is taken as the linked record
        /// when the line type changes, and an empty list means no document is linked.
        /// </summary>
        private Garrotro.Adf.UI.TextListBox listDocument;
        /// <summary>
        /// Its Value is one of the FactureLineClassValues constants and decides which selector
        /// opens, which fields are editable and whether a linked document is required.
        /// </summary>
        private Garrotro.Adf.UI.ButtonMenu buttonLineType;
        private System.Windows.Forms.Label labelAmount;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkVATIsIncluded;
        /// <summary>
        /// Price panel fed from documentLine.ProjectPrice; its edits go to the project price.
        /// </summary>
        private Garrotro.ProjectMate.UI.FactureLineDetail lineProject;
        /// <summary>
        /// Price panel fed from documentLine.PaymentPrice; it is locked whenever its currency
        /// equals the project panel's.
        /// </summary>
        private Garrotro.ProjectMate.UI.FactureLineDetail lineNational;
        private Garrotro.Adf.UI.Separator separator2;
        private Garrotro.Adf.UI.Separator separator1;
        internal Garrotro.Adf.UI.CountryCombo comboCountry;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        internal Garrotro.Adf.UI.AutoTextBox textCustomDeclaration;
        private Garrotro.Adf.UI.Separator separator3;
        private Garrotro.Adf.UI.AutoTextBox autoTextName;
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition8;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition9;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition10;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition11;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition12;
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
        private Garrotro.Adf.UI.RowDefinition rowDefinition11;
        private Garrotro.Adf.UI.RowDefinition rowDefinition12;
        private Garrotro.Adf.UI.Separator separator4;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition13;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition14;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textSortKey;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Chosen when BaseCurrency is anything other than 1, and written back as 2.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton2;
        /// <summary>
        /// Chosen when BaseCurrency is 1; it makes the project panel the editable one when the
        /// currencies differ.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton1;
		
		/// <summary>
		/// Builds only the controls. documentLine and the price subscriptions stay unset.
		/// </summary>
		public FactureLine()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Wraps the row (null for a new line) together with its data source and project row in a
		/// FactureDocumentLine, then hooks the price events before any control is filled.
		/// </summary>
		public FactureLine(DataRowView row, IDataItem dataSource, DataRow projectInfo) 
		{
			InitializeComponent();

			documentLine = new FactureDocumentLine(dataSource, projectInfo, row);
			// projectInfo must carry a non-null int CustomerCompanyID, or this cast throws.
			CustomerCompanyID = (int)projectInfo["CustomerCompanyID"];

			// Keeps both price panels in step when the line recalculates a price.
			documentLine.ProjectPrice.PropertyChanged += new PropertyChangedEventHandler(ProjectPrice_PropertyChanged);
			// These two subscriptions are attached once and never detached, unlike the control
			// events handled by WireEvents.
			documentLine.PaymentPrice.PropertyChanged += new PropertyChangedEventHandler(PaymentPrice_PropertyChanged);

			// The line-type button opens the selector for the current type through
			// OpenSelectDialog.
			buttonLineType.Editor = new ExternalEditor(this);

			// Both price panels get the same ScaleValue through SetScale.
			SetScale(2);
		}

		/// <summary>
		/// Вызывается при обновлении элементов, предназначенных для применения стандартных обработчиков событий.
		/// </summary>
		/// <param name="e">Аргументы события.</param>
		protected override void OnUpdateUI(EventArgs e)
		{
			// Set after several selected records were each saved as their own line. The dialog
			// then closes with OK instead of going on to edit a single line.
			if (HasToBeClosed)
                DialogResult = System.Windows.Forms.DialogResult.OK;
			else
				base.OnUpdateUI (e);
		}

		/// <summary>
		/// Keeps the project and national panels on one shared ScaleValue.
		/// </summary>
		private void SetScale(int scale)
		{
			lineProject.ScaleValue = scale;
			lineNational.ScaleValue = scale;
		}

		/// <summary>
		/// Settings key holding the last chosen line type. SetButtonType reads it to start a new
		/// line, and buttonLineType_ValueChanged reads and rewrites it.
		/// </summary>
		private string buttonLineTypeValueSetting = "ButtonFactureLineTypeValueSetting";
		/// <summary>
		/// Called only for an existing row, from SetButtonType. Setting buttonLineType.Value here
		/// runs buttonLineType_ValueChanged, because that handler is attached in
		/// InitializeComponent.
		/// </summary>
		private void SetButtonTypeValue()
		{
			// A line with no document class is a free line. A known class maps to its button
			// value, and an unknown class leaves the button value unchanged. In every case the
			// linked record is listed.
			if (documentLine.DocumentClass == DBNull.Value)
				buttonLineType.Value = (int)FactureLineClassValues.FactureLine;
			else
			{
				// DocumentClass must hold a boxed short here, or the unboxing cast throws.
				short factureLineClass = (short)documentLine.DocumentClass;
				if (factureLineClass == App.DocumentManager.GetClass("Pjm5.Calculation"))
					buttonLineType.Value = (int)FactureLineClassValues.Calculation;
				else if (factureLineClass == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
					buttonLineType.Value = (int)FactureLineClassValues.ServiceAssignment;
				else if (factureLineClass == App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
					buttonLineType.Value = (int)FactureLineClassValues.ServiceRequest;
				else if (factureLineClass == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
					buttonLineType.Value = (int)FactureLineClassValues.TimeSheetLine;
				else if (factureLineClass == App.DocumentManager.GetClass("Pjm5.Expense"))
					buttonLineType.Value = (int)FactureLineClassValues.Expense;
				// DocumentID must hold a boxed int; the fetched record becomes listDocument's item
				// 0.
				DocumentRecord record = App.DataManager.GetDocumentRecord(factureLineClass, (int)documentLine.DocumentID);
				listDocument.Items.Add(record);
			}
		}
		/// <summary>
		/// Sets the initial line type before RefreshControls so SetFieldsAccess sees the right
		/// type.
		/// </summary>
		private void SetButtonType()
		{
			// An existing row keeps its type and the button is locked. A new line starts from the
			// last type used, or from a free line if none was stored.
			if (documentLine.Row != null) 
			{
				SetButtonTypeValue();
				buttonLineType.Enabled = false;
			}
			else
			{
				object settingValue = App.Settings[buttonLineTypeValueSetting];
				// A stored setting must be a boxed int. With nothing stored, a new line opens as a
				// free line.
				buttonLineType.Value = settingValue != null && settingValue != DBNull.Value ? (int)settingValue : (int)FactureLineClassValues.FactureLine;
				buttonLineType.Enabled = true;
			}
		}

		/// <summary>
		/// Вызывается в момент первоначальной загрузки контрола.
		/// </summary>
		/// <param name="e">Аргументы события.</param>
		protected override void OnLoad(EventArgs e)
		{
			// The order matters. Controls are filled while their events are detached, so loading
			// writes nothing back. CheckReadOnly must come after RefreshControls because it only
			// narrows the access SetFieldsAccess has just set. buttonLineType.ValueChanged is
			// attached in InitializeComponent, not in WireEvents, so SetButtonType can still run
			// buttonLineType_ValueChanged here.
			UnwireEvents();
			SetButtonType();
			RefreshControls();
			CheckReadOnly();
			WireEvents();
			// The base load runs after events are attached, so anything it triggers writes through
			// to the line.
			base.OnLoad (e);
		}

		#region обработчики событий 

		/// <summary>
		/// Reattaches the control-to-line handlers. An inner call only lowers the depth and leaves
		/// the events detached.
		/// </summary>
		private void WireEvents()
		{
			// Example: OpenSelectDialog raises the depth to 1. If a DataItem change then fires
			// ProjectPrice_PropertyChanged, that handler's pair moves the depth to 2 and back to 1
			// and attaches nothing. The final WireEvents in OpenSelectDialog brings it to 0 and
			// attaches all handlers.
			if (--unwireDepth > 0)
				return;
			numericAmount.ValueChanged += new EventHandler(numericAmount_ValueChanged);
			numericVatRate.ValueChanged += new EventHandler(numericVatRate_ValueChanged);
			checkVATIsIncluded.CheckedChanged += new EventHandler(checkVATIsIncluded_CheckedChanged);

			radioButton1.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
			radioButton2.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
			textSortKey.TextChanged += new EventHandler(textSortKey_TextChanged);

			lineProject.PriceChanged += new EventHandler(lineProject_PriceChanged);
			lineProject.VATChanged += new EventHandler(lineProject_VATChanged);
			lineNational.PriceChanged += new EventHandler(lineNational_PriceChanged);
			lineNational.VATChanged += new EventHandler(lineNational_VATChanged);
			lineNational.ExciseChanged += new EventHandler(lineNational_ExciseChanged);
			lineProject.ExciseChanged += new EventHandler(lineProject_ExciseChanged);
		}
		/// <summary>
		/// Detaches the same handlers WireEvents attaches. autoTextName, comboUOM, comboCountry,
		/// textCustomDeclaration and buttonLineType are not in this list and stay attached
		/// throughout.
		/// </summary>
		private void UnwireEvents()
		{
			// Only the outermost call detaches; detaching a delegate that is not attached would be
			// harmless, but the counter keeps each attach matched.
			if (unwireDepth++ > 0)
				return;
			numericAmount.ValueChanged -= new EventHandler(numericAmount_ValueChanged);
			numericVatRate.ValueChanged -= new EventHandler(numericVatRate_ValueChanged);
			checkVATIsIncluded.CheckedChanged -= new EventHandler(checkVATIsIncluded_CheckedChanged);
			radioButton1.CheckedChanged -= new EventHandler(radioButton_CheckedChanged);
			radioButton2.CheckedChanged -= new EventHandler(radioButton_CheckedChanged);
			textSortKey.TextChanged -= new EventHandler(textSortKey_TextChanged);

			lineProject.PriceChanged -= new EventHandler(lineProject_PriceChanged);
			lineProject.VATChanged -= new EventHandler(lineProject_VATChanged);
			lineNational.PriceChanged -= new EventHandler(lineNational_PriceChanged);
			lineNational.VATChanged -= new EventHandler(lineNational_VATChanged);
			lineNational.ExciseChanged -= new EventHandler(lineNational_ExciseChanged);
			lineProject.ExciseChanged -= new EventHandler(lineProject_ExciseChanged);
		}

		/// <summary>
		/// Runs for both user changes and programmatic ones, including SetButtonType during load.
		/// The other branch loads a linked type's rules: the unit combo is cleared, and a listed
		/// document of another class is dropped.
		/// </summary>
		private void buttonLineType_ValueChanged(object sender, System.EventArgs e)
		{
			object settingValue = App.Settings[buttonLineTypeValueSetting];
			int oldValue = settingValue != null && settingValue != DBNull.Value ? (int)settingValue : -1;
			// Only when leaving the free line type are its unit and VAT-included choice stored.
			// oldValue is -1 when nothing has been stored yet.
			if (oldValue == (int)FactureLineClassValues.FactureLine && oldValue != buttonLineType.Value)
				SaveSettingValues();
			// Stored at once, so the next new line opens with this type (see SetButtonType).
			App.Settings[buttonLineTypeValueSetting] = buttonLineType.Value;
			// className stays empty on the free-line path, where no class comparison is made.
			DocumentRecord record = null;
			string className = String.Empty;
			if (buttonLineType.Value == (int)FactureLineClassValues.FactureLine)
			{
				// States 1 and 100 are offered. An existing line's own unit is added by ID so it
				// stays selectable even if its state is filtered out.
				if (documentLine.UOM == DBNull.Value)
					comboUOM.RowFilter = "[State] IN (1, 100)";
				else
					comboUOM.RowFilter = string.Format("[State] IN (1, 100) OR [ID]={0}", documentLine.UOM);
				// The free-line branch unlocks the unit combo unless the invoice is read-only. It
				// also clears any link and reapplies the remembered settings for a new line.
				comboUOM.Enabled = !readOnly;
				listDocument.Text = String.Empty;
				documentLine.DataItem = null;
				LoadSettingValues();
			}
			else
			{
				// Linked types lift the state filter and lock the combo, because the unit comes
				// from the type rather than from the user.
				comboUOM.RowFilter = String.Empty;
				comboUOM.Enabled = false;
				object comboUOMValue = DBNull.Value;
				switch(buttonLineType.Value)
				{
					case (int)FactureLineClassValues.Calculation:
						className = "Pjm5.Calculation";
						break;
					case (int)FactureLineClassValues.ServiceAssignment:
						className = "Pjm5.ServiceAssignment";
						break;
					case (int)FactureLineClassValues.ServiceRequest:
						className = "Pjm5.ServiceRequest";
						break;
					case (int)FactureLineClassValues.TimeSheetLine:
						className = "Pjm5.TimeEntry";
						// Time-entry lines get the fixed unit value 1. Other linked types clear
						// the unit.
						comboUOMValue = 1;
						break;
					case (int)FactureLineClassValues.Expense:
						className = "Pjm5.Expense";
						break;
					default:
						className = "Adf.Document";
						break;
				}
				// Written even when the combo is locked. comboUOM_ValueChanged then copies it to
				// the line if the combo is visible.
				comboUOM.Value = comboUOMValue;
				// A linked document of a different class than the newly chosen type is dropped
				// from the line.
				if (listDocument.Items.Count > 0)
				{
					// Only item 0 is compared against the class of the newly chosen type.
					record = (DocumentRecord)listDocument.Items[0];
					if (record.Class != App.DocumentManager.GetClass(className))
					{
						listDocument.Text = String.Empty;
						documentLine.DataItem = null;
					}
				}
			}
			// Repaints every field and reapplies access for the new type.
			RefreshControls();
		}

		/// <summary>
		/// Stored procedure name passed to documentLine.Save for both the single save on OK and
		/// each save in a multiple selection.
		/// </summary>
		private string SaveProcedure
		{
			get {return "pjm5FactureLineUpdate";}
		}

		/// <summary>
		/// Derives editable state from the line type and the currency radios. CheckReadOnly later
		/// only narrows what this sets, and radioButton_CheckedChanged reruns this method when the
		/// base currency changes.
		/// </summary>
		private void SetFieldsAccess(int buttonLineTypeValue)
		{
			checkVATIsIncluded.Enabled = (buttonLineTypeValue == (int)FactureLineClassValues.FactureLine
				|| buttonLineTypeValue == (int)FactureLineClassValues.ServiceAssignment);
			// This simplifies to read-only only for TimeSheetLine. Any other type already
			// satisfies the "!= TimeSheetLine" term, and switch cases elsewhere show the constants
			// are distinct.
			numericAmount.ReadOnly = !(buttonLineTypeValue == (int)FactureLineClassValues.FactureLine
				|| buttonLineTypeValue == (int)FactureLineClassValues.ServiceAssignment || buttonLineTypeValue != (int)FactureLineClassValues.TimeSheetLine);
			// Only a free line lets the user pick its unit.
			comboUOM.Enabled = buttonLineTypeValue == (int)FactureLineClassValues.FactureLine;

			// With equal currencies the national panel is always locked and the project panel
			// keeps its state. Otherwise the base-currency radio decides which single panel is
			// editable.
			if (lineNational.CurrencyCode == lineProject.CurrencyCode)
			{
				lineNational.ReadOnly = true;
			}
			else
			{
				lineProject.ReadOnly = !radioButton1.Checked;
				lineNational.ReadOnly = !radioButton2.Checked;
			}

			// Both panels follow the amount field. When the quantity is read-only, they allow
			// editing VAT only.
			lineProject.VATOnly = numericAmount.ReadOnly;
			// The national panel copies the project panel's VATOnly, and both come from
			// numericAmount.ReadOnly set above.
			lineNational.VATOnly = lineProject.VATOnly;
		}

		/// <summary>
		/// Copies the line's values into the plain controls. Each assignment raises that control's
		/// event if it is attached, so OnLoad and the price handlers run this with events detached.
		/// </summary>
		private void SetControlValues()
		{
			// Amount and VatRate are passed as stored, and the numeric boxes accept DBNull.
			numericAmount.Value = documentLine.Amount;
			numericVatRate.Value = documentLine.VatRate;
			// Only ever locks the VAT rate here and never unlocks it.
			if (!documentLine.ApplyVAT)
				numericVatRate.ReadOnly = true;
			checkVATIsIncluded.Checked = documentLine.VatIsIncluded;
			// A hidden unit combo neither shows nor writes the unit; comboUOM_ValueChanged applies
			// the same rule.
			if (comboUOM.Visible)
				comboUOM.Value = documentLine.UOM;
			// SortKey is shown as is; textSortKey_TextChanged writes any text back unchanged.
			textSortKey.Text = documentLine.SortKey;
			autoTextName.Text = documentLine.Description;
			string text = documentLine.CustomDeclaration == DBNull.Value ? string.Empty : documentLine.CustomDeclaration.ToString();
			textCustomDeclaration.Text = text;
			text = documentLine.Country == DBNull.Value ? string.Empty : documentLine.Country.ToString();
			comboCountry.Text = text;

			// BaseCurrency 1 means the project currency (radioButton1) and any other value means
			// radioButton2. radioButton_CheckedChanged writes back only 1 or 2.
			if (documentLine.BaseCurrency == 1)
				radioButton1.Checked = true;
			else
				radioButton2.Checked = true;
		}
		/// <summary>
		/// Full repaint of the plain fields, both price panels, then access. Each PropertyChanged
		/// handler below repaints only its own panel.
		/// </summary>
		private void RefreshControls()
		{
            SetControlValues();
			// Cast to FacturePrice to reach the currency and computed totals that the panel needs.
			FacturePrice price = (FacturePrice)documentLine.ProjectPrice;
			// The panel receives quantity, VAT flag, currency, both unit prices, VAT, excise and
			// both totals in one call.
			lineProject.InitializeValues(documentLine.Amount, documentLine.VatIsIncluded,
				price.CurrencyCode, price.PriceWithoutVAT, price.PriceWithVAT, price.VAT, price.Excise, price.Value, price.ValueWithVAT);
			price = (FacturePrice)documentLine.PaymentPrice;
			lineNational.InitializeValues(documentLine.Amount, documentLine.VatIsIncluded,
				price.CurrencyCode, price.PriceWithoutVAT, price.PriceWithVAT, price.VAT, price.Excise, price.Value, price.ValueWithVAT);

			SetFieldsAccess(buttonLineType.Value);
		}

		/// <summary>
		/// Fires when the payment price recalculates. The control values and the national panel are
		/// repainted with events detached, so the repaint does not write back into the price that
		/// raised the event.
		/// </summary>
		private void PaymentPrice_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UnwireEvents();

			// All plain fields are refreshed, since a price change can come with changed quantity
			// or VAT values.
			SetControlValues();
			FacturePrice price = (FacturePrice)documentLine.PaymentPrice;
			lineNational.InitializeValues(documentLine.Amount, documentLine.VatIsIncluded,
				price.CurrencyCode, price.PriceWithoutVAT, price.PriceWithVAT, price.VAT, price.Excise, price.Value, price.ValueWithVAT);
			// Access is reapplied because the currency shown on the panel may have changed.
			SetFieldsAccess(buttonLineType.Value);

			WireEvents();
		}

		/// <summary>
		/// Mirror of PaymentPrice_PropertyChanged for the project price and the project panel.
		/// </summary>
		private void ProjectPrice_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UnwireEvents();

			SetControlValues();
			FacturePrice price = (FacturePrice)documentLine.ProjectPrice;
			lineProject.InitializeValues(documentLine.Amount, documentLine.VatIsIncluded,
				price.CurrencyCode, price.PriceWithoutVAT, price.PriceWithVAT, price.VAT, price.Excise, price.Value, price.ValueWithVAT);
			SetFieldsAccess(buttonLineType.Value);

			WireEvents();
		}

		/// <summary>
		/// Entry point for every multi-select selector. A multiple selection never fills the
		/// dialog; it writes rows straight into the invoice.
		/// </summary>
		private void SetSelectedItems(ArrayList selected)
		{
			// A single selection fills this dialog; several selections are saved directly as
			// separate lines.
			if (selected.Count == 1)
				SetSelectedItem(new DocumentRecord((DataRowView)selected[0]));
			else
			{
				try
				{
					// Sort keys continue after the lines already in the table. With 3 existing
					// lines and 2 selected records, the keys are "4" and "5". The same
					// documentLine is reused, and its DataItem is swapped before each save. If one
					// save throws, the loop stops, earlier saves stay saved, and the dialog stays
					// open.
					int count = documentLine.Parent.DataSet.Tables["Line"].Rows.Count + 1;
					// Each iteration changes SortKey and DataItem on the shared documentLine
					// before saving, so after the loop the line holds the last record's data.
					foreach(DataRowView row in selected)
					{
						DocumentRecord record = new DocumentRecord(row);
						// The record's short class is turned into the Guid used to look up the
						// document type.
						Guid classGuid = App.DocumentManager.GetClassGuid(record.Class);
						documentLine.SortKey = count.ToString();
						// Time entries load through GetInfoByID, and every other class loads
						// through GetByID. SetSelectedItem repeats the same rule.
						if (App.DocumentManager.GetClassName(classGuid) == "Pjm5.TimeEntry")
							documentLine.DataItem = App.DocumentManager.Documents[classGuid].GetInfoByID(record.ID);
						else
							documentLine.DataItem = App.DocumentManager.Documents[classGuid].GetByID(record.ID);
						documentLine.Save(SaveProcedure);
						count += 1;
					}
					// Reached only when every save succeeded; OnUpdateUI then closes the dialog
					// with OK.
					HasToBeClosed = true;
				}
				catch (Exception ex)
				{
					// An error leaves HasToBeClosed false, so the dialog stays open with the
					// records saved so far.
					App.ShowError(ex);
				}
			}
		}

		/// <summary>
		/// Links one record to the line by listing it and loading its data into
		/// documentLine.DataItem, which lets the line recalculate its values.
		/// </summary>
		private void SetSelectedItem(DocumentRecord record)
		{
			// A record already listed is not loaded again.
			if (!listDocument.Items.Contains(record))
			{
				// The list's text is cleared before the record is added so only the new record
				// shows.
				listDocument.Text = String.Empty;
				listDocument.Items.Add(record);
				Guid classGuid = App.DocumentManager.GetClassGuid(record.Class);
				if (App.DocumentManager.GetClassName(classGuid) == "Pjm5.TimeEntry")
					documentLine.DataItem = App.DocumentManager.Documents[classGuid].GetInfoByID(record.ID);
				else
					documentLine.DataItem = App.DocumentManager.Documents[classGuid].GetByID(record.ID);
			}
		}

		/// <summary>
		/// Fills the selector's period properties with the calendar month of the invoice date. For
		/// an invoice on day 17 of a 31-day month the period runs from day 1 to day 31.
		/// </summary>
		private void SetSelectionPeriod(CalculationSelectorDialog dialog)
		{
			// The parent's Date column must hold a DateTime, or the cast throws.
			DateTime dt = (DateTime)documentLine.Parent["Date"];
			// The period is the whole calendar month of the invoice date. The first day plus one
			// month minus one day gives the month's last day, for example day 1 to day 30 in a
			// 30-day month.
			dt = new DateTime(dt.Year, dt.Month, 1);
			dialog.PeriodStart = dt;
			dialog.PeriodEnd = dt.AddMonths(1).AddDays(-1);
		}

		/// <summary>
		/// Same month rule for the generic SelectorDialog, passed as named parameters.
		/// </summary>
		private void SetSelectionPeriod(SelectorDialog dialog)
		{
			DateTime dt = (DateTime)documentLine.Parent["Date"];
			dt = new DateTime(dt.Year, dt.Month, 1);
			dialog.SetParameterValue("PeriodStart", dt);
			dialog.SetParameterValue("PeriodEnd", dt.AddMonths(1).AddDays(-1));
		}


		/// <summary>
		/// Calculation selector filtered by customer, parent class, project and invoice month.
		/// Unlike the other calculation-style selectors it also receives the invoice ID.
		/// </summary>
		private void SelectCalculation()
		{
			using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(true, false))
			{
				SetSelectionPeriod(dialog);
				dialog.CustomerCompanyID = CustomerCompanyID;
				dialog.ParentDocumentClass = documentLine.Parent["Class"];
				dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentID = documentLine.Parent["ID"];
				dialog.DocumentClass = new NamedObject(App.DocumentManager.GetClass("Pjm5.Calculation"), Resources.Pjm5Expense);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// An OK with nothing picked leaves the line unchanged.
					if (dialog.Selected.Count == 0)
						return;
					else
						SetSelectedItems(dialog.Selected);
				}
			}
		}

		private void SelectPriceList()
		{
			using (SelectorDialog dialog = new SelectorDialog("ServiceSelector", false))
			{
				dialog.SetDbParameter("@ProjectID",  documentLine.Parent["ProjectID"]);
				dialog.SetDbParameter("@Assigned", true);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					DocumentRecord record = dialog.Selected;
					SetSelectedItem(record);
				}
			}
		}

		/// <summary>
		/// Time-entry selector; the chosen records go through SetSelectedItems, which loads them
		/// with GetInfoByID.
		/// </summary>
		private void SelectTimeEntry()
		{
			using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
			{
				dialog.CustomerCompanyID = CustomerCompanyID;
				dialog.ParentDocumentClass = documentLine.Parent["Class"];
				dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentClass = new NamedObject(App.DocumentManager.GetClass("Pjm5.TimeEntry"), Resources.Pjm5TimeEntry);
				SetSelectionPeriod(dialog);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if (dialog.Selected.Count == 0)
						return;
					else
						SetSelectedItems(dialog.Selected);
				}
			}
		}

		/// <summary>
		/// Expense selector set up with the same filters as the time-entry selector.
		/// </summary>
		private void SelectExpense()
		{
			using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
			{
				dialog.CustomerCompanyID = CustomerCompanyID;
				dialog.ParentDocumentClass = documentLine.Parent["Class"];
				dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentClass = new NamedObject(App.DocumentManager.GetClass("Pjm5.Expense"), Resources.Pjm5Expense);
				SetSelectionPeriod(dialog);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if (dialog.Selected.Count == 0)
						return;
					else
						SetSelectedItems(dialog.Selected);
				}
			}
		}

		/// <summary>
		/// Service-request selector with the same customer, project, parent class and month
		/// filters.
		/// </summary>
		private void SelectServiceRequest()
		{
			using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, false))
			{
				dialog.CustomerCompanyID = CustomerCompanyID;
				dialog.ParentDocumentClass = documentLine.Parent["Class"];
				dialog.ProjectID = documentLine.Parent["ProjectID"];
				dialog.DocumentClass = new NamedObject(App.DocumentManager.GetClass("Pjm5.ServiceRequest"), Resources.Pjm5ServiceRequest);
				SetSelectionPeriod(dialog);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if (dialog.Selected.Count == 0)
						return;
					else
						SetSelectedItems(dialog.Selected);
				}
			}
		}

		/// <summary>
		/// Called by ExternalEditor.ShowEditor when the line-type button asks for its editor.
		/// </summary>
		private void OpenSelectDialog()
		{
            // Events stay detached while a selector dialog runs. Selector errors are shown, and
            // events are attached again either way.
            UnwireEvents();
			try
			{
				// The free line type has no case, so no selector opens for it.
				switch(buttonLineType.Value)
				{
					case (int)FactureLineClassValues.Calculation:
						SelectCalculation();
						break;
					case (int)FactureLineClassValues.ServiceAssignment:
						SelectPriceList();
						break;
					case (int)FactureLineClassValues.ServiceRequest:
						SelectServiceRequest();
						break;
					case (int)FactureLineClassValues.TimeSheetLine:
						SelectTimeEntry();
						break;
					case (int)FactureLineClassValues.Expense:
						SelectExpense();
						break;
				}
			}
			catch (Exception ex)
			{
				// Errors from any selector, or from the saves it triggers, are shown here instead
				// of leaving the dialog.
				App.ShowError(ex);
			}
			WireEvents();
		}

		/// <summary>
		/// Writes the quantity into the line with events detached. The price handlers it triggers
		/// repaint the fields without looping back here.
		/// </summary>
		private void numericAmount_ValueChanged(object sender, System.EventArgs e)
		{
			// A cleared field (DBNull) is ignored, so the line keeps its previous quantity. The
			// VAT, price and rate handlers below follow the same rule.
			if (numericAmount.Value != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					// Cast succeeds only for a boxed decimal; other boxed types go to the
					// InvalidCastException branch below.
					documentLine.Amount = (decimal)numericAmount.Value;
				}
				catch (Exception ex)
				{
					// Cast failures get the ComplexSeparator message, with the original exception
					// kept as inner.
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
					else
						App.ShowError(ex);
				}
				finally
				{
					// Reattaches in finally so a failed write does not leave the dialog deaf to
					// edits.
					WireEvents();
				}
			}
		}

		/// <summary>
		/// Same pattern as the quantity handler, for the VAT rate.
		/// </summary>
		private void numericVatRate_ValueChanged(object sender, System.EventArgs e)
		{
			if (numericVatRate.Value != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					documentLine.VatRate = (decimal)numericVatRate.Value;
				}
				catch (Exception ex)
				{
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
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
		/// Attached in InitializeComponent and never detached, so filling the box in
		/// SetControlValues also passes the text back to the line.
		/// </summary>
		private void autoTextName_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any text is stored, including empty. buttonOk_Click later refuses a blank
				// description.
				documentLine.Description = autoTextName.Text;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Attached in InitializeComponent, so setting comboUOM.Value in code also reaches the line
		/// here.
		/// </summary>
		private void comboUOM_ValueChanged(object sender, System.EventArgs e)
		{
			if (comboUOM.Visible)
				documentLine.UOM = comboUOM.Value;
		}

		/// <summary>
		/// Has no DBNull guard because Checked is always a bool.
		/// </summary>
		private void checkVATIsIncluded_CheckedChanged(object sender, System.EventArgs e)
		{
			documentLine.VatIsIncluded = checkVATIsIncluded.Checked;
		}

		/// <summary>
		/// Sends the project panel's entered price to the project price as OriginalPrice, the value
		/// the price object recalculates from.
		/// </summary>
		private void lineProject_PriceChanged(object sender, System.EventArgs e)
		{
			if (lineProject.Price != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					documentLine.ProjectPrice.OriginalPrice = (decimal)lineProject.Price;
				}
				catch (Exception ex)
				{
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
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
		/// Sends the entered VAT amount to the project price.
		/// </summary>
		private void lineProject_VATChanged(object sender, System.EventArgs e)
		{
			if (lineProject.VAT != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					documentLine.ProjectPrice.VAT = (decimal)lineProject.VAT;
				}
				catch (Exception ex)
				{
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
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
		/// Same as lineProject_PriceChanged but for the payment price.
		/// </summary>
		private void lineNational_PriceChanged(object sender, System.EventArgs e)
		{
			if (lineNational.Price != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					documentLine.PaymentPrice.OriginalPrice = (decimal)lineNational.Price;
				}
				catch (Exception ex)
				{
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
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
		/// Sends the entered VAT amount to the payment price.
		/// </summary>
		private void lineNational_VATChanged(object sender, System.EventArgs e)
		{
			if (lineNational.VAT != DBNull.Value)
			{
				UnwireEvents();
				try
				{
					documentLine.PaymentPrice.VAT = (decimal)lineNational.VAT;
				}
				catch (Exception ex)
				{
					if (ex is InvalidCastException)
						App.ShowError(new Exception(Resources.ComplexSeparator, ex));
					else
						App.ShowError(ex);
				}
				finally
				{
					WireEvents();
				}
			}
		}

		private void lineProject_ExciseChanged(object sender, System.EventArgs e)
		{
			// Excise is passed through as an object with no null check, so a cleared field reaches
			// the price as is.
			UnwireEvents();
			try
			{
				FacturePrice fp = (FacturePrice)documentLine.ProjectPrice;
				fp.Excise = lineProject.Excise;
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// Same as lineProject_ExciseChanged but for the payment price.
		/// </summary>
		private void lineNational_ExciseChanged(object sender, System.EventArgs e)
		{
			UnwireEvents();
			try
			{
				FacturePrice fp = (FacturePrice)documentLine.PaymentPrice;
				fp.Excise = lineNational.Excise;
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}

		#endregion  

		/// <summary>
		/// Applies the invoice's edit rights on top of what SetFieldsAccess set. A line without a
		/// parent invoice keeps its current access.
		/// </summary>
		private void CheckReadOnly()
		{  
			IDataItem facture = documentLine.Parent;
			if (facture != null)
			{
				// readOnly is kept in the field so a later line-type change in
				// buttonLineType_ValueChanged respects it.
				readOnly=!DocumentManager.CanEdit(facture);
				// Each line combines with the current state, so a read-only invoice can only
				// remove access and never grants it.
				numericAmount.ReadOnly= readOnly || numericAmount.ReadOnly;
				numericVatRate.ReadOnly = readOnly || numericVatRate.ReadOnly;
				comboUOM.Enabled = !readOnly && comboUOM.Enabled;
				lineProject.ReadOnly = readOnly || lineProject.ReadOnly;
				lineNational.ReadOnly = readOnly || lineNational.ReadOnly;
				autoTextName.ReadOnly = readOnly || autoTextName.ReadOnly;
				textCustomDeclaration.ReadOnly = readOnly || textCustomDeclaration.ReadOnly;
				textSortKey.ReadOnly = readOnly || textSortKey.ReadOnly;
				comboCountry.Enabled = !readOnly && comboCountry.Enabled;
				// The radios are set outright rather than combined, so they are enabled whenever
				// the invoice can be edited.
				radioButton1.Enabled = !readOnly;
				radioButton2.Enabled = !readOnly;
				checkVATIsIncluded.Enabled =  !readOnly && checkVATIsIncluded.Enabled;
				// Locks saving entirely for a read-only invoice; Cancel stays available.
				buttonOk.Enabled = !readOnly && buttonOk.Enabled;
			}
		}

		private void LoadSettingValues()
		{
			// Only new free lines take the remembered unit and VAT-included state. Keys combine
			// the session Guid with the parent document class Guid, and the VAT flag is stored as
			// a CheckState.
			if (buttonLineType.Value == (int)FactureLineClassValues.FactureLine && documentLine.Row == null)
			{
				// The parent's Class must hold a boxed short; its Guid string forms the tail of
				// both settings keys.
				string key = App.DocumentManager.GetClassGuid((short)documentLine.Parent["Class"]).ToString();
				object uom = App.Settings[string.Format("UnattachedFactureLineUOM.{0}.{1}", App.Session.Guid, key)];
				if (uom != null)
					documentLine.UOM = uom;
				object vatIsIncluded = App.Settings[string.Format("UnattachedFactureLineVATIsIncluded.{0}.{1}", App.Session.Guid, key)];
				if (vatIsIncluded != null)
				{
					// A stored value must be a boxed CheckState. Setting it may also fire
					// CheckedChanged, but the next line writes the flag directly so it lands
					// whether or not events are attached.
					checkVATIsIncluded.CheckState = (CheckState)vatIsIncluded;
					documentLine.VatIsIncluded = checkVATIsIncluded.Checked;
				}
			}
		}

		/// <summary>
		/// Remembers the current unit and VAT-included state for later free lines under the same
		/// session and parent class. It is called when leaving the free type and after a successful
		/// save.
		/// </summary>
		private void SaveSettingValues()
		{
			if (documentLine.DocumentClass == DBNull.Value)
			{
				string key = App.DocumentManager.GetClassGuid((short)documentLine.Parent["Class"]).ToString();
				// Stores comboUOM.Value as is, so DBNull is remembered too. LoadSettingValues
				// skips only a null result.
				App.Settings[string.Format("UnattachedFactureLineUOM.{0}.{1}", App.Session.Guid, key)] = comboUOM.Value;
				App.Settings[string.Format("UnattachedFactureLineVATIsIncluded.{0}.{1}", App.Session.Guid, key)] = checkVATIsIncluded.CheckState;
			}
		}

		/// <summary>
		/// Attached in InitializeComponent, so SetControlValues filling the combo also writes back
		/// through here.
		/// </summary>
		private void comboCountry_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Empty text is stored as DBNull, not as an empty string. The custom declaration
				// does the same.
				documentLine.Country = string.IsNullOrEmpty(comboCountry.Text) ? DBNull.Value : (object)comboCountry.Text;				
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Mirror of comboCountry_TextChanged for the custom declaration text.
		/// </summary>
		private void textCustomDeclaration_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				documentLine.CustomDeclaration = string.IsNullOrEmpty(textCustomDeclaration.Text) ? DBNull.Value : (object)textCustomDeclaration.Text;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Checks are made in order and the first failure stops: a linked type needs a document,
		/// the project total with VAT must exist and be zero or more, and the description must not
		/// be blank.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The check relies on every linked line type having a larger value than FactureLine.
			// Such types need a document before saving.
			if (buttonLineType.Value > (int)FactureLineClassValues.FactureLine && listDocument.Items.Count == 0)
			{
				string msg = Resources.DocumentIsNotSelected;
				App.ShowError(msg);
				// Setting None cancels the OK result that buttonOk carries, so the dialog stays
				// open.
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
			else if (documentLine.ProjectPrice.ValueWithVAT == DBNull.Value)
			{
				string msg = Resources.WrongInvoiceLineSum;
				App.ShowError(msg);
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
			else if ((decimal)documentLine.ProjectPrice.ValueWithVAT < 0)
			{
				string msg = Resources.WrongInvoiceLineSum;
				App.ShowError(msg);
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
			else if (string.IsNullOrEmpty(documentLine.Description.Trim()))
			{
				string msg = Resources.WrongInvoicetLineDescription;
				App.ShowError(msg);
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
			else
			{
				try
				{
					// Saves the single edited line; the OK result from buttonOk then closes the
					// dialog.
					documentLine.Save(SaveProcedure);
					// Runs only after a successful save. SaveSettingValues itself writes only for
					// lines with no linked document class.
					SaveSettingValues();
				}
				catch(Exception exc)
				{
					// A failed save keeps the dialog open with the entered values.
					DialogResult = System.Windows.Forms.DialogResult.None;
					App.ShowError(exc);
				}
			}
		}

		/// <summary>
		/// Attached both in InitializeComponent and by WireEvents, so while events are wired each
		/// edit writes the same text twice.
		/// </summary>
		private void textSortKey_TextChanged(object sender, System.EventArgs e)
		{
			documentLine.SortKey = textSortKey.Text;
		}

		/// <summary>
		/// Attached to both radios. Switching fires once for the one unchecked and once for the one
		/// checked, and both calls write the same value.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			documentLine.BaseCurrency = radioButton1.Checked ? 1 : 2;
			// Switching the base currency changes which price panel is editable.
			SetFieldsAccess(buttonLineType.Value);
		}

		/// <summary>
		/// Освобождает все ресурсы, занятые объектом.
		/// </summary>
		/// <param name="disposing">Высвобождает ресурсы, занятые управляемыми объектами, если параметр содержит значение true,
		/// иначе освобождаются только ресурсы, занятые неуправляемыми объектами.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer's container, including the grid layout manager, is disposed only on an
			// explicit dispose.
			if(disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		#region Методы, сгенерированные конструктором Windows Forms Designer
		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactureLine));
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.numericVatRate = new Garrotro.Adf.UI.NumericEditEx();
            this.numericAmount = new Garrotro.Adf.UI.NumericEditEx();
            this.labelUOM = new System.Windows.Forms.Label();
            this.comboUOM = new Garrotro.Adf.UI.DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.listDocument = new Garrotro.Adf.UI.TextListBox();
            this.buttonLineType = new Garrotro.Adf.UI.ButtonMenu();
            this.labelAmount = new System.Windows.Forms.Label();
            this.checkVATIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.comboCountry = new Garrotro.Adf.UI.CountryCombo();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textCustomDeclaration = new Garrotro.Adf.UI.AutoTextBox();
            this.separator3 = new Garrotro.Adf.UI.Separator();
            this.autoTextName = new Garrotro.Adf.UI.AutoTextBox();
            this.lineNational = new Garrotro.ProjectMate.UI.FactureLineDetail();
            this.lineProject = new Garrotro.ProjectMate.UI.FactureLineDetail();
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
            this.columnDefinition14 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition13 = new Garrotro.Adf.UI.ColumnDefinition();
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
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.textSortKey = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButton1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCancel, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition13");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition12");
            // 
            // buttonOk
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonOk, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonOk, "columnDefinition12");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.gridLayoutManager1.SetRowKey(this.buttonOk, "rowDefinition12");
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // numericVatRate
            // 
            this.gridLayoutManager1.SetAlignment(this.numericVatRate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericVatRate, "columnDefinition7");
            this.numericVatRate.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            resources.ApplyResources(this.numericVatRate, "numericVatRate");
            this.numericVatRate.Name = "numericVatRate";
            this.numericVatRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericVatRate, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.numericVatRate, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericAmount
            // 
            this.gridLayoutManager1.SetAlignment(this.numericAmount, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericAmount, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.numericAmount, 2);
            resources.ApplyResources(this.numericAmount, "numericAmount");
            this.numericAmount.Name = "numericAmount";
            this.numericAmount.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericAmount, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.numericAmount, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelUOM
            // 
            this.gridLayoutManager1.SetAlignment(this.labelUOM, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelUOM, "labelUOM");
            this.labelUOM.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelUOM, "columnDefinition10");
            this.labelUOM.Name = "labelUOM";
            this.gridLayoutManager1.SetRowKey(this.labelUOM, "rowDefinition3");
            // 
            // comboUOM
            // 
            this.gridLayoutManager1.SetAlignment(this.comboUOM, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboUOM, "columnDefinition11");
            this.gridLayoutManager1.SetColumnSpan(this.comboUOM, 4);
            this.comboUOM.DisplayMember = "Name";
            resources.ApplyResources(this.comboUOM, "comboUOM");
            this.comboUOM.ItemSource = "UOM";
            this.comboUOM.Name = "comboUOM";
            this.gridLayoutManager1.SetRowKey(this.comboUOM, "rowDefinition3");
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
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition3");
            // 
            // listDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.listDocument, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.listDocument, "listDocument");
            this.listDocument.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLayoutManager1.SetColumnKey(this.listDocument, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.listDocument, 10);
            this.listDocument.Name = "listDocument";
            this.listDocument.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listDocument, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.listDocument, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonLineType
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonLineType, System.Drawing.ContentAlignment.MiddleLeft);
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
            // labelAmount
            // 
            this.gridLayoutManager1.SetAlignment(this.labelAmount, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelAmount, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.labelAmount, 2);
            this.labelAmount.Name = "labelAmount";
            this.gridLayoutManager1.SetRowKey(this.labelAmount, "rowDefinition3");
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
            this.checkVATIsIncluded.UseVisualStyleBackColor = false;
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 12);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 12);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // comboCountry
            // 
            this.gridLayoutManager1.SetAlignment(this.comboCountry, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboCountry, "columnDefinition11");
            this.gridLayoutManager1.SetColumnSpan(this.comboCountry, 4);
            resources.ApplyResources(this.comboCountry, "comboCountry");
            this.comboCountry.Name = "comboCountry";
            this.gridLayoutManager1.SetRowKey(this.comboCountry, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.comboCountry, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboCountry.TextChanged += new System.EventHandler(this.comboCountry_TextChanged);
            // 
            // label5
            // 
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition10");
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition4");
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition4");
            // 
            // textCustomDeclaration
            // 
            this.gridLayoutManager1.SetAlignment(this.textCustomDeclaration, System.Drawing.ContentAlignment.MiddleLeft);
            this.textCustomDeclaration.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textCustomDeclaration.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.gridLayoutManager1.SetColumnKey(this.textCustomDeclaration, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.textCustomDeclaration, 5);
            resources.ApplyResources(this.textCustomDeclaration, "textCustomDeclaration");
            this.textCustomDeclaration.Name = "textCustomDeclaration";
            this.gridLayoutManager1.SetRowKey(this.textCustomDeclaration, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.textCustomDeclaration, Garrotro.Adf.UI.Stretch.Horizontal);
            this.textCustomDeclaration.TextChanged += new System.EventHandler(this.textCustomDeclaration_TextChanged);
            // 
            // separator3
            // 
            this.gridLayoutManager1.SetAlignment(this.separator3, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.separator3, 13);
            resources.ApplyResources(this.separator3, "separator3");
            this.separator3.Name = "separator3";
            this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // autoTextName
            // 
            this.gridLayoutManager1.SetColumnKey(this.autoTextName, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.autoTextName, 13);
            resources.ApplyResources(this.autoTextName, "autoTextName");
            this.autoTextName.Name = "autoTextName";
            this.gridLayoutManager1.SetRowKey(this.autoTextName, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.autoTextName, Garrotro.Adf.UI.Stretch.Both);
            this.autoTextName.TextChanged += new System.EventHandler(this.autoTextName_TextChanged);
            // 
            // lineNational
            // 
            this.gridLayoutManager1.SetAlignment(this.lineNational, System.Drawing.ContentAlignment.MiddleLeft);
            this.lineNational.Amount = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.lineNational.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.lineNational, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.lineNational, 13);
            this.lineNational.CurrencyCode = "";
            this.lineNational.Excise = resources.GetObject("lineNational.Excise");
            resources.ApplyResources(this.lineNational, "lineNational");
            this.lineNational.Name = "lineNational";
            this.lineNational.Price = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineNational.PriceWithoutVAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineNational.PriceWithVAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineNational.ReadOnly = false;
            this.gridLayoutManager1.SetRowKey(this.lineNational, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.lineNational, Garrotro.Adf.UI.Stretch.Horizontal);
            this.lineNational.VAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineNational.VATIsIncluded = false;
            this.lineNational.VATOnly = false;
            // 
            // lineProject
            // 
            this.gridLayoutManager1.SetAlignment(this.lineProject, System.Drawing.ContentAlignment.MiddleLeft);
            this.lineProject.Amount = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.lineProject.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.lineProject, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.lineProject, 13);
            this.lineProject.CurrencyCode = "";
            this.lineProject.Excise = resources.GetObject("lineProject.Excise");
            resources.ApplyResources(this.lineProject, "lineProject");
            this.lineProject.Name = "lineProject";
            this.lineProject.Price = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineProject.PriceWithoutVAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineProject.PriceWithVAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineProject.ReadOnly = false;
            this.gridLayoutManager1.SetRowKey(this.lineProject, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.lineProject, Garrotro.Adf.UI.Stretch.Horizontal);
            this.lineProject.VAT = new decimal(new int[] {
                    0,
                    0,
                    0,
                    131072});
            this.lineProject.VATIsIncluded = false;
            this.lineProject.VATOnly = false;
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
            this.columnDefinition12,
            this.columnDefinition14,
            this.columnDefinition13});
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
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(8F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(20F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(80F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(28F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(52F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(16F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(80F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(80F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(16F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(76F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(82F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition12
            // 
            this.columnDefinition12.Key = "columnDefinition12";
            this.columnDefinition12.Width = new Garrotro.Adf.UI.GridLength(80F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition14
            // 
            this.columnDefinition14.Key = "columnDefinition14";
            this.columnDefinition14.Width = new Garrotro.Adf.UI.GridLength(8F, Garrotro.Adf.UI.GridUnitType.Absolute);
            // 
            // columnDefinition13
            // 
            this.columnDefinition13.Key = "columnDefinition13";
            this.columnDefinition13.Width = new Garrotro.Adf.UI.GridLength(80F, Garrotro.Adf.UI.GridUnitType.Absolute);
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
            this.rowDefinition11.Height = new Garrotro.Adf.UI.GridLength(0F, Garrotro.Adf.UI.GridUnitType.Fill);
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // separator4
            // 
            this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 13);
            resources.ApplyResources(this.separator4, "separator4");
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textSortKey
            // 
            this.gridLayoutManager1.SetAlignment(this.textSortKey, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textSortKey, "columnDefinition7");
            resources.ApplyResources(this.textSortKey, "textSortKey");
            this.textSortKey.Name = "textSortKey";
            this.gridLayoutManager1.SetRowKey(this.textSortKey, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.textSortKey, Garrotro.Adf.UI.Stretch.Horizontal);
            this.textSortKey.TextChanged += new System.EventHandler(this.textSortKey_TextChanged);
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
            // 
            // FactureLine
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.textSortKey);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.separator3);
            this.Controls.Add(this.autoTextName);
            this.Controls.Add(this.textCustomDeclaration);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboCountry);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.lineNational);
            this.Controls.Add(this.lineProject);
            this.Controls.Add(this.checkVATIsIncluded);
            this.Controls.Add(this.numericVatRate);
            this.Controls.Add(this.numericAmount);
            this.Controls.Add(this.labelUOM);
            this.Controls.Add(this.comboUOM);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listDocument);
            this.Controls.Add(this.buttonLineType);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "FactureLine";
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region External editors

		/// <summary>
		/// Lets buttonLineType open this dialog's document selector.
		/// </summary>
		class ExternalEditor : IExternalEditor
		{
			/// <summary>
			/// The dialog whose selector this editor opens.
			/// </summary>
			private FactureLine parent;

			public ExternalEditor(FactureLine parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// The owner window passed in is not used; OpenSelectDialog picks the selector that
			/// matches the current line type.
			/// </summary>
			public void ShowEditor(System.Windows.Forms.IWin32Window owner)
			{
				parent.OpenSelectDialog();
			}
		}

		#endregion
	}
}
