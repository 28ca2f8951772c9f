/*
 * Provides the edit window for a payment document, built on the contracted-currency document base,
 * with supplier and customer details, a grid of document lines, a total label and a list of linked
 * payments. PreInitialize sets the national currency, the amount formats, the grid binding and the
 * tax-id captions before the base runs. PostInitialize then fixes the currency rate, the display
 * currency and the total, fills party details for new documents, and loads the payment list. Lines
 * are added, edited or deleted through the FactureLine dialog or a stored command, and each change
 * is followed by a frame refresh. On save, the payment list is copied back into the Payment table.
 * The showPaymentCurrency flag switches the grid and total between stored and "PC" columns.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.RichText;
using Janus.Windows.GridEX;
using Garrotro.Adf.CommandBars;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Окно редактирования Документа на оплату.
	/// </summary>
	public class Facture : ContractedCurrencyDocument
	{
		/// <summary>
		/// Container for designer components such as gridLayoutManager1. Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the rows of the Line table. Its Price, Total, VAT and TotalWithVAT columns get
        /// their format from SetScale and their caption and bound field from SetGridCurrency.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.GridEx gridLines;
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
        private RowDefinition rowDefinition12;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition11;
        private Separator separator1;
        private Separator separator2;
        private Label label1;
        private Label label3;
        private Label label2;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label8;
        private Label label7;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textCustomerAddress;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textSupplierAddress;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textCustomerKPP;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textRecipient;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textCustomerINN;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textSender;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textSupplierKPP;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textSupplierINN;
        /// <summary>
        /// Shows the totals line built by InitializeTotalLine. It is refreshed on initialization
        /// and whenever the display currency command runs.
        /// </summary>
        private System.Windows.Forms.Label labelTotal;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAdvance;
        private RowDefinition rowDefinitionAdvance;
		/// <summary>
		/// Holds DocumentRecord items for the linked payments. It is filled from the Payment table
		/// in InitializePayments and written back to that table in OnSaving.
		/// </summary>
		private TextListBox listPayments;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonPayments;
		private RowDefinition rowDefinitionPayments;
        private RowDefinition rowDefinitionGrid2;
        private RowDefinition rowExchangeHR;
        private RowDefinition rowExchange;
        private RowDefinition rowExported;
        private RowDefinition rowExportedBy;
        private DocumentReferenceFiltered listExportedBy;
        private Label labelExported;
        private Label labelExportEmployee;
        private Label labelExportDate;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkExchange;
        private Separator separatorDataExchange;

        /// <summary>
        /// Отображаемая дата экспорта и сотрудник, экспортировавший документ.
        /// </summary>
        public object Exported
        {
            set
            {
                // DBNull hides all four export controls. Any other value shows them and puts its
                // text into labelExported. The getter always returns null, so this value cannot be
                // read back.
                if (value == DBNull.Value)
                {
                    labelExportDate.Visible = false;
                    labelExported.Visible = false;
                    labelExportEmployee.Visible = false;
                    listExportedBy.Visible = false;
                    return;
                }
                labelExportDate.Visible = true;
                labelExported.Visible = true;
                labelExportEmployee.Visible = true;
                listExportedBy.Visible = true;
                this.labelExported.Text = value.ToString();
            }
            get
            {
                return null;
            }
        }

		/// <summary>
		/// True makes the grid and total read the "PC" columns. False makes them read the
		/// document's own columns. The two currency commands set it and store it in App.Settings.
		/// </summary>
		private bool showPaymentCurrency = true;


        /// <summary>
        /// Конструктор.
        /// </summary>
        public Facture()
		{
			// The designer call must come first, because it creates the layout manager that the
			// DPI adjustment below writes to.
			InitializeComponent();

			// Measured on a Graphics object for the whole screen, created from a zero window
			// handle and disposed right after the read.
			float DpiY;
			using(System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
				DpiY = g.DpiX;

			// At 120 DPI the category and contact controls in rowDefinition12 get a top margin of
			// 1 instead of the designer's 0. Other settings keep the designer margins.
			if(DpiY == 120.0)
			{
				gridLayoutManager1.SetMargin(this.buttonCategories, new Thickness(2, 1, 2, 4));
				gridLayoutManager1.SetMargin(this.buttonContacts, new Thickness(2, 1, 2, 4));
				gridLayoutManager1.SetMargin(this.listCategories, new Thickness(2, 1, 2, 4));
				gridLayoutManager1.SetMargin(this.listContacts, new Thickness(2, 1, 2, 4));
			}
		}

		/// <summary>
		/// Applies the same number format to the four money columns and to the grid total row of
		/// three of them, so cells and totals show the same number of decimals.
		/// </summary>
		private void SetScale(object scale)
		{
			int scaleValue = 2;	// Число значимых цифр после запятой при денежных расчетах
			// A non-DBNull scale has to be a boxed int, or the cast throws.
			if(scale != DBNull.Value)
				scaleValue = (int)scale;
			// Only a scale of exactly 4 gives four decimals. DBNull and any other value give two,
			// so 1234.5 shows as "1,234.5000" or "1,234.50".
			string formatString = (scaleValue == 4) ? "#,##0.0000" : "#,##0.00";
			gridLines.RootTable.Columns["Price"].FormatString = formatString;
			gridLines.RootTable.Columns["Total"].FormatString = formatString;
			gridLines.RootTable.Columns["VAT"].FormatString = formatString;
			gridLines.RootTable.Columns["TotalWithVAT"].FormatString = formatString;

			gridLines.RootTable.Columns["Total"].TotalFormatString = formatString;
			gridLines.RootTable.Columns["VAT"].TotalFormatString = formatString;
			gridLines.RootTable.Columns["TotalWithVAT"].TotalFormatString = formatString;
		}

		/// <summary>
		/// Re-evaluates command and control state on every UI update, so the enabled flags below
		/// always reflect the current selection and line count.
		/// </summary>
		protected override void OnUpdateUI() 
		{
			base.OnUpdateUI();

			// canEdit controls several menu items at once. Item 1 is also relabelled, so a user
			// without edit rights sees an open action in place of a change action.
			bool canEdit = DocumentManager.CanEdit(ParentFrame.DataItem);
			// Appending stays possible on a document that has not been saved yet, even when
			// CanEdit denies editing.
			contextMenu1.MenuItems[0].Enabled = canEdit || DataSource.State == RowState.Created;

			if(SelectedDataRow != null)
			{
				bool isFromDocument = (SelectedDataRow["DocumentClass"] != DBNull.Value);
				contextMenu1.MenuItems[1].Enabled = true;
                contextMenu1.MenuItems[1].Text = canEdit ? Resources.ChangeMenuButton : Resources.OpenMenuButton;
				// Opening a line only makes sense for lines taken from another document, which are
				// the ones with DocumentClass set.
				contextMenu1.MenuItems[3].Enabled = isFromDocument;
				contextMenu1.MenuItems[5].Enabled = canEdit;
			}
			else
			{
				contextMenu1.MenuItems[1].Enabled = false;
				contextMenu1.MenuItems[3].Enabled = false;
				contextMenu1.MenuItems[5].Enabled = false;
			}

			// Supplier, customer and contract are locked as soon as the document has any line.
			// They become editable again only when the Line table is empty.
			bool isCompanyEditable = (DataSource.DataSet.Tables["Line"].Rows.Count == 0);
            buttonCustomer.Enabled = buttonSupplier.Enabled = isCompanyEditable;
            documentCustomer.ReadOnly = documentSupplier.ReadOnly = !isCompanyEditable;
			dropContract.ReadOnly = !isCompanyEditable;

		    // Each lookup may find no command. The Checked flags mirror showPaymentCurrency, so
		    // the menu shows which currency is in use.
		    Command cmdShowPaymentCurrency = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrency"];
			Command cmdShowProjectCurrency = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentProjectCurrency"];
			Command cmdChoiceShowCurrency = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrencyChoices"];
			if(cmdShowPaymentCurrency != null)
				cmdShowPaymentCurrency.Checked = !showPaymentCurrency;
			if(cmdShowPaymentCurrency != null)
				cmdShowProjectCurrency.Checked = showPaymentCurrency;
			if(cmdShowPaymentCurrency != null) 
				cmdChoiceShowCurrency.Checked = !showPaymentCurrency;
			// The payment selector filters by both parties, so it stays disabled until both
			// supplier and customer are chosen.
			buttonPayments.Enabled = documentCustomer.Value != DBNull.Value && documentSupplier.Value != DBNull.Value;
		}

	    /// <summary>
	    /// Returns the row to make current near a given position, or null when the grid holds no
	    /// record rows there. SetNextRow is its only caller.
	    /// </summary>
	    private GridEXRow NextRow(int position) 
		{
			// A negative position yields null. Otherwise the search looks at and after position
			// for a record row, skipping group and total rows, and only then looks before it.
			if(position >= 0) 
			{
				for(int i = position; i < gridLines.RowCount; i++) 
				{
					GridEXRow row = gridLines.GetRow(i);
					if(row.RowType == RowType.Record) 
						return row;
				}
				for(int i = position - 1; i > 0; i--) 
				{
					GridEXRow row = gridLines.GetRow(i);
					if(row.RowType == RowType.Record) 
						return row;
				}
			}
            return null;
		}

		/// <summary>
		/// Used after load and after every rebind to put the current row on a record row near the
		/// given position and scroll it into view.
		/// </summary>
		private void SetNextRow(int position) 
		{
			// With an empty grid the current row is left untouched.
			if(gridLines.RowCount > 0) 
			{
				GridEXRow row = NextRow(position);
				// When no record row is found, the raw position is kept as the current row.
				gridLines.Row = row != null ? row.Position : position;
				gridLines.EnsureVisible();
			}
		}

		/// <summary>
		/// The base load runs first, so the grid is bound before the first record row is selected.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// On load, the first record row is selected.
			this.SetNextRow(0);

			// Фильтр на просмотр и редактирование счетов 
			if(App.Session.User.HasAccess("ViewAllFinance")) 
				this.textNumber.Clickable = true;
			else
				this.textNumber.Clickable = false;
		}

		/// <summary>
		/// Runs before base.PreInitialize. It fills the currency code, applies the money formats
		/// and binds the lines, so the base works with these values in place.
		/// </summary>
		protected override void PreInitialize()
		{
			// Полям, по умолчанию присваиваем значения из свойств ProjectMate
			DataSource["CurrencyCode"] = GlobalSettings.NationalCurrency;

			// The formats go onto the grid columns before BrowseLines binds the Line table.
			SetScale(DataSource["Scale"]);

			BrowseLines();

			// When a country attribute exists, it replaces the resource caption of the tax id
			// label. A null result keeps the caption from the resources.
			string legalCode = CountryAttribute.SearchCountryAttribute("LegalCode");
			if(legalCode != null)
				label2.Text = legalCode + ":";

			string kpp = CountryAttribute.SearchCountryAttribute("KPP");
			if(kpp != null)
				label3.Text = kpp + ":";
			
			base.PreInitialize();
		}

		/// <summary>
		/// Метод возвращает <c>true</c>, если необходимо делать проверку на обязательность заполнения номера документа,
		/// и <c>false</c> в противном случае.
		/// </summary>
		protected override bool NumberIsMandatory
		{
			// Returning false means the base does not require a document number before saving.
			get {return false;}
		}

		/// <summary>
		/// Метод возвращает фильтр для списка валют, в котором будет доступна только национальная валюта.
		/// </summary>
		/// <returns>Строка для фильтра.</returns>
		private string CurrencyListFilter
		{
			get
			{
				// For a national currency code of "EUR" this yields "[Code] = 'EUR'", so only that
				// currency can be picked in the rate control.
				return string.Format("[Code] = '{0}'", GlobalSettings.NationalCurrency);
			}
		}

		/// <summary>
		/// Turns a nullable money value into a decimal. For example, IsNull(DBNull.Value, 0) gives
		/// 0 and a boxed 12.50m gives 12.50.
		/// </summary>
		private decimal IsNull(object val, decimal def)
		{
			// Null and DBNull both fall back to def. Any other value must be a boxed decimal,
			// because unboxing another numeric type throws InvalidCastException.
			if(val == null) 
				return def;
			else if(val == DBNull.Value) 
				return def;
			else 
				return (decimal)val;
		}

		/// <summary>
		/// Builds the label text from the document row. It is rerun after each currency switch,
		/// because the columns it reads depend on showPaymentCurrency.
		/// </summary>
		private void InitializeTotalLine()
		{
			string totalWithVAT	= "TotalWithVAT";
			string vat			= "VAT";

			string currencyCode = CurrencyCode.ToString();

			// In project currency the "PC" columns are read, so "TotalWithVAT" becomes
			// "TotalWithVATPC", and the code comes from ProjectInfo. Without ProjectInfo the
			// document columns and the document currency are used.
			if(showPaymentCurrency && ProjectInfo != null)
			{
				totalWithVAT	+= "PC";
				vat				+= "PC";
				currencyCode	= ProjectInfo["CurrencyCode"].ToString();
			}
			
			decimal totalResult = IsNull(DataSource[totalWithVAT], 0);
			decimal vatResult	= IsNull(DataSource[vat], 0);
			
			// The resource format receives the total with VAT as {0}, the VAT as {1} and the
			// currency code as {2}.
			this.labelTotal.Text = string.Format(Resources.FactureTotalWithVAT, totalResult, vatResult, currencyCode);
		}

		/// <summary>
		/// The order matters here. The rate is settled first, then the grid captions and the total
		/// are drawn from it. Party details are filled for new documents only. The payment list is
		/// loaded last, after base.PostInitialize.
		/// </summary>
		protected override void PostInitialize()
		{
			linkCurrencyRate.CurrencyFilter = CurrencyListFilter;

			// The rate is recalculated only when the document currency differs from the contract
			// currency. Its direction depends on which side is the national currency.
			if(linkCurrencyRate.CurrencyCode.ToString() != linkCurrencyRate.ContractCurrency.ToString())
			{
				object rate;
				if(linkCurrencyRate.CurrencyCode.ToString() == linkCurrencyRate.NationalCurrency.ToString())
				{
					Currency contractCurrency = new Currency(linkCurrencyRate.ContractCurrency.ToString());
					Currency nationalCurrency = new Currency(this.CurrencyCode.ToString());

					// The rate date is unboxed directly, so linkCurrencyRate.Date has to hold a
					// DateTime at this point.
					rate  = contractCurrency.GetRate(nationalCurrency, (DateTime)linkCurrencyRate.Date, false);
				}
				else
				{
					Currency nationalCurrency = new Currency(this.CurrencyCode.ToString());
					Currency contractCurrency = new Currency(linkCurrencyRate.ContractCurrency.ToString());

					rate  = nationalCurrency.GetRate(contractCurrency, (DateTime)linkCurrencyRate.Date, false);
				}
				
				// The computed rate is written straight into the rate control's data row.
				linkCurrencyRate.DataSource["CurrencyRate"] = rate;
				linkCurrencyRate.ContractCurrency = linkCurrencyRate.ContractCurrency;
			}

			// In project-currency mode the captions show ContractCurrency. Otherwise they show the
			// document CurrencyCode.
			SetGridCurrency(showPaymentCurrency,  linkCurrencyRate.ContractCurrency, linkCurrencyRate.CurrencyCode);
			InitializeTotalLine();

			// Supplier and customer details are filled from the companies only for new documents.
			// Existing documents keep their stored text.
			if(DataSource.State == RowState.Created)
			{
				InitializeSupplier();
				InitializeCustomer();
			}

			base.PostInitialize();
			
			InitializePayments();
		}

		/// <summary>
		/// Метод инициализирует список Платежей.
		/// </summary>
		private void InitializePayments()
		{
			// The list is rebuilt from the Payment table every time. Each row must hold a non-null
			// int PaymentID for the unboxing to succeed.
			listPayments.Clear();
			// An empty Payment table leaves the list empty.
			DataTable table = this.DataSource.DataSet.Tables["Payment"];
			foreach(DataRow row in table.Rows)
			{
				// Each payment ID is looked up as an "Adf.Payment" document record, so the list
				// shows records and not raw IDs.
				listPayments.Items.Add(App.DataManager.GetDocumentRecord("Adf.Payment", (int)row["PaymentID"]));
			}
		}

		/// <summary>
		/// The list is the source of truth for linked payments. Whatever was in the Payment table
		/// before is discarded.
		/// </summary>
		protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
		{
			// The Payment table is replaced by the current list before base.OnSaving runs. This
			// way the rebuilt rows are already in place when the base handles the save.
			DataTable table = this.DataSource.DataSet.Tables["Payment"];
			// Clearing removes every existing link, and the loop then re-adds exactly the records
			// currently in the list. An empty list saves no links.
			table.Rows.Clear();
			for(int i = 0, cnt = listPayments.Items.Count; i < cnt; i++)
			{
				DocumentRecord record = (DocumentRecord)listPayments.Items[i];
				// The values go in column order: the document ID first, then the payment ID.
				table.Rows.Add(new object[]{DataSource["ID"], record.ID});
			}

			base.OnSaving (e);
		}

		/// <summary>
		/// Rebinds the grid to the Line table of the current data set and keeps the user's
		/// position. It is called from PreInitialize.
		/// </summary>
		private void BrowseLines()
		{
			if(DataSource.State != RowState.Created) 
			{
				// The current row is remembered so it can be restored after the rebind. Documents
				// that are still being created are not bound here.
				int scrollPos = (gridLines.RowCount > 0) ? gridLines.Row : 0;
				// Данные документа
				DataSet ds = DataSource.DataSet;
                // Обнуление источника для корректного отображения заголовка
                gridLines.DataSource = null;
                
                // Rebinding after the null assignment makes the grid rebuild its columns and
                // header from the table.
                gridLines.DataSource = ds.Tables["Line"];
				gridLines.Refresh();

				// Restores the remembered row, or the nearest record row, after the rebind.
				SetNextRow(scrollPos);
			}
		}

		/// <summary>
		/// Метод устанавливает требуемую валюту, в которой отображаются цены позиций и итоги.
		/// </summary>
		/// <param name="isProjectCurrency">Если <c>true</c>, то значения отображаются в валюте проекта,
		/// если <c>false</c> - то в валюте контракта.</param>
		/// <param name="projectCurrency">Код валюты проекта.</param>
		/// <param name="documentCurrency">Код валюты контракта.</param>
		private void SetGridCurrency(bool isProjectCurrency, object projectCurrency, object documentCurrency)
		{
			// Captions are produced from resource formats with the currency code as {0}. The
			// DataMember switch changes which stored field each column reads.
			if(isProjectCurrency)
			{
				gridLines.RootTable.Columns["Price"].Caption = String.Format(Resources.PriceGridCaption, projectCurrency);
				gridLines.RootTable.Columns["Total"].Caption = String.Format(Resources.TotalGridCaption, projectCurrency);
				gridLines.RootTable.Columns["VAT"].Caption = String.Format(Resources.VATGridCaption, projectCurrency);
				gridLines.RootTable.Columns["TotalWithVAT"].Caption = String.Format(Resources.TotalWithVATGridCaption, projectCurrency);

				// The "PC" fields are the same amounts in the other currency, the same ones
				// InitializeTotalLine reads for the total.
				gridLines.RootTable.Columns["Price"].DataMember = "PricePC";
				gridLines.RootTable.Columns["Total"].DataMember = "TotalPC";
				gridLines.RootTable.Columns["VAT"].DataMember = "VATPC";
				gridLines.RootTable.Columns["TotalWithVAT"].DataMember = "TotalWithVATPC";
			}
			else
			{
				gridLines.RootTable.Columns["Price"].Caption = String.Format(Resources.PriceGridCaption, documentCurrency);
				gridLines.RootTable.Columns["Total"].Caption = String.Format(Resources.TotalGridCaption, documentCurrency);
				gridLines.RootTable.Columns["VAT"].Caption = String.Format(Resources.VATGridCaption, documentCurrency);
				gridLines.RootTable.Columns["TotalWithVAT"].Caption = String.Format(Resources.TotalWithVATGridCaption, documentCurrency);

				gridLines.RootTable.Columns["Price"].DataMember = "Price";
				gridLines.RootTable.Columns["Total"].DataMember = "Total";
				gridLines.RootTable.Columns["VAT"].DataMember = "VAT";
				gridLines.RootTable.Columns["TotalWithVAT"].DataMember = "TotalWithVAT";
			}
			// Refetch is needed so the changed DataMember values take effect in the displayed
			// rows.
			gridLines.Refetch();
		}

		/// <summary>
		/// The two currency commands differ only in the flag value they set. Both redraw the grid
		/// and the total label and then mark the command handled.
		/// </summary>
		protected override void OnCommandExecuted(Garrotro.Adf.CommandBars.CommandEventArgs e)
		{
			try
			{
				// Отображаем цены позиций и итоги в валюте контракта
				if(e.Command.Name == "Pjm5.ShowPaymentCurrency")
				{
					this.showPaymentCurrency = false;
					// The chosen currency is stored in application settings, and the grid and
					// total line are redrawn.
					App.Settings["Pjm5ShowFacturePaymentCurrency"] = this.showPaymentCurrency;
					// Captions take ContractCurrency or CurrencyCode depending on the flag just
					// set.
					SetGridCurrency(showPaymentCurrency, linkCurrencyRate.ContractCurrency, linkCurrencyRate.CurrencyCode);
					this.InitializeTotalLine();
					e.Handled = true;
				}
				// Отображаем цены позиций и итоги в валюте проекта
				if(e.Command.Name == "Pjm5.ShowPaymentProjectCurrency")
				{
					this.showPaymentCurrency = true;
					App.Settings["Pjm5ShowFacturePaymentCurrency"] = this.showPaymentCurrency;
					SetGridCurrency(showPaymentCurrency, linkCurrencyRate.ContractCurrency, linkCurrencyRate.CurrencyCode);
					this.InitializeTotalLine();
					e.Handled = true;
				}
			}
			catch(Exception ex) 
			{
				// Critical exceptions propagate. Others are shown to the user.
				// base.OnCommandExecuted runs in every case, including when the command was
				// handled here.
				if(Common.IsCriticalException(ex)) throw; else App.ShowError(ex);
			}
			finally
			{
				// Runs in the finally block, so the base sees every command, handled or not.
				base.OnCommandExecuted(e);
			}
		}

		/// <summary>
		/// Метод преобразует адрес в строку для ввода в документ.
		/// </summary>
		/// <param name="r">Строка адреса.</param>
		/// <returns>Строка с адресом.</returns>
		private string AddressAsString(DataRowView r)
		{
			// The postal code always leads, even when it is DBNull, in which case it becomes an
			// empty string. A full address looks like "101000, Region, г. City, Street".
			StringBuilder builder = new StringBuilder(r["PostalCode"].ToString());
			// Each missing part is skipped together with its separator. A DBNull postal code with
			// only a region gives ", Region".
			if(r["Region"] != DBNull.Value)
				builder.AppendFormat(", {0}", r["Region"]);
			if(r["City"] != DBNull.Value)
				builder.AppendFormat(", г. {0}", r["City"]);
			if(r["Street"] != DBNull.Value)
				builder.AppendFormat(", {0}", r["Street"]);
			// "\r\n" is replaced first so a Windows line break becomes one space, not two.
			return builder.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').ToString();
		}
		
		/// <summary>
		/// Метод заполняет поля Счета авторизации платежей на основе компании-поставщика.
		/// </summary>
		private void InitializeSupplier()
		{
			if(documentSupplier.Value != DBNull.Value)
			{
				try
				{
					// Loads the full company document, including its Address table, by the
					// selected ID.
					IDataItem itemCompany = App.DocumentManager.Documents["Adf.Company"].GetByID(documentSupplier.Value);
					// Получаем фактический и юридический адреса компании.
					DataView vFactAddress = new DataView(itemCompany.DataSet.Tables["Address"], "[AddressTypeID] = 7", string.Empty, DataViewRowState.CurrentRows);
					DataView vLegalAddress = new DataView(itemCompany.DataSet.Tables["Address"], "[AddressTypeID] = 1", string.Empty, DataViewRowState.CurrentRows);
					
					// When the company has no actual address, the legal address is used for the
					// sender.
					if(vFactAddress.Count < 1)
						vFactAddress = vLegalAddress;

					// Exactly one address of each type is required. Zero or several addresses give
					// an empty string.
					string supplierAddress = vLegalAddress.Count == 1 ? AddressAsString(vLegalAddress[0]) : string.Empty;
					string senderAddress = vFactAddress.Count == 1 ? AddressAsString(vFactAddress[0]) : string.Empty;

					this.textSupplierAddress.Text	= supplierAddress;
					// The company's LegalCode and KPP fields fill the two tax-id boxes. A DBNull
					// value becomes an empty string through ToString.
					this.textSupplierINN.Text = itemCompany["LegalCode"].ToString();
					this.textSupplierKPP.Text = itemCompany["KPP"].ToString();
					// With an empty address the sender text ends in ", " after the legal name.
					this.textSender.Text			= String.Format("{0}, {1}", itemCompany["LegalName"], senderAddress);
				}
				catch(Exception ex)
				{
					// On failure the fields are cleared before the error is shown, so no details
					// from a previous company remain.
					this.textSupplierAddress.Text	= string.Empty;
					this.textSupplierINN.Text		= string.Empty;
					this.textSupplierKPP.Text		= string.Empty;
					this.textSender.Text			= string.Empty;

					App.ShowError(ex);
				}
			}
		}

		/// <summary>
		/// The base handles the supplier change first. After that, the linked payments are dropped
		/// and the supplier details are refilled from the new company.
		/// </summary>
		protected override void OnSupplierChange()
		{
            base.OnSupplierChange();

			// The payment selector filters by supplier and customer, so payments picked earlier
			// are dropped when either party changes.
			listPayments.Clear();
			InitializeSupplier();
		}

		/// <summary>
		/// Метод заполняет поля Счета авторизации платежей на основе компании-покупателя.
		/// </summary>
		private void InitializeCustomer()
		{
			if(documentCustomer.Value != DBNull.Value)
			{
				try
				{
					// Throws or fails inside the try block, and the catch clears all four customer
					// fields before showing the error.
					IDataItem itemCompany = App.DocumentManager.Documents["Adf.Company"].GetByID(documentCustomer.Value);
					// Получаем фактический и юридический адреса компании.
					DataView vFactAddress = new DataView(itemCompany.DataSet.Tables["Address"], "[AddressTypeID] = 7", string.Empty, DataViewRowState.CurrentRows);
					DataView vLegalAddress = new DataView(itemCompany.DataSet.Tables["Address"], "[AddressTypeID] = 1", string.Empty, DataViewRowState.CurrentRows);
					
					if(vFactAddress.Count < 1)
						vFactAddress = vLegalAddress;
					
					string customerAddress = vLegalAddress.Count == 1 ? AddressAsString(vLegalAddress[0]) : string.Empty;
					string recipientAddress = vFactAddress.Count == 1 ? AddressAsString(vFactAddress[0]) : string.Empty;
					this.textCustomerAddress.Text	= customerAddress;
					this.textCustomerINN.Text = itemCompany["LegalCode"].ToString();
					this.textCustomerKPP.Text = itemCompany["KPP"].ToString();
					this.textRecipient.Text			= String.Format("{0}, {1}", itemCompany["LegalName"], recipientAddress);
				}
				catch(Exception ex)
				{
					this.textCustomerAddress.Text	= string.Empty;
					this.textCustomerINN.Text		= string.Empty;
					this.textCustomerKPP.Text		= string.Empty;
					this.textRecipient.Text			= string.Empty;

					App.ShowError(ex);
				}
			}
		}

		/// <summary>
		/// Same sequence as OnSupplierChange: base first, then the payment list is emptied and the
		/// customer details are refilled.
		/// </summary>
		protected override void OnCustomerChange()
		{
            base.OnCustomerChange();

			listPayments.Clear();
			InitializeCustomer();
		}

		/// <summary>
		/// Метод вызывается, когда в поле Договор/Контракт введено значение. 
		/// </summary>
		protected override void OnContractChange()
		{
			base.OnContractChange();

			// Изменение компании-покупателя
			InitializeCustomer();

			// Изменяем фильтр для поля Курс валюты
			linkCurrencyRate.CurrencyFilter = CurrencyListFilter;
		}

		/// <summary>
		/// Opens FactureLine with no row, which creates a new line for this document. Returns true
		/// only when the dialog closes with OK.
		/// </summary>
		protected override bool AppendRow()
		{
			// ReadyToOperation may save the document first. When it returns false, nothing is
			// appended.
			if(!ReadyToOperation(Resources.ConfirmSaveBeforeAppend, Resources.AlwaysSaveBeforeAppend, "Append"))
				return false;

			using(FactureLine frmDetail = new FactureLine(null, this.DataSource, this.ProjectInfo))
				if(frmDetail.ShowDialog() == DialogResult.OK)
				{
					// The refresh reloads the document, so the grid shows the line the dialog
					// saved.
					ParentFrame.DoRefresh();
					return true;
				}

			return false;
		}

		/// <summary>
		/// Свойство доступно только для чтения. Строка, выбранная в данный момент.
		/// </summary>
		public DataRowView SelectedDataRow
		{
			get
			{
				// Returns null when no row is current or the current row is not a record row, such
				// as a group or total row.
				GridEXRow row = gridLines.GetRow();
				if(row != null && row.RowType == RowType.Record) 
					return ((DataRowView)row.DataRow);
				return null;
			}
		}

		/// <summary>
		/// Same flow as AppendRow, but passes the selected row to FactureLine. With no record row
		/// selected it returns false without opening the dialog.
		/// </summary>
		protected override bool EditRow()
		{
            if (!ReadyToOperation(Resources.ConfirmSaveBeforeEdit, Resources.AlwaysSaveBeforeEdit, "Edit"))
                return false;

            DataRowView theRow = SelectedDataRow;
            if (theRow != null)
            {
                using (FactureLine frmDetail = new FactureLine(theRow, this.DataSource, this.ProjectInfo))
                    if (frmDetail.ShowDialog() == DialogResult.OK)
                    {
						ParentFrame.DoRefresh();
						return true;
                    }
            }
            return false;
		}

        /// <summary>
        /// Returns true when the deletion may go ahead. That is the case when the prompt is
        /// switched off or the user answers Yes.
        /// </summary>
        private bool ConfirmDelete(object name)
        {
            // The option is kept per presentation Guid. A missing setting means the prompt is
            // shown.
            string optionName = ParentFrame.ActivePresentation.Guid.ToString() + "DeleteRowShowOptionalMessage";

            // A stored value has to be a boxed bool for the cast below to succeed.
            object option = App.Settings[optionName];
            bool showOptionalMessage = true;

            if (option != null)
                showOptionalMessage = (bool)option;

            if (showOptionalMessage)
            {
                string msg = string.Format(Resources.ConfirmDocumentLineDelete, name);
                MessageBoxParameters p = new MessageBoxParameters();
                p.Text = msg;
                p.Caption = Resources.EditDocument;
                p.OptionText = Resources.AlwaysDeleteWithoutConfirmation;
                p.Checked = false;
                p.Icon = MessageBoxIcon.Asterisk;
                p.Buttons = MessageBoxButtons.YesNo;
                // The stored value is the inverse of the check box, so ticking "always delete"
                // stores false and later deletions skip the prompt. Answering No cancels without
                // storing anything.
                if (App.ShowMessage(p) == DialogResult.Yes)
                    App.Settings[optionName] = !p.Checked;
                else
                    return false;
            }
            return true;
        }
		
		/// <summary>
		/// Deletes the selected line through the stored command. It returns false when no line is
		/// selected, when the save is declined, or when the user cancels the prompt.
		/// </summary>
		protected override bool DeleteRow()
		{
			DataRowView theRow = SelectedDataRow;
			if(theRow != null)
			{
				// Name and ID are read before ReadyToOperation, which may save the document.
				object name = theRow["Description"];
				object id = theRow["ID"];

				if(!ReadyToOperation(Resources.ConfirmSaveBeforeDelete, Resources.AlwaysSaveBeforeDelete, "Remove")) return false;
				if(!ConfirmDelete(name)) return false;

				// The line is deleted directly through the stored command, not through the
				// DataSet. The frame is then refreshed to reload the lines.
				using(AdfCommand command = App.DataManager.GetCommand("pjm5FactureLineDelete")) 
				{
					command.Parameters["@ID"].Value = id;
					// A separate connection is opened and disposed just for this one command.
					using(AdfConnection conn = App.Session.CreateConnection())
					{
						conn.Open();
						command.Connection = conn;
						command.ExecuteNonQuery();
						conn.Close();
					}
				}	
				
				ParentFrame.DoRefresh();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Opens the source document of a line taken from another document. The class number is
		/// mapped to a class Guid, and the record is loaded by DocumentID and opened in the current
		/// context.
		/// </summary>
		protected override void OpenRow()
		{
			DataRowView theRow = SelectedDataRow;
			if(theRow != null && theRow["DocumentClass"] != DBNull.Value && theRow["DocumentID"] != DBNull.Value)
			{
				// DocumentClass must hold a boxed short for this cast to succeed.
				Guid guid = App.DocumentManager.GetClassGuid((short)theRow["DocumentClass"]);
				IDataItem item = App.DocumentManager.Documents[guid].GetByID(theRow["DocumentID"]);
				
				App.WindowManager.Open(item, Context);
			}
		}

		/// <summary>
		/// Double-click reuses the context menu's enabled flags, so it never does more than the
		/// menu would allow. Clicks on other areas, such as headers, do nothing.
		/// </summary>
		private void gridLines_DoubleClick(object sender, System.EventArgs e)
		{
            try
            {
                // Double-click on EmptyArea
                if (gridLines.HitTest() == GridArea.EmptyArea)
                {
                    // A double-click follows the context menu state: on an empty area it appends,
                    // and on a record row it edits, or opens when editing is disabled.
                    if (contextMenu1.MenuItems[0].Enabled) AppendRow();
                    return;
                }
                // Double-click on GridEXRow
                GridEXRow row = gridLines.GetRow();
                if (row != null && row.RowType == RowType.Record)
                {
                    if (contextMenu1.MenuItems[1].Enabled) EditRow();
                    else if (contextMenu1.MenuItems[3].Enabled) OpenRow();
                    return;
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw; else App.ShowError(ex);
            }
		}

		/// <summary>
		/// Opens a multi-select payment picker filtered by supplier, customer, contract and this
		/// document. The picked records are merged into the list.
		/// </summary>
		private void buttonPayments_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Events stay unwired while the dialog is open. The finally block rewires them
				// even when an error occurs.
				UnwireEvents();
				using(MultiSelectorDialog dialog = new MultiSelectorDialog("PaymentSelector"))
				{
					dialog.SetDbParameter("@SupplierID", this.documentSupplier.Value);
					dialog.SetDbParameter("@CustomerID", this.documentCustomer.Value);
					dialog.SetDbParameter("@ProjectID", this.dropContract.Value);
					// Passes the current document ID to the picker's filter along with the two
					// parties and the contract.
					dialog.SetDbParameter("@FactureID", this.DataSource["ID"]);

					DateTime now = DateTime.Today;
					// The period runs from the first day of the current month to today. On the
					// 15th, AddDays(-14) gives the 1st.
					dialog.SetParameterValue("PeriodStart", now.AddDays(1 - now.Day));
					dialog.SetParameterValue("PeriodEnd", DateTime.Today);
					if(dialog.ShowDialog(this) == DialogResult.OK)
					{
						// Each selected item is cast to DocumentRecord.
						foreach(DocumentRecord row in dialog.SelectedList)
						{
							// Records already in the list are skipped, which relies on
							// DocumentRecord equality.
							if(!listPayments.Items.Contains(row))
								listPayments.Items.Add(row);
						}
						// The document is marked dirty on OK even when no new record was added.
						base.Dirty = true;
					}
				}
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

		private void listPayments_TextChanged(object sender, EventArgs e)
		{
			// Any change to the payment list text marks the document as modified.
			base.Dirty = true;
		}

		#region Component Designer generated code
        /// <summary>
        /// Освобождает все используемые ресурсы.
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


        /// <summary>
        /// Places every control, including the ones inherited from the base, on gridLayoutManager1
        /// by row and column key. Row order follows the RowDefinitions list. Columns 1 and 5 are
        /// 96-pixel label columns. Columns 3 and 7 take the remaining width, with column 3 at least
        /// 214 pixels. The line grid spans all seven columns and two star rows, with a minimum
        /// height of 100 pixels. The category and contact rows use a top margin of 0, which the
        /// constructor changes at 120 DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridLines_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Facture));
            this.gridLines = new Garrotro.Adf.UI.BasicControl.GridEx();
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
            this.rowDefinitionPayments = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionAdvance = new Garrotro.Adf.UI.RowDefinition();
            this.rowExchangeHR = new Garrotro.Adf.UI.RowDefinition();
            this.rowExchange = new Garrotro.Adf.UI.RowDefinition();
            this.rowExported = new Garrotro.Adf.UI.RowDefinition();
            this.rowExportedBy = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionGrid2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textSupplierAddress = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textCustomerAddress = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textSupplierINN = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textSupplierKPP = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textSender = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textCustomerINN = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textRecipient = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textCustomerKPP = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.labelTotal = new System.Windows.Forms.Label();
            this.checkAdvance = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.listPayments = new Garrotro.Adf.UI.TextListBox();
            this.buttonPayments = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listExportedBy = new Garrotro.Adf.UI.DocumentReferenceFiltered();
            this.labelExported = new System.Windows.Forms.Label();
            this.labelExportEmployee = new System.Windows.Forms.Label();
            this.labelExportDate = new System.Windows.Forms.Label();
            this.checkExchange = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separatorDataExchange = new Garrotro.Adf.UI.Separator();
            ((System.ComponentModel.ISupportInitialize)(this.gridLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorDataExchange)).BeginInit();
            this.SuspendLayout();
            // 
            // linkCurrencyRate
            // 
            this.gridLayoutManager1.SetAlignment(this.linkCurrencyRate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.linkCurrencyRate, "columnDefinition1");
            resources.ApplyResources(this.linkCurrencyRate, "linkCurrencyRate");
            this.gridLayoutManager1.SetRowKey(this.linkCurrencyRate, "rowDefinition8");
            // 
            // buttonCustomer
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCustomer, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
            resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
            this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.buttonCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonSupplier
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.buttonSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelContract
            // 
            this.gridLayoutManager1.SetAlignment(this.labelContract, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelContract, "columnDefinition5");
            resources.ApplyResources(this.labelContract, "labelContract");
            this.gridLayoutManager1.SetRowKey(this.labelContract, "rowDefinition2");
            // 
            // dropContract
            // 
            this.gridLayoutManager1.SetAlignment(this.dropContract, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.dropContract, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.dropContract, 2);
            resources.ApplyResources(this.dropContract, "dropContract");
            this.gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // documentCustomer
            // 
            this.gridLayoutManager1.SetColumnKey(this.documentCustomer, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.documentCustomer, 2);
            resources.ApplyResources(this.documentCustomer, "documentCustomer");
            this.gridLayoutManager1.SetRowKey(this.documentCustomer, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.documentCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // documentSupplier
            // 
            this.gridLayoutManager1.SetColumnKey(this.documentSupplier, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.documentSupplier, 2);
            resources.ApplyResources(this.documentSupplier, "documentSupplier");
            this.gridLayoutManager1.SetRowKey(this.documentSupplier, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.documentSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // pictureButton2
            // 
            this.gridLayoutManager1.SetAlignment(this.pictureButton2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.pictureButton2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.pictureButton2, 2);
            resources.ApplyResources(this.pictureButton2, "pictureButton2");
            this.gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.pictureButton2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelDate
            // 
            this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // calendarDate
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition2");
            // 
            // labelNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition2");
            // 
            // textNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition2");
            resources.ApplyResources(this.textNumber, "textNumber");
            this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition5");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition10");
            // 
            // textComments
            // 
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(2, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 2);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
            resources.ApplyResources(this.listContacts, "listContacts");
            this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
            resources.ApplyResources(this.listCategories, "listCategories");
            this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // gridLines
            // 
            this.gridLines.AcceptsEscape = false;
            this.gridLines.AllowColumnDrag = false;
            this.gridLines.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridLines.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridLines, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.gridLines, 7);
            this.gridLines.ContextMenu = this.contextMenu1;
            resources.ApplyResources(gridLines_DesignTimeLayout, "gridLines_DesignTimeLayout");
            this.gridLines.DesignTimeLayout = gridLines_DesignTimeLayout;
            this.gridLines.GroupByBoxVisible = false;
            this.gridLines.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            resources.ApplyResources(this.gridLines, "gridLines");
            this.gridLines.Name = "gridLines";
            this.gridLines.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
            this.gridLayoutManager1.SetRowKey(this.gridLines, "rowDefinition9");
            this.gridLayoutManager1.SetRowSpan(this.gridLines, 2);
            this.gridLayoutManager1.SetStretch(this.gridLines, Garrotro.Adf.UI.Stretch.Both);
            this.gridLines.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gridLines.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLines.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridLines.DoubleClick += new System.EventHandler(this.gridLines_DoubleClick);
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
            this.rowDefinitionPayments,
            this.rowDefinitionAdvance,
            this.rowExchangeHR,
            this.rowExchange,
            this.rowExported,
            this.rowExportedBy,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinitionGrid2,
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12});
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
            this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(214, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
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
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinitionPayments
            // 
            this.rowDefinitionPayments.Key = "rowDefinitionPayments";
            // 
            // rowDefinitionAdvance
            // 
            this.rowDefinitionAdvance.Key = "rowDefinitionAdvance";
            // 
            // rowExchangeHR
            // 
            this.rowExchangeHR.Key = "rowExchangeHR";
            // 
            // rowExchange
            // 
            this.rowExchange.Key = "rowExchange";
            // 
            // rowExported
            // 
            this.rowExported.Key = "rowExported";
            // 
            // rowExportedBy
            // 
            this.rowExportedBy.Key = "rowExportedBy";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition9.Key = "rowDefinition9";
            this.rowDefinition9.MinHeight = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowDefinitionGrid2
            // 
            this.rowDefinitionGrid2.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinitionGrid2.Key = "rowDefinitionGrid2";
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
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 3);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition5");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 3);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition4");
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition5");
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition6");
            // 
            // label4
            // 
            this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label4, "label4");
            this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition5");
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition6");
            // 
            // label5
            // 
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label5, "label5");
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition5");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition5");
            // 
            // label6
            // 
            this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label6, "label6");
            this.gridLayoutManager1.SetColumnKey(this.label6, "columnDefinition5");
            this.label6.Name = "label6";
            this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition4");
            // 
            // label7
            // 
            this.gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label7, "label7");
            this.gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition1");
            this.label7.Name = "label7";
            this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition7");
            // 
            // label8
            // 
            this.gridLayoutManager1.SetAlignment(this.label8, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label8, "label8");
            this.gridLayoutManager1.SetColumnKey(this.label8, "columnDefinition5");
            this.label8.Name = "label8";
            this.gridLayoutManager1.SetRowKey(this.label8, "rowDefinition7");
            // 
            // textSupplierAddress
            // 
            this.gridLayoutManager1.SetColumnKey(this.textSupplierAddress, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textSupplierAddress, 2);
            resources.ApplyResources(this.textSupplierAddress, "textSupplierAddress");
            this.textSupplierAddress.MinimumSize = new System.Drawing.Size(0, 21);
            this.textSupplierAddress.Name = "textSupplierAddress";
            this.gridLayoutManager1.SetRowKey(this.textSupplierAddress, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.textSupplierAddress, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textCustomerAddress
            // 
            this.gridLayoutManager1.SetColumnKey(this.textCustomerAddress, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textCustomerAddress, 2);
            resources.ApplyResources(this.textCustomerAddress, "textCustomerAddress");
            this.textCustomerAddress.MinimumSize = new System.Drawing.Size(0, 21);
            this.textCustomerAddress.Name = "textCustomerAddress";
            this.gridLayoutManager1.SetRowKey(this.textCustomerAddress, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.textCustomerAddress, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textSupplierINN
            // 
            this.gridLayoutManager1.SetColumnKey(this.textSupplierINN, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textSupplierINN, 2);
            resources.ApplyResources(this.textSupplierINN, "textSupplierINN");
            this.textSupplierINN.MinimumSize = new System.Drawing.Size(0, 21);
            this.textSupplierINN.Name = "textSupplierINN";
            this.gridLayoutManager1.SetRowKey(this.textSupplierINN, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.textSupplierINN, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textSupplierKPP
            // 
            this.gridLayoutManager1.SetColumnKey(this.textSupplierKPP, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textSupplierKPP, 2);
            resources.ApplyResources(this.textSupplierKPP, "textSupplierKPP");
            this.textSupplierKPP.MinimumSize = new System.Drawing.Size(0, 21);
            this.textSupplierKPP.Name = "textSupplierKPP";
            this.gridLayoutManager1.SetRowKey(this.textSupplierKPP, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.textSupplierKPP, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textSender
            // 
            this.gridLayoutManager1.SetColumnKey(this.textSender, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textSender, 2);
            resources.ApplyResources(this.textSender, "textSender");
            this.textSender.MinimumSize = new System.Drawing.Size(0, 21);
            this.textSender.Name = "textSender";
            this.gridLayoutManager1.SetRowKey(this.textSender, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.textSender, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textCustomerINN
            // 
            this.gridLayoutManager1.SetColumnKey(this.textCustomerINN, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textCustomerINN, 2);
            resources.ApplyResources(this.textCustomerINN, "textCustomerINN");
            this.textCustomerINN.MinimumSize = new System.Drawing.Size(0, 21);
            this.textCustomerINN.Name = "textCustomerINN";
            this.gridLayoutManager1.SetRowKey(this.textCustomerINN, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.textCustomerINN, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textRecipient
            // 
            this.gridLayoutManager1.SetColumnKey(this.textRecipient, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textRecipient, 2);
            resources.ApplyResources(this.textRecipient, "textRecipient");
            this.textRecipient.MinimumSize = new System.Drawing.Size(0, 21);
            this.textRecipient.Name = "textRecipient";
            this.gridLayoutManager1.SetRowKey(this.textRecipient, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.textRecipient, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textCustomerKPP
            // 
            this.gridLayoutManager1.SetColumnKey(this.textCustomerKPP, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textCustomerKPP, 2);
            resources.ApplyResources(this.textCustomerKPP, "textCustomerKPP");
            this.textCustomerKPP.MinimumSize = new System.Drawing.Size(0, 21);
            this.textCustomerKPP.Name = "textCustomerKPP";
            this.gridLayoutManager1.SetRowKey(this.textCustomerKPP, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.textCustomerKPP, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelTotal
            // 
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.Name = "labelTotal";
            this.gridLayoutManager1.SetRowKey(this.labelTotal, "rowDefinition10");
            // 
            // checkAdvance
            // 
            this.gridLayoutManager1.SetAlignment(this.checkAdvance, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkAdvance, "checkAdvance");
            this.checkAdvance.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkAdvance, "columnDefinition1");
            this.checkAdvance.Name = "checkAdvance";
            this.gridLayoutManager1.SetRowKey(this.checkAdvance, "rowDefinitionAdvance");
            // 
            // listPayments
            // 
            this.listPayments.AutoCompleteList = "Payment";
            resources.ApplyResources(this.listPayments, "listPayments");
            this.listPayments.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Normal;
            this.gridLayoutManager1.SetColumnKey(this.listPayments, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listPayments, 6);
            this.listPayments.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listPayments.DocumentClass = "Adf.Payment";
            this.listPayments.Name = "listPayments";
            this.listPayments.RowFilter = "[State]=1 AND [Own]=\'1\'";
            this.gridLayoutManager1.SetRowKey(this.listPayments, "rowDefinitionPayments");
            this.gridLayoutManager1.SetStretch(this.listPayments, Garrotro.Adf.UI.Stretch.Horizontal);
            this.listPayments.TextChanged += new System.EventHandler(this.listPayments_TextChanged);
            // 
            // buttonPayments
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonPayments, "columnDefinition1");
            resources.ApplyResources(this.buttonPayments, "buttonPayments");
            this.buttonPayments.Name = "buttonPayments";
            this.gridLayoutManager1.SetRowKey(this.buttonPayments, "rowDefinitionPayments");
            this.gridLayoutManager1.SetStretch(this.buttonPayments, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonPayments.Click += new System.EventHandler(this.buttonPayments_Click);
            // 
            // listExportedBy
            // 
            this.listExportedBy.AdditionalFilter = null;
            this.listExportedBy.AdditionalFilterLite = null;
            this.gridLayoutManager1.SetAlignment(this.listExportedBy, System.Drawing.ContentAlignment.MiddleLeft);
            this.listExportedBy.AutoCompleteList = "Employee";
            resources.ApplyResources(this.listExportedBy, "listExportedBy");
            this.listExportedBy.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Normal;
            this.listExportedBy.BackColor = System.Drawing.SystemColors.Window;
            this.gridLayoutManager1.SetColumnKey(this.listExportedBy, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listExportedBy, 2);
            this.listExportedBy.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listExportedBy.DocumentClass = "Adf.Employee";
            this.listExportedBy.Name = "listExportedBy";
            this.listExportedBy.OnlyAdditionalFilters = false;
            this.listExportedBy.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listExportedBy, "rowExportedBy");
            this.gridLayoutManager1.SetStretch(this.listExportedBy, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelExported
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExported, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExported, "labelExported");
            this.gridLayoutManager1.SetColumnKey(this.labelExported, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.labelExported, 2);
            this.labelExported.Name = "labelExported";
            this.gridLayoutManager1.SetRowKey(this.labelExported, "rowExported");
            // 
            // labelExportEmployee
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExportEmployee, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExportEmployee, "labelExportEmployee");
            this.gridLayoutManager1.SetColumnKey(this.labelExportEmployee, "columnDefinition1");
            this.labelExportEmployee.Name = "labelExportEmployee";
            this.gridLayoutManager1.SetRowKey(this.labelExportEmployee, "rowExportedBy");
            // 
            // labelExportDate
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExportDate, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExportDate, "labelExportDate");
            this.gridLayoutManager1.SetColumnKey(this.labelExportDate, "columnDefinition1");
            this.labelExportDate.Name = "labelExportDate";
            this.gridLayoutManager1.SetRowKey(this.labelExportDate, "rowExported");
            // 
            // checkExchange
            // 
            this.gridLayoutManager1.SetAlignment(this.checkExchange, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkExchange, "checkExchange");
            this.checkExchange.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkExchange, "columnDefinition1");
            this.checkExchange.Name = "checkExchange";
            this.gridLayoutManager1.SetRowKey(this.checkExchange, "rowExchange");
            // 
            // separatorDataExchange
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorDataExchange, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separatorDataExchange, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorDataExchange, 7);
            resources.ApplyResources(this.separatorDataExchange, "separatorDataExchange");
            this.separatorDataExchange.Name = "separatorDataExchange";
            this.gridLayoutManager1.SetRowKey(this.separatorDataExchange, "rowExchangeHR");
            this.gridLayoutManager1.SetStretch(this.separatorDataExchange, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // Facture
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listExportedBy);
            this.Controls.Add(this.labelExported);
            this.Controls.Add(this.labelExportEmployee);
            this.Controls.Add(this.labelExportDate);
            this.Controls.Add(this.checkExchange);
            this.Controls.Add(this.separatorDataExchange);
            this.Controls.Add(this.listPayments);
            this.Controls.Add(this.buttonPayments);
            this.Controls.Add(this.checkAdvance);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.textCustomerKPP);
            this.Controls.Add(this.textRecipient);
            this.Controls.Add(this.textCustomerINN);
            this.Controls.Add(this.textSender);
            this.Controls.Add(this.textSupplierKPP);
            this.Controls.Add(this.textSupplierINN);
            this.Controls.Add(this.textCustomerAddress);
            this.Controls.Add(this.textSupplierAddress);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.gridLines);
            this.Name = "Facture";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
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
            this.Controls.SetChildIndex(this.gridLines, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.textSupplierAddress, 0);
            this.Controls.SetChildIndex(this.textCustomerAddress, 0);
            this.Controls.SetChildIndex(this.textSupplierINN, 0);
            this.Controls.SetChildIndex(this.textSupplierKPP, 0);
            this.Controls.SetChildIndex(this.textSender, 0);
            this.Controls.SetChildIndex(this.textCustomerINN, 0);
            this.Controls.SetChildIndex(this.textRecipient, 0);
            this.Controls.SetChildIndex(this.textCustomerKPP, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            this.Controls.SetChildIndex(this.checkAdvance, 0);
            this.Controls.SetChildIndex(this.buttonPayments, 0);
            this.Controls.SetChildIndex(this.listPayments, 0);
            this.Controls.SetChildIndex(this.separatorDataExchange, 0);
            this.Controls.SetChildIndex(this.checkExchange, 0);
            this.Controls.SetChildIndex(this.labelExportDate, 0);
            this.Controls.SetChildIndex(this.labelExportEmployee, 0);
            this.Controls.SetChildIndex(this.labelExported, 0);
            this.Controls.SetChildIndex(this.listExportedBy, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorDataExchange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
