/*
 * Extends the base document line with two extra stored values, country and custom declaration, and
 * makes FacturePrice objects through the CreatePrice factory. Values are read from the data row at
 * initialization. Excise changes on the base price are pushed to the depended price when project
 * and payment prices differ. On save, every field, including both price sets, is written into a
 * SQL parameter collection.
 */
namespace Garrotro.ProjectMate.UI
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.ComponentModel;
    using Garrotro.Adf;
    using Garrotro.Adf.Data;

    public class FactureDocumentLine : DocumentLine
    {
        /// <summary>
        /// Both fields start as DBNull, so a new line with no row saves database nulls for country
        /// and custom declaration.
        /// </summary>
        private object _country = DBNull.Value;
        private object _customDeclaration = DBNull.Value;

        public FactureDocumentLine(IDataItem parent, DataRow projectInfo, DataRowView row) : base(parent, projectInfo, row)
        {
        }

        #region Construction
        /// <summary>
        /// Factory override that makes this line's prices FacturePrice instances, which the casts
        /// in Price_PropertyChanged and SetSaveParameters depend on.
        /// </summary>
        protected override Price CreatePrice(DocumentLine parent, string currencyCode)
        {
            return new FacturePrice(parent, currencyCode);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed as object so DBNull can be held and passed straight to the SQL parameter.
        /// </summary>
        public object Country 
        { 
            get { return _country; }
            set { _country = value ; } 
        }
        public object CustomDeclaration
        {
            get { return _customDeclaration; }
            set { _customDeclaration = value; }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Row values are copied before base.InitializeRow runs. A DBNull column is kept as
        /// DBNull, so a loaded line saves a database null.
        /// </summary>
        protected override void InitializeRow()
        {
            if (Row != null)
            {
                    _customDeclaration = Row["CustomDeclaration"];
                _country = Row["Country"];
            }
            
            base.InitializeRow();
        }

        protected override void Price_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the project and payment prices compare equal, there is no second price to keep
            // in step, so excise conversion is skipped.
            if (ProjectPrice != PaymentPrice)
            {
                // Only an excise change on the base price triggers conversion. The depended price
                // gets the converted excise before the base handler runs, so that handler sees the
                // updated value.
                if (e.PropertyName == "Excise" && sender == BasePrice)
                {
                    FacturePrice payPrice = (FacturePrice)DependedPrice;
                    payPrice.ConvertExcise((FacturePrice)BasePrice);
                }
            }
            
            base.Price_PropertyChanged(sender, e);
        }



        #endregion

        #region Operations
        protected override void SetSaveParameters(SqlParameterCollection parameters)
        {
            // The payment price fills the plain parameter names and the project price fills the
            // PC-suffixed ones. The casts throw InvalidCastException if either price is not a
            // FacturePrice.
            FacturePrice projPrice = (FacturePrice)ProjectPrice;
            FacturePrice payPrice = (FacturePrice)PaymentPrice;
            // The parent must implement IValueMap, and its ID value links the saved line to its
            // parent record.
            parameters["@FactureID"].Value = ((IValueMap)Parent)["ID"];
            parameters["@DocumentClass"].Value = DocumentClass;
            parameters["@DocumentID"].Value = DocumentID;
            parameters["@UOMID"].Value = UOM;
            parameters["@Amount"].Value = Amount;
            parameters["@VATIsIncluded"].Value = VatIsIncluded;
            parameters["@VATRate"].Value = VatRate;

            parameters["@OriginalPrice"].Value = payPrice.OriginalPrice;
            parameters["@Price"].Value = payPrice.PriceWithoutVAT;
            parameters["@Total"].Value = payPrice.Value;
            parameters["@Excise"].Value = payPrice.Excise;
            parameters["@VAT"].Value = payPrice.VAT;
            parameters["@TotalWithVAT"].Value = payPrice.ValueWithVAT;

            parameters["@OriginalPricePC"].Value = projPrice.OriginalPrice;
            parameters["@PricePC"].Value = projPrice.PriceWithoutVAT;
            parameters["@TotalPC"].Value = projPrice.Value;
            parameters["@ExcisePC"].Value = projPrice.Excise;
            parameters["@VATPC"].Value = projPrice.VAT;
            parameters["@TotalWithVATPC"].Value = projPrice.ValueWithVAT;

            parameters["@Country"].Value = Country;
            parameters["@CustomDeclaration"].Value = CustomDeclaration;
            // A null or empty description is stored as a database null rather than an empty
            // string.
            parameters["@Description"].Value = !String.IsNullOrEmpty(Description) ? (object)Description : DBNull.Value;
            parameters["@BasePrice"].Value = BaseCurrency;
            parameters["@SortKey"].Value = SortKey;
            parameters["@EditedInPaymentCurrency"].Value = EditedInPaymentCurrency;
        }
        #endregion
    }
}
