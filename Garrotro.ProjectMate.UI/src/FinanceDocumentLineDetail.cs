/*
 * Shows one document line's price without VAT, price with VAT and VAT in numeric editors, plus a
 * label with the line total. The VATIsIncluded flag decides which price editor is editable and
 * which value Price and Total read and write; ReadOnly and VATOnly lock editors further through
 * the virtual SetFieldAccess. InitializeValues loads all values while the editor handlers are
 * detached, stores or clears the totals and rebuilds the label. It then attaches the handlers that
 * turn editor changes into PriceChanged and VATChanged. The label is rebuilt only there, so later
 * edits to prices, VAT or Amount leave it unchanged until the next load.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Элемент управления для вывода детальных данных по одной позиции строки
    /// </summary>
    public partial class FinanceDocumentLineDetail : System.Windows.Forms.UserControl
    {
        public FinanceDocumentLineDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets both the editor display format and the scale that SetTotalValue reads. A value of 4
        /// gives four decimals and anything else gives two. The label is not reformatted until the
        /// next InitializeValues call.
        /// </summary>
        [Browsable(false)]
        public int ScaleValue
        {
            set
            {
                scale = value;
                string stFormat = "#,##0.00";
                if (scale == 4)
                {
                    stFormat += "00";
                }
                numericPrice.FormatString = stFormat;
                numericVat.FormatString = stFormat;
                numericPriceWithVAT.FormatString = stFormat;
            }
        }

        /// <summary>
        /// At most one price editor is editable: the one without VAT when VAT is not included, and
        /// the one with VAT when it is. VATOnly locks both price editors and leaves VAT editable;
        /// ReadOnly locks all three.
        /// </summary>
        protected virtual void SetFieldAccess()
        {
            numericPrice.ReadOnly = this.readOnly || this.vatIsIncluded || this.vatOnly;
            numericPriceWithVAT.ReadOnly = this.readOnly || !this.vatIsIncluded || this.vatOnly;
            numericVat.ReadOnly = this.readOnly;
        }

        [Browsable(false)]
        public bool VATOnly
        {
            get { return this.vatOnly; }
            set
            {
                this.vatOnly = value;
                SetFieldAccess();
            }
        }

        [Browsable(false)]
        public bool ReadOnly
        {
            get { return this.readOnly; }
            set
            {
                this.readOnly = value;
                SetFieldAccess();
            }
        }

        /// <summary>
        /// Количество
        /// </summary>
        [Browsable(false)]
        public decimal Amount
        {
            get { return this.amount; }
            // Only stores the quantity; neither the totals nor the label are recomputed.
            set
            {
                if (this.amount != value)
                {
                    this.amount = value;
                }
            }
        }

        /// <summary>
        /// Код валюты документа
        /// </summary>
        [Browsable(false)]
        public string CurrencyCode
        {
            get { return this.currencyCode; }
            set
            {
                if (this.currencyCode != value)
                {
                    this.currencyCode = value;
                }
            }
        }

        /// <summary>
        /// Признак: цены уже включают налог?
        /// </summary>
        [Browsable(false)]
        public bool VATIsIncluded
        {
            get { return this.vatIsIncluded; }
            set
            {
                // Nothing is relocked when the flag keeps its current value.
                if (value != vatIsIncluded)
                {
                    vatIsIncluded = value;
                    // Only the two price editors are relocked here, using readOnly and vatOnly. Access
                    // to the VAT editor is left as it was.
                    this.numericPrice.ReadOnly = vatIsIncluded || this.readOnly || this.vatOnly;
                    this.numericPriceWithVAT.ReadOnly = !vatIsIncluded || this.readOnly || this.vatOnly;
                }
            }
        }

        /// <summary>
        /// НДС
        /// </summary>
        [Browsable(false)]
        public object VAT
        {
            get { return this.numericVat.Value; }
            set
            {
                if (this.numericVat.Value != value)
                {
                    this.numericVat.Value = value;
                }
            }
        }

        /// <summary>
        /// Цена без НДС
        /// </summary>
        [Browsable(false)]
        public object PriceWithoutVAT
        {
            get { return this.numericPrice.Value; }
            set
            {
                if (this.numericPrice.Value != value)
                {
                    this.numericPrice.Value = value;
                }
            }
        }

        /// <summary>
        /// Цена с НДС
        /// </summary>
        [Browsable(false)]
        public object PriceWithVAT
        {
            get { return this.numericPriceWithVAT.Value; }
            set
            {
                if (this.numericPriceWithVAT.Value != value)
                {
                    this.numericPriceWithVAT.Value = value;
                }
            }
        }

        /// <summary>
        /// Цена
        /// </summary>
        [Browsable(false)]
        public object Price
        {
            // Reads from the editor that matches VATIsIncluded: the price without VAT when VAT is
            // not included, otherwise the price with VAT. The setter writes to that same editor,
            // so a value written and then read under one flag setting comes back unchanged.
            get
            {
                if (!this.VATIsIncluded)
                {
                    return PriceWithoutVAT;
                }
                return PriceWithVAT;
            }
            set
            {
                if (VATIsIncluded)
                {
                    PriceWithVAT = value;
                    return;
                }
                PriceWithoutVAT = value;
            }
        }


        /// <summary>
        /// Цена итого без НДС
        /// </summary>
        [Browsable(false)]
        public object TotalWithoutVAT
        {
            get { return this.totalWithoutVAT; }
            private set
            {
                if (this.totalWithoutVAT != value)
                {
                    this.totalWithoutVAT = value;
                }
            }
        }
        /// <summary>
        /// Цена итого с НДС
        /// </summary>
        [Browsable(false)]
        public object TotalWithVAT
        {
            get { return this.totalWithVAT; }
            private set
            {
                if (this.totalWithVAT != value)
                {
                    this.totalWithVAT = value;
                }
            }
        }
        /// <summary>
        /// Цена итого
        /// </summary>
        [Browsable(false)]
        public object Total
        {
            // Returns the stored total that matches VATIsIncluded. InitializeValues either clears
            // both stored totals to DBNull or sets them from its arguments.
            get
            {
                if (!this.VATIsIncluded)
                {
                    return totalWithoutVAT;
                }
                return totalWithVAT;
            }
            private set
            {
                if (VATIsIncluded)
                {
                    totalWithVAT = value;
                    return;
                }
                totalWithoutVAT = value;
            }
        }

        /// <summary>
        /// Key into the control's Events list, so the event needs no field of its own until a
        /// handler is added.
        /// </summary>
        private static readonly object PriceChangedEventKey = new object();

        private void UnwireEvents()
        {
            this.numericPrice.ValueChanged -= new System.EventHandler(this.numericPrice_ValueChanged);
            this.numericPriceWithVAT.ValueChanged -= new System.EventHandler(this.numericPriceWithVAT_ValueChanged);
            this.numericVat.ValueChanged -= new System.EventHandler(this.numericVat_ValueChanged);
        }

        /// <summary>
        /// The constructor does not call this, so editor changes raise PriceChanged and VATChanged
        /// only after the first InitializeValues. Each load removes the handlers before adding
        /// them, which keeps one subscription per editor.
        /// </summary>
        private void WireEvents()
        {
            this.numericPrice.ValueChanged += new System.EventHandler(this.numericPrice_ValueChanged);
            this.numericPriceWithVAT.ValueChanged += new System.EventHandler(this.numericPriceWithVAT_ValueChanged);
            this.numericVat.ValueChanged += new System.EventHandler(this.numericVat_ValueChanged);
        }

        private void numericPrice_ValueChanged(object sender, EventArgs e)
        {
            this.OnPriceChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Both price editors raise the same PriceChanged, so subscribers cannot tell which price
        /// was edited.
        /// </summary>
        private void numericPriceWithVAT_ValueChanged(object sender, EventArgs e)
        {
            this.OnPriceChanged(EventArgs.Empty);
        }

        private void numericVat_ValueChanged(object sender, EventArgs e)
        {
            this.OnVATChanged(EventArgs.Empty);
        }

        private void OnPriceChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[PriceChangedEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Событие, возника ющее при измении цены
        /// </summary>
        public event EventHandler PriceChanged
        {
            add { Events.AddHandler(PriceChangedEventKey, value); }
            remove { Events.RemoveHandler(PriceChangedEventKey, value); }
        }

        private static readonly object VATChangedEventKey = new object();

        private void OnVATChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[VATChangedEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Событие, возника ющее при измении НДС
        /// </summary>
        public event EventHandler VATChanged
        {
            add { Events.AddHandler(VATChangedEventKey, value); }
            remove { Events.RemoveHandler(VATChangedEventKey, value); }
        }

        /// <summary>
        /// Handlers are detached before the try, so the finally reattaches them even if loading
        /// fails. Setting VATIsIncluded through the property relocks the price editors when the
        /// flag changes. A null price throws NullReferenceException on its first member access, and
        /// that exception goes through the same catch.
        /// </summary>
        public void InitializeValues(decimal amount, bool vatIsIncluded, Price price)
        {
            this.UnwireEvents();
            try
            {
                this.amount = amount;
                this.VATIsIncluded = vatIsIncluded;
                this.CurrencyCode = price.CurrencyCode;
                this.numericVat.Value = price.VAT;
                this.numericPrice.Value = price.PriceWithoutVAT;
                this.numericPriceWithVAT.Value = price.PriceWithVAT;

                // This overload receives no totals, so the stored totals are cleared and the label
                // shows that the total is not defined.
                this.totalWithoutVAT = DBNull.Value;
                this.totalWithVAT = DBNull.Value;
                SetTotalValue();
            }
            catch (Exception e)
            {
                // Exceptions that Adf.Common.IsCriticalException flags are rethrown. All others
                // are shown through Adf.App.ShowError, the method returns normally, and the values
                // loaded so far stay in place.
                if (Adf.Common.IsCriticalException(e)) throw;
                Adf.App.ShowError(e);
            }
            finally
            {
                this.WireEvents();
            }
        }

        /// <summary>
        /// price1 goes to the editor without VAT and price2 to the editor with VAT, whatever the
        /// flag says. The stored totals are cleared as in the Price overload.
        /// </summary>
        public void InitializeValues(decimal amount, bool vatIsIncluded, string currencyCode, object price1, object price2, object vat)
        {
            this.UnwireEvents();
            try
            {
                this.amount = amount;
                this.VATIsIncluded = vatIsIncluded;
                this.CurrencyCode = currencyCode;
                this.numericVat.Value = vat;
                this.numericPrice.Value = price1;
                this.numericPriceWithVAT.Value = price2;

                this.totalWithoutVAT = DBNull.Value;
                this.totalWithVAT = DBNull.Value;
                SetTotalValue();
            }
            catch (Exception e)
            {
                if (Adf.Common.IsCriticalException(e)) throw;
                Adf.App.ShowError(e);
            }
            finally
            {
                this.WireEvents();
            }
        }

        /// <summary>
        /// The given totals are stored as passed, without any check against price and amount.
        /// SetTotalValue then shows the one that matches VATIsIncluded.
        /// </summary>
        public void InitializeValues(decimal amount, bool vatIsIncluded, string currencyCode, object price1, object price2,
            object vat, object totalWithoutVAT, object totalWithVAT)
        {
            this.UnwireEvents();
            try
            {
                this.amount = amount;
                this.VATIsIncluded = vatIsIncluded;
                this.CurrencyCode = currencyCode;
                this.numericVat.Value = vat;
                this.numericPrice.Value = price1;
                this.numericPriceWithVAT.Value = price2;

                this.totalWithoutVAT = totalWithoutVAT;
                this.totalWithVAT = totalWithVAT;

                SetTotalValue();
            }
            catch (Exception e)
            {
                if (Adf.Common.IsCriticalException(e)) throw;
                Adf.App.ShowError(e);
            }
            finally
            {
                this.WireEvents();
            }
        }

        /// <summary>
        /// Builds the label from the stored Total and the VAT editor. A DBNull total keeps the
        /// TotalIsNotDefined text. A total or VAT that is not a boxed decimal throws
        /// InvalidCastException, which the calling InitializeValues catches.
        /// </summary>
        private void SetTotalValue()
        {
            string stTotal=Properties.Resources.TotalIsNotDefined;
            object total=this.Total;
            if(total != DBNull.Value)
            {
                decimal vat = (this.VAT == DBNull.Value) ? 0 : (decimal)this.VAT;
                decimal totalValue = (decimal)total;

                // Afterwards tmpResult holds the total without VAT and totalValue the total with
                // VAT. With VAT not included, total 300 and VAT 54 give tmpResult 300 and
                // totalValue 354; with VAT included, total 354 and VAT 54 give the same pair.
                decimal tmpResult = totalValue;
                if (this.VATIsIncluded)
                    tmpResult -= vat;
                else
                    totalValue += vat;

                string stFormat = string.Empty;
                // The two are equal only when VAT is zero or DBNull. In that case a single amount
                // is shown, with {0} as the amount and {1} as the currency; otherwise {0}, {1} and
                // {2} are the total without VAT, the total with VAT and the currency.
                if (totalValue == tmpResult)
                {
                    stFormat = Resources.Total;
                    if (scale == 4)
                    {
                        // Widens to four decimals only the format items that end in ".00}". Items
                        // written any other way keep their own format.
                        stFormat = stFormat.Replace(".00}", ".0000}");
                    }
                    stTotal = string.Format(stFormat, totalValue, this.CurrencyCode);
                }
                else
                {
                    stFormat = Resources.TotalAndTotalWithVAT;
                    if (scale == 4)
                    {
                        stFormat = stFormat.Replace(".00}", ".0000}");
                    }
                    stTotal = string.Format(stFormat, tmpResult, totalValue, this.CurrencyCode);
                }
            }

            this.labelTotal.Text = stTotal;

        }
    }
}
