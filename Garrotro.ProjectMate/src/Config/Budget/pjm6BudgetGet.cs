/*
 * Defines a typed DataSet whose nested BudgetDataTable holds budget rows, each with one column per
 * field from ID through Period. Rows are added either by passing an existing BudgetRow or through
 * two AddBudgetRow overloads that take every field as an argument. Those overloads create a
 * detached row with NewRow, fill it from an object array whose order must match the column order,
 * and then attach it with Rows.Add. FindByID looks rows up by the table's primary key. Clone and
 * CreateInstance build copies of the table, and InitVars then points the typed column fields at
 * the columns the copy actually holds.
 */
namespace Garrotro.ProjectMate.Config.Budget {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("pjm6BudgetGet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class pjm6BudgetGet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class BudgetDataTable : global::System.Data.TypedTableBase<BudgetRow> {
            /// <summary>
            /// Because this is a field-like event, it stays null until a handler is attached, so
            /// any code that raises it has to check for null first; the attributes above make the
            /// debugger step over this member.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event BudgetRowChangeEventHandler BudgetRowDeleted;

            /// <summary>
            /// Attaches a row the caller has already built, normally one from this table's NewRow
            /// and then filled in through its typed properties, instead of passing every field as
            /// an argument.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddBudgetRow(BudgetRow row) {
                // DataRowCollection.Add throws if the row already belongs to this table or to
                // another one. Constraint checks, such as primary-key uniqueness, are run here, so
                // a duplicate key fails at this point and not when the row was built.
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Creates, fills and attaches a row in one call, taking a value for every column
            /// including Guid. Each argument ends up in the column at the same position as its
            /// place in the object array below. Callers get back the attached row and can keep
            /// editing it through its typed properties.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public BudgetRow AddBudgetRow(int ID, short Class, int State, byte Flag, string FileAs, short DocumentClass, int DocumentID, string CurrencyCode, int BudgetTypeID, System.DateTime StartDate, System.DateTime EndDate, int WarningFlagID, string WarningMessage, int WarningType, bool UseWorkPlanning, bool UseExpensePlanning, decimal WorkBudgetBottom, decimal WorkBudgetHigh, bool WorkBudgetBottomEqualsPlan, bool WorkBudgetHighEqualsPlan, decimal ExpenseBudgetBottom, decimal ExpenseBudgetHigh, bool ExpenseBudgetBottomEqualsPlan, bool ExpenseBudgetHighEqualsPlan, System.DateTime LastCalculationDate, string CalculationDuration, System.DateTime NextCalculationDate, bool ReminderState, int SupervisorEmployeeID, int CalculatedEmployeeID, int CalculateBudgetPatternID, decimal VATRate, bool VATIsIncluded, int DiscountTypeWork, bool DiscountViewWork, decimal DiscountPercentWork, decimal DiscountTotalWork, int DiscountTypeExpense, bool DiscountViewExpense, decimal DiscountPercentExpense, decimal DiscountTotalExpense, bool PlanningActivityForWork, bool PlanningEmployeeForWork, bool PlanningQualificationForWork, bool PlanningRateForWork, bool PlanningDateForWork, bool PlanningExpenseTypeForExpense, bool PlanningEmployeeForExpense, bool PlanningPriceForExpense, bool PlanningDateForExpense, int TimeEntryAccount, bool TimeEntrySendingForApprovalAccount, int TimeEntryActualTotalsAccount, bool ExpenseSendingForApprovalAccount, int ExpenseAccount, decimal PlannedManHour, decimal PlannedManHourWithSub, decimal ActualManHour, decimal ActualManHourWithSub, decimal TotalPlannedManHour, decimal TotalPlannedManHourWithSub, decimal DiscountTotalPlannedManHour, decimal DiscountTotalPlannedManHourWithSub, decimal TotalWDPlannedManHour, decimal TotalWDPlannedManHourWithSub, decimal VATWDPlannedManHour, decimal VATWDPlannedManHourWithSub, decimal TotalWithVATPCWDPlannedManHour, decimal TotalWithVATPCWDPlannedManHourWithSub, decimal TotalActualManHour, decimal TotalActualManHourWithSub, decimal DiscountTotalActualManHour, decimal DiscountTotalActualManHourWithSub, decimal TotalWDActualManHour, decimal TotalWDActualManHourWithSub, decimal VATWDActualManHour, decimal VATWDActualManHourWithSub, decimal TotalWithVATPCWDActualManHour, decimal TotalWithVATPCWDActualManHourWithSub, decimal TotalPlannedExpense, decimal TotalPlannedExpenseWithSub, decimal DiscountTotalPlannedExpense, decimal DiscountTotalPlannedExpenseWithSub, decimal TotalWDPlannedExpense, decimal TotalWDPlannedExpenseWithSub, decimal VATWDPlannedExpense, decimal VATWDPlannedExpenseWithSub, decimal TotalWithVATPCWDPlannedExpense, decimal TotalWithVATPCWDPlannedExpenseWithSub, decimal TotalActualExpense, decimal TotalActualExpenseWithSub, decimal DiscountTotalActualExpense, decimal DiscountTotalActualExpenseWithSub, decimal TotalWDActualExpense, decimal TotalWDActualExpenseWithSub, decimal VATWDActualExpense, decimal VATWDActualExpenseWithSub, decimal TotalWithVATPCWDActualExpense, decimal TotalWithVATPCWDActualExpenseWithSub, System.Guid Guid, string Comments, System.DateTime Created, int CreatedBy, System.DateTime Modified, int ModifiedBy, byte[] Timestamp, string Period) {
                // NewRow gives a detached row that already has this table's schema and column
                // defaults. The cast works only because the table hands out BudgetRow instances,
                // so if that ever changes it fails with InvalidCastException.
                BudgetRow rowBudgetRow = ((BudgetRow)(this.NewRow()));
                // Values go into columns by position, not by name: element 0 goes to column
                // ordinal 0, element 1 to ordinal 1, and so on. If the table's columns are ever
                // reordered, added or removed, this array has to change in step, or values will
                // land in the wrong columns or fail type conversion.
                object[] columnValuesArray = new object[] {
                        ID,
                        Class,
                        State,
                        Flag,
                        FileAs,
                        DocumentClass,
                        DocumentID,
                        CurrencyCode,
                        BudgetTypeID,
                        StartDate,
                        EndDate,
                        WarningFlagID,
                        WarningMessage,
                        WarningType,
                        UseWorkPlanning,
                        UseExpensePlanning,
                        WorkBudgetBottom,
                        WorkBudgetHigh,
                        WorkBudgetBottomEqualsPlan,
                        WorkBudgetHighEqualsPlan,
                        ExpenseBudgetBottom,
                        ExpenseBudgetHigh,
                        ExpenseBudgetBottomEqualsPlan,
                        ExpenseBudgetHighEqualsPlan,
                        LastCalculationDate,
                        CalculationDuration,
                        NextCalculationDate,
                        ReminderState,
                        SupervisorEmployeeID,
                        CalculatedEmployeeID,
                        CalculateBudgetPatternID,
                        VATRate,
                        VATIsIncluded,
                        DiscountTypeWork,
                        DiscountViewWork,
                        DiscountPercentWork,
                        DiscountTotalWork,
                        DiscountTypeExpense,
                        DiscountViewExpense,
                        DiscountPercentExpense,
                        DiscountTotalExpense,
                        PlanningActivityForWork,
                        PlanningEmployeeForWork,
                        PlanningQualificationForWork,
                        PlanningRateForWork,
                        PlanningDateForWork,
                        PlanningExpenseTypeForExpense,
                        PlanningEmployeeForExpense,
                        PlanningPriceForExpense,
                        PlanningDateForExpense,
                        TimeEntryAccount,
                        TimeEntrySendingForApprovalAccount,
                        TimeEntryActualTotalsAccount,
                        ExpenseSendingForApprovalAccount,
                        ExpenseAccount,
                        PlannedManHour,
                        PlannedManHourWithSub,
                        ActualManHour,
                        ActualManHourWithSub,
                        TotalPlannedManHour,
                        TotalPlannedManHourWithSub,
                        DiscountTotalPlannedManHour,
                        DiscountTotalPlannedManHourWithSub,
                        TotalWDPlannedManHour,
                        TotalWDPlannedManHourWithSub,
                        VATWDPlannedManHour,
                        VATWDPlannedManHourWithSub,
                        TotalWithVATPCWDPlannedManHour,
                        TotalWithVATPCWDPlannedManHourWithSub,
                        TotalActualManHour,
                        TotalActualManHourWithSub,
                        DiscountTotalActualManHour,
                        DiscountTotalActualManHourWithSub,
                        TotalWDActualManHour,
                        TotalWDActualManHourWithSub,
                        VATWDActualManHour,
                        VATWDActualManHourWithSub,
                        TotalWithVATPCWDActualManHour,
                        TotalWithVATPCWDActualManHourWithSub,
                        TotalPlannedExpense,
                        TotalPlannedExpenseWithSub,
                        DiscountTotalPlannedExpense,
                        DiscountTotalPlannedExpenseWithSub,
                        TotalWDPlannedExpense,
                        TotalWDPlannedExpenseWithSub,
                        VATWDPlannedExpense,
                        VATWDPlannedExpenseWithSub,
                        TotalWithVATPCWDPlannedExpense,
                        TotalWithVATPCWDPlannedExpenseWithSub,
                        TotalActualExpense,
                        TotalActualExpenseWithSub,
                        DiscountTotalActualExpense,
                        DiscountTotalActualExpenseWithSub,
                        TotalWDActualExpense,
                        TotalWDActualExpenseWithSub,
                        VATWDActualExpense,
                        VATWDActualExpenseWithSub,
                        TotalWithVATPCWDActualExpense,
                        TotalWithVATPCWDActualExpenseWithSub,
                        Guid,
                        Comments,
                        Created,
                        CreatedBy,
                        Modified,
                        ModifiedBy,
                        Timestamp,
                        Period};
                // Setting ItemArray converts each element to its column's DataType. If an element
                // cannot be converted, or the array is longer than the column list, an exception
                // is thrown and the row is never added. Setting the values before the row is
                // attached means the checks in Rows.Add see a complete row.
                rowBudgetRow.ItemArray = columnValuesArray;
                // Attaching the row gives it the Added state, so the DataSet's change tracking
                // will treat it as a new record. A failed key or constraint check throws here and
                // leaves the table without the row.
                this.Rows.Add(rowBudgetRow);
                // The same instance that was filled is returned, now attached to this table, so
                // later edits through it are tracked as changes to an added row.
                return rowBudgetRow;
            }

