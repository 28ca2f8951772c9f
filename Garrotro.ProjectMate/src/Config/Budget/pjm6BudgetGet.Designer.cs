namespace Garrotro.ProjectMate.Config.Budget {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("pjm6BudgetGet")]
    [global::System.ComponentModel.ToolboxItem(true)]
    public partial class pjm6BudgetGet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class BudgetDataTable : global::System.Data.TypedTableBase<BudgetRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnClass = new global::System.Data.DataColumn("Class", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClass);
                this.columnState = new global::System.Data.DataColumn("State", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnState);
                this.columnFlag = new global::System.Data.DataColumn("Flag", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlag);
                this.columnFileAs = new global::System.Data.DataColumn("FileAs", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileAs);
                this.columnDocumentClass = new global::System.Data.DataColumn("DocumentClass", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDocumentClass);
                this.columnDocumentID = new global::System.Data.DataColumn("DocumentID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDocumentID);
                this.columnCurrencyCode = new global::System.Data.DataColumn("CurrencyCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCurrencyCode);
                this.columnBudgetTypeID = new global::System.Data.DataColumn("BudgetTypeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBudgetTypeID);
                this.columnStartDate = new global::System.Data.DataColumn("StartDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStartDate);
                this.columnEndDate = new global::System.Data.DataColumn("EndDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEndDate);
                this.columnWarningFlagID = new global::System.Data.DataColumn("WarningFlagID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWarningFlagID);
                this.columnWarningMessage = new global::System.Data.DataColumn("WarningMessage", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWarningMessage);
                this.columnWarningType = new global::System.Data.DataColumn("WarningType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWarningType);
                this.columnUseWorkPlanning = new global::System.Data.DataColumn("UseWorkPlanning", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUseWorkPlanning);
                this.columnUseExpensePlanning = new global::System.Data.DataColumn("UseExpensePlanning", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUseExpensePlanning);
                this.columnWorkBudgetBottom = new global::System.Data.DataColumn("WorkBudgetBottom", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWorkBudgetBottom);
                this.columnWorkBudgetHigh = new global::System.Data.DataColumn("WorkBudgetHigh", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWorkBudgetHigh);
                this.columnWorkBudgetBottomEqualsPlan = new global::System.Data.DataColumn("WorkBudgetBottomEqualsPlan", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWorkBudgetBottomEqualsPlan);
                this.columnWorkBudgetHighEqualsPlan = new global::System.Data.DataColumn("WorkBudgetHighEqualsPlan", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWorkBudgetHighEqualsPlan);
                this.columnExpenseBudgetBottom = new global::System.Data.DataColumn("ExpenseBudgetBottom", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseBudgetBottom);
                this.columnExpenseBudgetHigh = new global::System.Data.DataColumn("ExpenseBudgetHigh", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseBudgetHigh);
                this.columnExpenseBudgetBottomEqualsPlan = new global::System.Data.DataColumn("ExpenseBudgetBottomEqualsPlan", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseBudgetBottomEqualsPlan);
                this.columnExpenseBudgetHighEqualsPlan = new global::System.Data.DataColumn("ExpenseBudgetHighEqualsPlan", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseBudgetHighEqualsPlan);
                this.columnLastCalculationDate = new global::System.Data.DataColumn("LastCalculationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastCalculationDate);
                this.columnCalculationDuration = new global::System.Data.DataColumn("CalculationDuration", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCalculationDuration);
                this.columnNextCalculationDate = new global::System.Data.DataColumn("NextCalculationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNextCalculationDate);
                this.columnReminderState = new global::System.Data.DataColumn("ReminderState", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReminderState);
                this.columnSupervisorEmployeeID = new global::System.Data.DataColumn("SupervisorEmployeeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSupervisorEmployeeID);
                this.columnCalculatedEmployeeID = new global::System.Data.DataColumn("CalculatedEmployeeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCalculatedEmployeeID);
                this.columnCalculateBudgetPatternID = new global::System.Data.DataColumn("CalculateBudgetPatternID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCalculateBudgetPatternID);
                this.columnVATRate = new global::System.Data.DataColumn("VATRate", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATRate);
                this.columnVATIsIncluded = new global::System.Data.DataColumn("VATIsIncluded", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATIsIncluded);
                this.columnDiscountTypeWork = new global::System.Data.DataColumn("DiscountTypeWork", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTypeWork);
                this.columnDiscountViewWork = new global::System.Data.DataColumn("DiscountViewWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountViewWork);
                this.columnDiscountPercentWork = new global::System.Data.DataColumn("DiscountPercentWork", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountPercentWork);
                this.columnDiscountTotalWork = new global::System.Data.DataColumn("DiscountTotalWork", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalWork);
                this.columnDiscountTypeExpense = new global::System.Data.DataColumn("DiscountTypeExpense", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTypeExpense);
                this.columnDiscountViewExpense = new global::System.Data.DataColumn("DiscountViewExpense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountViewExpense);
                this.columnDiscountPercentExpense = new global::System.Data.DataColumn("DiscountPercentExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountPercentExpense);
                this.columnDiscountTotalExpense = new global::System.Data.DataColumn("DiscountTotalExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalExpense);
                this.columnPlanningActivityForWork = new global::System.Data.DataColumn("PlanningActivityForWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningActivityForWork);
                this.columnPlanningEmployeeForWork = new global::System.Data.DataColumn("PlanningEmployeeForWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningEmployeeForWork);
                this.columnPlanningQualificationForWork = new global::System.Data.DataColumn("PlanningQualificationForWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningQualificationForWork);
                this.columnPlanningRateForWork = new global::System.Data.DataColumn("PlanningRateForWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningRateForWork);
                this.columnPlanningDateForWork = new global::System.Data.DataColumn("PlanningDateForWork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningDateForWork);
                this.columnPlanningExpenseTypeForExpense = new global::System.Data.DataColumn("PlanningExpenseTypeForExpense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningExpenseTypeForExpense);
                this.columnPlanningEmployeeForExpense = new global::System.Data.DataColumn("PlanningEmployeeForExpense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningEmployeeForExpense);
                this.columnPlanningPriceForExpense = new global::System.Data.DataColumn("PlanningPriceForExpense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningPriceForExpense);
                this.columnPlanningDateForExpense = new global::System.Data.DataColumn("PlanningDateForExpense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlanningDateForExpense);
                this.columnTimeEntryAccount = new global::System.Data.DataColumn("TimeEntryAccount", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeEntryAccount);
                this.columnTimeEntrySendingForApprovalAccount = new global::System.Data.DataColumn("TimeEntrySendingForApprovalAccount", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeEntrySendingForApprovalAccount);
                this.columnTimeEntryActualTotalsAccount = new global::System.Data.DataColumn("TimeEntryActualTotalsAccount", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeEntryActualTotalsAccount);
                this.columnExpenseSendingForApprovalAccount = new global::System.Data.DataColumn("ExpenseSendingForApprovalAccount", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseSendingForApprovalAccount);
                this.columnExpenseAccount = new global::System.Data.DataColumn("ExpenseAccount", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExpenseAccount);
                this.columnPlannedManHour = new global::System.Data.DataColumn("PlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlannedManHour);
                this.columnPlannedManHourWithSub = new global::System.Data.DataColumn("PlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlannedManHourWithSub);
                this.columnActualManHour = new global::System.Data.DataColumn("ActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnActualManHour);
                this.columnActualManHourWithSub = new global::System.Data.DataColumn("ActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnActualManHourWithSub);
                this.columnTotalPlannedManHour = new global::System.Data.DataColumn("TotalPlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalPlannedManHour);
                this.columnTotalPlannedManHourWithSub = new global::System.Data.DataColumn("TotalPlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalPlannedManHourWithSub);
                this.columnDiscountTotalPlannedManHour = new global::System.Data.DataColumn("DiscountTotalPlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalPlannedManHour);
                this.columnDiscountTotalPlannedManHourWithSub = new global::System.Data.DataColumn("DiscountTotalPlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalPlannedManHourWithSub);
                this.columnTotalWDPlannedManHour = new global::System.Data.DataColumn("TotalWDPlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDPlannedManHour);
                this.columnTotalWDPlannedManHourWithSub = new global::System.Data.DataColumn("TotalWDPlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDPlannedManHourWithSub);
                this.columnVATWDPlannedManHour = new global::System.Data.DataColumn("VATWDPlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDPlannedManHour);
                this.columnVATWDPlannedManHourWithSub = new global::System.Data.DataColumn("VATWDPlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDPlannedManHourWithSub);
                this.columnTotalWithVATPCWDPlannedManHour = new global::System.Data.DataColumn("TotalWithVATPCWDPlannedManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDPlannedManHour);
                this.columnTotalWithVATPCWDPlannedManHourWithSub = new global::System.Data.DataColumn("TotalWithVATPCWDPlannedManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDPlannedManHourWithSub);
                this.columnTotalActualManHour = new global::System.Data.DataColumn("TotalActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalActualManHour);
                this.columnTotalActualManHourWithSub = new global::System.Data.DataColumn("TotalActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalActualManHourWithSub);
                this.columnDiscountTotalActualManHour = new global::System.Data.DataColumn("DiscountTotalActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalActualManHour);
                this.columnDiscountTotalActualManHourWithSub = new global::System.Data.DataColumn("DiscountTotalActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalActualManHourWithSub);
                this.columnTotalWDActualManHour = new global::System.Data.DataColumn("TotalWDActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDActualManHour);
                this.columnTotalWDActualManHourWithSub = new global::System.Data.DataColumn("TotalWDActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDActualManHourWithSub);
                this.columnVATWDActualManHour = new global::System.Data.DataColumn("VATWDActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDActualManHour);
                this.columnVATWDActualManHourWithSub = new global::System.Data.DataColumn("VATWDActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDActualManHourWithSub);
                this.columnTotalWithVATPCWDActualManHour = new global::System.Data.DataColumn("TotalWithVATPCWDActualManHour", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDActualManHour);
                this.columnTotalWithVATPCWDActualManHourWithSub = new global::System.Data.DataColumn("TotalWithVATPCWDActualManHourWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDActualManHourWithSub);
                this.columnTotalPlannedExpense = new global::System.Data.DataColumn("TotalPlannedExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalPlannedExpense);
                this.columnTotalPlannedExpenseWithSub = new global::System.Data.DataColumn("TotalPlannedExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalPlannedExpenseWithSub);
                this.columnDiscountTotalPlannedExpense = new global::System.Data.DataColumn("DiscountTotalPlannedExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalPlannedExpense);
                this.columnDiscountTotalPlannedExpenseWithSub = new global::System.Data.DataColumn("DiscountTotalPlannedExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalPlannedExpenseWithSub);
                this.columnTotalWDPlannedExpense = new global::System.Data.DataColumn("TotalWDPlannedExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDPlannedExpense);
                this.columnTotalWDPlannedExpenseWithSub = new global::System.Data.DataColumn("TotalWDPlannedExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDPlannedExpenseWithSub);
                this.columnVATWDPlannedExpense = new global::System.Data.DataColumn("VATWDPlannedExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDPlannedExpense);
                this.columnVATWDPlannedExpenseWithSub = new global::System.Data.DataColumn("VATWDPlannedExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDPlannedExpenseWithSub);
                this.columnTotalWithVATPCWDPlannedExpense = new global::System.Data.DataColumn("TotalWithVATPCWDPlannedExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDPlannedExpense);
                this.columnTotalWithVATPCWDPlannedExpenseWithSub = new global::System.Data.DataColumn("TotalWithVATPCWDPlannedExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDPlannedExpenseWithSub);
                this.columnTotalActualExpense = new global::System.Data.DataColumn("TotalActualExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalActualExpense);
                this.columnTotalActualExpenseWithSub = new global::System.Data.DataColumn("TotalActualExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalActualExpenseWithSub);
                this.columnDiscountTotalActualExpense = new global::System.Data.DataColumn("DiscountTotalActualExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalActualExpense);
                this.columnDiscountTotalActualExpenseWithSub = new global::System.Data.DataColumn("DiscountTotalActualExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDiscountTotalActualExpenseWithSub);
                this.columnTotalWDActualExpense = new global::System.Data.DataColumn("TotalWDActualExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDActualExpense);
                this.columnTotalWDActualExpenseWithSub = new global::System.Data.DataColumn("TotalWDActualExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWDActualExpenseWithSub);
                this.columnVATWDActualExpense = new global::System.Data.DataColumn("VATWDActualExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDActualExpense);
                this.columnVATWDActualExpenseWithSub = new global::System.Data.DataColumn("VATWDActualExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVATWDActualExpenseWithSub);
                this.columnTotalWithVATPCWDActualExpense = new global::System.Data.DataColumn("TotalWithVATPCWDActualExpense", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDActualExpense);
                this.columnTotalWithVATPCWDActualExpenseWithSub = new global::System.Data.DataColumn("TotalWithVATPCWDActualExpenseWithSub", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotalWithVATPCWDActualExpenseWithSub);
                this.columnGuid = new global::System.Data.DataColumn("Guid", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGuid);
                this.columnComments = new global::System.Data.DataColumn("Comments", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComments);
                this.columnCreated = new global::System.Data.DataColumn("Created", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnCreatedBy = new global::System.Data.DataColumn("CreatedBy", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreatedBy);
                this.columnModified = new global::System.Data.DataColumn("Modified", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModified);
                this.columnModifiedBy = new global::System.Data.DataColumn("ModifiedBy", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModifiedBy);
                this.columnTimestamp = new global::System.Data.DataColumn("Timestamp", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimestamp);
                this.columnPeriod = new global::System.Data.DataColumn("Period", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnID.DefaultValue = ((int)(-1));
                this.columnState.AllowDBNull = false;
                this.columnState.DefaultValue = ((int)(0));
                this.columnFlag.AllowDBNull = false;
                this.columnFlag.DefaultValue = ((byte)(0));
                this.columnFileAs.MaxLength = 256;
                this.columnCurrencyCode.MaxLength = 3;
                this.columnBudgetTypeID.DefaultValue = ((int)(1));
                this.columnWarningMessage.MaxLength = 256;
                this.columnReminderState.DefaultValue = ((bool)(false));
                this.columnDiscountTypeWork.AllowDBNull = false;
                this.columnDiscountTypeExpense.AllowDBNull = false;
                this.columnPlanningDateForWork.AllowDBNull = false;
                this.columnPlanningDateForExpense.AllowDBNull = false;
                this.columnTimeEntryAccount.AllowDBNull = false;
                this.columnTimeEntryActualTotalsAccount.AllowDBNull = false;
                this.columnExpenseAccount.AllowDBNull = false;
                this.columnTotalPlannedManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalPlannedManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalPlannedManHour.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalPlannedManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWDPlannedManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalWDPlannedManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnVATWDPlannedManHour.DefaultValue = ((decimal)(0m));
                this.columnVATWDPlannedManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDPlannedManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDPlannedManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalActualManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalActualManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalActualManHour.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalActualManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWDActualManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalWDActualManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnVATWDActualManHour.DefaultValue = ((decimal)(0m));
                this.columnVATWDActualManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDActualManHour.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDActualManHourWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalPlannedExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalPlannedExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalPlannedExpense.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalPlannedExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWDPlannedExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalWDPlannedExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnVATWDPlannedExpense.DefaultValue = ((decimal)(0m));
                this.columnVATWDPlannedExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDPlannedExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDPlannedExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalActualExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalActualExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalActualExpense.DefaultValue = ((decimal)(0m));
                this.columnDiscountTotalActualExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWDActualExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalWDActualExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnVATWDActualExpense.DefaultValue = ((decimal)(0m));
                this.columnVATWDActualExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDActualExpense.DefaultValue = ((decimal)(0m));
                this.columnTotalWithVATPCWDActualExpenseWithSub.DefaultValue = ((decimal)(0m));
                this.columnGuid.ReadOnly = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public BudgetRow NewBudgetRow() {
                return ((BudgetRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new BudgetRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(BudgetRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitExpressions() {
                this.GuidColumn.Expression = "CONVERT(\'8e95426e-83b7-4486-8ead-0191cb63891a\', \'System.Guid\')";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.BudgetRowChanged != null)) {
                    this.BudgetRowChanged(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.BudgetRowChanging != null)) {
                    this.BudgetRowChanging(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.BudgetRowDeleted != null)) {
                    this.BudgetRowDeleted(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
        }
    }
}
#pragma warning restore 1591
