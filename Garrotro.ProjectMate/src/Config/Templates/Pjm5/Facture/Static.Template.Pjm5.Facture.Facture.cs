/*
 * Holds invoice-style records in a typed DataSet table whose 83 columns cover supplier, customer,
 * bank, contract, currency and total data. Two AddFactureRow overloads pack their arguments into a
 * positional array, assign it to a new row's ItemArray and append the row to the table. FindByID
 * looks a row up by the table's single-column primary key. Clone and CreateInstance make copies
 * keep the derived table type, and InitVars caches every column object by name into fields.
 * InitVars must run whenever a table instance gets its columns, including after each clone, so
 * that the fields point at that instance's own columns.
 */
namespace Garrotro.ProjectMate.Config.Templates.Pjm5.Facture {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class _Facture : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class FactureDataTable : global::System.Data.TypedTableBase<FactureRow> {
            
            /// <summary>
            /// Adds one fully specified row, Guid included, and returns it already attached to the
            /// table. Dates, IDs and amounts come in as non-nullable value types, so this overload
            /// always writes a concrete value into those columns; a column that should stay empty
            /// has to be cleared on the returned row or filled another way. Reference-typed
            /// arguments such as strings and Timestamp may be null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FactureRow AddFactureRow(short Class, int ID, int State, byte Flag, string FileAs, System.DateTime Date, string Number, int SupplierCompanyID, string SupplierCompanyLegalName, int SupplierExecutiveEmployeeID, int SupplierAccountantEmployeeID, string ExecutiveName, string AccountantName, string SupplierAddress, string SupplierINN, string SupplierKPP, int CustomerCompanyID, int CustomerExecutiveEmployeeID, int CustomerAccountantEmployeeID, string CustomerAddress, string CustomerINN, string CustomerKPP, string Sender, string Recipient, string DocumentNumber, System.DateTime DocumentDate, System.DateTime Created, int CreatedBy, System.DateTime Modified, int ModifiedBy, string Comments, byte[] Timestamp, System.Guid Guid, string CurrencyCode, decimal CurrencyRate, string CurrencyName, int ProjectID, int Scale, decimal Total, decimal TotalWithVAT, decimal TotalPC, decimal TotalWithVATPC, decimal VAT, decimal VATPC, byte Advance, string VAT2, string ContractNumber, System.DateTime ContractDate, string ContractSubject, string TotalCurrency, string TotalWithVATCurrency, string VATCurrency, string SupplierAccount, int SupplierAccountID, string CustomerAccount, int CustomerAccountID, string StatementNumber, System.DateTime StatementDate, string SupplierCode, string CustomerCode, string ProjectNumerationCode, string CurrencyNumericCode, string SupplierBankName, string SupplierBankCity, string SupplierBankAddress, string SupplierBankCode, string SupplierCAccount, string SupplierSBankName, string SupplierSBankAddress, string SupplierSAccount, string SupplierSWIFT, string SupplierSSWIFT, string CustomerBankName, string CustomerBankCity, string CustomerBankAddress, string CustomerBankCode, string CustomerCAccount, string CustomerSBankName, string CustomerSAccount, string CustomerSBankAddress, string CustomerSWIFT, string CustomerSSWIFT, string ProjectLanguage) {
                // NewRow gives a detached row carrying the table's schema and column defaults; the
                // cast expects that row to be a FactureRow and throws InvalidCastException
                // otherwise. The row stays detached, and invisible to Rows, until the Add call
                // below.
                FactureRow rowFactureRow = ((FactureRow)(this.NewRow()));
                // Values reach columns by position only, not by name: element i goes to
                // Columns[i], so this list must follow the table's column order, the same order
                // InitVars uses. Reordering or inserting a column without changing this array
                // shifts values into the wrong columns. Two columns of the same type fail
                // silently: swapping Total and TotalWithVAT here would store each amount in the
                // other's column with no error, since both are decimal.
                object[] columnValuesArray = new object[] {
                        Class,
                        ID,
                        State,
                        Flag,
                        FileAs,
                        Date,
                        Number,
                        SupplierCompanyID,
                        SupplierCompanyLegalName,
                        SupplierExecutiveEmployeeID,
                        SupplierAccountantEmployeeID,
                        ExecutiveName,
                        AccountantName,
                        SupplierAddress,
                        SupplierINN,
                        SupplierKPP,
                        CustomerCompanyID,
                        CustomerExecutiveEmployeeID,
                        CustomerAccountantEmployeeID,
                        CustomerAddress,
                        CustomerINN,
                        CustomerKPP,
                        Sender,
                        Recipient,
                        DocumentNumber,
                        DocumentDate,
                        Created,
                        CreatedBy,
                        Modified,
                        ModifiedBy,
                        Comments,
                        Timestamp,
                        Guid,
                        CurrencyCode,
                        CurrencyRate,
                        CurrencyName,
                        ProjectID,
                        Scale,
                        Total,
                        TotalWithVAT,
                        TotalPC,
                        TotalWithVATPC,
                        VAT,
                        VATPC,
                        Advance,
                        VAT2,
                        ContractNumber,
                        ContractDate,
                        ContractSubject,
                        TotalCurrency,
                        TotalWithVATCurrency,
                        VATCurrency,
                        SupplierAccount,
                        SupplierAccountID,
                        CustomerAccount,
                        CustomerAccountID,
                        StatementNumber,
                        StatementDate,
                        SupplierCode,
                        CustomerCode,
                        ProjectNumerationCode,
                        CurrencyNumericCode,
                        SupplierBankName,
                        SupplierBankCity,
                        SupplierBankAddress,
                        SupplierBankCode,
                        SupplierCAccount,
                        SupplierSBankName,
                        SupplierSBankAddress,
                        SupplierSAccount,
                        SupplierSWIFT,
                        SupplierSSWIFT,
                        CustomerBankName,
                        CustomerBankCity,
                        CustomerBankAddress,
                        CustomerBankCode,
                        CustomerCAccount,
                        CustomerSBankName,
                        CustomerSAccount,
                        CustomerSBankAddress,
                        CustomerSWIFT,
                        CustomerSSWIFT,
                        ProjectLanguage};
                // Setting ItemArray writes every column in one step. An array longer than the
                // column count throws ArgumentException. A value that cannot be converted to its
                // column's type also throws, and the row is then never added.
                rowFactureRow.ItemArray = columnValuesArray;
                // Attaching the row runs the table's constraint checks. With constraints enforced,
                // a duplicate primary key or a missing value in a column that disallows nulls
                // throws here, and the table is left without the row.
                this.Rows.Add(rowFactureRow);
                // The returned object is the same instance now held in Rows, so later edits
                // through it change the table's data directly.
                return rowFactureRow;
            }
            
