namespace Garrotro.ProjectMate.UI.Properties {
	// The one resource class of the assembly: the names of its two older copies (Resources.Dashboard.Designer.cs and Resources.Projects.Designer.cs) and the names the other files use.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources() {
		}

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::System.Resources.ResourceManager("Garrotro.ProjectMate.UI.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap _00539 {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_00539", resourceCulture); }
		}
		internal static string Accept {
			get { return ResourceManager.GetString("Accept", resourceCulture); }
		}
		internal static string Accept_Response {
			get { return ResourceManager.GetString("Accept_Response", resourceCulture); }
		}
		internal static string Accepted {
			get { return ResourceManager.GetString("Accepted", resourceCulture); }
		}
		internal static string Actions {
			get { return ResourceManager.GetString("Actions", resourceCulture); }
		}
		internal static string ActivateTask {
			get { return ResourceManager.GetString("ActivateTask", resourceCulture); }
		}
		internal static string ActivityExpenseWizardCancelReason {
			get { return ResourceManager.GetString("ActivityExpenseWizardCancelReason", resourceCulture); }
		}
		internal static string ActivityExpenseWizardStatusText {
			get { return ResourceManager.GetString("ActivityExpenseWizardStatusText", resourceCulture); }
		}
		internal static string ActivityTypeExtensionGroupName {
			get { return ResourceManager.GetString("ActivityTypeExtensionGroupName", resourceCulture); }
		}
		internal static string AddToParticipants {
			get { return ResourceManager.GetString("AddToParticipants", resourceCulture); }
		}
		internal static string AdvanceAddError {
			get { return ResourceManager.GetString("AdvanceAddError", resourceCulture); }
		}
		internal static string AdvanceForInvoices {
			get { return ResourceManager.GetString("AdvanceForInvoices", resourceCulture); }
		}
		internal static string AdvanceInvoices {
			get { return ResourceManager.GetString("AdvanceInvoices", resourceCulture); }
		}
		internal static string AdvanceInvoiceTotalStatement {
			get { return ResourceManager.GetString("AdvanceInvoiceTotalStatement", resourceCulture); }
		}
		internal static string AgreeToDeleteWorkEntries {
			get { return ResourceManager.GetString("AgreeToDeleteWorkEntries", resourceCulture); }
		}
		internal static string AllExchangeRatesSaved {
			get { return ResourceManager.GetString("AllExchangeRatesSaved", resourceCulture); }
		}
		internal static string AllOwnCompanies {
			get { return ResourceManager.GetString("AllOwnCompanies", resourceCulture); }
		}
		internal static string AllProjects {
			get { return ResourceManager.GetString("AllProjects", resourceCulture); }
		}
		internal static string AlwaysDeleteWithoutConfirmation {
			get { return ResourceManager.GetString("AlwaysDeleteWithoutConfirmation", resourceCulture); }
		}
		internal static string AlwaysGenerateDocumentNumber {
			get { return ResourceManager.GetString("AlwaysGenerateDocumentNumber", resourceCulture); }
		}
		internal static string AlwaysSaveBeforeAppend {
			get { return ResourceManager.GetString("AlwaysSaveBeforeAppend", resourceCulture); }
		}
		internal static string AlwaysSaveBeforeDelete {
			get { return ResourceManager.GetString("AlwaysSaveBeforeDelete", resourceCulture); }
		}
		internal static string AlwaysSaveBeforeEdit {
			get { return ResourceManager.GetString("AlwaysSaveBeforeEdit", resourceCulture); }
		}
		internal static string AlwaysSaveBeforeMarkUp {
			get { return ResourceManager.GetString("AlwaysSaveBeforeMarkUp", resourceCulture); }
		}
		internal static string Amount {
			get { return ResourceManager.GetString("Amount", resourceCulture); }
		}
		internal static System.Drawing.Bitmap announcement {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("announcement", resourceCulture); }
		}
		internal static string Announcements {
			get { return ResourceManager.GetString("Announcements", resourceCulture); }
		}
		internal static string AppendMenuButton {
			get { return ResourceManager.GetString("AppendMenuButton", resourceCulture); }
		}
		internal static string Appointed {
			get { return ResourceManager.GetString("Appointed", resourceCulture); }
		}
		internal static System.Drawing.Bitmap ArchiveImage {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArchiveImage", resourceCulture); }
		}
		internal static string Assignment {
			get { return ResourceManager.GetString("Assignment", resourceCulture); }
		}
		internal static string AssignmentName {
			get { return ResourceManager.GetString("AssignmentName", resourceCulture); }
		}
		internal static System.Drawing.Bitmap autopreview {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("autopreview", resourceCulture); }
		}
		internal static string AutoPreviewText {
			get { return ResourceManager.GetString("AutoPreviewText", resourceCulture); }
		}
		internal static string Back {
			get { return ResourceManager.GetString("Back", resourceCulture); }
		}
		internal static System.Drawing.Bitmap BackIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BackIcon", resourceCulture); }
		}
		internal static string BankAccountIsNotDefined {
			get { return ResourceManager.GetString("BankAccountIsNotDefined", resourceCulture); }
		}
		internal static System.Drawing.Bitmap browse {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("browse", resourceCulture); }
		}
		internal static string ButtonAdd {
			get { return ResourceManager.GetString("ButtonAdd", resourceCulture); }
		}
		internal static string CalculationConfirmLineDelete {
			get { return ResourceManager.GetString("CalculationConfirmLineDelete", resourceCulture); }
		}
		internal static string CalculationConfirmLineDeleteFlagRemoved {
			get { return ResourceManager.GetString("CalculationConfirmLineDeleteFlagRemoved", resourceCulture); }
		}
		internal static string CalculationConfirmLineDeleteFlagUser {
			get { return ResourceManager.GetString("CalculationConfirmLineDeleteFlagUser", resourceCulture); }
		}
		internal static string CalculationDiscount {
			get { return ResourceManager.GetString("CalculationDiscount", resourceCulture); }
		}
		internal static string CalculationFix {
			get { return ResourceManager.GetString("CalculationFix", resourceCulture); }
		}
		internal static string CalculationLimt {
			get { return ResourceManager.GetString("CalculationLimt", resourceCulture); }
		}
		internal static string CalculationMarkUp {
			get { return ResourceManager.GetString("CalculationMarkUp", resourceCulture); }
		}
		internal static string CalculationRemoveBillableFlagOnApproveInfo {
			get { return ResourceManager.GetString("CalculationRemoveBillableFlagOnApproveInfo", resourceCulture); }
		}
		internal static string CalculationRemoveBillableFlagOnApproveQuestion {
			get { return ResourceManager.GetString("CalculationRemoveBillableFlagOnApproveQuestion", resourceCulture); }
		}
		internal static string CalculationTotal {
			get { return ResourceManager.GetString("CalculationTotal", resourceCulture); }
		}
		internal static string CalculationTotalWithDiscount {
			get { return ResourceManager.GetString("CalculationTotalWithDiscount", resourceCulture); }
		}
		internal static string CalculationTotalWithMarkUp {
			get { return ResourceManager.GetString("CalculationTotalWithMarkUp", resourceCulture); }
		}
		internal static string CalculationTotalWithVAT {
			get { return ResourceManager.GetString("CalculationTotalWithVAT", resourceCulture); }
		}
		internal static string CalculationVAT {
			get { return ResourceManager.GetString("CalculationVAT", resourceCulture); }
		}
		internal static string CalculationVATInc {
			get { return ResourceManager.GetString("CalculationVATInc", resourceCulture); }
		}
		internal static string CalculationVATPercent {
			get { return ResourceManager.GetString("CalculationVATPercent", resourceCulture); }
		}
		internal static string Canceled {
			get { return ResourceManager.GetString("Canceled", resourceCulture); }
		}
		internal static string CannotAddExpenseLineWithoutCurrencyRate {
			get { return ResourceManager.GetString("CannotAddExpenseLineWithoutCurrencyRate", resourceCulture); }
		}
		internal static string CaptionFoundInvoiceAdvance {
			get { return ResourceManager.GetString("CaptionFoundInvoiceAdvance", resourceCulture); }
		}
		internal static string CBRServerError {
			get { return ResourceManager.GetString("CBRServerError", resourceCulture); }
		}
		internal static string ChangeCurrencyRateByDateQuestion {
			get { return ResourceManager.GetString("ChangeCurrencyRateByDateQuestion", resourceCulture); }
		}
		internal static string ChangeMenuButton {
			get { return ResourceManager.GetString("ChangeMenuButton", resourceCulture); }
		}
		internal static string ChangePricesWizardCancelReason {
			get { return ResourceManager.GetString("ChangePricesWizardCancelReason", resourceCulture); }
		}
		internal static string ChangePricesWizardCurrentPrice {
			get { return ResourceManager.GetString("ChangePricesWizardCurrentPrice", resourceCulture); }
		}
		internal static string ChangePricesWizardNewPrice {
			get { return ResourceManager.GetString("ChangePricesWizardNewPrice", resourceCulture); }
		}
		internal static string ChangePricesWizardProject {
			get { return ResourceManager.GetString("ChangePricesWizardProject", resourceCulture); }
		}
		internal static string ChangePricesWizardService {
			get { return ResourceManager.GetString("ChangePricesWizardService", resourceCulture); }
		}
		internal static string ChangePricesWizardStatusText {
			get { return ResourceManager.GetString("ChangePricesWizardStatusText", resourceCulture); }
		}
		internal static string ChangePriceWizardNoServices {
			get { return ResourceManager.GetString("ChangePriceWizardNoServices", resourceCulture); }
		}
		internal static string CheckedOut {
			get { return ResourceManager.GetString("CheckedOut", resourceCulture); }
		}
		internal static string CheckInSync {
			get { return ResourceManager.GetString("CheckInSync", resourceCulture); }
		}
		internal static string checkSentToApproveAlt {
			get { return ResourceManager.GetString("checkSentToApproveAlt", resourceCulture); }
		}
		internal static string ChooseActivityTypes {
			get { return ResourceManager.GetString("ChooseActivityTypes", resourceCulture); }
		}
		internal static string ChooseCustomer {
			get { return ResourceManager.GetString("ChooseCustomer", resourceCulture); }
		}
		internal static string ChooseExpenseTypes {
			get { return ResourceManager.GetString("ChooseExpenseTypes", resourceCulture); }
		}
		internal static string ChoosePayer {
			get { return ResourceManager.GetString("ChoosePayer", resourceCulture); }
		}
		internal static string ChooseRecipient {
			get { return ResourceManager.GetString("ChooseRecipient", resourceCulture); }
		}
		internal static string ChooseSupplier {
			get { return ResourceManager.GetString("ChooseSupplier", resourceCulture); }
		}
		internal static string Code {
			get { return ResourceManager.GetString("Code", resourceCulture); }
		}
		internal static string comboBoxGroupAdvCalc_Items {
			get { return ResourceManager.GetString("comboBoxGroupAdvCalc_Items", resourceCulture); }
		}
		internal static string comboBoxGroupAdvCalc_Items1 {
			get { return ResourceManager.GetString("comboBoxGroupAdvCalc_Items1", resourceCulture); }
		}
		internal static string comboBoxGroupAdvCalc_Items2 {
			get { return ResourceManager.GetString("comboBoxGroupAdvCalc_Items2", resourceCulture); }
		}
		internal static string comboBoxStatementCurrencyPoint_Items {
			get { return ResourceManager.GetString("comboBoxStatementCurrencyPoint_Items", resourceCulture); }
		}
		internal static string comboBoxStatementCurrencyPoint_Items1 {
			get { return ResourceManager.GetString("comboBoxStatementCurrencyPoint_Items1", resourceCulture); }
		}
		internal static string comboFinanceCurrency_Items {
			get { return ResourceManager.GetString("comboFinanceCurrency_Items", resourceCulture); }
		}
		internal static string comboFinanceCurrency_Items1 {
			get { return ResourceManager.GetString("comboFinanceCurrency_Items1", resourceCulture); }
		}
		internal static string comboInvoiceExpirationPeriodType_Items {
			get { return ResourceManager.GetString("comboInvoiceExpirationPeriodType_Items", resourceCulture); }
		}
		internal static string comboInvoiceExpirationPeriodType_Items1 {
			get { return ResourceManager.GetString("comboInvoiceExpirationPeriodType_Items1", resourceCulture); }
		}
		internal static string comboSupplier_NullText {
			get { return ResourceManager.GetString("comboSupplier_NullText", resourceCulture); }
		}
		internal static string Command_Delete {
			get { return ResourceManager.GetString("Command_Delete", resourceCulture); }
		}
		internal static string Command_New {
			get { return ResourceManager.GetString("Command_New", resourceCulture); }
		}
		internal static string Command_Open {
			get { return ResourceManager.GetString("Command_Open", resourceCulture); }
		}
		internal static string Command_ShowArchive {
			get { return ResourceManager.GetString("Command_ShowArchive", resourceCulture); }
		}
		internal static string Completed {
			get { return ResourceManager.GetString("Completed", resourceCulture); }
		}
		internal static string CompletionRate {
			get { return ResourceManager.GetString("CompletionRate", resourceCulture); }
		}
		internal static string ComplexSeparator {
			get { return ResourceManager.GetString("ComplexSeparator", resourceCulture); }
		}
		internal static string ConfirmAdvanceInvoiceDelete {
			get { return ResourceManager.GetString("ConfirmAdvanceInvoiceDelete", resourceCulture); }
		}
		internal static string ConfirmDocumentLineDelete {
			get { return ResourceManager.GetString("ConfirmDocumentLineDelete", resourceCulture); }
		}
		internal static string ConfirmDocumentNumberGeneration {
			get { return ResourceManager.GetString("ConfirmDocumentNumberGeneration", resourceCulture); }
		}
		internal static string ConfirmSaveBeforeAppend {
			get { return ResourceManager.GetString("ConfirmSaveBeforeAppend", resourceCulture); }
		}
		internal static string ConfirmSaveBeforeDelete {
			get { return ResourceManager.GetString("ConfirmSaveBeforeDelete", resourceCulture); }
		}
		internal static string ConfirmSaveBeforeEdit {
			get { return ResourceManager.GetString("ConfirmSaveBeforeEdit", resourceCulture); }
		}
		internal static string ConfirmSaveBeforeMarkUp {
			get { return ResourceManager.GetString("ConfirmSaveBeforeMarkUp", resourceCulture); }
		}
		internal static string ConsignorEmpty {
			get { return ResourceManager.GetString("ConsignorEmpty", resourceCulture); }
		}
		internal static System.Drawing.Bitmap ContactIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ContactIcon", resourceCulture); }
		}
		internal static string ContractCurrency {
			get { return ResourceManager.GetString("ContractCurrency", resourceCulture); }
		}
		internal static string ContractIsNotDefined {
			get { return ResourceManager.GetString("ContractIsNotDefined", resourceCulture); }
		}
		internal static string ContractNotSpecified {
			get { return ResourceManager.GetString("ContractNotSpecified", resourceCulture); }
		}
		internal static string CopyBudgetItemsQuestion {
			get { return ResourceManager.GetString("CopyBudgetItemsQuestion", resourceCulture); }
		}
		internal static string CurrencyCaption1 {
			get { return ResourceManager.GetString("CurrencyCaption1", resourceCulture); }
		}
		internal static string CurrencyCaption2 {
			get { return ResourceManager.GetString("CurrencyCaption2", resourceCulture); }
		}
		internal static string currencyChanged {
			get { return ResourceManager.GetString("currencyChanged", resourceCulture); }
		}
		internal static string CurrencyCode {
			get { return ResourceManager.GetString("CurrencyCode", resourceCulture); }
		}
		internal static string CurrencyInformerBody {
			get { return ResourceManager.GetString("CurrencyInformerBody", resourceCulture); }
		}
		internal static string CurrencyInformerHeader {
			get { return ResourceManager.GetString("CurrencyInformerHeader", resourceCulture); }
		}
		internal static string CurrencyRateIsNotDefined {
			get { return ResourceManager.GetString("CurrencyRateIsNotDefined", resourceCulture); }
		}
		internal static string CurrentPrice {
			get { return ResourceManager.GetString("CurrentPrice", resourceCulture); }
		}
		internal static string CustomerCompanyIDIsNotDefined {
			get { return ResourceManager.GetString("CustomerCompanyIDIsNotDefined", resourceCulture); }
		}
		internal static string DeactivateTask {
			get { return ResourceManager.GetString("DeactivateTask", resourceCulture); }
		}
		internal static string Decline {
			get { return ResourceManager.GetString("Decline", resourceCulture); }
		}
		internal static string Decline_Response {
			get { return ResourceManager.GetString("Decline_Response", resourceCulture); }
		}
		internal static string Declined {
			get { return ResourceManager.GetString("Declined", resourceCulture); }
		}
		internal static System.Drawing.Bitmap Delete {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
		}
		internal static string DeleteMenuButton {
			get { return ResourceManager.GetString("DeleteMenuButton", resourceCulture); }
		}
		internal static string DifferentCurrency {
			get { return ResourceManager.GetString("DifferentCurrency", resourceCulture); }
		}
		internal static string DifferentVAT {
			get { return ResourceManager.GetString("DifferentVAT", resourceCulture); }
		}
		internal static string DiscountType_Item {
			get { return ResourceManager.GetString("DiscountType_Item", resourceCulture); }
		}
		internal static string DiscountType_Item1 {
			get { return ResourceManager.GetString("DiscountType_Item1", resourceCulture); }
		}
		internal static string DiscountType_Item2 {
			get { return ResourceManager.GetString("DiscountType_Item2", resourceCulture); }
		}
		internal static string DiscountType_Item3 {
			get { return ResourceManager.GetString("DiscountType_Item3", resourceCulture); }
		}
		internal static string DiscountType_Item4 {
			get { return ResourceManager.GetString("DiscountType_Item4", resourceCulture); }
		}
		internal static string DiscountView_Item {
			get { return ResourceManager.GetString("DiscountView_Item", resourceCulture); }
		}
		internal static string DiscountView_Item1 {
			get { return ResourceManager.GetString("DiscountView_Item1", resourceCulture); }
		}
		internal static string DocumentApprove {
			get { return ResourceManager.GetString("DocumentApprove", resourceCulture); }
		}
		internal static string DocumentIsNotSelected {
			get { return ResourceManager.GetString("DocumentIsNotSelected", resourceCulture); }
		}
		internal static string DocumentNumberIsNotDefined {
			get { return ResourceManager.GetString("DocumentNumberIsNotDefined", resourceCulture); }
		}
		internal static string DoNotShowThisMessage {
			get { return ResourceManager.GetString("DoNotShowThisMessage", resourceCulture); }
		}
		internal static string DontShowMessage {
			get { return ResourceManager.GetString("DontShowMessage", resourceCulture); }
		}
		internal static string DraftAndNotBillableTimeEntries {
			get { return ResourceManager.GetString("DraftAndNotBillableTimeEntries", resourceCulture); }
		}
		internal static string DraftExpenses {
			get { return ResourceManager.GetString("DraftExpenses", resourceCulture); }
		}
		internal static string DraftTimeEntries {
			get { return ResourceManager.GetString("DraftTimeEntries", resourceCulture); }
		}
		internal static string DraftTimeEntriesAndMeetingRequests {
			get { return ResourceManager.GetString("DraftTimeEntriesAndMeetingRequests", resourceCulture); }
		}
		internal static string DurationCannotBeLessThanZero {
			get { return ResourceManager.GetString("DurationCannotBeLessThanZero", resourceCulture); }
		}
		internal static string EditDocument {
			get { return ResourceManager.GetString("EditDocument", resourceCulture); }
		}
		internal static string EmptyProjectTemplate {
			get { return ResourceManager.GetString("EmptyProjectTemplate", resourceCulture); }
		}
		internal static string EntryListIsEmpty {
			get { return ResourceManager.GetString("EntryListIsEmpty", resourceCulture); }
		}
		internal static string ErrorCannotRetriveDocument {
			get { return ResourceManager.GetString("ErrorCannotRetriveDocument", resourceCulture); }
		}
		internal static string ErrorStartGreaterThanEnd {
			get { return ResourceManager.GetString("ErrorStartGreaterThanEnd", resourceCulture); }
		}
		internal static string ExchangeRatesNotRegistered {
			get { return ResourceManager.GetString("ExchangeRatesNotRegistered", resourceCulture); }
		}
		internal static string Excluded {
			get { return ResourceManager.GetString("Excluded", resourceCulture); }
		}
		internal static string Executive {
			get { return ResourceManager.GetString("Executive", resourceCulture); }
		}
		internal static string ExportSuccessfullyCompleted {
			get { return ResourceManager.GetString("ExportSuccessfullyCompleted", resourceCulture); }
		}
		internal static string FactureTotalWithVAT {
			get { return ResourceManager.GetString("FactureTotalWithVAT", resourceCulture); }
		}
		internal static string FieldChooserTitle {
			get { return ResourceManager.GetString("FieldChooserTitle", resourceCulture); }
		}
		internal static string FieldProjectIsRequired {
			get { return ResourceManager.GetString("FieldProjectIsRequired", resourceCulture); }
		}
		internal static string FileNotFound {
			get { return ResourceManager.GetString("FileNotFound", resourceCulture); }
		}
		internal static string Forward {
			get { return ResourceManager.GetString("Forward", resourceCulture); }
		}
		internal static System.Drawing.Bitmap ForwardIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ForwardIcon", resourceCulture); }
		}
		internal static string FoundInvoiceAdvance {
			get { return ResourceManager.GetString("FoundInvoiceAdvance", resourceCulture); }
		}
		internal static string FrequentlyUsedProjects {
			get { return ResourceManager.GetString("FrequentlyUsedProjects", resourceCulture); }
		}
		internal static string From {
			get { return ResourceManager.GetString("From", resourceCulture); }
		}
		internal static string FutureDateInvoiceString {
			get { return ResourceManager.GetString("FutureDateInvoiceString", resourceCulture); }
		}
		internal static string HaveToDefineProject {
			get { return ResourceManager.GetString("HaveToDefineProject", resourceCulture); }
		}
		internal static System.Drawing.Bitmap HomeIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("HomeIcon", resourceCulture); }
		}
		internal static System.Drawing.Bitmap InboxIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("InboxIcon", resourceCulture); }
		}
		internal static string IncorrectActualWork {
			get { return ResourceManager.GetString("IncorrectActualWork", resourceCulture); }
		}
		internal static string IncorrectPlannedWork {
			get { return ResourceManager.GetString("IncorrectPlannedWork", resourceCulture); }
		}
		internal static System.Drawing.Bitmap info_y {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("info_y", resourceCulture); }
		}
		internal static string InvalidNationalCurrency {
			get { return ResourceManager.GetString("InvalidNationalCurrency", resourceCulture); }
		}
		internal static string Invoice {
			get { return ResourceManager.GetString("Invoice", resourceCulture); }
		}
		internal static string InvoiceCurrencyIsNotDefined {
			get { return ResourceManager.GetString("InvoiceCurrencyIsNotDefined", resourceCulture); }
		}
		internal static string InvoiceNumberCannotBeGenerated {
			get { return ResourceManager.GetString("InvoiceNumberCannotBeGenerated", resourceCulture); }
		}
		internal static string InvoiceTotalIsLessThanSumOfStatemetsQuestion {
			get { return ResourceManager.GetString("InvoiceTotalIsLessThanSumOfStatemetsQuestion", resourceCulture); }
		}
		internal static System.Drawing.Bitmap IssueIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IssueIcon", resourceCulture); }
		}
		internal static string LastUsedProjects {
			get { return ResourceManager.GetString("LastUsedProjects", resourceCulture); }
		}
		internal static string MainPage {
			get { return ResourceManager.GetString("MainPage", resourceCulture); }
		}
		internal static string ManagedProjects {
			get { return ResourceManager.GetString("ManagedProjects", resourceCulture); }
		}
		internal static string MB_Check {
			get { return ResourceManager.GetString("MB_Check", resourceCulture); }
		}
		internal static string MeetingRequests {
			get { return ResourceManager.GetString("MeetingRequests", resourceCulture); }
		}
		internal static string MessageEndTimeHasToBeMoreThanStartTime {
			get { return ResourceManager.GetString("MessageEndTimeHasToBeMoreThanStartTime", resourceCulture); }
		}
		internal static System.Drawing.Bitmap MinusBlue {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MinusBlue", resourceCulture); }
		}
		internal static string MsMenuCheckIn {
			get { return ResourceManager.GetString("MsMenuCheckIn", resourceCulture); }
		}
		internal static string MsMenuCheckOut {
			get { return ResourceManager.GetString("MsMenuCheckOut", resourceCulture); }
		}
		internal static string MsMenuSync {
			get { return ResourceManager.GetString("MsMenuSync", resourceCulture); }
		}
		internal static string MsMenuUnlink {
			get { return ResourceManager.GetString("MsMenuUnlink", resourceCulture); }
		}
		internal static string MsUnlinkWarning {
			get { return ResourceManager.GetString("MsUnlinkWarning", resourceCulture); }
		}
		internal static string NA {
			get { return ResourceManager.GetString("NA", resourceCulture); }
		}
		internal static string Name {
			get { return ResourceManager.GetString("Name", resourceCulture); }
		}
		internal static string Newprice {
			get { return ResourceManager.GetString("Newprice", resourceCulture); }
		}
		internal static string NL_DeleteList {
			get { return ResourceManager.GetString("NL_DeleteList", resourceCulture); }
		}
		internal static string NL_Error {
			get { return ResourceManager.GetString("NL_Error", resourceCulture); }
		}
		internal static string NL_Field1 {
			get { return ResourceManager.GetString("NL_Field1", resourceCulture); }
		}
		internal static string NL_Field2 {
			get { return ResourceManager.GetString("NL_Field2", resourceCulture); }
		}
		internal static string NL_Field3 {
			get { return ResourceManager.GetString("NL_Field3", resourceCulture); }
		}
		internal static string NL_Field4 {
			get { return ResourceManager.GetString("NL_Field4", resourceCulture); }
		}
		internal static string NL_FieldMask {
			get { return ResourceManager.GetString("NL_FieldMask", resourceCulture); }
		}
		internal static string NL_ItemAlreadyExists {
			get { return ResourceManager.GetString("NL_ItemAlreadyExists", resourceCulture); }
		}
		internal static string NL_NameCannotBeEmpty {
			get { return ResourceManager.GetString("NL_NameCannotBeEmpty", resourceCulture); }
		}
		internal static string NL_New {
			get { return ResourceManager.GetString("NL_New", resourceCulture); }
		}
		internal static string NL_NewElement {
			get { return ResourceManager.GetString("NL_NewElement", resourceCulture); }
		}
		internal static string NL_None {
			get { return ResourceManager.GetString("NL_None", resourceCulture); }
		}
		internal static string None {
			get { return ResourceManager.GetString("None", resourceCulture); }
		}
		internal static string NoRecordsToExport {
			get { return ResourceManager.GetString("NoRecordsToExport", resourceCulture); }
		}
		internal static string NoSelectedProjectMember {
			get { return ResourceManager.GetString("NoSelectedProjectMember", resourceCulture); }
		}
		internal static string NotAccepted {
			get { return ResourceManager.GetString("NotAccepted", resourceCulture); }
		}
		internal static string NotBillableExpenses {
			get { return ResourceManager.GetString("NotBillableExpenses", resourceCulture); }
		}
		internal static string NotBillableTimeEntries {
			get { return ResourceManager.GetString("NotBillableTimeEntries", resourceCulture); }
		}
		internal static string NotBillableTimeEntriesAndMeetingRequests {
			get { return ResourceManager.GetString("NotBillableTimeEntriesAndMeetingRequests", resourceCulture); }
		}
		internal static System.Drawing.Bitmap NoteImage {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NoteImage", resourceCulture); }
		}
		internal static string NotEnoughPermissions {
			get { return ResourceManager.GetString("NotEnoughPermissions", resourceCulture); }
		}
		internal static string Notes {
			get { return ResourceManager.GetString("Notes", resourceCulture); }
		}
		internal static string NotIncludedExpenses {
			get { return ResourceManager.GetString("NotIncludedExpenses", resourceCulture); }
		}
		internal static string NotIncludedTimeEntries {
			get { return ResourceManager.GetString("NotIncludedTimeEntries", resourceCulture); }
		}
		internal static string NumberAndNameRulesIsNotDefined {
			get { return ResourceManager.GetString("NumberAndNameRulesIsNotDefined", resourceCulture); }
		}
		internal static string ObtainingExchangeRatesFailed {
			get { return ResourceManager.GetString("ObtainingExchangeRatesFailed", resourceCulture); }
		}
		internal static string OpenDocumentMenuButton {
			get { return ResourceManager.GetString("OpenDocumentMenuButton", resourceCulture); }
		}
		internal static System.Drawing.Bitmap OpenImage {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OpenImage", resourceCulture); }
		}
		internal static string OpenMenuButton {
			get { return ResourceManager.GetString("OpenMenuButton", resourceCulture); }
		}
		internal static string OwnCompany {
			get { return ResourceManager.GetString("OwnCompany", resourceCulture); }
		}
		internal static string ParentProjectCompleteWarning {
			get { return ResourceManager.GetString("ParentProjectCompleteWarning", resourceCulture); }
		}
		internal static string PaymentAllTotal {
			get { return ResourceManager.GetString("PaymentAllTotal", resourceCulture); }
		}
		internal static string PaymentAssignedTotal {
			get { return ResourceManager.GetString("PaymentAssignedTotal", resourceCulture); }
		}
		internal static string PaymentBigTotal {
			get { return ResourceManager.GetString("PaymentBigTotal", resourceCulture); }
		}
		internal static string PaymentByStatement {
			get { return ResourceManager.GetString("PaymentByStatement", resourceCulture); }
		}
		internal static string PaymentCurrency {
			get { return ResourceManager.GetString("PaymentCurrency", resourceCulture); }
		}
		internal static string PaymentFullAssigned {
			get { return ResourceManager.GetString("PaymentFullAssigned", resourceCulture); }
		}
		internal static string PaymentNotTotal {
			get { return ResourceManager.GetString("PaymentNotTotal", resourceCulture); }
		}
		internal static string PaymentNumberIsNotDefined {
			get { return ResourceManager.GetString("PaymentNumberIsNotDefined", resourceCulture); }
		}
		internal static string PaymentPathTotal {
			get { return ResourceManager.GetString("PaymentPathTotal", resourceCulture); }
		}
		internal static string PaymentPathTotalWithoutVAT {
			get { return ResourceManager.GetString("PaymentPathTotalWithoutVAT", resourceCulture); }
		}
		internal static string PaymentTotal {
			get { return ResourceManager.GetString("PaymentTotal", resourceCulture); }
		}
		internal static string PaymentTotalWarning {
			get { return ResourceManager.GetString("PaymentTotalWarning", resourceCulture); }
		}
		internal static string PeriodSuccessfullyLocked {
			get { return ResourceManager.GetString("PeriodSuccessfullyLocked", resourceCulture); }
		}
		internal static string PeriodSuccessfullyUnlocked {
			get { return ResourceManager.GetString("PeriodSuccessfullyUnlocked", resourceCulture); }
		}
		internal static System.Drawing.Bitmap pin_icon_check {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pin_icon_check", resourceCulture); }
		}
		internal static System.Drawing.Bitmap pin_icon_uncheck {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pin_icon_uncheck", resourceCulture); }
		}
		internal static string Pjm5Calculation {
			get { return ResourceManager.GetString("Pjm5Calculation", resourceCulture); }
		}
		internal static string Pjm5Expense {
			get { return ResourceManager.GetString("Pjm5Expense", resourceCulture); }
		}
		internal static string Pjm5PhoneCall {
			get { return ResourceManager.GetString("Pjm5PhoneCall", resourceCulture); }
		}
		internal static string Pjm5ServiceRequest {
			get { return ResourceManager.GetString("Pjm5ServiceRequest", resourceCulture); }
		}
		internal static string Pjm5TimeEntry {
			get { return ResourceManager.GetString("Pjm5TimeEntry", resourceCulture); }
		}
		internal static System.Drawing.Bitmap PlusBlue {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PlusBlue", resourceCulture); }
		}
		internal static System.Drawing.Bitmap PlusGreen {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PlusGreen", resourceCulture); }
		}
		internal static string Postponed {
			get { return ResourceManager.GetString("Postponed", resourceCulture); }
		}
		internal static string Presence {
			get { return ResourceManager.GetString("Presence", resourceCulture); }
		}
		internal static System.Drawing.Bitmap PresenceIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PresenceIcon", resourceCulture); }
		}
		internal static string PresentationForAddAssignmentAccessDeniedAllContinue {
			get { return ResourceManager.GetString("PresentationForAddAssignmentAccessDeniedAllContinue", resourceCulture); }
		}
		internal static string PresentationForAddAssignmentAccessDeniedContinue {
			get { return ResourceManager.GetString("PresentationForAddAssignmentAccessDeniedContinue", resourceCulture); }
		}
		internal static string PresentationForAddAssignmentAlreadyExistContinue {
			get { return ResourceManager.GetString("PresentationForAddAssignmentAlreadyExistContinue", resourceCulture); }
		}
		internal static string PresentationForAddAssignmentDocumentMSContinue {
			get { return ResourceManager.GetString("PresentationForAddAssignmentDocumentMSContinue", resourceCulture); }
		}
		internal static string PresentationForAddAssignmentFromProjectMSContinue {
			get { return ResourceManager.GetString("PresentationForAddAssignmentFromProjectMSContinue", resourceCulture); }
		}
		internal static string PresentationForAddEmployeeFire {
			get { return ResourceManager.GetString("PresentationForAddEmployeeFire", resourceCulture); }
		}
		internal static string PresentationForFromProjectAssignmentAlreadyExistContinue {
			get { return ResourceManager.GetString("PresentationForFromProjectAssignmentAlreadyExistContinue", resourceCulture); }
		}
		internal static string PresentationForFromProjectEmployeeFire {
			get { return ResourceManager.GetString("PresentationForFromProjectEmployeeFire", resourceCulture); }
		}
		internal static string Price {
			get { return ResourceManager.GetString("Price", resourceCulture); }
		}
		internal static string PriceGridCaption {
			get { return ResourceManager.GetString("PriceGridCaption", resourceCulture); }
		}
		internal static string PricePerHour {
			get { return ResourceManager.GetString("PricePerHour", resourceCulture); }
		}
		internal static string PriceWizardCancelReason {
			get { return ResourceManager.GetString("PriceWizardCancelReason", resourceCulture); }
		}
		internal static string PriceWizardChooseItemsToContinue {
			get { return ResourceManager.GetString("PriceWizardChooseItemsToContinue", resourceCulture); }
		}
		internal static string PriceWizardStatusText {
			get { return ResourceManager.GetString("PriceWizardStatusText", resourceCulture); }
		}
		internal static System.Drawing.Bitmap project_s {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("project_s", resourceCulture); }
		}
		internal static string ProjectActiveTasksCompleteWarning {
			get { return ResourceManager.GetString("ProjectActiveTasksCompleteWarning", resourceCulture); }
		}
		internal static string ProjectCurrency {
			get { return ResourceManager.GetString("ProjectCurrency", resourceCulture); }
		}
		internal static string ProjectHasToDefined {
			get { return ResourceManager.GetString("ProjectHasToDefined", resourceCulture); }
		}
		internal static string ProjectIsNotDefined {
			get { return ResourceManager.GetString("ProjectIsNotDefined", resourceCulture); }
		}
		internal static string ProjectManagerIsRequired {
			get { return ResourceManager.GetString("ProjectManagerIsRequired", resourceCulture); }
		}
		internal static string Projects {
			get { return ResourceManager.GetString("Projects", resourceCulture); }
		}
		internal static string ProjectSelectorDialogPinnedTooltipText {
			get { return ResourceManager.GetString("ProjectSelectorDialogPinnedTooltipText", resourceCulture); }
		}
		internal static string ProjectSelectorDialogSetPinTooltipText {
			get { return ResourceManager.GetString("ProjectSelectorDialogSetPinTooltipText", resourceCulture); }
		}
		internal static string ProjectWidthMyParticipation {
			get { return ResourceManager.GetString("ProjectWidthMyParticipation", resourceCulture); }
		}
		internal static string QuestionClearEmployees {
			get { return ResourceManager.GetString("QuestionClearEmployees", resourceCulture); }
		}
		internal static string Rate {
			get { return ResourceManager.GetString("Rate", resourceCulture); }
		}
		internal static string RateIsNotDefined {
			get { return ResourceManager.GetString("RateIsNotDefined", resourceCulture); }
		}
		internal static string Recurrence {
			get { return ResourceManager.GetString("Recurrence", resourceCulture); }
		}
		internal static System.Drawing.Bitmap recurrenceImage {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recurrenceImage", resourceCulture); }
		}
		internal static string RecurrenceIntervalIsRequired {
			get { return ResourceManager.GetString("RecurrenceIntervalIsRequired", resourceCulture); }
		}
		internal static string RecurYearMonthDay {
			get { return ResourceManager.GetString("RecurYearMonthDay", resourceCulture); }
		}
		internal static System.Drawing.Bitmap RefreshImage {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RefreshImage", resourceCulture); }
		}
		internal static string RememberMyChoice {
			get { return ResourceManager.GetString("RememberMyChoice", resourceCulture); }
		}
		internal static string ReminderIntervalIsNotDefined {
			get { return ResourceManager.GetString("ReminderIntervalIsNotDefined", resourceCulture); }
		}
		internal static string RemoveSubprojectQuery {
			get { return ResourceManager.GetString("RemoveSubprojectQuery", resourceCulture); }
		}
		internal static string SearchCode {
			get { return ResourceManager.GetString("SearchCode", resourceCulture); }
		}
		internal static string SelectionIsEmpty {
			get { return ResourceManager.GetString("SelectionIsEmpty", resourceCulture); }
		}
		internal static string ServiceForRequestIsNotDefined {
			get { return ResourceManager.GetString("ServiceForRequestIsNotDefined", resourceCulture); }
		}
		internal static string ServiceRequest {
			get { return ResourceManager.GetString("ServiceRequest", resourceCulture); }
		}
		internal static string SomeExchangeRatesSaved {
			get { return ResourceManager.GetString("SomeExchangeRatesSaved", resourceCulture); }
		}
		internal static string StartCannotToBeMoreThanDue {
			get { return ResourceManager.GetString("StartCannotToBeMoreThanDue", resourceCulture); }
		}
		internal static string StartHasToBeMoreThanEnd {
			get { return ResourceManager.GetString("StartHasToBeMoreThanEnd", resourceCulture); }
		}
		internal static System.Drawing.Bitmap StateError {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("StateError", resourceCulture); }
		}
		internal static string Statement {
			get { return ResourceManager.GetString("Statement", resourceCulture); }
		}
		internal static string StatementClosed {
			get { return ResourceManager.GetString("StatementClosed", resourceCulture); }
		}
		internal static string StatementNotClosed {
			get { return ResourceManager.GetString("StatementNotClosed", resourceCulture); }
		}
		internal static string StatementNumberCannotBeGenerated {
			get { return ResourceManager.GetString("StatementNumberCannotBeGenerated", resourceCulture); }
		}
		internal static string StatementTotal {
			get { return ResourceManager.GetString("StatementTotal", resourceCulture); }
		}
		internal static string StatementWithoutVAT {
			get { return ResourceManager.GetString("StatementWithoutVAT", resourceCulture); }
		}
		internal static System.Drawing.Bitmap StateOK {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("StateOK", resourceCulture); }
		}
		internal static string Subject {
			get { return ResourceManager.GetString("Subject", resourceCulture); }
		}
		internal static string Sum {
			get { return ResourceManager.GetString("Sum", resourceCulture); }
		}
		internal static string SumWithoutVAT {
			get { return ResourceManager.GetString("SumWithoutVAT", resourceCulture); }
		}
		internal static string Supervisor {
			get { return ResourceManager.GetString("Supervisor", resourceCulture); }
		}
		internal static string SupervisorAssigned {
			get { return ResourceManager.GetString("SupervisorAssigned", resourceCulture); }
		}
		internal static string SupervisorDismissed {
			get { return ResourceManager.GetString("SupervisorDismissed", resourceCulture); }
		}
		internal static string SupplierCannotBeNull {
			get { return ResourceManager.GetString("SupplierCannotBeNull", resourceCulture); }
		}
		internal static string SupplierIsRequired {
			get { return ResourceManager.GetString("SupplierIsRequired", resourceCulture); }
		}
		internal static string Synchronized {
			get { return ResourceManager.GetString("Synchronized", resourceCulture); }
		}
		internal static System.Drawing.Bitmap TaskRequestIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TaskRequestIcon", resourceCulture); }
		}
		internal static string Tentative {
			get { return ResourceManager.GetString("Tentative", resourceCulture); }
		}
		internal static string Tentative_Response {
			get { return ResourceManager.GetString("Tentative_Response", resourceCulture); }
		}
		internal static string Thema {
			get { return ResourceManager.GetString("Thema", resourceCulture); }
		}
		internal static System.Drawing.Bitmap TimeEntryIcon {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TimeEntryIcon", resourceCulture); }
		}
		internal static string TimeHours {
			get { return ResourceManager.GetString("TimeHours", resourceCulture); }
		}
		internal static string TimeMinutes {
			get { return ResourceManager.GetString("TimeMinutes", resourceCulture); }
		}
		internal static string Today {
			get { return ResourceManager.GetString("Today", resourceCulture); }
		}
		internal static string Total {
			get { return ResourceManager.GetString("Total", resourceCulture); }
		}
		internal static string TotalAndTotalWithVAT {
			get { return ResourceManager.GetString("TotalAndTotalWithVAT", resourceCulture); }
		}
		internal static string TotalCannotBeLessThanZero {
			get { return ResourceManager.GetString("TotalCannotBeLessThanZero", resourceCulture); }
		}
		internal static string TotalGridCaption {
			get { return ResourceManager.GetString("TotalGridCaption", resourceCulture); }
		}
		internal static string TotalIsNotDefined {
			get { return ResourceManager.GetString("TotalIsNotDefined", resourceCulture); }
		}
		internal static string TotalWithVATGridCaption {
			get { return ResourceManager.GetString("TotalWithVATGridCaption", resourceCulture); }
		}
		internal static System.Drawing.Bitmap undefined {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("undefined", resourceCulture); }
		}
		internal static string VATCannotBeLessThanZero {
			get { return ResourceManager.GetString("VATCannotBeLessThanZero", resourceCulture); }
		}
		internal static string VATGridCaption {
			get { return ResourceManager.GetString("VATGridCaption", resourceCulture); }
		}
		internal static string WizardChooseCurrency {
			get { return ResourceManager.GetString("WizardChooseCurrency", resourceCulture); }
		}
		internal static string WizardEnterPrice {
			get { return ResourceManager.GetString("WizardEnterPrice", resourceCulture); }
		}
		internal static string WizardNoProjects {
			get { return ResourceManager.GetString("WizardNoProjects", resourceCulture); }
		}
		internal static string WizardPeriod {
			get { return ResourceManager.GetString("WizardPeriod", resourceCulture); }
		}
		internal static string WizardProject {
			get { return ResourceManager.GetString("WizardProject", resourceCulture); }
		}
		internal static string WizardProjectHeader {
			get { return ResourceManager.GetString("WizardProjectHeader", resourceCulture); }
		}
		internal static string WizardProjectTemplateCancelReason {
			get { return ResourceManager.GetString("WizardProjectTemplateCancelReason", resourceCulture); }
		}
		internal static string WizardProjectTemplateEmployeeFromTemplate {
			get { return ResourceManager.GetString("WizardProjectTemplateEmployeeFromTemplate", resourceCulture); }
		}
		internal static string WizardProjectTemplateEmployeeFromWizard {
			get { return ResourceManager.GetString("WizardProjectTemplateEmployeeFromWizard", resourceCulture); }
		}
		internal static string WizardProjectTemplateEmployeeReplacer {
			get { return ResourceManager.GetString("WizardProjectTemplateEmployeeReplacer", resourceCulture); }
		}
		internal static string WizardProjectTemplateError {
			get { return ResourceManager.GetString("WizardProjectTemplateError", resourceCulture); }
		}
		internal static string WizardProjectTemplateFillAllAssignmentsMessage {
			get { return ResourceManager.GetString("WizardProjectTemplateFillAllAssignmentsMessage", resourceCulture); }
		}
		internal static string WizardProjectTemplateQualNoEmployee {
			get { return ResourceManager.GetString("WizardProjectTemplateQualNoEmployee", resourceCulture); }
		}
		internal static string WizardProjectTemplateQualWithEmployee {
			get { return ResourceManager.GetString("WizardProjectTemplateQualWithEmployee", resourceCulture); }
		}
		internal static string WizardProjectTemplateSelectedEmployeeExists {
			get { return ResourceManager.GetString("WizardProjectTemplateSelectedEmployeeExists", resourceCulture); }
		}
		internal static string WizardRateChangingCancelReason {
			get { return ResourceManager.GetString("WizardRateChangingCancelReason", resourceCulture); }
		}
		internal static string WizardRateChangingComplete {
			get { return ResourceManager.GetString("WizardRateChangingComplete", resourceCulture); }
		}
		internal static string WizardRates {
			get { return ResourceManager.GetString("WizardRates", resourceCulture); }
		}
		internal static string WizardSelectetEmployees {
			get { return ResourceManager.GetString("WizardSelectetEmployees", resourceCulture); }
		}
		internal static string WizardSelectItem {
			get { return ResourceManager.GetString("WizardSelectItem", resourceCulture); }
		}
		internal static string WizardStatusText {
			get { return ResourceManager.GetString("WizardStatusText", resourceCulture); }
		}
		internal static string WizardString1 {
			get { return ResourceManager.GetString("WizardString1", resourceCulture); }
		}
		internal static string WizardString2 {
			get { return ResourceManager.GetString("WizardString2", resourceCulture); }
		}
		internal static string WizardString3 {
			get { return ResourceManager.GetString("WizardString3", resourceCulture); }
		}
		internal static string WizardString4 {
			get { return ResourceManager.GetString("WizardString4", resourceCulture); }
		}
		internal static string WizardString5 {
			get { return ResourceManager.GetString("WizardString5", resourceCulture); }
		}
		internal static string WizardString6 {
			get { return ResourceManager.GetString("WizardString6", resourceCulture); }
		}
		internal static string WrongCalculationLineDescription {
			get { return ResourceManager.GetString("WrongCalculationLineDescription", resourceCulture); }
		}
		internal static string WrongCurrencyRate {
			get { return ResourceManager.GetString("WrongCurrencyRate", resourceCulture); }
		}
		internal static string WrongInvoiceLineSum {
			get { return ResourceManager.GetString("WrongInvoiceLineSum", resourceCulture); }
		}
		internal static string WrongInvoicetLineDescription {
			get { return ResourceManager.GetString("WrongInvoicetLineDescription", resourceCulture); }
		}
		internal static string WrongOperationCurrencyRateIsEmpty {
			get { return ResourceManager.GetString("WrongOperationCurrencyRateIsEmpty", resourceCulture); }
		}
		internal static string WrongOperationInvoiceIsEmpty {
			get { return ResourceManager.GetString("WrongOperationInvoiceIsEmpty", resourceCulture); }
		}
		internal static string WrongOperationTotalIsEmpty {
			get { return ResourceManager.GetString("WrongOperationTotalIsEmpty", resourceCulture); }
		}
		internal static string WrongOperationTotalPCIsEmpty {
			get { return ResourceManager.GetString("WrongOperationTotalPCIsEmpty", resourceCulture); }
		}
		internal static string WrongOperationVATIsEmpty {
			get { return ResourceManager.GetString("WrongOperationVATIsEmpty", resourceCulture); }
		}
		internal static string WrongOperationVATPCIsEmpty {
			get { return ResourceManager.GetString("WrongOperationVATPCIsEmpty", resourceCulture); }
		}
		internal static string WrongStatementLineDescription {
			get { return ResourceManager.GetString("WrongStatementLineDescription", resourceCulture); }
		}
		internal static string WrongStatementLineSum {
			get { return ResourceManager.GetString("WrongStatementLineSum", resourceCulture); }
		}
		internal static System.Drawing.Bitmap zoom {
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("zoom", resourceCulture); }
		}
	}
}
