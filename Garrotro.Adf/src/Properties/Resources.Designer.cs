namespace Garrotro.Adf.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to the resources of Garrotro.Adf (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Garrotro.Adf.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string accessdenied
		{
			get { return ResourceManager.GetString("accessdenied", resourceCulture); }
		}

		internal static string Activation_AlreadyActivated
		{
			get { return ResourceManager.GetString("Activation_AlreadyActivated", resourceCulture); }
		}

		internal static string Activation_ByOldKey
		{
			get { return ResourceManager.GetString("Activation_ByOldKey", resourceCulture); }
		}

		internal static string Activation_NotRequired
		{
			get { return ResourceManager.GetString("Activation_NotRequired", resourceCulture); }
		}

		internal static string Activation_OK
		{
			get { return ResourceManager.GetString("Activation_OK", resourceCulture); }
		}

		internal static string Activation_Tampered
		{
			get { return ResourceManager.GetString("Activation_Tampered", resourceCulture); }
		}

		internal static string Activation_Trial
		{
			get { return ResourceManager.GetString("Activation_Trial", resourceCulture); }
		}

		internal static string AddInError
		{
			get { return ResourceManager.GetString("AddInError", resourceCulture); }
		}

		internal static string AdditionalAcceleratorsMenuItemText
		{
			get { return ResourceManager.GetString("AdditionalAcceleratorsMenuItemText", resourceCulture); }
		}

		internal static string AP_InvalidProductKey
		{
			get { return ResourceManager.GetString("AP_InvalidProductKey", resourceCulture); }
		}

		internal static string AP_RegInfoSent
		{
			get { return ResourceManager.GetString("AP_RegInfoSent", resourceCulture); }
		}

		internal static string AS_SelectDocument
		{
			get { return ResourceManager.GetString("AS_SelectDocument", resourceCulture); }
		}

		internal static string AS_SelectFile
		{
			get { return ResourceManager.GetString("AS_SelectFile", resourceCulture); }
		}

		internal static string AS_SelectItem
		{
			get { return ResourceManager.GetString("AS_SelectItem", resourceCulture); }
		}

		internal static string AttachmentChangedQuestion
		{
			get { return ResourceManager.GetString("AttachmentChangedQuestion", resourceCulture); }
		}

		internal static System.Drawing.Bitmap away
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("away", resourceCulture); }
		}

		internal static string Back
		{
			get { return ResourceManager.GetString("Back", resourceCulture); }
		}

		internal static System.Drawing.Bitmap badge_information_32
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("badge_information_32", resourceCulture); }
		}

		internal static string BlueFlag
		{
			get { return ResourceManager.GetString("BlueFlag", resourceCulture); }
		}

		internal static System.Drawing.Bitmap busy
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("busy", resourceCulture); }
		}

		internal static string Calendar
		{
			get { return ResourceManager.GetString("Calendar", resourceCulture); }
		}

		internal static System.Drawing.Bitmap CalendarColors
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CalendarColors", resourceCulture); }
		}

		internal static System.Drawing.Bitmap CalendarImage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CalendarImage", resourceCulture); }
		}

		internal static string Cancel
		{
			get { return ResourceManager.GetString("Cancel", resourceCulture); }
		}

		internal static string CannotRetrieveDocument
		{
			get { return ResourceManager.GetString("CannotRetrieveDocument", resourceCulture); }
		}

		internal static string ClearFlag
		{
			get { return ResourceManager.GetString("ClearFlag", resourceCulture); }
		}

		internal static string Close
		{
			get { return ResourceManager.GetString("Close", resourceCulture); }
		}

		internal static string CO_InvalidWorkDay
		{
			get { return ResourceManager.GetString("CO_InvalidWorkDay", resourceCulture); }
		}

		internal static string CO_InvalidWorkWeek
		{
			get { return ResourceManager.GetString("CO_InvalidWorkWeek", resourceCulture); }
		}

		internal static string CP_PasswordsDiffer
		{
			get { return ResourceManager.GetString("CP_PasswordsDiffer", resourceCulture); }
		}

		internal static string DAS_Duration
		{
			get { return ResourceManager.GetString("DAS_Duration", resourceCulture); }
		}

		internal static string DAS_Transparency
		{
			get { return ResourceManager.GetString("DAS_Transparency", resourceCulture); }
		}

		internal static string DatabaseToolTip
		{
			get { return ResourceManager.GetString("DatabaseToolTip", resourceCulture); }
		}

		internal static System.Drawing.Bitmap DataExchange
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DataExchange", resourceCulture); }
		}

		internal static string Day1
		{
			get { return ResourceManager.GetString("Day1", resourceCulture); }
		}

		internal static string Days
		{
			get { return ResourceManager.GetString("Days", resourceCulture); }
		}

		internal static string DbVersion
		{
			get { return ResourceManager.GetString("DbVersion", resourceCulture); }
		}

		internal static string DbVersionDiffersFromAppVersion
		{
			get { return ResourceManager.GetString("DbVersionDiffersFromAppVersion", resourceCulture); }
		}

		internal static string DDL_Code
		{
			get { return ResourceManager.GetString("DDL_Code", resourceCulture); }
		}

		internal static string DDL_Name
		{
			get { return ResourceManager.GetString("DDL_Name", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Delete
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
		}

		internal static string DM_1Decimal
		{
			get { return ResourceManager.GetString("DM_1Decimal", resourceCulture); }
		}

		internal static string DM_2Decimal
		{
			get { return ResourceManager.GetString("DM_2Decimal", resourceCulture); }
		}

		internal static string DM_AllDigits
		{
			get { return ResourceManager.GetString("DM_AllDigits", resourceCulture); }
		}

		internal static string DM_DateTime
		{
			get { return ResourceManager.GetString("DM_DateTime", resourceCulture); }
		}

		internal static string DM_Money
		{
			get { return ResourceManager.GetString("DM_Money", resourceCulture); }
		}

		internal static string DM_Number
		{
			get { return ResourceManager.GetString("DM_Number", resourceCulture); }
		}

		internal static string DM_Percent
		{
			get { return ResourceManager.GetString("DM_Percent", resourceCulture); }
		}

		internal static string DM_Percent1Decimal
		{
			get { return ResourceManager.GetString("DM_Percent1Decimal", resourceCulture); }
		}

		internal static string DM_Percent2Decimal
		{
			get { return ResourceManager.GetString("DM_Percent2Decimal", resourceCulture); }
		}

		internal static string DM_PercentAllDigits
		{
			get { return ResourceManager.GetString("DM_PercentAllDigits", resourceCulture); }
		}

		internal static string DM_PercentTruncated
		{
			get { return ResourceManager.GetString("DM_PercentTruncated", resourceCulture); }
		}

		internal static string DM_Raw
		{
			get { return ResourceManager.GetString("DM_Raw", resourceCulture); }
		}

		internal static string DM_Text
		{
			get { return ResourceManager.GetString("DM_Text", resourceCulture); }
		}

		internal static string DM_Truncated
		{
			get { return ResourceManager.GetString("DM_Truncated", resourceCulture); }
		}

		internal static string DM_YesNo
		{
			get { return ResourceManager.GetString("DM_YesNo", resourceCulture); }
		}

		internal static string DocumentHasToBeSaved
		{
			get { return ResourceManager.GetString("DocumentHasToBeSaved", resourceCulture); }
		}

		internal static string DublicatedLicenseData
		{
			get { return ResourceManager.GetString("DublicatedLicenseData", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Employee_s
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Employee_s", resourceCulture); }
		}

		internal static string ErrorToolTrip
		{
			get { return ResourceManager.GetString("ErrorToolTrip", resourceCulture); }
		}

		internal static string EvaluationCompleted
		{
			get { return ResourceManager.GetString("EvaluationCompleted", resourceCulture); }
		}

		internal static string EvaluationInProgress
		{
			get { return ResourceManager.GetString("EvaluationInProgress", resourceCulture); }
		}

		internal static string EX_CrystalReportNotInstalled
		{
			get { return ResourceManager.GetString("EX_CrystalReportNotInstalled", resourceCulture); }
		}

		internal static string EX_ReportViewerNotInstalled
		{
			get { return ResourceManager.GetString("EX_ReportViewerNotInstalled", resourceCulture); }
		}

		internal static string Export_Excel
		{
			get { return ResourceManager.GetString("Export_Excel", resourceCulture); }
		}

		internal static string Export_Word
		{
			get { return ResourceManager.GetString("Export_Word", resourceCulture); }
		}

		internal static string FieldProperties
		{
			get { return ResourceManager.GetString("FieldProperties", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Filter
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Filter", resourceCulture); }
		}

		internal static string Filter_Excel
		{
			get { return ResourceManager.GetString("Filter_Excel", resourceCulture); }
		}

		internal static string Filter_Word
		{
			get { return ResourceManager.GetString("Filter_Word", resourceCulture); }
		}

		internal static string FilterApplied
		{
			get { return ResourceManager.GetString("FilterApplied", resourceCulture); }
		}

		internal static string Filtered
		{
			get { return ResourceManager.GetString("Filtered", resourceCulture); }
		}

		internal static string Finish
		{
			get { return ResourceManager.GetString("Finish", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_blue
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_blue", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_gray
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_gray", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_green
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_green", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_orange
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_orange", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_red
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_red", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_violet
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_violet", resourceCulture); }
		}

		internal static System.Drawing.Bitmap flag_yellow
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("flag_yellow", resourceCulture); }
		}

		internal static string FWB_ContinueClosing
		{
			get { return ResourceManager.GetString("FWB_ContinueClosing", resourceCulture); }
		}

		internal static string GreenFlag
		{
			get { return ResourceManager.GetString("GreenFlag", resourceCulture); }
		}

		internal static string CurrencyRateNotFound
		{
			get { return ResourceManager.GetString("CurrencyRateNotFound", resourceCulture); }
		}

		internal static string GS_BaseCurrencyMustBeSet
		{
			get { return ResourceManager.GetString("GS_BaseCurrencyMustBeSet", resourceCulture); }
		}

		internal static string GS_NationalCurrencyMustBeSet
		{
			get { return ResourceManager.GetString("GS_NationalCurrencyMustBeSet", resourceCulture); }
		}

		internal static string GS_VATRateMustBeSet
		{
			get { return ResourceManager.GetString("GS_VATRateMustBeSet", resourceCulture); }
		}

		internal static string HasNoRoles
		{
			get { return ResourceManager.GetString("HasNoRoles", resourceCulture); }
		}

		internal static string Hour
		{
			get { return ResourceManager.GetString("Hour", resourceCulture); }
		}

		internal static string Hours
		{
			get { return ResourceManager.GetString("Hours", resourceCulture); }
		}

		internal static string InstallationType
		{
			get { return ResourceManager.GetString("InstallationType", resourceCulture); }
		}

		internal static string ItemsLoadedText
		{
			get { return ResourceManager.GetString("ItemsLoadedText", resourceCulture); }
		}

		internal static string ItemsOfText
		{
			get { return ResourceManager.GetString("ItemsOfText", resourceCulture); }
		}

		internal static string KBD_Actions
		{
			get { return ResourceManager.GetString("KBD_Actions", resourceCulture); }
		}

		internal static string KBD_Documents
		{
			get { return ResourceManager.GetString("KBD_Documents", resourceCulture); }
		}

		internal static string KBD_Edit
		{
			get { return ResourceManager.GetString("KBD_Edit", resourceCulture); }
		}

		internal static string KBD_File
		{
			get { return ResourceManager.GetString("KBD_File", resourceCulture); }
		}

		internal static string KBD_Help
		{
			get { return ResourceManager.GetString("KBD_Help", resourceCulture); }
		}

		internal static string KBD_Print
		{
			get { return ResourceManager.GetString("KBD_Print", resourceCulture); }
		}

		internal static string KBD_Tools
		{
			get { return ResourceManager.GetString("KBD_Tools", resourceCulture); }
		}

		internal static string KBD_Used
		{
			get { return ResourceManager.GetString("KBD_Used", resourceCulture); }
		}

		internal static string KBD_UserDefined
		{
			get { return ResourceManager.GetString("KBD_UserDefined", resourceCulture); }
		}

		internal static string KBD_View
		{
			get { return ResourceManager.GetString("KBD_View", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label1
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label1", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label10
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label10", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label2
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label2", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label3
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label3", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label4
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label4", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label5
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label5", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label6
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label6", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label7
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label7", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label8
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label8", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Label9
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Label9", resourceCulture); }
		}

		internal static System.Drawing.Bitmap LabelNone
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("LabelNone", resourceCulture); }
		}

		internal static string LinkManagerHasNoLinks
		{
			get { return ResourceManager.GetString("LinkManagerHasNoLinks", resourceCulture); }
		}

		internal static string Loading
		{
			get { return ResourceManager.GetString("Loading", resourceCulture); }
		}

		internal static string MF_Items
		{
			get { return ResourceManager.GetString("MF_Items", resourceCulture); }
		}

		internal static string Minimize
		{
			get { return ResourceManager.GetString("Minimize", resourceCulture); }
		}

		internal static System.Drawing.Bitmap minus
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("minus", resourceCulture); }
		}

		internal static string Minutes
		{
			get { return ResourceManager.GetString("Minutes", resourceCulture); }
		}

		internal static byte[] MyriadPro_Regular
		{
			get { return (byte[])ResourceManager.GetObject("MyriadPro_Regular", resourceCulture); }
		}

		internal static string NewDocument
		{
			get { return ResourceManager.GetString("NewDocument", resourceCulture); }
		}

		internal static string Next
		{
			get { return ResourceManager.GetString("Next", resourceCulture); }
		}

		internal static string None
		{
			get { return ResourceManager.GetString("None", resourceCulture); }
		}

		internal static System.Drawing.Bitmap note
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("note", resourceCulture); }
		}

		internal static string NotLicensed
		{
			get { return ResourceManager.GetString("NotLicensed", resourceCulture); }
		}

		internal static System.Drawing.Bitmap offline
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("offline", resourceCulture); }
		}

		internal static System.Drawing.Bitmap online
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("online", resourceCulture); }
		}

		internal static string OperationFailed
		{
			get { return ResourceManager.GetString("OperationFailed", resourceCulture); }
		}

		internal static string OrangeFlag
		{
			get { return ResourceManager.GetString("OrangeFlag", resourceCulture); }
		}

		internal static string PC_AppearOffline
		{
			get { return ResourceManager.GetString("PC_AppearOffline", resourceCulture); }
		}

		internal static string PC_Away
		{
			get { return ResourceManager.GetString("PC_Away", resourceCulture); }
		}

		internal static string PC_Busy
		{
			get { return ResourceManager.GetString("PC_Busy", resourceCulture); }
		}

		internal static string PC_Offline
		{
			get { return ResourceManager.GetString("PC_Offline", resourceCulture); }
		}

		internal static string PC_Online
		{
			get { return ResourceManager.GetString("PC_Online", resourceCulture); }
		}

		internal static System.Drawing.Bitmap plus
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("plus", resourceCulture); }
		}

		internal static string PrintError_AccessDenied
		{
			get { return ResourceManager.GetString("PrintError_AccessDenied", resourceCulture); }
		}

		internal static string PrintError_ReportDoesNotExist
		{
			get { return ResourceManager.GetString("PrintError_ReportDoesNotExist", resourceCulture); }
		}

		internal static string PropertyNameRequired
		{
			get { return ResourceManager.GetString("PropertyNameRequired", resourceCulture); }
		}

		internal static string PurpleFlag
		{
			get { return ResourceManager.GetString("PurpleFlag", resourceCulture); }
		}

		internal static string QF_Between
		{
			get { return ResourceManager.GetString("QF_Between", resourceCulture); }
		}

		internal static string QF_Contains
		{
			get { return ResourceManager.GetString("QF_Contains", resourceCulture); }
		}

		internal static string QF_DoesNotContain
		{
			get { return ResourceManager.GetString("QF_DoesNotContain", resourceCulture); }
		}

		internal static string QF_Empty
		{
			get { return ResourceManager.GetString("QF_Empty", resourceCulture); }
		}

		internal static string QF_Equals
		{
			get { return ResourceManager.GetString("QF_Equals", resourceCulture); }
		}

		internal static string QF_GreaterThan
		{
			get { return ResourceManager.GetString("QF_GreaterThan", resourceCulture); }
		}

		internal static string QF_GreaterThanOrEqual
		{
			get { return ResourceManager.GetString("QF_GreaterThanOrEqual", resourceCulture); }
		}

		internal static string QF_IsExactly
		{
			get { return ResourceManager.GetString("QF_IsExactly", resourceCulture); }
		}

		internal static string QF_IsNotEmpty
		{
			get { return ResourceManager.GetString("QF_IsNotEmpty", resourceCulture); }
		}

		internal static string QF_LastMonth
		{
			get { return ResourceManager.GetString("QF_LastMonth", resourceCulture); }
		}

		internal static string QF_LastSevenDays
		{
			get { return ResourceManager.GetString("QF_LastSevenDays", resourceCulture); }
		}

		internal static string QF_LastWeek
		{
			get { return ResourceManager.GetString("QF_LastWeek", resourceCulture); }
		}

		internal static string QF_LessThan
		{
			get { return ResourceManager.GetString("QF_LessThan", resourceCulture); }
		}

		internal static string QF_LessThanOrEqual
		{
			get { return ResourceManager.GetString("QF_LessThanOrEqual", resourceCulture); }
		}

		internal static string QF_NextMonth
		{
			get { return ResourceManager.GetString("QF_NextMonth", resourceCulture); }
		}

		internal static string QF_NextSevenDays
		{
			get { return ResourceManager.GetString("QF_NextSevenDays", resourceCulture); }
		}

		internal static string QF_NextWeek
		{
			get { return ResourceManager.GetString("QF_NextWeek", resourceCulture); }
		}

		internal static string QF_No
		{
			get { return ResourceManager.GetString("QF_No", resourceCulture); }
		}

		internal static string QF_On
		{
			get { return ResourceManager.GetString("QF_On", resourceCulture); }
		}

		internal static string QF_OnOrAfter
		{
			get { return ResourceManager.GetString("QF_OnOrAfter", resourceCulture); }
		}

		internal static string QF_OnOrBefore
		{
			get { return ResourceManager.GetString("QF_OnOrBefore", resourceCulture); }
		}

		internal static string QF_ThisMonth
		{
			get { return ResourceManager.GetString("QF_ThisMonth", resourceCulture); }
		}

		internal static string QF_ThisWeek
		{
			get { return ResourceManager.GetString("QF_ThisWeek", resourceCulture); }
		}

		internal static string QF_Today
		{
			get { return ResourceManager.GetString("QF_Today", resourceCulture); }
		}

		internal static string QF_Tomorrow
		{
			get { return ResourceManager.GetString("QF_Tomorrow", resourceCulture); }
		}

		internal static string QF_Yes
		{
			get { return ResourceManager.GetString("QF_Yes", resourceCulture); }
		}

		internal static string QF_Yesterday
		{
			get { return ResourceManager.GetString("QF_Yesterday", resourceCulture); }
		}

		internal static string ReadOnly
		{
			get { return ResourceManager.GetString("ReadOnly", resourceCulture); }
		}

		internal static string RedFlag
		{
			get { return ResourceManager.GetString("RedFlag", resourceCulture); }
		}

		internal static System.Drawing.Bitmap RefreshPicture
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RefreshPicture", resourceCulture); }
		}

		internal static string ReminderAdd
		{
			get { return ResourceManager.GetString("ReminderAdd", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReminderAddIcon
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReminderAddIcon", resourceCulture); }
		}

		internal static string ReminderClose
		{
			get { return ResourceManager.GetString("ReminderClose", resourceCulture); }
		}

		internal static string ReminderDelete
		{
			get { return ResourceManager.GetString("ReminderDelete", resourceCulture); }
		}

		internal static string ReminderEdit
		{
			get { return ResourceManager.GetString("ReminderEdit", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReminderEditIcon
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReminderEditIcon", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReminderIcon
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReminderIcon", resourceCulture); }
		}

		internal static string ReminderIn
		{
			get { return ResourceManager.GetString("ReminderIn", resourceCulture); }
		}

		internal static string ReminderToDay
		{
			get { return ResourceManager.GetString("ReminderToDay", resourceCulture); }
		}

		internal static string ReminderTommorow
		{
			get { return ResourceManager.GetString("ReminderTommorow", resourceCulture); }
		}

		internal static string ReminderYesterday
		{
			get { return ResourceManager.GetString("ReminderYesterday", resourceCulture); }
		}

		internal static string Restore
		{
			get { return ResourceManager.GetString("Restore", resourceCulture); }
		}

		internal static string RS_Table
		{
			get { return ResourceManager.GetString("RS_Table", resourceCulture); }
		}

		internal static string SaveSticker
		{
			get { return ResourceManager.GetString("SaveSticker", resourceCulture); }
		}

		internal static string SelectUsers
		{
			get { return ResourceManager.GetString("SelectUsers", resourceCulture); }
		}

		internal static System.Drawing.Bitmap SendEmailPicture
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SendEmailPicture", resourceCulture); }
		}

		internal static string ServerOffline
		{
			get { return ResourceManager.GetString("ServerOffline", resourceCulture); }
		}

		internal static string ServerToolTip
		{
			get { return ResourceManager.GetString("ServerToolTip", resourceCulture); }
		}

		internal static System.Drawing.Bitmap settings
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
		}

		internal static string SplashLoading
		{
			get { return ResourceManager.GetString("SplashLoading", resourceCulture); }
		}

		internal static string SR_Body
		{
			get { return ResourceManager.GetString("SR_Body", resourceCulture); }
		}

		internal static string SR_Subject
		{
			get { return ResourceManager.GetString("SR_Subject", resourceCulture); }
		}

		internal static string StickerTitle
		{
			get { return ResourceManager.GetString("StickerTitle", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Sync
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Sync", resourceCulture); }
		}

		internal static string Sync_Failed
		{
			get { return ResourceManager.GetString("Sync_Failed", resourceCulture); }
		}

		internal static string SynchronizationOf
		{
			get { return ResourceManager.GetString("SynchronizationOf", resourceCulture); }
		}

		internal static string SystemRequiresUpdate
		{
			get { return ResourceManager.GetString("SystemRequiresUpdate", resourceCulture); }
		}

		internal static string SystemRequiresUpdateXP
		{
			get { return ResourceManager.GetString("SystemRequiresUpdateXP", resourceCulture); }
		}

		internal static string TextApp
		{
			get { return ResourceManager.GetString("TextApp", resourceCulture); }
		}

		internal static string TextDb
		{
			get { return ResourceManager.GetString("TextDb", resourceCulture); }
		}

		internal static string TimeSync
		{
			get { return ResourceManager.GetString("TimeSync", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ToolBarSeparator
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ToolBarSeparator", resourceCulture); }
		}

		internal static string TP_Group
		{
			get { return ResourceManager.GetString("TP_Group", resourceCulture); }
		}

		internal static string TP_Role
		{
			get { return ResourceManager.GetString("TP_Role", resourceCulture); }
		}

		internal static string TP_User
		{
			get { return ResourceManager.GetString("TP_User", resourceCulture); }
		}

		internal static string UF_Delete
		{
			get { return ResourceManager.GetString("UF_Delete", resourceCulture); }
		}

		internal static string UF_None
		{
			get { return ResourceManager.GetString("UF_None", resourceCulture); }
		}

		internal static string Users
		{
			get { return ResourceManager.GetString("Users", resourceCulture); }
		}

		internal static string UserToolTip
		{
			get { return ResourceManager.GetString("UserToolTip", resourceCulture); }
		}

		internal static string Week1
		{
			get { return ResourceManager.GetString("Week1", resourceCulture); }
		}

		internal static string Weeks
		{
			get { return ResourceManager.GetString("Weeks", resourceCulture); }
		}

		internal static System.Drawing.Bitmap WorkingPeriod_s
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("WorkingPeriod_s", resourceCulture); }
		}

		internal static System.Drawing.Bitmap x
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("x", resourceCulture); }
		}

		internal static string YellowFlag
		{
			get { return ResourceManager.GetString("YellowFlag", resourceCulture); }
		}
	}
}