            /// <summary>
            /// Identical to the overload above except that it takes no Guid argument. Callers who
            /// want the Guid column left at the value a new row starts with use this one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public BudgetRow AddBudgetRow(int ID, short Class, int State, byte Flag, string FileAs, short DocumentClass, int DocumentID, string CurrencyCode, int BudgetTypeID, System.DateTime StartDate, System.DateTime EndDate, int WarningFlagID, string WarningMessage, int WarningType, bool UseWorkPlanning, bool UseExpensePlanning, decimal WorkBudgetBottom, decimal WorkBudgetHigh, bool WorkBudgetBottomEqualsPlan, bool WorkBudgetHighEqualsPlan, decimal ExpenseBudgetBottom, decimal ExpenseBudgetHigh, bool ExpenseBudgetBottomEqualsPlan, bool ExpenseBudgetHighEqualsPlan, System.DateTime LastCalculationDate, string CalculationDuration, System.DateTime NextCalculationDate, bool ReminderState, int SupervisorEmployeeID, int CalculatedEmployeeID, int CalculateBudgetPatternID, decimal VATRate, bool VATIsIncluded, int DiscountTypeWork, bool DiscountViewWork, decimal DiscountPercentWork, decimal DiscountTotalWork, int DiscountTypeExpense, bool DiscountViewExpense, decimal DiscountPercentExpense, decimal DiscountTotalExpense, bool PlanningActivityForWork, bool PlanningEmployeeForWork, bool PlanningQualificationForWork, bool PlanningRateForWork, bool PlanningDateForWork, bool PlanningExpenseTypeForExpense, bool PlanningEmployeeForExpense, bool PlanningPriceForExpense, bool PlanningDateForExpense, int TimeEntryAccount, bool TimeEntrySendingForApprovalAccount, int TimeEntryActualTotalsAccount, bool ExpenseSendingForApprovalAccount, int ExpenseAccount, decimal PlannedManHour, decimal PlannedManHourWithSub, decimal ActualManHour, decimal ActualManHourWithSub, decimal TotalPlannedManHour, decimal TotalPlannedManHourWithSub, decimal DiscountTotalPlannedManHour, decimal DiscountTotalPlannedManHourWithSub, decimal TotalWDPlannedManHour, decimal TotalWDPlannedManHourWithSub, decimal VATWDPlannedManHour, decimal VATWDPlannedManHourWithSub, decimal TotalWithVATPCWDPlannedManHour, decimal TotalWithVATPCWDPlannedManHourWithSub, decimal TotalActualManHour, decimal TotalActualManHourWithSub, decimal DiscountTotalActualManHour, decimal DiscountTotalActualManHourWithSub, decimal TotalWDActualManHour, decimal TotalWDActualManHourWithSub, decimal VATWDActualManHour, decimal VATWDActualManHourWithSub, decimal TotalWithVATPCWDActualManHour, decimal TotalWithVATPCWDActualManHourWithSub, decimal TotalPlannedExpense, decimal TotalPlannedExpenseWithSub, decimal DiscountTotalPlannedExpense, decimal DiscountTotalPlannedExpenseWithSub, decimal TotalWDPlannedExpense, decimal TotalWDPlannedExpenseWithSub, decimal VATWDPlannedExpense, decimal VATWDPlannedExpenseWithSub, decimal TotalWithVATPCWDPlannedExpense, decimal TotalWithVATPCWDPlannedExpenseWithSub, decimal TotalActualExpense, decimal TotalActualExpenseWithSub, decimal DiscountTotalActualExpense, decimal DiscountTotalActualExpenseWithSub, decimal TotalWDActualExpense, decimal TotalWDActualExpenseWithSub, decimal VATWDActualExpense, decimal VATWDActualExpenseWithSub, decimal TotalWithVATPCWDActualExpense, decimal TotalWithVATPCWDActualExpenseWithSub, string Comments, System.DateTime Created, int CreatedBy, System.DateTime Modified, int ModifiedBy, byte[] Timestamp, string Period) {
                // As in the first overload, the row comes from this table's NewRow, so it starts
                // out with the column defaults and the typed row class.
                BudgetRow rowBudgetRow = ((BudgetRow)(this.NewRow()));
                // The order matches the first overload exactly, except that a literal null takes
                // the Guid position. ItemArray treats a null element as no value supplied, so the
                // Guid column keeps whatever NewRow put there, while every other column gets its
                // argument.
                object[] columnValuesArray = new object[] {
                        ID,
                        Class,
                        State,
                        Flag,
                        FileAs,
                        DocumentClass,
                        DocumentID,
                        CurrencyCode,
                        BudgetTypeID,
                        StartDate,
                        EndDate,
                        WarningFlagID,
                        WarningMessage,
                        WarningType,
                        UseWorkPlanning,
                        UseExpensePlanning,
                        WorkBudgetBottom,
                        WorkBudgetHigh,
                        WorkBudgetBottomEqualsPlan,
                        WorkBudgetHighEqualsPlan,
                        ExpenseBudgetBottom,
                        ExpenseBudgetHigh,
                        ExpenseBudgetBottomEqualsPlan,
                        ExpenseBudgetHighEqualsPlan,
                        LastCalculationDate,
                        CalculationDuration,
                        NextCalculationDate,
                        ReminderState,
                        SupervisorEmployeeID,
                        CalculatedEmployeeID,
                        CalculateBudgetPatternID,
                        VATRate,
                        VATIsIncluded,
                        DiscountTypeWork,
                        DiscountViewWork,
                        DiscountPercentWork,
                        DiscountTotalWork,
                        DiscountTypeExpense,
                        DiscountViewExpense,
                        DiscountPercentExpense,
                        DiscountTotalExpense,
                        PlanningActivityForWork,
                        PlanningEmployeeForWork,
                        PlanningQualificationForWork,
                        PlanningRateForWork,
                        PlanningDateForWork,
                        PlanningExpenseTypeForExpense,
                        PlanningEmployeeForExpense,
                        PlanningPriceForExpense,
                        PlanningDateForExpense,
                        TimeEntryAccount,
                        TimeEntrySendingForApprovalAccount,
                        TimeEntryActualTotalsAccount,
                        ExpenseSendingForApprovalAccount,
                        ExpenseAccount,
                        PlannedManHour,
                        PlannedManHourWithSub,
                        ActualManHour,
                        ActualManHourWithSub,
                        TotalPlannedManHour,
                        TotalPlannedManHourWithSub,
                        DiscountTotalPlannedManHour,
                        DiscountTotalPlannedManHourWithSub,
                        TotalWDPlannedManHour,
                        TotalWDPlannedManHourWithSub,
                        VATWDPlannedManHour,
                        VATWDPlannedManHourWithSub,
                        TotalWithVATPCWDPlannedManHour,
                        TotalWithVATPCWDPlannedManHourWithSub,
                        TotalActualManHour,
                        TotalActualManHourWithSub,
                        DiscountTotalActualManHour,
                        DiscountTotalActualManHourWithSub,
                        TotalWDActualManHour,
                        TotalWDActualManHourWithSub,
                        VATWDActualManHour,
                        VATWDActualManHourWithSub,
                        TotalWithVATPCWDActualManHour,
                        TotalWithVATPCWDActualManHourWithSub,
                        TotalPlannedExpense,
                        TotalPlannedExpenseWithSub,
                        DiscountTotalPlannedExpense,
                        DiscountTotalPlannedExpenseWithSub,
                        TotalWDPlannedExpense,
                        TotalWDPlannedExpenseWithSub,
                        VATWDPlannedExpense,
                        VATWDPlannedExpenseWithSub,
                        TotalWithVATPCWDPlannedExpense,
                        TotalWithVATPCWDPlannedExpenseWithSub,
                        TotalActualExpense,
                        TotalActualExpenseWithSub,
                        DiscountTotalActualExpense,
                        DiscountTotalActualExpenseWithSub,
                        TotalWDActualExpense,
                        TotalWDActualExpenseWithSub,
                        VATWDActualExpense,
                        VATWDActualExpenseWithSub,
                        TotalWithVATPCWDActualExpense,
                        TotalWithVATPCWDActualExpenseWithSub,
                        null,
                        Comments,
                        Created,
                        CreatedBy,
                        Modified,
                        ModifiedBy,
                        Timestamp,
                        Period};
                // Conversion and length rules are the same as for the first overload; the null
                // element is skipped, not converted, so it cannot fail on a non-nullable Guid
                // type.
                rowBudgetRow.ItemArray = columnValuesArray;
                // If the Guid column has constraints (unique or not-null) and the value NewRow
                // gave it breaks them, this call throws while constraints are enforced and the row
                // stays out.
                this.Rows.Add(rowBudgetRow);
                // Returns the attached row, so a caller can still set its Guid through the typed
                // property after this overload has left it at its starting value.
                return rowBudgetRow;
            }
            
            /// <summary>
            /// Looks up a row by the ID value through the table's primary key. It returns null when
            /// no row has that key, so callers must check the result before using it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public BudgetRow FindByID(int ID) {
                // For example, FindByID(42) wraps 42 in a one-element key array and passes it to
                // Rows.Find. That array must match the primary key's column count and types. Find
                // throws MissingPrimaryKeyException if the table has no primary key, and throws if
                // the key has more than one column.
                return ((BudgetRow)(this.Rows.Find(new object[] {
                            ID})));
            }

            /// <summary>
            /// Copies the table's structure (columns and constraints) but no rows, and gives back
            /// an instance of this typed class rather than a plain DataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                // base.Clone builds the new instance through CreateInstance below, which is why
                // the cast to BudgetDataTable holds. If CreateInstance returned some other type,
                // this cast would throw.
                BudgetDataTable cln = ((BudgetDataTable)(base.Clone()));
                // Without this call the clone's typed column fields would not refer to the clone's
                // own columns, and the typed accessors on the copy would not read from its
                // columns.
                cln.InitVars();
                // The clone is detached from any DataSet and holds no rows; callers add it to a
                // DataSet or fill it as needed.
                return cln;
            }
            
            /// <summary>
            /// DataTable calls this override whenever it needs a fresh table of the same kind, as
            /// in Clone above, so copies keep the typed class and its typed members.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                // The new instance holds no rows of this table; Clone then adds the copied
                // structure and rebinds the column fields through InitVars.
                return new BudgetDataTable();
            }
            
            /// <summary>
            /// Refreshes every cached column field by looking up the column with the same name in
            /// this table's Columns collection. It must run after the columns exist and again
            /// whenever the table object is rebuilt, as Clone does, so the typed properties read
            /// the right columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                // The DataColumnCollection string indexer returns null when no column has the
                // given name, so a missing or renamed column leaves its field null instead of
                // throwing here. The failure then shows up later, the first time that field is
                // used.
                this.columnID = base.Columns["ID"];
                this.columnClass = base.Columns["Class"];
                this.columnState = base.Columns["State"];
                this.columnFlag = base.Columns["Flag"];
                this.columnFileAs = base.Columns["FileAs"];
                this.columnDocumentClass = base.Columns["DocumentClass"];
                this.columnDocumentID = base.Columns["DocumentID"];
                this.columnCurrencyCode = base.Columns["CurrencyCode"];
                this.columnBudgetTypeID = base.Columns["BudgetTypeID"];
                this.columnStartDate = base.Columns["StartDate"];
                this.columnEndDate = base.Columns["EndDate"];
                this.columnWarningFlagID = base.Columns["WarningFlagID"];
                this.columnWarningMessage = base.Columns["WarningMessage"];
                this.columnWarningType = base.Columns["WarningType"];
                this.columnUseWorkPlanning = base.Columns["UseWorkPlanning"];
                this.columnUseExpensePlanning = base.Columns["UseExpensePlanning"];
                // The work-budget bounds and their EqualsPlan flags are looked up just like the
                // identity and warning fields. Each field depends only on its own column name, so
                // the order of these lines does not matter.
                this.columnWorkBudgetBottom = base.Columns["WorkBudgetBottom"];
                this.columnWorkBudgetHigh = base.Columns["WorkBudgetHigh"];
                this.columnWorkBudgetBottomEqualsPlan = base.Columns["WorkBudgetBottomEqualsPlan"];
                this.columnWorkBudgetHighEqualsPlan = base.Columns["WorkBudgetHighEqualsPlan"];
                this.columnExpenseBudgetBottom = base.Columns["ExpenseBudgetBottom"];
                this.columnExpenseBudgetHigh = base.Columns["ExpenseBudgetHigh"];
                this.columnExpenseBudgetBottomEqualsPlan = base.Columns["ExpenseBudgetBottomEqualsPlan"];
                this.columnExpenseBudgetHighEqualsPlan = base.Columns["ExpenseBudgetHighEqualsPlan"];
                this.columnLastCalculationDate = base.Columns["LastCalculationDate"];
                this.columnCalculationDuration = base.Columns["CalculationDuration"];
                this.columnNextCalculationDate = base.Columns["NextCalculationDate"];
                this.columnReminderState = base.Columns["ReminderState"];
                this.columnSupervisorEmployeeID = base.Columns["SupervisorEmployeeID"];
                this.columnCalculatedEmployeeID = base.Columns["CalculatedEmployeeID"];
                this.columnCalculateBudgetPatternID = base.Columns["CalculateBudgetPatternID"];
                this.columnVATRate = base.Columns["VATRate"];
                this.columnVATIsIncluded = base.Columns["VATIsIncluded"];
                this.columnDiscountTypeWork = base.Columns["DiscountTypeWork"];
                this.columnDiscountViewWork = base.Columns["DiscountViewWork"];
                this.columnDiscountPercentWork = base.Columns["DiscountPercentWork"];
                this.columnDiscountTotalWork = base.Columns["DiscountTotalWork"];
                // Discount fields are rebound in two parallel groups, one for work and one for
                // expense. Keep the two groups' names in step with the column names, because a
                // mismatch in either group only leaves that one field null.
                this.columnDiscountTypeExpense = base.Columns["DiscountTypeExpense"];
                this.columnDiscountViewExpense = base.Columns["DiscountViewExpense"];
                this.columnDiscountPercentExpense = base.Columns["DiscountPercentExpense"];
                this.columnDiscountTotalExpense = base.Columns["DiscountTotalExpense"];
                this.columnPlanningActivityForWork = base.Columns["PlanningActivityForWork"];
                this.columnPlanningEmployeeForWork = base.Columns["PlanningEmployeeForWork"];
                this.columnPlanningQualificationForWork = base.Columns["PlanningQualificationForWork"];
                this.columnPlanningRateForWork = base.Columns["PlanningRateForWork"];
                this.columnPlanningDateForWork = base.Columns["PlanningDateForWork"];
                this.columnPlanningExpenseTypeForExpense = base.Columns["PlanningExpenseTypeForExpense"];
                this.columnPlanningEmployeeForExpense = base.Columns["PlanningEmployeeForExpense"];
                this.columnPlanningPriceForExpense = base.Columns["PlanningPriceForExpense"];
                this.columnPlanningDateForExpense = base.Columns["PlanningDateForExpense"];
                this.columnTimeEntryAccount = base.Columns["TimeEntryAccount"];
                this.columnTimeEntrySendingForApprovalAccount = base.Columns["TimeEntrySendingForApprovalAccount"];
                this.columnTimeEntryActualTotalsAccount = base.Columns["TimeEntryActualTotalsAccount"];
                this.columnExpenseSendingForApprovalAccount = base.Columns["ExpenseSendingForApprovalAccount"];
                this.columnExpenseAccount = base.Columns["ExpenseAccount"];
                // From here on, the man-hour totals come in pairs: each value has a WithSub
                // variant held in its own column. Both halves of a pair need their own lookup, so
                // renaming one column means changing its matching line here as well.
                this.columnPlannedManHour = base.Columns["PlannedManHour"];
                this.columnPlannedManHourWithSub = base.Columns["PlannedManHourWithSub"];
                this.columnActualManHour = base.Columns["ActualManHour"];
                this.columnActualManHourWithSub = base.Columns["ActualManHourWithSub"];
                this.columnTotalPlannedManHour = base.Columns["TotalPlannedManHour"];
                this.columnTotalPlannedManHourWithSub = base.Columns["TotalPlannedManHourWithSub"];
                this.columnDiscountTotalPlannedManHour = base.Columns["DiscountTotalPlannedManHour"];
                this.columnDiscountTotalPlannedManHourWithSub = base.Columns["DiscountTotalPlannedManHourWithSub"];
                this.columnTotalWDPlannedManHour = base.Columns["TotalWDPlannedManHour"];
                this.columnTotalWDPlannedManHourWithSub = base.Columns["TotalWDPlannedManHourWithSub"];
                this.columnVATWDPlannedManHour = base.Columns["VATWDPlannedManHour"];
                this.columnVATWDPlannedManHourWithSub = base.Columns["VATWDPlannedManHourWithSub"];
                this.columnTotalWithVATPCWDPlannedManHour = base.Columns["TotalWithVATPCWDPlannedManHour"];
                this.columnTotalWithVATPCWDPlannedManHourWithSub = base.Columns["TotalWithVATPCWDPlannedManHourWithSub"];
                this.columnTotalActualManHour = base.Columns["TotalActualManHour"];
                this.columnTotalActualManHourWithSub = base.Columns["TotalActualManHourWithSub"];
                this.columnDiscountTotalActualManHour = base.Columns["DiscountTotalActualManHour"];
                this.columnDiscountTotalActualManHourWithSub = base.Columns["DiscountTotalActualManHourWithSub"];
                this.columnTotalWDActualManHour = base.Columns["TotalWDActualManHour"];
                this.columnTotalWDActualManHourWithSub = base.Columns["TotalWDActualManHourWithSub"];
                this.columnVATWDActualManHour = base.Columns["VATWDActualManHour"];
                this.columnVATWDActualManHourWithSub = base.Columns["VATWDActualManHourWithSub"];
                this.columnTotalWithVATPCWDActualManHour = base.Columns["TotalWithVATPCWDActualManHour"];
                this.columnTotalWithVATPCWDActualManHourWithSub = base.Columns["TotalWithVATPCWDActualManHourWithSub"];
                // The expense totals follow the same planned and actual pattern with WithSub pairs
                // as the man-hour block above. Each name here must match the column name exactly
                // as the table declares it.
                this.columnTotalPlannedExpense = base.Columns["TotalPlannedExpense"];
                this.columnTotalPlannedExpenseWithSub = base.Columns["TotalPlannedExpenseWithSub"];
                this.columnDiscountTotalPlannedExpense = base.Columns["DiscountTotalPlannedExpense"];
                this.columnDiscountTotalPlannedExpenseWithSub = base.Columns["DiscountTotalPlannedExpenseWithSub"];
                this.columnTotalWDPlannedExpense = base.Columns["TotalWDPlannedExpense"];
                this.columnTotalWDPlannedExpenseWithSub = base.Columns["TotalWDPlannedExpenseWithSub"];
                this.columnVATWDPlannedExpense = base.Columns["VATWDPlannedExpense"];
                this.columnVATWDPlannedExpenseWithSub = base.Columns["VATWDPlannedExpenseWithSub"];
                this.columnTotalWithVATPCWDPlannedExpense = base.Columns["TotalWithVATPCWDPlannedExpense"];
                this.columnTotalWithVATPCWDPlannedExpenseWithSub = base.Columns["TotalWithVATPCWDPlannedExpenseWithSub"];
                this.columnTotalActualExpense = base.Columns["TotalActualExpense"];
                this.columnTotalActualExpenseWithSub = base.Columns["TotalActualExpenseWithSub"];
                this.columnDiscountTotalActualExpense = base.Columns["DiscountTotalActualExpense"];
                this.columnDiscountTotalActualExpenseWithSub = base.Columns["DiscountTotalActualExpenseWithSub"];
                this.columnTotalWDActualExpense = base.Columns["TotalWDActualExpense"];
                this.columnTotalWDActualExpenseWithSub = base.Columns["TotalWDActualExpenseWithSub"];
                this.columnVATWDActualExpense = base.Columns["VATWDActualExpense"];
                this.columnVATWDActualExpenseWithSub = base.Columns["VATWDActualExpenseWithSub"];
                this.columnTotalWithVATPCWDActualExpense = base.Columns["TotalWithVATPCWDActualExpense"];
                this.columnTotalWithVATPCWDActualExpenseWithSub = base.Columns["TotalWithVATPCWDActualExpenseWithSub"];
                // Guid is the column the second AddBudgetRow overload leaves at its starting
                // value, so rows added that way still have this field bound to a real column even
                // though no value was supplied for it.
                this.columnGuid = base.Columns["Guid"];
                this.columnComments = base.Columns["Comments"];
                this.columnCreated = base.Columns["Created"];
                this.columnCreatedBy = base.Columns["CreatedBy"];
                this.columnModified = base.Columns["Modified"];
                this.columnModifiedBy = base.Columns["ModifiedBy"];
                // Timestamp is bound like any other column. Its byte-array values are stored as
                // given by AddBudgetRow, with no conversion beyond what the column type requires.
                this.columnTimestamp = base.Columns["Timestamp"];
                // Period is the last field in both AddBudgetRow value arrays, which depend on it
                // staying at the last column position. If a column is added after it, both arrays
                // have to change along with this method.
                this.columnPeriod = base.Columns["Period"];
            }
        }
    }
}
