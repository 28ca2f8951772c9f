/*
 * Extends the line-detail control with an excise editor. It formats that editor with the price and
 * VAT editors, locks it with the same read-only flag, and raises ExciseChanged when its value
 * changes. Values are loaded through InitializeValues overloads that set the excise while its
 * handler is detached, then pass everything else to the base overloads, which detach and reattach
 * their own price and VAT handlers. The excise handler is attached only in the finally blocks of
 * these overloads, so ExciseChanged fires only after one of them has run. Total and TotalWithVAT
 * here are recomputed from the editors instead of read from stored totals.
 */
using System;
using System.ComponentModel;

using Garrotro.ProjectMate.UI.Properties;


namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Элемент управления для вывода детальных данных по одной позиции строки счета-фактуры
    /// </summary>
    public partial class FactureLineDetail : FinanceDocumentLineDetail
    {
        public FactureLineDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter hides the base one with new, so setting ScaleValue through a
        /// FinanceDocumentLineDetail reference runs the base version and leaves the excise format
        /// unchanged. A scale of 4 gives "#,##0.0000"; any other value keeps two decimals.
        /// </summary>
        [Browsable(false), DefaultValue(4)]
        public new int ScaleValue
        {
            set
            {
                scale = value;
                string stFormat = "#,##0.00";
                if (scale == 4)
                {
                    stFormat += "00";
                }
                this.numericPrice.FormatString = stFormat;
                this.numericExcise.FormatString = stFormat;
                this.numericVat.FormatString = stFormat;
                this.numericPriceWithVAT.FormatString = stFormat;
            }
        }

        /// <summary>
        /// Акциз
        /// </summary>
        [Browsable(false)]
        public object Excise
        {
            get { return this.numericExcise.Value; }
            set
            {
                if (this.numericExcise.Value != value)
                {
                    this.numericExcise.Value = value;
                }
            }
        }

        private static readonly object ExciseChangedEventKey = new object();

        private void UnwireEvents()
        {
            this.numericExcise.ValueChanged -= new System.EventHandler(this.numericExcise_ValueChanged);
        }

        private void WireEvents()
        {
            this.numericExcise.ValueChanged += new System.EventHandler(this.numericExcise_ValueChanged);
        }

        /// <summary>
        /// Base SetFieldAccess is virtual, so the ReadOnly and VATOnly setters also reach this
        /// override. The excise editor follows only the read-only flag, not vatOnly.
        /// </summary>
        protected override void SetFieldAccess()
        {
            this.numericExcise.ReadOnly = this.readOnly;
            base.SetFieldAccess();
        }


        /// <summary>
        /// Computed as price × amount from the price editor chosen by Price, with VAT taken as a
        /// line amount and not multiplied by amount: price 100, amount 3 and VAT 54 with VAT
        /// included give 300 − 54 = 246. This hides rather than overrides, so the base label text
        /// still comes from the stored totals.
        /// </summary>
        public new object Total
        {
            get
            {
                object price = this.Price;
                if (price != DBNull.Value)
                {
                    decimal vat = (this.VAT == DBNull.Value) ? 0 : (decimal)this.VAT;
                    decimal resultTotal = (decimal)price * amount;
                    if (this.VATIsIncluded) return resultTotal - vat;
                    return resultTotal;
                }
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Mirror of Total: with the same numbers and VAT not included, 300 + 54 = 354; with VAT
        /// included the product 300 is returned as is. A DBNull price gives DBNull.
        /// </summary>
        public new object TotalWithVAT
        {
            get
            {
                object price = this.Price;
                if (price != DBNull.Value)
                {
                    decimal vat = (this.VAT == DBNull.Value) ? 0 : (decimal)this.VAT;
                    decimal resultTotal = (decimal)price * amount;
                    if (!this.VATIsIncluded) return resultTotal + vat;
                    return resultTotal;
                }
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Событие, возника ющее при измении акциза
        /// </summary>
        public event EventHandler ExciseChanged
        {
            add { Events.AddHandler(ExciseChangedEventKey, value); }
            remove { Events.RemoveHandler(ExciseChangedEventKey, value); }
        }

        private void OnExciseChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[ExciseChangedEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The excise is set while its handler is detached, so loading raises no ExciseChanged.
        /// Critical exceptions are rethrown; others are shown and the method returns normally.
        /// </summary>
        public void InitializeValues(decimal amount, bool vatIsIncluded, string currencyCode, object price1, object price2,
            object vat, object excise)
        {
            try
            {
                this.UnwireEvents();
                this.numericExcise.Value = excise;
                this.InitializeValues(amount, vatIsIncluded, currencyCode, price1, price2, vat);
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
        /// Same as the overload above, except that the supplied totals are passed on to be stored
        /// and shown in the label.
        /// </summary>
        public void InitializeValues(decimal amount, bool vatIsIncluded, string currencyCode, object price1, object price2, 
            object vat, object excise, object totalWithoutVAT, object totalWithVAT)
        {
            try
            {
                this.UnwireEvents();
                this.numericExcise.Value = excise;
                this.InitializeValues(amount, vatIsIncluded, currencyCode, price1, price2, vat, totalWithoutVAT, totalWithVAT);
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

        private void numericExcise_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.OnExciseChanged(EventArgs.Empty);
            }
            catch (InvalidCastException ie)
            {
                // Only an InvalidCastException from a subscriber is caught. It is shown wrapped in
                // a new exception whose message is the ComplexSeparator resource; other exceptions
                // propagate out of the editor's event.
                if (ie != null) Adf.App.ShowError(new Exception(Resources.ComplexSeparator, ie));
                else Adf.App.ShowError(ie);
            }
        }
    }
}
