/*
 * Shows a link caption describing a data item's payment currency and its exchange rates against
 * the contract currency and the base currency, and opens a rates dialog when clicked. Setting
 * DataSource copies the project, date, currency code and stored rates out of the item. The
 * Contract, Date, CurrencyCode and CurrencyFilter setters then call InitializeCurrencyRate to
 * recompute rates and InitializeCurrencyLinkCaption to rebuild the text. Rates are kept in the
 * contractCurrencyRate and baseCurrencyRate fields, and CurrencyChange fires when they are
 * recomputed or confirmed in the dialog. DataSource should be set first, because these methods
 * read fields from it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf;
using Garrotro.Adf.StyledControls;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for CurrencyLinkLabel.
	/// </summary>
	public partial class CurrencyLinkLabel : LinkLabelEx
	{
		/// <summary>
		/// Base and national codes come from GlobalSettings only when App has been created;
		/// otherwise, as at design time, they stay DBNull and later string comparisons against them
		/// use an empty string.
		/// </summary>
		public CurrencyLinkLabel()
		{
			InitializeComponent();
			if (App.IsCreated)
			{
				baseCurrency = GlobalSettings.BaseCurrency;
				nationalCurrency = GlobalSettings.NationalCurrency;
			}
		}
		/// <summary>
		/// National currency code.
		/// </summary>
		public object NationalCurrency
		{
			get
			{
				return nationalCurrency;
			}
		}
		private object baseCurrency = DBNull.Value;
		private object nationalCurrency = DBNull.Value;
		private IDataItem dataSource;
		/// <summary>
		/// The contract is read only when the item has a ProjectID field, so otherwise the previous
		/// contract stays. New items force a fresh rate lookup and set noContract, which lets a
		/// caption be built without a contract. Existing items keep their stored rates.
		/// </summary>
		public IDataItem DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;

				if (dataSource != null)
				{
					if (dataSource.Contains("ProjectID"))
					{
						contract = dataSource["ProjectID"];
					}
					// Clearing the cached contract currency makes the ContractCurrency getter look
					// it up again for this item's contract.
					contractCurrency = DBNull.Value;
					date = dataSource["Date"];
					currencyCode = dataSource[CurrencyCodeFieldName];
					// A missing payment currency falls back to the contract currency, which may
					// trigger the lookup.
					if (currencyCode == DBNull.Value)
						currencyCode = ContractCurrency;
					if (dataSource.Contains("CurrencyRate"))
					{
						contractCurrencyRate = DataSource["CurrencyRate"];
					}
					if (dataSource.Contains("BaseCurrencyRate"))
					{
						baseCurrencyRate = DataSource["BaseCurrencyRate"];
					}
					if (DataSource.State == DataItemState.New)
					{
						noContract = true;
					}
					InitializeCurrencyRate(DataSource.State == DataItemState.New);
					InitializeCurrencyLinkCaption();
				}
			}
		}
		/// <summary>
		/// The getter looks the currency up once per contract in the ContractForDocument combo
		/// source and caches it. For example, Contract 42 gives the filter "[ID]=42". The setter
		/// stores the given code and reloads the same item fields as DataSource, except ProjectID
		/// and noContract.
		/// </summary>
		[Browsable(false)]
		public object ContractCurrency
		{
			get
			{
				if (contractCurrency == DBNull.Value && Contract != DBNull.Value)
				{
					contractCurrency = App.ComboDataSources.LookUp("ContractForDocument", "CurrencyCode", string.Format("[ID]={0}", Contract));
				}
				return contractCurrency;
			}
			set
			{
				contractCurrency = value;

				date = dataSource["Date"];
				currencyCode = dataSource[CurrencyCodeFieldName];
				if (currencyCode == DBNull.Value)
					currencyCode = ContractCurrency;
				if (dataSource.Contains("CurrencyRate"))
				{
					contractCurrencyRate = DataSource["CurrencyRate"];
				}
				if (dataSource.Contains("BaseCurrencyRate"))
				{
					baseCurrencyRate = DataSource["BaseCurrencyRate"];
				}
				InitializeCurrencyRate(DataSource.State == DataItemState.New);
				InitializeCurrencyLinkCaption();
			}
		}
		/// <summary>
		/// The caption starts with the PaymentCurrency text and then adds the conversion rate. The
		/// part ' 1 {1} = {2} {0}.' prints one unit of "to" in units of "from". For example, a
		/// payment in USD that is not the national currency with a contract in EUR gives to=USD,
		/// from=EUR, and a rate of 0.92 shows as " 1 USD = 0.92 EUR." The #,##0.00## format shows
		/// two to four decimals.
		/// </summary>
		private void InitializeCurrencyLinkCaption()
		{
			string caption = string.Empty;

			bool hasCurrRate = dataSource.Contains("CurrencyRate");
			bool hasBaseCurrRate = dataSource.Contains("BaseCurrencyRate");
			string from = string.Empty;
			string to = string.Empty;

			if (CurrencyCode != DBNull.Value || noContract)
			{
				caption = string.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentCurrency, CurrencyCode);
				if (hasCurrRate)
				{
					string contractCrrCode = this.ContractCurrency.ToString();

					// The contract rate is shown only when a contract currency is known and
					// differs from the payment currency.
					if (contractCrrCode.Length > 0 && contractCrrCode != CurrencyCode.ToString())
					{
						if (CurrencyCode.ToString() == nationalCurrency.ToString())
						{
							from = CurrencyCode.ToString();
							to = contractCrrCode;
						}
						else
						{
							to = CurrencyCode.ToString();
							from = contractCrrCode;
						}
						if (contractCurrencyRate != DBNull.Value)
						{
							caption = string.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentCurrency, CurrencyCode)
								+ string.Format(@" 1 {1} = {2:#,##0.00##} {0}.", from, to, contractCurrencyRate);
						}
						else
						{
							caption = string.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentCurrency, CurrencyCode)
								+ string.Format(Garrotro.ProjectMate.UI.Properties.Resources.RateIsNotDefined, from, to);
						}
					}
				}
				// When it applies, this block replaces the whole caption, so a base-rate part
				// overrides any contract-rate part built above.
				if (hasBaseCurrRate && baseCurrency.ToString() != CurrencyCode.ToString()
					&& baseCurrency.ToString() != ContractCurrency.ToString())
				{
					string currencySupposedToUse = CurrencyCode.ToString();	
					Guid process = DataSource.Guid;
					// Outside Adf.Payment and Pjm5.CreditMemo items, the base rate is expressed
					// against the contract currency rather than the payment currency.
					if (process != App.DocumentManager.GetClassGuid("Adf.Payment") && process != App.DocumentManager.GetClassGuid("Pjm5.CreditMemo") && ContractCurrency != DBNull.Value) // если это не оплата, то валюту брать из контракта
					{
						currencySupposedToUse = ContractCurrency.ToString();
					}
					if (currencySupposedToUse == nationalCurrency.ToString())
					{
						from = currencySupposedToUse;
						to = baseCurrency.ToString();
					}
					else
					{
						to = currencySupposedToUse;
						from = baseCurrency.ToString();
					}
					if (baseCurrencyRate != DBNull.Value)
					{
						caption = string.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentCurrency, CurrencyCode)
							+ string.Format(@" 1 {1} = {2:#,##0.00##} {0}.", from, to, baseCurrencyRate);
					}
					else
					{
						caption = string.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentCurrency, CurrencyCode)
							+ string.Format(Garrotro.ProjectMate.UI.Properties.Resources.RateIsNotDefined, from, to);
					}
				}
			}

			// The caption stays empty only when there is no currency code and noContract is false.
			// The link is then disabled, and its text names the missing or relevant contract, or
			// the project for Pjm5.Expense items.
			if (string.IsNullOrEmpty(caption))
			{
				if (Contract == DBNull.Value)
				{
					if (DataSource.Guid == App.DocumentManager.GetClassGuid("Pjm5.Expense"))
					{
						this.Text = Garrotro.ProjectMate.UI.Properties.Resources.ProjectIsNotDefined;
					}
					else
					{
						this.Text = Garrotro.ProjectMate.UI.Properties.Resources.ContractIsNotDefined;
					}
				}
				else
				{
					if (DataSource.Guid == App.DocumentManager.GetClassGuid("Pjm5.Expense"))
					{
						this.Text = Garrotro.ProjectMate.UI.Properties.Resources.ProjectCurrency;
					}
					else
					{
						this.Text = Garrotro.ProjectMate.UI.Properties.Resources.ContractCurrency;
					}
				}

				this.Enabled = false;
			}
			else
			{
				this.Text = caption.Trim();
				this.Enabled = true;
			}
		}
		/// <summary>
		/// Does nothing unless forced and a currency code is set, so existing items keep their
		/// stored rates. Equal currencies give a rate of 1. Otherwise it calls
		/// Currency(to).GetRate(Currency(from), date, false), using the same from/to direction as
		/// the caption.
		/// </summary>
		private void InitializeCurrencyRate(bool forced)
		{
			if (forced && CurrencyCode != DBNull.Value)
			{
				string from = string.Empty;
				string to = string.Empty;
				// Both rates are cleared here, so the base-rate block below always runs on this
				// path.
				baseCurrencyRate = DBNull.Value;
				contractCurrencyRate = DBNull.Value;
				// This local shadows the date field and falls back to today when no date is set.
				DateTime date = Date != DBNull.Value ? (DateTime)Date : DateTime.Today;

				if (Contract != DBNull.Value || noContract)
				{
					if (CurrencyCode.ToString() == nationalCurrency.ToString())
					{
						from = CurrencyCode.ToString();
						to = ContractCurrency.ToString();
					}
					else
					{
						to = CurrencyCode.ToString();
						from = ContractCurrency.ToString();
					}

					contractCurrencyRate = 1m;
					if (from != to)
					{
						Currency fromCurrency = new Currency(to);
						contractCurrencyRate = fromCurrency.GetRate(new Currency(from), date, false);
					}
				}

				if (baseCurrencyRate == DBNull.Value)
				{
					string currencySupposedToUse = CurrencyCode.ToString();
					Guid process = DataSource.Guid;
					if (process != App.DocumentManager.GetClassGuid("Adf.Payment") && process != App.DocumentManager.GetClassGuid("Pjm5.CreditMemo") && ContractCurrency != DBNull.Value) // если это не оплата, то валюту брать из контракта
					{
						currencySupposedToUse = ContractCurrency.ToString();
					}
					
					if (currencySupposedToUse == nationalCurrency.ToString())
					{
						from = currencySupposedToUse;
						to = baseCurrency.ToString();
					}
					else
					{
						to = currencySupposedToUse;
						from = baseCurrency.ToString();
					}

					baseCurrencyRate = 1m;
					if (from != to)
					{
						Currency fromCurrency = new Currency(to);
						baseCurrencyRate = fromCurrency.GetRate(new Currency(from), date, false);
					}
				}

				// CurrencyChange is raised only on the forced path.
				OnCurrencyChange(EventArgs.Empty);
			}
		}
		/// <summary>
		/// The dialog receives a copy of the current state. On OK the currency code is written
		/// straight to the field, bypassing the CurrencyCode setter, so the dialog's rates are kept
		/// rather than recomputed. On cancel nothing changes. The base handler runs either way.
		/// </summary>
		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			using (CurrencyRatesDialog dlg = new CurrencyRatesDialog(DataSource))
			{
				dlg.CurrencyCodeFieldName = CurrencyCodeFieldName;
				dlg.ContractCurrencyCodeFieldName = ContractCurrencyCodeFieldName;

				dlg.CurrencyListFilter = currencyFilter;
				dlg.Date = Date != DBNull.Value ? (DateTime)Date : DateTime.Today;
				dlg.CurrencyCode = CurrencyCode;
				dlg.ContractCurrencyCode = ContractCurrency;
				dlg.ContractCurrencyRate = ContractCurrencyRate;
				dlg.BaseCurrencyRate = BaseCurrencyRate;
				dlg.EnableChangeCurrencyRate = this.EnableChangeCurrencyRate;
				dlg.baseCurrencyCode = baseCurrency;
				dlg.nationalCurrencyCode = nationalCurrency;

				if(dlg.ShowDialog() == DialogResult.OK)
				{
					currencyCode = dlg.CurrencyCode;
					contractCurrencyRate = dlg.ContractCurrencyRate;
					baseCurrencyRate = dlg.BaseCurrencyRate;
					InitializeCurrencyLinkCaption();
					OnCurrencyChange(EventArgs.Empty);
				}
			}
			base.OnLinkClicked(e);
		}
		/// <summary>
		/// An equal value returns at once. The old contract currency is saved and the cache
		/// cleared, so the getter refetches it for the new contract. Rates are recomputed only when
		/// the contract currency actually changes, but the caption is always rebuilt. Non-null
		/// contracts are compared as int, so they must be boxed integers.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Contract
		{
			get
			{
				return contract;
			}
			set
			{
				if (contract.Equals(value))
					return;

				object cont = contractCurrency;
				contractCurrency = DBNull.Value;

				if (value == DBNull.Value)
				{// set contract
					contract = DBNull.Value;
				}
				else 
				{
					if (contract == DBNull.Value || (int)contract != (int)value)
					{
						contract = value;
						if(DataSource.Contains(ContractCurrencyCodeFieldName))
							DataSource[ContractCurrencyCodeFieldName] = ContractCurrency;
					}
				}
				// The resolved contract currency is written back into the item whenever the item
				// has that field.
				if (DataSource.Contains(ContractCurrencyCodeFieldName))
					DataSource[ContractCurrencyCodeFieldName] = ContractCurrency;

				if (!cont.Equals(ContractCurrency))
				{
					InitializeCurrencyRate(true);
				}
				InitializeCurrencyLinkCaption();
			}
		}
		/// <summary>
		/// Only calendar days are compared, so 10:00 and 15:00 on the same day count as no change.
		/// A change to or from DBNull counts as changed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Date
		{
			get
			{
				return date;
			}
			set
			{
				bool changed = true;

				if (date == DBNull.Value && value == DBNull.Value)
					changed = false;
				else if (date != DBNull.Value && value != DBNull.Value)
				{
					DateTime d0 = (DateTime)date;
					DateTime d1 = (DateTime)value;
					if (d0.Date == d1.Date)
						changed = false;
				}

				if (changed)
				{
					DialogResult ans = DialogResult.Yes;
					// The user is asked only when an old date exists and a real conversion
					// applies. Answering No still stores the new date and refreshes the caption,
					// but keeps the old rates.
					if (CurrencyCode != DBNull.Value && date != DBNull.Value
						&& (CurrencyCode.ToString() != baseCurrency.ToString()
							|| ContractCurrency != DBNull.Value && CurrencyCode.ToString() != ContractCurrency.ToString())) // валюту запроса следует брать из поля ProjectCurrency
					{
						ans = App.Question(Garrotro.ProjectMate.UI.Properties.Resources.ChangeCurrencyRateByDateQuestion, MessageBoxButtons.YesNo);
					}

					date = value;
					if (ans == DialogResult.Yes)
						InitializeCurrencyRate(true);
					InitializeCurrencyLinkCaption();
				}
			}
		}
		private string currencyFilter = "[State]=1";
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string CurrencyFilter
		{
			get
			{
				return currencyFilter;
			}
			// If the current code is not in the newly filtered Currency list, the single remaining
			// currency is chosen, or the code is cleared when zero or several remain. This goes
			// through the CurrencyCode setter, so rates and caption refresh.
			set
			{
				if (currencyFilter != value)
				{
					currencyFilter = value;
					
					System.Data.DataView dv = App.ComboDataSources["Currency"].GetDataView(currencyFilter, string.Empty);
					bool found = false;
					foreach (System.Data.DataRowView drv in dv)
					{
						if (drv["Code"].ToString() == CurrencyCode.ToString())
						{
							found = true;
							break;
						}						
					}
					if (!found)
					{
						if (dv.Count == 1)
						{
							CurrencyCode = dv[0]["Code"];
						}
						else
						{
							CurrencyCode = DBNull.Value;
						}
					}
				}
			}
		}
		private object currencyCode = DBNull.Value;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object CurrencyCode
		{
			get
			{
				return currencyCode;
			}
			// DBNull and an empty string compare as equal here. Any real change forces a rate
			// recompute and rebuilds the caption.
			set
			{
				string newCurrO = value== DBNull.Value? string.Empty: value.ToString();
				string oldCurrO = currencyCode == DBNull.Value? string.Empty: currencyCode.ToString();
				if (oldCurrO!=newCurrO)
				{
					currencyCode = value;
					InitializeCurrencyRate(true);
					InitializeCurrencyLinkCaption();
				}
			}
		}
		private object contractCurrency = DBNull.Value;
		private object contract = DBNull.Value;
		[Browsable(false)]
		public object ContractCurrencyRate
		{
			get
			{
				return contractCurrencyRate;
			}
		}
		private object date = DBNull.Value;
		/// <summary>
		/// These name the item fields that are read and written, and they are passed on to the
		/// rates dialog.
		/// </summary>
		public string CurrencyCodeFieldName = "CurrencyCode";
		public string ContractCurrencyCodeFieldName = "ProjectCurrencyCode";
		private object contractCurrencyRate = DBNull.Value;
		[Browsable(false)]
		public object BaseCurrencyRate
		{
			get
			{
				return baseCurrencyRate;
			}
		}
		private object baseCurrencyRate = DBNull.Value;
		public bool EnableChangeCurrencyRate = true;
		private bool noContract = false; // Допустимо не указывать контракт/проект для документов

		/// <summary>
		/// The handler lives in the component's Events list under a static key, so one key serves
		/// every instance.
		/// </summary>
		protected virtual void OnCurrencyChange(EventArgs e)
		{
			EventHandler handler = (EventHandler)Events[CurrencyChangeEventKey];
			if(handler != null)
				handler(this, e);
		}
		private static readonly object CurrencyChangeEventKey = new object();

		public event EventHandler CurrencyChange
		{
			add
			{
				Events.AddHandler(CurrencyChangeEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(CurrencyChangeEventKey, value);
			}
		}
	}
}
