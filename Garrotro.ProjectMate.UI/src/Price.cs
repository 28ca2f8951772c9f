/*
 * Keeps one price of a document line. The price is stored per unit, together with the VAT for the
 * whole line and a flag saying whether the stored price is gross or net. It is filled from a data
 * record or a row view, set directly, or converted from another Price of the same line through
 * ConvertedPrice. It follows the parent line's PropertyChanged events to recompute VAT or to
 * switch between gross and net. Derived getters combine the unit price, the line amount and the
 * VAT into net and gross unit prices and totals, and every change is announced as a "Price"
 * property change.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.Data;
	using Garrotro.Adf;
	using System.ComponentModel;
	using Garrotro.ProjectMate.Booking.Data;
	using Garrotro.Adf.Data;
	/// <summary>
	/// Summary description for Price.
	/// </summary>
	public class Price
	{
		/// <summary>
		/// The owning line, which supplies the amount, VAT rate, currency rate and flags; its
		/// events drive recalculation.
		/// </summary>
		protected DocumentLine _parent;
		/// <summary>
		/// Unit price as a boxed decimal, or DBNull while no price is known.
		/// </summary>
		private object _price = DBNull.Value;
		/// <summary>
		/// VAT for the whole line (unit price times amount), not per unit; DBNull until it is
		/// computed or loaded.
		/// </summary>
		private object _vat = DBNull.Value;
		/// <summary>
		/// True when _price is the gross, VAT-inclusive unit price; the getters read _price through
		/// this flag.
		/// </summary>
		private bool _vatIsIncluded;
		private string _currency = string.Empty;
		/// <summary>
		/// Result of the last conversion; cleared when OriginalPrice is set directly.
		/// </summary>
		private ConvertedPrice convertedPrice;
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="parent">Obiekt parenta.</param>
        /// <param name="currencyCode">Kod waluty parenta.</param>
		public Price(DocumentLine parent, string currencyCode)
		{
			_parent = parent;
			_currency = currencyCode;

			// Subscribing here makes every later change of the line's price, VAT mode, VAT rate or
			// amount update this object.
			_parent.PropertyChanged +=new PropertyChangedEventHandler(_parent_PropertyChanged);
		}

        /// <summary>
        /// Handler dla zmian parametru ceny w parencie.
        /// </summary>
		protected virtual void _parent_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The base price is skipped so it doesn't convert from itself; any other price is
			// reconverted from the base whenever the line reports a price change.
			if (e.PropertyName == "Price" && this != _parent.BasePrice) 
			{
				ConvertPrice(_parent.BasePrice);
			}
            if (e.PropertyName == "VatIsIncluded")
            {
                // Order matters: PriceWithVAT and PriceWithoutVAT read the old flag, so the stored
                // price is switched before the flag is updated. Example: net 100, amount 2 and VAT
                // 46, switched to gross, give (200 + 46) / 2 = 123.
                if (_price != DBNull.Value)
                {
                    _price = _parent.VatIsIncluded ? PriceWithVAT : PriceWithoutVAT;
                }

                _vatIsIncluded = _parent.VatIsIncluded;

                OnPropertyChanged(new PropertyChangedEventArgs("Price"));
            }
            else if (e.PropertyName == "VatRate" || e.PropertyName == "Amount")
			{
				if (_price != DBNull.Value)
				{
					// Recomputes line VAT from the unit price. Gross 123, amount 2 and rate 0.23
					// give 246 × 0.23 / 1.23 = 46; net 100 gives 200 × 0.23 = 46. With ApplyVAT
					// off the VAT is 0.
					_vat = !_parent.ApplyVAT ? 0m : _vatIsIncluded ? 
						Round(((decimal)_price * _parent.Amount * _parent.VatRate) / (_parent.VatRate + 1)) : 
						Round((decimal)_price * _parent.Amount * _parent.VatRate);
					OnPropertyChanged(new PropertyChangedEventArgs("Price"));
				}
			}
		}

        /// <summary>
        /// Zaokrąglenie do dwóch miejsc po przecinku.
        /// </summary>
        protected decimal Round(decimal value)
        {
            return MathUtility.Round2(value);
        }

        /// <summary>
        /// Zwraca wartość value. Jeżeli null zwraca defaultValue.
        /// </summary>
        protected decimal IsNull(object value, decimal defaultValue)
        {
            // Unboxes directly, so a value that isn't DBNull must be a boxed decimal or the cast
            // throws.
            if (value != DBNull.Value)
            {
                return (decimal) value;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Cena w walucie projektu.
        /// </summary>
		public object OriginalPrice
		{
			get
			{
				return _price;
			}
			set
			{
				// A direct assignment makes any earlier conversion result stale.
				convertedPrice = null;

				_price = value is decimal ? Round((decimal) value) : value;
				
				// With ApplyVAT on, the value must be a decimal because _price is cast for the VAT
				// computation. The VAT follows this object's flag, not the parent's.
				_vat = _parent.ApplyVAT ? 
					     (_vatIsIncluded ? 
					     Round((decimal)_price * _parent.Amount * _parent.VatRate / (_parent.VatRate + 1)) : 
					     Round((decimal)_price * _parent.Amount * _parent.VatRate)) : 
					     0;

				OnPropertyChanged(new PropertyChangedEventArgs("Price"));
			}
		}

        /// <summary>
        /// Cena w walucie dokumentu bez VATu.
        /// </summary>
		public object PriceWithoutVAT
		{
			get
			{
				// A price stored net, or a zero VAT, needs no change to give the net price.
				if (! _vatIsIncluded) 
					return _price;

				if (IsNull(_vat, 0) == 0)
					return _price;

				if (_price != DBNull.Value) 
				{
					decimal price = (decimal)_price;
					// With no amount the line VAT can't be spread per unit, so the rate is backed
					// out of the price instead: 123 / 1.23 = 100.
					if (_parent.Amount == 0) 
						return Round(price / (_parent.VatRate + 1)); 

					// Subtracts the line VAT from the gross line total and divides back per unit.
					// Price 123, amount 2 and VAT 46 give (246 − 46) / 2 = 100. The inner rounding
					// matches the total that Value returns.
					return Round( Round(_parent.Amount * price - IsNull(_vat, 0)) / _parent.Amount);
				}

				return DBNull.Value;        
			}
		}

        /// <summary>
        /// Cena w walucie dokumentu z VATem.
        /// </summary>
		public object PriceWithVAT
		{
			get
			{
				if (_vatIsIncluded) 
					return _price;

				if (IsNull(_vat, 0) == 0)
					return _price;

				if (_price != DBNull.Value) 
				{
					decimal price = (decimal)_price;
					// With a zero amount the gross price is the price times (rate + 1), for
					// example 100 × 1.23 = 123.
					if (_parent.Amount == 0) 
						return Round(price * (_parent.VatRate + 1));

					// Mirror of PriceWithoutVAT: net 100, amount 2 and VAT 46 give (200 + 46) / 2
					// = 123.
					return Round( Round(_parent.Amount * price + IsNull(_vat, 0)) / _parent.Amount);
				}

				return DBNull.Value;        
			}
		}
        /// <summary>
        /// Wartość ceny (w walucie dokumentu) uwzględniająca ilość.
        /// </summary>
        public object Value
        {
            get 
            { 
                // Net line total; a price stored gross has the line VAT subtracted, for example
                // 123 × 2 − 46 = 200.
                if (_price != DBNull.Value)
                {
                    if (! _vatIsIncluded) 
                        return Round((decimal)_price * _parent.Amount);
                    else
                        return Round((decimal)_price * _parent.Amount - IsNull(_vat, 0));
                }
                return DBNull.Value;
            }
        }
        /// <summary>
        /// Wartość ceny (w walucie dokumentu) uwzględniająca ilość.
        /// </summary>
        public object ValueWithVAT
        {
            get 
            { 
                // Gross line total; a price stored net has the line VAT added.
                if (_price != DBNull.Value)
                {
                    if (_vatIsIncluded)
                        return Round((decimal)_price * _parent.Amount);
                    else
                        return Round((decimal)_price * _parent.Amount + IsNull(_vat, 0));
                }
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Wartość VATu (w walucie dokumentu).
        /// </summary>
		public object VAT
		{
			get
			{
				return _vat;
			}
			set
			{
				// Stored as given, without rounding and without recalculating the price.
				_vat = value;

				OnPropertyChanged(new PropertyChangedEventArgs("Price"));
			}
		}

        /// <summary>
        /// Waluta ceny (back).
        /// </summary>
		public string CurrencyCode
		{
			get
			{
				return _currency;
			}
		}
        /// <summary>
        /// Konwertuje cenę z jednej waluty na inną. Waluta projektu na walutę dokumentu. Typ ceny dziedziczony.
        /// </summary>
        /// <param name="price">Konwertowana cena.</param>
		public void ConvertPrice(Price price)
		{
			// Nothing changes unless both a currency rate and a source price exist.
			if (_parent.CurrencyRate != DBNull.Value && price.OriginalPrice != DBNull.Value)
			{
				// Document currency, read from the line's parent record.
				string currency = _parent.Parent["CurrencyCode"].ToString();

				decimal rate = (decimal)_parent.CurrencyRate;
				
				// The rate is CurrencyRate as is, or its inverse (rate 4 becomes 0.25). The
				// inverse is used when the source is in national currency, or when the source and
				// document currencies differ and the document currency isn't national.
				if (price.CurrencyCode == _parent.NationalCurrencyCode)
				{
					rate = 1 / (decimal)_parent.CurrencyRate;
				}
				else if (price.CurrencyCode != currency && currency != _parent.NationalCurrencyCode)
				{
					rate = 1 / (decimal)_parent.CurrencyRate;
				}

				// The source's gross line total is what gets converted, together with this line's
				// VAT rate and amount.
				convertedPrice = new ConvertedPrice(
					(decimal)price.ValueWithVAT, 
					rate,
					_parent.VatRate,
					_parent.Amount,
					price.CurrencyCode, 
					CurrencyCode, 
					price._vatIsIncluded);

				// Takes over the source's VAT mode, so the stored price and the flag stay matched.
				_price = price._vatIsIncluded ? convertedPrice.PriceWithVat : convertedPrice.Price;
				_vat   = convertedPrice.Vat;

				_vatIsIncluded = price._vatIsIncluded;

				OnPropertyChanged(new PropertyChangedEventArgs("Price"));
			}
		}

        /// <summary>
        /// Pobiera cenę z rekordu.
        /// </summary>
        /// <param name="dataItem">Rekord.</param>
		private void SetProjectPrice(IDataItem dataItem)
		{
			// The record class picks which columns hold the project price; for a class that
			// matches none of them, all fields stay unchanged.
			short docClass = (short) dataItem["Class"];

			if (docClass == App.DocumentManager.GetClass("Pjm5.TimeEntry")) 
			{
                _vatIsIncluded = (bool)dataItem["RatesWithVAT"];
                // A missing rate becomes 0, so the VAT computation below has a decimal to work
                // with.
                _price = dataItem["Rate"] != DBNull.Value ? dataItem["Rate"] : 0m;
				if (_price != DBNull.Value)
				{
                    _vat = _vatIsIncluded ? 
                         Round((decimal)_price * _parent.Amount * _parent.VatRate / (_parent.VatRate + 1)) : 
                         Round((decimal)_price * _parent.Amount * _parent.VatRate);
				}
				else
				{
					_vat = DBNull.Value;
				}
				return;
			}

			if (docClass == App.DocumentManager.GetClass("Pjm5.ServiceRequest")) 
			{
                _vatIsIncluded = (bool)dataItem["VATIsIncluded"];
                // Service requests carry their own total and VAT, so no VAT is computed here.
                _price = _vatIsIncluded ? dataItem["TotalWithVAT"] : dataItem["Total"];
                _vat = dataItem["VAT"];
				return;
			}

			if (docClass == App.DocumentManager.GetClass("Pjm5.ServiceAssignment")) 
			{
                _vatIsIncluded = (bool)dataItem["VATIsIncluded"];
                _price = dataItem["Price"] != DBNull.Value ? dataItem["Price"] : 0m;
				if (_price != DBNull.Value)
				{
                    _vat = !_vatIsIncluded ?
                        Round((decimal)_price * _parent.Amount * _parent.VatRate) : 
                        Round((decimal)_price * _parent.Amount * _parent.VatRate / (_parent.VatRate + 1));
				}
				else
				{
					_vat = DBNull.Value;
				}
                return;
			}

			if (docClass == App.DocumentManager.GetClass("Pjm5.Calculation"))
			{
                _vatIsIncluded = (bool)dataItem["VATIsIncluded"];
                // The column is chosen by the parent's VAT flag, while _vatIsIncluded comes from
                // the record.
                _price = _parent.VatIsIncluded ? dataItem["TotalWithVATPC"] : dataItem["TotalPC"];
                _vat = dataItem["VATPC"];
				return;
			}

			if (docClass == App.DocumentManager.GetClass("Pjm5.Expense"))
			{
				_vatIsIncluded = (bool)dataItem["VATIsIncluded"];
				// When the record is in this price's currency, its unit price is taken as is.
				if (dataItem["FromCurrencyCode"].ToString() == _currency)
				{
					_price = dataItem["Price"];
				}
				else
				{
					// This derives a unit price from the project-currency total. With a zero
					// amount the total is taken as the unit price, as in ConvertedPrice.
					decimal count = _parent.Amount == 0 ? 1 : _parent.Amount;
					_price = _vatIsIncluded ? Round((decimal)dataItem["TotalWithVATPC"]/count) : Round((decimal)dataItem["TotalPC"]/count);
				}
				// VAT comes from the project-currency column in both branches.
				_vat = dataItem["VATPC"];
			}
		}

        /// <summary>
        /// Pobiera cenę z rekordu.
        /// </summary>
        /// <param name="dataItem">Rekord</param>
        private void SetPaymentPrice(IDataItem dataItem)
		{
			short docClass = (short) dataItem["Class"];

            // Read before the class check, so the flag is set even for classes that load no price.
            _vatIsIncluded = (bool)dataItem["VATIsIncluded"];

            // Payment prices use the document-currency columns, unlike SetProjectPrice, which
            // reads the PC columns.
            if (docClass == App.DocumentManager.GetClass("Pjm5.Calculation"))
			{
                _price = _vatIsIncluded ? dataItem["TotalWithVAT"] : dataItem["Total"];
                _vat = dataItem["VAT"];
				return;
			}

			if (docClass == App.DocumentManager.GetClass("Pjm5.Expense"))
			{
				_price = dataItem["Price"];
				_vat   = dataItem["VAT"];
			}
		}

        /// <summary>
        /// Pobiera cene z rekordu.
        /// </summary>
        /// <param name="dataItem">Rekord.</param>
        public virtual void Initialize(IDataItem dataItem)
        {
            // A null record leaves the price unchanged and raises no event.
            if (dataItem == null) return;

            // An identity test against the line's project price decides which set of columns is
            // read.
            if (this == _parent.ProjectPrice)
                SetProjectPrice(dataItem);
            else
                SetPaymentPrice(dataItem);

            // This must run before the flag is overwritten, because PriceWithoutVAT reads the flag
            // and the VAT just loaded.
            if (! _parent.ApplyVAT) 
            {
                _price = PriceWithoutVAT;
                _vat = 0m;
            }

            // From here on the stored price is read under the parent's VAT mode.
            _vatIsIncluded = _parent.VatIsIncluded;

            OnPropertyChanged(new PropertyChangedEventArgs("Price"));
        }

        /// <summary>
        /// Column names read by Initialize(DataRowView); they are virtual so a subclass can read
        /// other columns.
        /// </summary>
        protected virtual string PriceField
        {
            get { return "Price"; }
        }
        protected virtual string ProjectPriceField
        {
            get { return "PricePC"; }
        }
        protected virtual string ProjectPriceWithVATField
        {
            get { return "PriceWithVATPC"; }
        }
        protected virtual string TotalWithVATPCField
        {
            get { return "SumPC"; }
        }

        /// <summary>
        /// Ionicjalizacja za pomoca DataRow*.
        /// </summary>
        public virtual void Initialize(DataRowView row)
        {
            // The project price is read straight from project-currency columns. The gross column
            // is used only when the line is edited in payment currency with VAT included.
            if (this == _parent.ProjectPrice)
            {
                if (_parent.EditedInPaymentCurrency && _parent.VatIsIncluded)
                    _price = row[ProjectPriceWithVATField];
                else
                    _price = row[ProjectPriceField];

                _vat = row["VATPC"];
            }
            else
            {
                // When edited in payment currency, the row already holds this price in document
                // currency.
                if (_parent.EditedInPaymentCurrency)
                {
                    _price = row[PriceField];
                    _vat = row["VAT"];
                }
                else
                {
                    // Otherwise the project-currency gross total (SumPC by default) is converted
                    // into this price's currency. The rate is inverted unless this price is in
                    // national currency.
                    decimal priceWithVat = (decimal)row[TotalWithVATPCField];
                    decimal rate = (decimal)_parent.CurrencyRate;
                    decimal vatRate = _parent.VatRate;
                    decimal amount = _parent.Amount;

                    if (CurrencyCode != _parent.NationalCurrencyCode)
                        rate = 1 / (decimal)_parent.CurrencyRate;

                    convertedPrice = new ConvertedPrice(
                        priceWithVat,
                        rate,
                        vatRate,
                        amount,
                        _parent.ProjectPrice.CurrencyCode,
                        CurrencyCode,
                        _parent.VatIsIncluded);

                    _price = _parent.VatIsIncluded ? convertedPrice.PriceWithVat : convertedPrice.Price;
                    _vat = convertedPrice.Vat;
                }
            }

            _vatIsIncluded = _parent.VatIsIncluded;

            OnPropertyChanged(new PropertyChangedEventArgs("Price"));
        }

        /// <summary>
        /// Raised with the name "Price" for every change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }
	}
}