            /// <summary>
            /// Same as the overload above, but without a Guid parameter. A caller uses this one
            /// when the Guid column should take whatever value the table supplies for it rather
            /// than one passed in.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FactureRow AddFactureRow(short Class, int ID, int State, byte Flag, string FileAs, System.DateTime Date, string Number, int SupplierCompanyID, string SupplierCompanyLegalName, int SupplierExecutiveEmployeeID, int SupplierAccountantEmployeeID, string ExecutiveName, string AccountantName, string SupplierAddress, string SupplierINN, string SupplierKPP, int CustomerCompanyID, int CustomerExecutiveEmployeeID, int CustomerAccountantEmployeeID, string CustomerAddress, string CustomerINN, string CustomerKPP, string Sender, string Recipient, string DocumentNumber, System.DateTime DocumentDate, System.DateTime Created, int CreatedBy, System.DateTime Modified, int ModifiedBy, string Comments, byte[] Timestamp, string CurrencyCode, decimal CurrencyRate, string CurrencyName, int ProjectID, int Scale, decimal Total, decimal TotalWithVAT, decimal TotalPC, decimal TotalWithVATPC, decimal VAT, decimal VATPC, byte Advance, string VAT2, string ContractNumber, System.DateTime ContractDate, string ContractSubject, string TotalCurrency, string TotalWithVATCurrency, string VATCurrency, string SupplierAccount, int SupplierAccountID, string CustomerAccount, int CustomerAccountID, string StatementNumber, System.DateTime StatementDate, string SupplierCode, string CustomerCode, string ProjectNumerationCode, string CurrencyNumericCode, string SupplierBankName, string SupplierBankCity, string SupplierBankAddress, string SupplierBankCode, string SupplierCAccount, string SupplierSBankName, string SupplierSBankAddress, string SupplierSAccount, string SupplierSWIFT, string SupplierSSWIFT, string CustomerBankName, string CustomerBankCity, string CustomerBankAddress, string CustomerBankCode, string CustomerCAccount, string CustomerSBankName, string CustomerSAccount, string CustomerSBankAddress, string CustomerSWIFT, string CustomerSSWIFT, string ProjectLanguage) {
                // As above, the cast relies on NewRow producing a FactureRow for this table.
                FactureRow rowFactureRow = ((FactureRow)(this.NewRow()));
                // This array is identical to the first overload's except for the null in Guid's
                // slot, the 33rd element (index 32), right after Timestamp. A null element in
                // ItemArray means no value was given, so that column keeps its default instead of
                // being overwritten. If a column is added before Guid, the null must move with it;
                // otherwise a different column loses its value.
                object[] columnValuesArray = new object[] {
                        Class,
                        ID,
                        State,
                        Flag,
                        FileAs,
                        Date,
                        Number,
                        SupplierCompanyID,
                        SupplierCompanyLegalName,
                        SupplierExecutiveEmployeeID,
                        SupplierAccountantEmployeeID,
                        ExecutiveName,
                        AccountantName,
                        SupplierAddress,
                        SupplierINN,
                        SupplierKPP,
                        CustomerCompanyID,
                        CustomerExecutiveEmployeeID,
                        CustomerAccountantEmployeeID,
                        CustomerAddress,
                        CustomerINN,
                        CustomerKPP,
                        Sender,
                        Recipient,
                        DocumentNumber,
                        DocumentDate,
                        Created,
                        CreatedBy,
                        Modified,
                        ModifiedBy,
                        Comments,
                        Timestamp,
                        null,
                        CurrencyCode,
                        CurrencyRate,
                        CurrencyName,
                        ProjectID,
                        Scale,
                        Total,
                        TotalWithVAT,
                        TotalPC,
                        TotalWithVATPC,
                        VAT,
                        VATPC,
                        Advance,
                        VAT2,
                        ContractNumber,
                        ContractDate,
                        ContractSubject,
                        TotalCurrency,
                        TotalWithVATCurrency,
                        VATCurrency,
                        SupplierAccount,
                        SupplierAccountID,
                        CustomerAccount,
                        CustomerAccountID,
                        StatementNumber,
                        StatementDate,
                        SupplierCode,
                        CustomerCode,
                        ProjectNumerationCode,
                        CurrencyNumericCode,
                        SupplierBankName,
                        SupplierBankCity,
                        SupplierBankAddress,
                        SupplierBankCode,
                        SupplierCAccount,
                        SupplierSBankName,
                        SupplierSBankAddress,
                        SupplierSAccount,
                        SupplierSWIFT,
                        SupplierSSWIFT,
                        CustomerBankName,
                        CustomerBankCity,
                        CustomerBankAddress,
                        CustomerBankCode,
                        CustomerCAccount,
                        CustomerSBankName,
                        CustomerSAccount,
                        CustomerSBankAddress,
                        CustomerSWIFT,
                        CustomerSSWIFT,
                        ProjectLanguage};
                // Conversion and length failures behave as in the first overload. The Guid column
                // is the only one not taken from the arguments.
                rowFactureRow.ItemArray = columnValuesArray;
                // Constraint checks run here just as in the other overload. If Guid belongs to a
                // unique key, two rows that both take the same default value would collide at this
                // point.
                this.Rows.Add(rowFactureRow);
                // As before, the caller receives the live row that is now in the table.
                return rowFactureRow;
            }
            
            /// <summary>
            /// Returns the row whose primary key equals ID, or null when no row matches. The
            /// table's primary key must consist of exactly one column. A table with no primary key
            /// makes the lookup throw rather than return null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FactureRow FindByID(int ID) {
                // Rows.Find compares the one-element key array against the primary key columns
                // through the table's key index. It is not a scan of the ID column by name, so the
                // result depends on which column is set as the key.
                return ((FactureRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            /// <summary>
            /// Copies the table's structure without its rows. The result's column fields are then
            /// rebound so that they refer to the copy's own columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                // base.Clone builds the new table through CreateInstance and then copies the
                // schema into it. That is why the cast to FactureDataTable holds here.
                FactureDataTable cln = ((FactureDataTable)(base.Clone()));
                // Without this call, the copy's column fields would not refer to the columns just
                // copied into it. Code reading those fields on the clone would then see unset
                // values or columns that belong to the original table.
                cln.InitVars();
                // The clone is returned as a plain DataTable to match the base signature; callers
                // cast it back to FactureDataTable to use its typed members.
                return cln;
            }
            
            /// <summary>
            /// DataTable's copying machinery calls this to get an empty instance of the derived
            /// type. Returning a plain DataTable here would break the cast in Clone.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                // The new instance gets its columns from the schema copy that follows, not from
                // this line. The column fields are only usable after InitVars has run on it.
                return new FactureDataTable();
            }
            
            /// <summary>
            /// Caches each column object by its exact column name into its field. This must run
            /// after the columns exist in Columns. Running it again is harmless, because each
            /// assignment simply reads the current collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                // The string indexer on Columns returns null for a name it does not find, without
                // throwing. A renamed or missing column therefore leaves its field null, and the
                // failure only shows up later, when that field is used.
                this.columnClass = base.Columns["Class"];
                this.columnID = base.Columns["ID"];
                this.columnState = base.Columns["State"];
                this.columnFlag = base.Columns["Flag"];
                this.columnFileAs = base.Columns["FileAs"];
                this.columnDate = base.Columns["Date"];
                this.columnNumber = base.Columns["Number"];
                this.columnSupplierCompanyID = base.Columns["SupplierCompanyID"];
                this.columnSupplierCompanyLegalName = base.Columns["SupplierCompanyLegalName"];
                this.columnSupplierExecutiveEmployeeID = base.Columns["SupplierExecutiveEmployeeID"];
                this.columnSupplierAccountantEmployeeID = base.Columns["SupplierAccountantEmployeeID"];
                this.columnExecutiveName = base.Columns["ExecutiveName"];
                this.columnAccountantName = base.Columns["AccountantName"];
                this.columnSupplierAddress = base.Columns["SupplierAddress"];
                this.columnSupplierINN = base.Columns["SupplierINN"];
                this.columnSupplierKPP = base.Columns["SupplierKPP"];
                this.columnCustomerCompanyID = base.Columns["CustomerCompanyID"];
                this.columnCustomerExecutiveEmployeeID = base.Columns["CustomerExecutiveEmployeeID"];
                this.columnCustomerAccountantEmployeeID = base.Columns["CustomerAccountantEmployeeID"];
                this.columnCustomerAddress = base.Columns["CustomerAddress"];
                this.columnCustomerINN = base.Columns["CustomerINN"];
                this.columnCustomerKPP = base.Columns["CustomerKPP"];
                this.columnSender = base.Columns["Sender"];
                this.columnRecipient = base.Columns["Recipient"];
                this.columnDocumentNumber = base.Columns["DocumentNumber"];
                this.columnDocumentDate = base.Columns["DocumentDate"];
                this.columnCreated = base.Columns["Created"];
                this.columnCreatedBy = base.Columns["CreatedBy"];
                this.columnModified = base.Columns["Modified"];
                this.columnModifiedBy = base.Columns["ModifiedBy"];
                this.columnComments = base.Columns["Comments"];
                // Timestamp holds a byte array and Guid holds the value that the second
                // AddFactureRow overload leaves to the column default. Both are looked up here
                // like every other column.
                this.columnTimestamp = base.Columns["Timestamp"];
                this.columnGuid = base.Columns["Guid"];
                this.columnCurrencyCode = base.Columns["CurrencyCode"];
                this.columnCurrencyRate = base.Columns["CurrencyRate"];
                this.columnCurrencyName = base.Columns["CurrencyName"];
                this.columnProjectID = base.Columns["ProjectID"];
                this.columnScale = base.Columns["Scale"];
                this.columnTotal = base.Columns["Total"];
                this.columnTotalWithVAT = base.Columns["TotalWithVAT"];
                this.columnTotalPC = base.Columns["TotalPC"];
                this.columnTotalWithVATPC = base.Columns["TotalWithVATPC"];
                this.columnVAT = base.Columns["VAT"];
                this.columnVATPC = base.Columns["VATPC"];
                this.columnAdvance = base.Columns["Advance"];
                this.columnVAT2 = base.Columns["VAT2"];
                this.columnContractNumber = base.Columns["ContractNumber"];
                this.columnContractDate = base.Columns["ContractDate"];
                this.columnContractSubject = base.Columns["ContractSubject"];
                this.columnTotalCurrency = base.Columns["TotalCurrency"];
                this.columnTotalWithVATCurrency = base.Columns["TotalWithVATCurrency"];
                this.columnVATCurrency = base.Columns["VATCurrency"];
                this.columnSupplierAccount = base.Columns["SupplierAccount"];
                this.columnSupplierAccountID = base.Columns["SupplierAccountID"];
                this.columnCustomerAccount = base.Columns["CustomerAccount"];
                this.columnCustomerAccountID = base.Columns["CustomerAccountID"];
                this.columnStatementNumber = base.Columns["StatementNumber"];
                this.columnStatementDate = base.Columns["StatementDate"];
                this.columnSupplierCode = base.Columns["SupplierCode"];
                this.columnCustomerCode = base.Columns["CustomerCode"];
                this.columnProjectNumerationCode = base.Columns["ProjectNumerationCode"];
                this.columnCurrencyNumericCode = base.Columns["CurrencyNumericCode"];
                this.columnSupplierBankName = base.Columns["SupplierBankName"];
                this.columnSupplierBankCity = base.Columns["SupplierBankCity"];
                this.columnSupplierBankAddress = base.Columns["SupplierBankAddress"];
                this.columnSupplierBankCode = base.Columns["SupplierBankCode"];
                this.columnSupplierCAccount = base.Columns["SupplierCAccount"];
                this.columnSupplierSBankName = base.Columns["SupplierSBankName"];
                this.columnSupplierSBankAddress = base.Columns["SupplierSBankAddress"];
                this.columnSupplierSAccount = base.Columns["SupplierSAccount"];
                this.columnSupplierSWIFT = base.Columns["SupplierSWIFT"];
                this.columnSupplierSSWIFT = base.Columns["SupplierSSWIFT"];
                this.columnCustomerBankName = base.Columns["CustomerBankName"];
                this.columnCustomerBankCity = base.Columns["CustomerBankCity"];
                this.columnCustomerBankAddress = base.Columns["CustomerBankAddress"];
                this.columnCustomerBankCode = base.Columns["CustomerBankCode"];
                this.columnCustomerCAccount = base.Columns["CustomerCAccount"];
                this.columnCustomerSBankName = base.Columns["CustomerSBankName"];
                this.columnCustomerSAccount = base.Columns["CustomerSAccount"];
                this.columnCustomerSBankAddress = base.Columns["CustomerSBankAddress"];
                this.columnCustomerSWIFT = base.Columns["CustomerSWIFT"];
                this.columnCustomerSSWIFT = base.Columns["CustomerSSWIFT"];
                // ProjectLanguage is the last column in this list and the last element of both
                // AddFactureRow arrays. A new column added after it must also be appended in all
                // three places, in the same position.
                this.columnProjectLanguage = base.Columns["ProjectLanguage"];
            }
        }
    }
}
#pragma warning restore 1591
