using System;
using System.Data;
using System.Globalization;
using System.ComponentModel;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Sor pozícionálandó dokumentumok számítási lépései
	/// A két számítássorozatot (ügyfélszámla, beszállításit fizetés) ez az objektum kezeli
	/// Minden számsor az elsődleges, vagy a másodlagos devizában jelenik meg
	/// A helyes szinkronizáláshoz ismerni kell a base egymástól függő pozícióit.
	/// </summary>
	public class DocumentLine
	{
		private Decimal _amount = new Decimal(1);		// Alapértelmezett mennyiség
		private object _uom = DBNull.Value;			// Nincs mértékegység
		private object _serviceID = DBNull.Value;	// Nincs szolgáltatás típus
		private string _description = String.Empty;	// Leírás, ha van
		private IDataItem _dataItem;				// Az illesztett dokumentum
		private IDataItem _parent;					// Összesítő objektum
		private DataRowView _row;					// Eredeti objektum, ha van
		private object _currencyRate = DBNull.Value;	// Árfolyam a paymentCurrency és projectCurrency között
		private Price _projectPrice;				// Ár a projekt devizájában
		private Price _paymentPrice;				// Ár a fizetési devizában - alapból ugyanaz mint a project
		private Price _basePrice;					// Ehhez képest számolódik a másik ár
		private Price _dependedPrice;				// Ez fog az alapból számítódni
		private string _sortKey = String.Empty;		// A tábla rendezésére
		private decimal _vatRate;					// Alapból 0
		private bool _vatIsIncluded;				// Alapból false
		private bool _applyVAT;		
		private bool editedInPaymentCurrency;

		// A nemzeti valuta
		public string NationalCurrencyCode = GlobalSettings.NationalCurrency;

		/// <summary>
		/// Builds a line for the given invoice or statement. Pass a null row for a new line;
		/// otherwise the stored values are loaded from the row.
		/// </summary>
		public DocumentLine(IDataItem parent, DataRow projectInfo, DataRowView row)
		{
			_parent = parent;
			_applyVAT = (bool)projectInfo["ApplyVAT"];
			if (_applyVAT)
			{
				// When the project does not apply VAT, the rate stays 0.
				_vatRate = GlobalSettings.VATRate;
			}
			_currencyRate = parent["CurrencyRate"];
			_row = row;
			_projectPrice = CreatePrice(this, parent["ProjectCurrencyCode"].ToString());
			_projectPrice.PropertyChanged += new PropertyChangedEventHandler(Price_PropertyChanged);
			// When the document currency equals the project currency, both prices are one shared
			// object. Price_PropertyChanged then never converts, because the two references are
			// equal.
			if (((IValueMap)_parent)["CurrencyCode"].ToString() == projectInfo["CurrencyCode"].ToString())
			{
				_paymentPrice = _projectPrice;
			}
			else
			{
				_paymentPrice = CreatePrice(this, parent["CurrencyCode"].ToString());			
				_paymentPrice.PropertyChanged += new PropertyChangedEventHandler(Price_PropertyChanged);
			}
			// New lines start with the project price as base. Stored lines take their base from
			// the "BasePrice" column in InitializeRow.
			int setJustForBaseInitialization = 1;

			if (_row == null)
			{
				// Amikor új sort adnak hozzá akkor az alap nagyság a project currency
				int nextKey = parent.DataSet.Tables["Line"].Rows.Count + 1;
				// Gondoskodni kell provizoirikusan a sortKey-ről
				_sortKey = nextKey.ToString();
				// A temporary key of row count + 1: with 3 lines already in the table, the new
				// line gets "4".
				BaseCurrency = setJustForBaseInitialization;			// A project fog vezérelni.
			}
			InitializeRow();
		}

		virtual protected Price CreatePrice(DocumentLine parent, string currencyCode)
		{
			return new Price(parent, currencyCode);
		}

		// Ne találjuk ki kétszer a parameter feltöltést!
		virtual protected void SetSaveParameters(System.Data.SqlClient.SqlParameterCollection parameters)
		{
			// Only one of these two parameters exists, depending on whether the procedure saves an
			// invoice line or a statement line.
			if (parameters.Contains("@InvoiceID"))
			{
				parameters["@InvoiceID"].Value = ((IValueMap)_parent)["ID"];
			}

			if (parameters.Contains("@StatementID"))
			{
				parameters["@StatementID"].Value = ((IValueMap)_parent)["ID"];
			}
			
			parameters["@DocumentClass"].Value = DocumentClass;
			parameters["@DocumentID"].Value = DocumentID;
			parameters["@Amount"].Value = _amount;		// Minden tárolásra kerül!
			parameters["@UOMID"].Value = _uom;			// Ez is! Tárolásra kerül, ha érték van benne!
			parameters["@VATIsIncluded"].Value = _vatIsIncluded;
			parameters["@VATRate"].Value = _vatRate;			

			// The plain price columns hold the payment currency; the "PC" columns hold the project
			// currency.
			parameters["@Price"].Value = _paymentPrice.OriginalPrice;
			parameters["@VAT"].Value = _paymentPrice.VAT;

			parameters["@PricePC"].Value = _projectPrice.OriginalPrice;
			parameters["@VATPC"].Value = _projectPrice.VAT;

			// An empty description is stored as NULL rather than as an empty string.
			parameters["@Description"].Value = !String.IsNullOrEmpty(_description) ? (object)_description : DBNull.Value;

			parameters["@ServiceTypeID"].Value = _serviceID;

			// Stores 1 when the base is the project price and 2 otherwise, so InitializeRow can
			// restore the base.
			parameters["@BasePrice"].Value = BaseCurrency;
			parameters["@SortKey"].Value = SortKey;

			parameters["@EditedInPaymentCurrency"].Value = editedInPaymentCurrency;
		}

		/// <summary>
		/// Procedúrával elmenti maga adatait - hívja az eredeti tárolt eljárást
		/// </summary>
		/// <param name="procedure"></param>
		public void Save(string procedure)
		{
			using (AdfCommand command = App.DataManager.GetCommand(procedure))
			{
				// A NULL ID tells the procedure that this is a new line.
				command.Parameters["@ID"].Value = _row != null ? _row["ID"] : DBNull.Value;

				SetSaveParameters(command.Parameters);

				using (AdfConnection connection = App.Session.CreateConnection())
				{
					command.Connection = connection;

					connection.Open();

					command.ExecuteNonQuery();

					connection.Close();
				}
			}
		}

		/// <summary>
		/// Árak változását kezeli: a base ár változásakor a depended ár átszámítódik
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		virtual protected void Price_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Ha van valutaváltás és pozícióink eltérnek egymástól
			if ((_projectPrice != _paymentPrice) && e.PropertyName == "Price" && sender == _basePrice)
			{
			    // Only a change to the base price's "Price" property converts the dependent price.
			    // Changes to the dependent price never flow back, which prevents a loop between
			    // the two handlers.
			    _dependedPrice.ConvertPrice(_basePrice);
				// Records which currency the user typed in, so it is saved with the line.
				editedInPaymentCurrency = _basePrice == _paymentPrice;
			}
		}

		virtual protected void InitializeRow()
		{
			if (_row != null)
			{
				_amount = (decimal)_row["Amount"];
				_vatRate = (decimal)_row["VATRate"];				
				_vatIsIncluded = (bool)_row["VATIsIncluded"];
				_uom = _row["UOMID"];
				_description = _row["Description"].ToString();
				editedInPaymentCurrency = (bool)_row["EditedInPaymentCurrency"];

				// Not every line table has this column, so it is read only when present.
				if (_row.DataView.Table.Columns.Contains("ServiceTypeID"))
				{
					_serviceID = _row["ServiceTypeID"];
				}

				// The base must be chosen before the prices are loaded. A shared price object
				// always reports 1.
				BaseCurrency = (int)_row["BasePrice"];
				_sortKey = _row["SortKey"].ToString();
				
				if (_row["DocumentClass"] != DBNull.Value)
				{
					_dataItem = App.DocumentManager.Documents[(short)_row["DocumentClass"]].GetByID(_row["DocumentID"]);
				}

				// Az árak és eseménykezelők inicializálása
				_projectPrice.PropertyChanged -= new PropertyChangedEventHandler(Price_PropertyChanged);

				// With a shared price object, detaching or attaching twice would unbalance the
				// subscriptions.
				if (_projectPrice != _paymentPrice)
				{
					_paymentPrice.PropertyChanged -= new PropertyChangedEventHandler(Price_PropertyChanged);
				}

				_projectPrice.Initialize(_row);

				if (_projectPrice != _paymentPrice)
				{
					_paymentPrice.Initialize(_row);
				}

				_projectPrice.PropertyChanged += new PropertyChangedEventHandler(Price_PropertyChanged);

				if (_projectPrice != _paymentPrice)
				{
					_paymentPrice.PropertyChanged += new PropertyChangedEventHandler(Price_PropertyChanged);
				}

			}  
		}

		/// <summary>
		/// A összesítő elem
		/// </summary>
		public IDataItem Parent
		{
			get { return _parent; }
		}

		/// <summary>
		/// Az eredeti sor, ha van
		/// </summary>
		public DataRowView Row
		{
			get { return _row; }
		}

		/// <summary>
		/// Igaz, ha a fizetési devizában szerkesztették
		/// </summary>
		public bool EditedInPaymentCurrency
		{
			get { return editedInPaymentCurrency; }
		}

		/// <summary>
		/// A rendező mezőérték
		/// </summary>
		public string SortKey
		{
			get { return _sortKey; }
			set { _sortKey = value; }
		}

		/// <summary>
		/// Az alap ár: 1 = projekt deviza, 2 = fizetési deviza
		/// </summary>
		public int BaseCurrency
		{
			get
			{
				// When both prices are the same object, this always returns 1.
				return (_basePrice == _projectPrice) ? 1 : 2;
			}
			set
			{
				// Any value other than 1 selects the payment price as base.
				if (value == 1)
				{
					_basePrice = _projectPrice;
					_dependedPrice = _paymentPrice;
				}
				else
				{
					_basePrice = _paymentPrice;
					_dependedPrice = _projectPrice;
				}
			}
		}

		/// <summary>
		/// A dokumentum osztályát kezeli - lehet kézi bejegyzés
		/// </summary>
		public object DocumentClass
		{
			get
			{
				// A document assigned later takes precedence over the loaded row.
				if (_dataItem != null)
				{
					return _dataItem["Class"];
				}

				if (_row != null)
				{
					return _row["DocumentClass"];
				}

				return DBNull.Value;
			}
		}
		
		/// <summary>
		/// Az ID mindegy, hogy kézi, vagy DataItem-el létrejött
		/// </summary>
		public object DocumentID
		{			
			get
			{
				if (_dataItem != null)
				{
					return _dataItem["ID"];
				}
				
				if (_row != null)
				{
					return _row["DocumentID"];
				}

				return DBNull.Value;
			}
		}

		/// <summary>
		/// Egyedi leírás, vagy base class FileAs
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// A belépésnél be kell állítatni a base currencyt ha változik a dokumentum
		/// </summary>
		private void SetBasePrice()
		{
			// Without a document, the current base is kept. An expense is compared by its
			// FromCurrencyCode and a calculation by its CurrencyCode.
			if (_dataItem != null)
			{
				short itemClass = (short)_dataItem["Class"];

				if (itemClass == App.DocumentManager.GetClass("Pjm5.Expense") &&
					_dataItem["FromCurrencyCode"].ToString() == _parent["CurrencyCode"].ToString())
				{
					BaseCurrency = 2;
				}
				// Calculation: ha ugyanaz mint payment akkor base 2.
				else if (itemClass == App.DocumentManager.GetClass("Pjm5.Calculation") &&
						_dataItem["CurrencyCode"].ToString() == _parent["CurrencyCode"].ToString())
				{
					BaseCurrency = 2;
				}
				else
				{
					// Egyébként kötelezően 1-es; ezek minden eseten a project pénznemébe vannak
					BaseCurrency = 1;
				}
			}			
		}

		/// <summary>
		/// Az átvételnél bepakolja a mennyiséget, ha szükséges a szolgáltatástípust, ÁFA status
		/// és a leírást (Description, ennek hiányában FileAs)
		/// </summary>
		private void SetDataItem()
		{
			if (_dataItem != null)
			{
				short itemClass = (short)_dataItem["Class"];

				if (itemClass == App.DocumentManager.GetClass("Pjm5.Expense"))
				{
					// Convert.ToDecimal accepts any numeric column type, while the casts below
					// require a boxed decimal.
					_amount = Convert.ToDecimal(_dataItem["Amount"]);
					_vatRate = (decimal)_dataItem["VATRate"];
					_vatIsIncluded = (bool)_dataItem["VATIsIncluded"];
					_uom = _dataItem["UOMID"];
				}

				if (itemClass == App.DocumentManager.GetClass("Pjm5.Calculation"))
				{
					_amount = 1;
					_vatRate = (decimal)_dataItem["VATRate"];
					_vatIsIncluded = (bool)_dataItem["VATIsIncluded"];
					object svcTypeID = _dataItem["ServiceTypeID"];
					if (svcTypeID != DBNull.Value)
					{
						_serviceID = svcTypeID;
					}
					_uom = DBNull.Value;
				}

				if (itemClass == App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
				{
					_amount = 1;
					// Service requests use the global rate instead of a rate from the document.
					_vatRate = GlobalSettings.VATRate;
					_vatIsIncluded = (bool)_dataItem["VATIsIncluded"];
					object svcTypeID = _dataItem["ServiceTypeID"];
					if (svcTypeID != DBNull.Value)
					{
						_serviceID = svcTypeID;
					}
					_uom = DBNull.Value;
				}

				// Quantity and VAT rate keep their previous values for this class.
				if (itemClass == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
				{
					_vatIsIncluded = (bool)_dataItem["VATIsIncluded"];
					object svcTypeID = _dataItem["ServiceTypeID"];
					if (svcTypeID != DBNull.Value)
					{
						_serviceID = svcTypeID;
					}
					_uom = _dataItem["UOMID"];
				}

				if (itemClass == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
				{
					_amount = (decimal)_dataItem["BillableHour"];
					_vatRate = (decimal)_dataItem["VATRate"];
					_vatIsIncluded = (bool)_dataItem["RatesWithVAT"];
					_uom = 1; // óra
				}

				string Description = _dataItem["FileAs"].ToString();	// Alapból ez kerül bele	
				if (_dataItem.Contains("Description") && _dataItem["Description"].ToString().Length > 0)
				{
					Description = _dataItem["Description"].ToString();
				}

				_description = Description;

				// This comes last so that it overrides the VAT values copied from any document
				// class.
				if (!_applyVAT)
				{
					_vatRate = 0;
					_vatIsIncluded = false;
				}
			}
		}

		/// <summary>
		/// Egy IDataItem-et tár el - változásnál firázunk egy eseményt
		/// </summary>
		public IDataItem DataItem
		{
			get { return _dataItem; }
			set
			{
				if (_dataItem != value)
				{
					_dataItem = value;
					// Order matters. The line values are copied first, then the base is chosen,
					// and only then is the document's price loaded into the base price.
					SetDataItem();
					SetBasePrice();  //Itt állítom be a Base-t
					_basePrice.Initialize(_dataItem); // Majd erre kapcsoljuk rá a kalkulációt a base-re
					OnPropertyChanged(new PropertyChangedEventArgs("DataItem"));					
				}
			}
		}
		
		/// <summary>
		/// Az elsődleges ár
		/// </summary>
		public Price ProjectPrice
		{
			get { return _projectPrice; }
		}

		public Price PaymentPrice
		{
			get { return _paymentPrice; }
		}

		public Price BasePrice
		{
			get { return _basePrice; }
		}

		public Price DependedPrice
		{
			get { return _dependedPrice; }
		}

		public decimal Amount
		{
			get { return _amount; }
			set
			{
				// The event is raised only on a real change. UOM and ServiceID raise no event.
				if (_amount != value)
				{
					_amount = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Amount"));
				}
			}
		}

		/// <summary>
		/// Sima setelhető
		/// </summary>
		public object UOM
		{
			get { return _uom; }
			set { _uom = value; }
		}

		/// <summary>
		/// Sima setelhető
		/// </summary>
		public object ServiceID
		{
			get { return _serviceID;}
			set { _serviceID = value; }
		}

		public decimal VatRate
		{
			get { return _vatRate; }
			set 
			{ 
				if (_vatRate != value)
				{
					_vatRate = value;
					OnPropertyChanged(new PropertyChangedEventArgs("VatRate"));
				}
			}
		}

		public bool VatIsIncluded
		{
			get { return _vatIsIncluded; }
			set
			{
				if (_vatIsIncluded != value)
				{
					_vatIsIncluded = value;
					OnPropertyChanged(new PropertyChangedEventArgs("VatIsIncluded"));
				}
			}
		}

		public bool ApplyVAT
		{
			get { return _applyVAT; }
		}

		/// <summary>
		/// A project és a payment alapján jön a currencyRate DataSetből.
		/// </summary>
		public object CurrencyRate
		{
			get { return _currencyRate; }
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
	}
}
