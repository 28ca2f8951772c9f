/*
 * Backs one editable grid row with a description and five currency amounts. Each amount is kept
 * twice: as a decimal rate and as display text produced by the shared static formatter. Setting
 * either form updates both and raises PropertyChanged under the text property's name. BeginEdit
 * snapshots the row, CancelEdit restores it through the text setters, and EndEdit drops the
 * snapshot. ToXml writes one QualificationRate child for each currency code from
 * InitializeQualificationDictionary, pairing the code at index i with the (i+1)th rate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
namespace Garrotro.Adf.StartupMaster
{
    using Garrotro.Adf.StartupMaster.Utility;
    using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

    internal class QualificationSource : System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanged, IDataGridItemSource
    {

        #region === Local fields ===============================================

        /// <summary>
        /// Collection that holds this row. Validate uses this row's index in it and the
        /// collection's Count.
        /// </summary>
        private DataGridPageSources _owner;
        private string _description = string.Empty;
        private decimal _currency1Rate = 0;
        /// <summary>
        /// The display text starts as zero run through the formatter, so it matches the zero rate.
        /// This initializer runs for each instance, after the static formatter below has been set
        /// up by type initialization.
        /// </summary>
        private string _currency1 = formatter.Format(0);
        private decimal _currency2Rate = 0;
        private string _currency2 = formatter.Format(0);
        private decimal _currency3Rate = 0;
        private string _currency3 = formatter.Format(0);
        private decimal _currency4Rate = 0;
        private string _currency4 = formatter.Format(0);
        private decimal _currency5Rate = 0;
        private string _currency5 = formatter.Format(0);
        private QualificationSource backupCopy;
        private bool inEdit;
        /// <summary>
        /// Upper bound handed to the formatter when it is built.
        /// </summary>
        private const decimal CurrencyMaxValue = 9999999.99M;
        private const decimal CurrencyDefaulValue = 0;
        /// <summary>
        /// One instance is shared by every row, built once at type initialization with the pattern
        /// #,##0.00 and the culture current at that moment.
        /// </summary>
        private static NumericFormatter formatter = new NumericFormatter("#,##0.00", System.Globalization.CultureInfo.CurrentCulture, QualificationSource.CurrencyMaxValue);

        #endregion === Local fields ===============================================
        
        #region === Constructors ===============================================

        public QualificationSource()
        {        
                    }
        
        public QualificationSource(object description, object currency1, object currency2, object currency3, object currency4, object currency5)
        {   
            // Description comes from ToString. Each currency argument is read with an as-string
            // cast, so an argument that is not a string yields null.
            this.Description = description.ToString();
            
            decimal outputValue = 0;

            // When ToSystemDecimal succeeds, the value is formatted and assigned through the text
            // setter, which parses it again with ToDecimal. When it fails, the amount keeps its
            // zero default.
            if(formatter.ToSystemDecimal(currency1 as string, out outputValue))
                this.Currency1 = formatter.Format(outputValue);

            if (formatter.ToSystemDecimal(currency2 as string, out outputValue))
                this.Currency2 = formatter.Format(outputValue);

            if (formatter.ToSystemDecimal(currency3 as string, out outputValue))
                this.Currency3 = formatter.Format(outputValue);

            if (formatter.ToSystemDecimal(currency4 as string, out outputValue))
                this.Currency4 = formatter.Format(outputValue);

            if (formatter.ToSystemDecimal(currency5 as string, out outputValue))
                this.Currency5 = formatter.Format(outputValue);

        }

        #endregion === Constructors ===============================================

        #region === Properties =================================================

        public DataGridPageSources Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public string Description 
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");

            }
        }

        /// <summary>
        /// Setting the rate rebuilds the display text and raises the notification under the text
        /// property's name, Currency1, not Currency1Rate. Currency2 to Currency5 follow the same
        /// pattern below.
        /// </summary>
        public decimal Currency1Rate
        {
            get { return _currency1Rate; }
            set {
                if (_currency1Rate == value) return;
                _currency1Rate = value;
                _currency1 = formatter.Format(value);
                OnPropertyChanged("Currency1");
            }
        }

        public string Currency1
        {
            get { return _currency1; }
            set
            {
                decimal value_decimal;
                // Text that ToDecimal rejects is ignored: neither field changes and no
                // notification is raised, so the previous display value stays.
                if (formatter.ToDecimal(value, out value_decimal))
                {
                    // An equal rate returns early, so text typed in another format for the same
                    // amount is not rewritten.
                    if (_currency1Rate == value_decimal) return;
                    _currency1Rate = value_decimal;
                    // The text is rebuilt from the parsed rate rather than kept as typed, so the
                    // stored text takes the formatter's form.
                    _currency1 = formatter.Format(_currency1Rate);
                    OnPropertyChanged("Currency1");
                }
            }
        }

        public decimal Currency2Rate
        {
            get { return _currency2Rate; }
            set
            {
                if (_currency2Rate == value) return;
                _currency2Rate = value;
                _currency2 = formatter.Format(value);
                OnPropertyChanged("Currency2");
            }
        }

        /// <summary>
        /// Follows the same parse-then-format path as Currency1, applied to the second amount.
        /// </summary>
        public string Currency2
        {
            get { return _currency2; }
            set
            {
                decimal value_decimal;
                if (formatter.ToDecimal(value, out value_decimal))
                {
                    if (_currency2Rate == value_decimal) return;
                    _currency2Rate = value_decimal;
                    _currency2 = formatter.Format(_currency2Rate);
                    OnPropertyChanged("Currency2");
                }
            }
        }

        public decimal Currency3Rate
        {
            get { return _currency3Rate; }
            set
            {
                if (_currency3Rate == value) return;
                _currency3Rate = value;
                _currency3 = formatter.Format(value);
                OnPropertyChanged("Currency3");
            }
        }
        public string Currency3
        {
            get { return _currency3; }
            set
            {
                decimal value_decimal;
                if (formatter.ToDecimal(value, out value_decimal))
                {
                    if (_currency3Rate == value_decimal) return;
                    _currency3Rate = value_decimal;
                    _currency3 = formatter.Format(_currency3Rate);
                    OnPropertyChanged("Currency3");
                }
            }
        }


        public decimal Currency4Rate
        {
            get { return _currency4Rate; }
            set
            {
                if (_currency4Rate == value) return;
                _currency4Rate = value;
                _currency4 = formatter.Format(value);
                OnPropertyChanged("Currency4");
            }
        }

        public string Currency4
        {
            get { return _currency4; }
            set
            {
                decimal value_decimal;
                if (formatter.ToDecimal(value, out value_decimal))
                {
                    if (_currency4Rate == value_decimal) return;
                    _currency4Rate = value_decimal;
                    _currency4 = formatter.Format(_currency4Rate);
                    OnPropertyChanged("Currency4");
                }
            }
        }
        public decimal Currency5Rate
        {
            get { return _currency5Rate; }
            set
            {
                if (_currency5Rate == value) return;
                _currency5Rate = value;
                _currency5 = formatter.Format(value);
                OnPropertyChanged("Currency5");
            }
        }
        public string Currency5
        {
            get { return _currency5; }
            set
            {
                decimal value_decimal;
                if (formatter.ToDecimal(value, out value_decimal))
                {
                    if (_currency5Rate == value_decimal) return;
                    _currency5Rate = value_decimal;
                    _currency5 = formatter.Format(_currency5Rate);
                    OnPropertyChanged("Currency5");
                }
            }
        }

        #endregion === Properties =================================================

        #region === Row item interface implementation (IDataGridItemSource) ========

        /// <summary>
        /// The values are the display strings, not the decimal rates.
        /// </summary>
        public Dictionary<string, string> GetItem()
        {
            return new Dictionary<string, string> {
                {"Description", this.Description},
                {"Currency1", this.Currency1},
                {"Currency2", this.Currency2},
                {"Currency3", this.Currency3},
                {"Currency4", this.Currency4},
                {"Currency5", this.Currency5}
            };
        }

        public bool InEdit
        {
            get { return inEdit; }
        }

        #endregion Row item interface implementation (IDataGridItemSource) ======== 
        
        #region === IEditableObject implementation =============================

        public void BeginEdit()
        {
            if (inEdit) return;
            inEdit = true;
            // Shallow snapshot. Decimals are copied by value and strings are immutable, so later
            // edits on this row leave it intact.
            backupCopy = this.MemberwiseClone() as QualificationSource;
        }

        public void CancelEdit()
        {
            if (!inEdit) return;
            inEdit = false; 
            // Each text setter derives its rate again from the snapshot text via ToDecimal.
            // Currency1Rate is then also assigned directly from the snapshot, and that assignment
            // returns early when the rate already matches.
            Description = backupCopy.Description;
            Currency1 = backupCopy.Currency1;
            Currency1Rate = backupCopy.Currency1Rate;
            Currency2 = backupCopy.Currency2;
            Currency3 = backupCopy.Currency3;
            Currency4 = backupCopy.Currency4;
            Currency5 = backupCopy.Currency5;
        }

        public void EndEdit()
        {
            if (!inEdit) return;
            inEdit = false;
            backupCopy = null;
        }
        #endregion IEditableObject implementation =====================================

        #region === INotifyPropertyChanged implementation ========================
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged implementation ========================

        #region === XML serialization for business part ==========================

        public XElement ToXml()
        {
            // Description becomes an attribute of this element, and the amounts go into child
            // elements below it.
            XElement qualificationNode = new XElement("Qualification");
            qualificationNode.SetAttributeValue("Description", this.Description);

            // generate qualification rates for all currencies
            List<string> currencies = InitializeQualificationDictionary.GetQualificationCurrencies();
            // Indexes 0 to 4 map to Currency1Rate through Currency5Rate. With three currency
            // codes, only the first three rates are written. A sixth or later code gets a child
            // that carries only CurrencyCode.
            for (int i = 0; i < currencies.Count; i++)
            {
                XElement qualificationRateNode = new XElement("QualificationRate");

                switch (i)
                {
                    case 0:
                        // SystemFormat writes the decimal rate, not the culture-formatted display
                        // text.
                        qualificationRateNode.SetAttributeValue("Standard", QualificationSource.formatter.SystemFormat(this.Currency1Rate)); break;
                    case 1:
                        qualificationRateNode.SetAttributeValue("Standard", QualificationSource.formatter.SystemFormat(this.Currency2Rate)); break;
                    case 2:
                        qualificationRateNode.SetAttributeValue("Standard", QualificationSource.formatter.SystemFormat(this.Currency3Rate)); break;
                    case 3:
                        qualificationRateNode.SetAttributeValue("Standard", QualificationSource.formatter.SystemFormat(this.Currency4Rate)); break;
                    case 4:
                        qualificationRateNode.SetAttributeValue("Standard", QualificationSource.formatter.SystemFormat(this.Currency5Rate)); break;
                    default:
                        break;
                }

                // The code comes from the same list position, so the order of that list decides
                // which rate each currency gets.
                qualificationRateNode.SetAttributeValue("CurrencyCode", currencies[i]);
                qualificationNode.Add(qualificationRateNode);

            }

            return qualificationNode;
        }

        #endregion === XML serialization for business part =========================

        public System.Windows.Controls.ValidationResult Validate()
        {
            // Trims the text fields in place, without notifications, before the checks below.
            this.TrimFields();

            // empty row validation for the last row:
            if (Owner.IndexOf(this) == Owner.Count - 1 && string.IsNullOrWhiteSpace(this.Description))
            {
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

            // Only the description is checked here, so the currency amounts do not affect the
            // row's validity.
            if (this.HasError)
            {
                return new System.Windows.Controls.ValidationResult(false, "TODO: Validation error");
            }

            return System.Windows.Controls.ValidationResult.ValidResult;
        }

        public bool HasError 
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.Description))
                {
                    return true;
                }
                return false;
            }
        }

        public Nullable<bool> IsEmptyRow 
        {
            get
            {
                // True when Description is blank. The currency amounts are not considered.
                return (string.IsNullOrWhiteSpace(this.Description) ? true : false);
            }
        }

        public void TrimFields()
        {
            // Assigns the fields directly, so trimming raises no PropertyChanged and leaves the
            // decimal rates untouched.
            this._description = Description.Trim();
            this._currency1 = Currency1.Trim();
            this._currency2 = Currency2.Trim();
            this._currency3 = Currency3.Trim();
            this._currency4 = Currency4.Trim();
            this._currency5 = Currency5.Trim();
        }

        /// <summary>
        /// Checks if field with <propertyName> has a valid value.
        /// Method is used in GridCell Validation template.
        /// </summary>
        public bool HasPropertyError(string propertyName)
        {
            TrimFields();

            switch (propertyName)
            {
                case "Description":
                    {
                        if (string.IsNullOrWhiteSpace(this.Description))
                        {
                            return true;
                        }
                        break;
                    }
                // Every other name, including the currency columns, reports an error.
                default: { return true; }
            }

            return false;
        }
    }
}
