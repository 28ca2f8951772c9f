using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI.Settings
{
	/// <summary>
	/// The application settings: each control shows a parameter of the database (App.Session's
	/// parameter store) and OK writes them all back.
	/// </summary>
	public partial class SettingsFormNew
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private Garrotro.Adf.UI.BasicControl.UITabEx UITabSettings;
		private Janus.Windows.UI.Tab.UITabPage pageGeneral;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGeneral;
		private Garrotro.Adf.UI.Separator separatorCurrency;
		private Garrotro.Adf.UI.Separator separatorVAT;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCurrency;
		private Garrotro.Adf.UI.LabelInfo labelBaseCurrency;
		private System.Windows.Forms.Label labelNationalCurrency;
		private Garrotro.Adf.UI.DropDownList comboNationalCurrency;
		private Garrotro.Adf.UI.DropDownList comboBaseCurrency;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelVATRate;
		private Garrotro.Adf.UI.LabelInfo labelVATRate;
		private Garrotro.Adf.UI.NumericEditEx numericVATRate;
		private System.Windows.Forms.Panel panelGeneral;
		private System.Windows.Forms.Label labelGeneral;
		private Janus.Windows.UI.Tab.UITabPage pageTime;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTime;
		private Garrotro.Adf.UI.Separator separatorTimeOperationBlocking;
		private Garrotro.Adf.UI.Separator separatorTimeEntries;
		private Garrotro.Adf.UI.Separator separatorExpenses;
		private Garrotro.Adf.UI.Separator separatorReportParameters;
		private Garrotro.Adf.UI.Separator separatorTimeExpenses;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTimeExpenses;
		private System.Windows.Forms.Label labelRemoveBillableFlagHeader;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAdvancedTimeForm;
		private System.Windows.Forms.Label labelRemoveBillableFlagOnLineDelete;
		private System.Windows.Forms.Label labelRemoveBillableFlagOnCalculationApprove;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx cbBillableFlagOnCalculationApproveBehaviour;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx cbBillableFlagOnLineDeleteBehaviour;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTimeEntries;
		private System.Windows.Forms.Label lblBillableHoursStyle;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkActivityTypeIsMandatory;
		private System.Windows.Forms.Label lblTimeEntryColorSource;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBillableHoursFieldIsEditable;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx cbBillableHoursStyle;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx cbTimeEntryColorSource;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelExpenses;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkExpenseCodeIsMandatory;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelParameters;
		private System.Windows.Forms.Label labelEmployeeExpenses;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textEmployeeExpenceCode;
		private System.Windows.Forms.Label labelEmployeeCode;
		private System.Windows.Forms.Label labelEmployeeName;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textEmployeeExpenceName;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutStandardEfficiency;
		private System.Windows.Forms.Label labelStandardEfficiency;
		private Garrotro.Adf.UI.NumericEditEx numStandardEfficiency;
		private System.Windows.Forms.Panel panelTimeExpenses;
		private System.Windows.Forms.Label labelTimeExpenses;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Garrotro.Adf.UI.LabelInfo labelInfoPeriodClosingDate;
		private Garrotro.Adf.UI.CalendarCombo calendarComboPeriodClosingDate;
		private Janus.Windows.UI.Tab.UITabPage pageProjects;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProjects;
		private Garrotro.Adf.UI.Separator separatorRounding;
		private Garrotro.Adf.UI.Separator separatorMicrosoftProject;
		private Garrotro.Adf.UI.Separator separatorContractParameters;
		private Garrotro.Adf.UI.Separator separatorCalculationExport;
		private Garrotro.Adf.UI.Separator separatorAutocomplete;
		private Garrotro.Adf.UI.Separator separatorProjects;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProjectsInt;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseNumeration;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkCheckTaskWorkOverdraft;
		private System.Windows.Forms.Label labelProjectType;
		private Garrotro.Adf.UI.DropDownList comboProjectType;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseSubProjects;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRounding;
		private System.Windows.Forms.Label labelRoundingMode;
		private System.Windows.Forms.Label labelRoundInterval;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboRoundInterval;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboRoundingMode;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMicrosoftProject;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUncheckTimeEntry;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContactsParameters;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkApplyVAT;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCalculationExport;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxShowRates;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkGroupByProjects;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkShowReportActivityTypes;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkGroupCalculationLines;
		private System.Windows.Forms.Label labelIncludeCalculations;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBoxGroupAdvCalc;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAutocomplete;
		private Garrotro.Adf.UI.DropDownList comboLanguageCode;
		private System.Windows.Forms.Label labelLanguageCode;
		private System.Windows.Forms.Panel panelProjects;
		private System.Windows.Forms.Label labelProjects;
		private Janus.Windows.UI.Tab.UITabPage pageAccounts;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAccounting;
		private Garrotro.Adf.UI.Separator separatorInvoices;
		private Garrotro.Adf.UI.Separator separatorStatements;
		private Garrotro.Adf.UI.Separator separatorBudgets;
		private Garrotro.Adf.UI.Separator separatorPrintCurrency;
		private Garrotro.Adf.UI.Separator separatorServiceType;
		private Garrotro.Adf.UI.Separator separatorFileAs;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrintCurrency;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFactureCurrency;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboInvoiceCurrency;
		private System.Windows.Forms.Label labelFactureCurrency;
		private System.Windows.Forms.Label labelInvoiceCurrency;
		private System.Windows.Forms.Label labelStatementCurrency;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboStatementCurrency;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelInvoices;
		private System.Windows.Forms.Label labelCurrencyPoint;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioPaymentCurrencyPoint;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioInvoiceCurrencyPoint;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboInvoiceExpirationPeriodType;
		private Garrotro.Adf.UI.IntegerUpDown numericInvoiceExpirationPeriod;
		private System.Windows.Forms.Label labelInvoiceExpiration;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStatements;
		private System.Windows.Forms.Label labelStatementCurrencyPoint;
		private System.Windows.Forms.Label labelStatementReturn;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBoxStatementCurrencyPoint;
		private Garrotro.Adf.UI.IntegerUpDown numericStatementReturn;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBudgets;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx chkPlanPurchases;
		private Garrotro.Adf.UI.NumericEditEx numPlanProfitablilty;
		private System.Windows.Forms.Label lblPlanProfitabilityText;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelServiceType;
		private Garrotro.Adf.UI.DropDownList dropDownServiceType;
		private System.Windows.Forms.Label labelServiceType;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelFileAs;
		private System.Windows.Forms.Label labelFileAs;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx TaskRequestSeparator;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textSeparator2;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx IssueSeparator;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx ServiceRequestSeparator;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textSeparator1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkFileAs;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textSeparator3;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkFileAsComments;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkTaskRequest;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkFileAsService;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkIssue;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkServiceRequest;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkFileAsTask;
		private System.Windows.Forms.Panel panelAccounting;
		private System.Windows.Forms.Label labelAccounting;
		private Janus.Windows.UI.Tab.UITabPage pageCalendar;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private Garrotro.Adf.UI.Separator separatorWorkingTime;
		private Garrotro.Adf.UI.Separator separatorLunchTime;
		private Garrotro.Adf.UI.Separator separatorWorkingDays;
		private Garrotro.Adf.UI.Separator separatorHolidays;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonChange;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
		private Garrotro.Adf.UI.BasicControl.GridEx gridCalendar;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelWorkingTime;
		private System.Windows.Forms.Label labelComboEnd1;
		private Garrotro.Adf.UI.CalendarCombo calendarComboStart1;
		private System.Windows.Forms.Label labelComboStart1;
		private Garrotro.Adf.UI.CalendarCombo calendarComboEnd2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLunchTime;
		private System.Windows.Forms.Label labelComboEnd2;
		private System.Windows.Forms.Label labelComboStart2;
		private Garrotro.Adf.UI.CalendarCombo calendarComboStart2;
		private Garrotro.Adf.UI.CalendarCombo calendarComboEnd1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelWorkingDays;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay3;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay2;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay4;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay5;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay6;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDay7;
		private System.Windows.Forms.Panel panelCalendar;
		private System.Windows.Forms.Label labelCalendar;
		private Janus.Windows.UI.Tab.UITabPage pageExport;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelExport;
		private Garrotro.Adf.UI.Separator separatorExportWord;
		private Garrotro.Adf.UI.Separator separatorTemplateLanguage;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboTemplateLanguage;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textWordDirectorySource;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textWordFolderSource;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonSourceBrowse;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFolderBrowse;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDefault;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioFile;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioFolder;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkExchangeAllow;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkExportOnce;
		private System.Windows.Forms.Panel panelExport;
		private System.Windows.Forms.Label labelExport;
		private Garrotro.Adf.UI.Separator separatorExchange;
		private Janus.Windows.UI.Tab.UITabPage pageSync;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSync;
		private Garrotro.Adf.UI.Separator separatorSyncParam;
		private Garrotro.Adf.UI.Separator separatorSynchronize;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkSyncContacts;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkSyncCalendars;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkSyncMeetings;
		private System.Windows.Forms.Label labelSyncMode;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSyncParam;
		private System.Windows.Forms.Label labelTimeZone;
		private System.Windows.Forms.Label labelExchangeServerName;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboTimeZone;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx exchangeServerNameTextBox;
		private System.Windows.Forms.Panel panelSync;
		private System.Windows.Forms.Label labelSync;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboSyncMode;
		private Janus.Windows.UI.Tab.UITabPage pageAdditional;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAdditional;
		private Garrotro.Adf.UI.Separator separatorAdditionalTimeExpense;
		private Garrotro.Adf.UI.Separator separatorAdditionalProjects;
		private Garrotro.Adf.UI.Separator separatorAdditionalAccounting;
		private Garrotro.Adf.UI.Separator separatorCompaniesEmployees;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUsePhoneCalls;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseBudgetPlanning;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkEnabledTasks;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkEnabledServiceRequest;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkShowFacture;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseCompanyRelationships;
		private System.Windows.Forms.Panel panelAdditional;
		private System.Windows.Forms.Label labelAdditional;
		private Garrotro.Adf.UI.StackPanel panelCategoriesBorder;
		private Garrotro.Adf.UI.StackPanel panelCategories;
		private Garrotro.Adf.UI.PictureButton buttonGeneral;
		private Garrotro.Adf.UI.PictureButton buttonTime;
		private Garrotro.Adf.UI.PictureButton buttonProjects;
		private Garrotro.Adf.UI.PictureButton buttonAccounting;
		private Garrotro.Adf.UI.PictureButton buttonCalendar;
		private Garrotro.Adf.UI.PictureButton buttonExport;
		private Garrotro.Adf.UI.PictureButton buttonSync;
		private Garrotro.Adf.UI.PictureButton buttonAdditional;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseNorms;
		private readonly Dictionary<Control, string> parameters = new Dictionary<Control, string>();
		private readonly Dictionary<string, RadioButtonEx[]> choices = new Dictionary<string, RadioButtonEx[]>();
		private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
		private Dictionary<string, object> shown;
		private bool restartRequired;

		public SettingsFormNew()
		{
			InitializeComponent();

			PictureButton[] categories = { buttonGeneral, buttonTime, buttonProjects, buttonAccounting, buttonCalendar, buttonExport, buttonSync, buttonAdditional };
			for (int i = 0; i < categories.Length; i++)
			{
				categories[i].Tag = UITabSettings.TabPages[i];
				categories[i].Click += CategoryClick;
			}

			ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsFormNew));
			AddItems(resources, cbBillableFlagOnLineDeleteBehaviour, "BillableFlagBehaviour", 3);
			AddItems(resources, cbBillableFlagOnCalculationApproveBehaviour, "BillableFlagBehaviour", 3);
			AddItems(resources, cbTimeEntryColorSource, "TimeEntryColorSource", 3);
			AddItems(resources, cbBillableHoursStyle, "BillableHoursStyle", 2);
			comboRoundInterval.Items.AddRange(new object[] { 0, 3, 5, 6, 10, 12, 15, 30, 60 });
			comboTimeZone.DataSource = new List<TimeZoneInfo>(TimeZoneInfo.GetSystemTimeZones());
			comboTemplateLanguage.DisplayMember = "NativeName";
			comboTemplateLanguage.ValueMember = "Name";
			comboTemplateLanguage.DataSource = new CultureInfo[] { new CultureInfo("en-US"), new CultureInfo("ru-RU") };

			Bind(comboNationalCurrency, "CommonBusiness.NationalCurrency");
			Bind(comboBaseCurrency, "CommonBusiness.BaseCurrency");
			Bind(numericVATRate, "CommonBusiness.VATRate");
			Bind(checkAdvancedTimeForm, "Pjm5.AdvancedTimeExpensesForm");
			Bind(cbBillableFlagOnLineDeleteBehaviour, "Pjm7.CalculationLineDeleteBillableFlagBehaviour");
			Bind(cbBillableFlagOnCalculationApproveBehaviour, "Pjm7.CalculationApproveBillableFlagBehaviour");
			Bind(checkActivityTypeIsMandatory, "Pjm5.ActivityTypeIsMandatory");
			Bind(cbTimeEntryColorSource, "Pjm7.TimeEntryColorSource");
			Bind(checkBillableHoursFieldIsEditable, "Pjm7.BillableHoursFieldIsEditable");
			Bind(cbBillableHoursStyle, "Pjm7.BillableHoursStyle");
			Bind(checkExpenseCodeIsMandatory, "Pjm5.ExpenseCodeIsMandatory");
			Bind(textEmployeeExpenceCode, "Pjm5.EmployeeExpenseCode");
			Bind(textEmployeeExpenceName, "Pjm5.EmployeeExpenseName");
			Bind(numStandardEfficiency, "Pjm5.StandardEfficiency");
			Bind(calendarComboPeriodClosingDate, "Pjm7.PeriodClosingDate");
			Bind(checkCheckTaskWorkOverdraft, "Pjm5.CheckTaskWorkOverdraft");
			Bind(comboProjectType, "Pjm5.DefaultProjectType");
			Bind(checkUseSubProjects, "Pjm5.UseSubProjects");
			Bind(checkUseNumeration, "Pjm7.UseNumeration");
			Bind(comboRoundInterval, "Pjm5.RoundInterval");
			Bind(comboRoundingMode, "Pjm5.RoundingMode");
			Bind(checkUncheckTimeEntry, "Pjm6.UncheckTimeEntry");
			Bind(checkApplyVAT, "Pjm5.ApplyVAT");
			Bind(checkGroupCalculationLines, "Pjm6.GroupCalculationLines");
			Bind(checkShowReportActivityTypes, "Pjm6.ShowReportActivityTypes");
			Bind(checkBoxShowRates, "Pjm5.ShowRateInTimeEntry");
			Bind(checkGroupByProjects, "Pjm6.GroupByProjects");
			Bind(comboBoxGroupAdvCalc, "Pjm6.GroupAdvanceCalculations");
			Bind(comboLanguageCode, "Pjm7.LanguageCode");
			Bind(comboStatementCurrency, "Pjm5.StatementPrintCurrency");
			Bind(comboInvoiceCurrency, "Pjm5.InvoicePrintCurrency");
			Bind(comboFactureCurrency, "Pjm5.FacturePrintCurrency");
			Bind(numericInvoiceExpirationPeriod, "Pjm5.InvoiceExpirationPeriod");
			Bind(comboInvoiceExpirationPeriodType, "Pjm5.InvoiceExpirationPeriodType");
			choices.Add("Pjm5.InvoiceCurrencyPoint", new RadioButtonEx[] { radioPaymentCurrencyPoint, radioInvoiceCurrencyPoint });
			Bind(numericStatementReturn, "Pjm5.StatementReturnPeriod");
			Bind(comboBoxStatementCurrencyPoint, "Pjm5.StatementCurrencyPoint");
			Bind(numPlanProfitablilty, "Pjm6.PlanProfitability");
			Bind(chkPlanPurchases, "Pjm6.PlanPurchases");
			Bind(dropDownServiceType, "Pjm5.DefaultServiceType");
			Bind(checkTaskRequest, "Pjm7.FileAsTaskRequest");
			Bind(TaskRequestSeparator, "Pjm7.FileAsTaskRequestSeparator");
			Bind(checkFileAs, "Pjm7.FileAsTaskRequestFileAs");
			Bind(textSeparator3, "Pjm7.FileAsTaskRequestCommentsSeparator");
			Bind(checkFileAsComments, "Pjm7.FileAsTaskRequestComments");
			Bind(checkFileAsService, "Pjm7.FileAsService");
			Bind(textSeparator2, "Pjm7.FileAsServiceSeparator");
			Bind(checkIssue, "Pjm7.FileAsIssue");
			Bind(IssueSeparator, "Pjm7.FileAsIssueSeparator");
			Bind(checkServiceRequest, "Pjm7.FileAsServiceRequest");
			Bind(ServiceRequestSeparator, "Pjm7.FileAsServiceRequestSeparator");
			Bind(checkFileAsTask, "Pjm7.FileAsTask");
			Bind(textSeparator1, "Pjm7.FileAsTaskSeparator");
			Bind(calendarComboStart1, "Pjm5.WorkStart");
			Bind(calendarComboEnd1, "Pjm5.LunchStart");
			Bind(calendarComboStart2, "Pjm5.LunchEnd");
			Bind(calendarComboEnd2, "Pjm5.WorkEnd");
			choices.Add("Pjm5.WordTemplateSource", new RadioButtonEx[] { radioDefault, radioFile, radioFolder });
			Bind(textWordDirectorySource, "Pjm5.WordTemplateFile");
			Bind(textWordFolderSource, "Pjm5.WordTemplateFolder");
			Bind(comboTemplateLanguage, "Pjm5.WordTemplateLanguage");
			Bind(checkExchangeAllow, "Pjm6.ExportAllowed");
			Bind(checkExportOnce, "Pjm6.ExportOnce");
			Bind(exchangeServerNameTextBox, "ExchangeSync.ExchangeServerName");
			Bind(comboTimeZone, "ExchangeSync.TimeZone");
			Bind(checkSyncContacts, "ExchangeSync.ContactsSyncMode");
			Bind(checkSyncCalendars, "ExchangeSync.TimeEntriesSyncMode");
			Bind(checkSyncMeetings, "ExchangeSync.MeetingRequestsSyncMode");
			Bind(checkUsePhoneCalls, "Pjm5.UsePhoneCalls");
			Bind(checkUseBudgetPlanning, "Pjm6.UseBudgetPlanning");
			Bind(checkEnabledTasks, "Pjm6.EnabledTasks");
			Bind(checkEnabledServiceRequest, "Pjm6.EnabledServiceRequest");
			Bind(checkShowFacture, "Pjm7.ShowFacture");
			Bind(checkUseCompanyRelationships, "Pjm7.UseCompanyRelationships");
			Bind(checkUseNorms, "Pjm7.UseNorms");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				foreach (KeyValuePair<Control, string> parameter in parameters)
					SetValue(parameter.Key, Get(parameter.Value));
				foreach (KeyValuePair<string, RadioButtonEx[]> choice in choices)
					choice.Value[(int)Get(choice.Key)].Checked = true;
				int days = (int)Get("Pjm5.WorkingDays");
				CheckBoxEx[] checkDays = WorkingDays;
				for (int i = 0; i < checkDays.Length; i++)
					checkDays[i].Checked = (days & (1 << i)) != 0;
				comboSyncMode.SelectedIndex = (int)loaded["ExchangeSync.ContactsSyncMode"];
				checkSyncContacts_CheckedChanged(this, EventArgs.Empty);
				checkBillableHoursFieldIsEditable_CheckedChanged(this, EventArgs.Empty);
				ChkPlanPurchasesCheckedChanged(this, EventArgs.Empty);
				ReadCalendar();
				shown = Values();
				restartRequired = false;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private CheckBoxEx[] WorkingDays
		{
			get { return new CheckBoxEx[] { checkDay1, checkDay2, checkDay3, checkDay4, checkDay5, checkDay6, checkDay7 }; }
		}

		private void Bind(Control control, string parameter)
		{
			parameters.Add(control, parameter);
		}

		private static void AddItems(ComponentResourceManager resources, ComboBoxEx combo, string name, int count)
		{
			for (int i = 0; i < count; i++)
				combo.Items.Add(resources.GetString(name + i));
		}

		private object Get(string parameter)
		{
			string[] name = parameter.Split('.');
			object value = App.Session.GetParameterValue(name[0], name[1]);
			loaded[parameter] = value;
			return value;
		}

		/// <summary>
		/// Times of day are minutes after midnight; a sync check box stands for its sync mode (0: none).
		/// </summary>
		private void SetValue(Control control, object value)
		{
			if (control is CheckBoxEx)
				((CheckBoxEx)control).Checked = value is int ? (int)value != 0 : value is bool && (bool)value;
			else if (control is DropDownList)
				((DropDownList)control).Value = value;
			else if (control is ComboBoxEx && ((ComboBoxEx)control).DataSource != null)
				((ComboBoxEx)control).SelectedValue = value is string ? value : string.Empty;
			else if (control is ComboBoxEx)
				((ComboBoxEx)control).SelectedIndex = value is int ? (int)value : -1;
			else if (control is NumericEditEx)
				((NumericEditEx)control).Value = value;
			else if (control is IntegerUpDown)
				((IntegerUpDown)control).Value = value is int ? (int)value : 0;
			else if (control is CalendarCombo && ((CalendarCombo)control).ShowUpDown)
				((CalendarCombo)control).Value = DateTime.Today.AddMinutes((int)value);
			else if (control is CalendarCombo && value is DateTime)
				((CalendarCombo)control).Value = (DateTime)value;
			else if (control is CalendarCombo)
				((CalendarCombo)control).IsNullDate = true;
			else
				control.Text = value as string ?? string.Empty;
		}

		private object GetValue(Control control)
		{
			object value = loaded[parameters[control]];
			if (control is CheckBoxEx && value is int)
				return ((CheckBoxEx)control).Checked ? Math.Max(control == checkSyncContacts ? comboSyncMode.SelectedIndex : (int)value, 1) : 0;
			if (control is CheckBoxEx)
				return ((CheckBoxEx)control).Checked;
			if (control is DropDownList)
				return ((DropDownList)control).Value ?? DBNull.Value;
			if (control is ComboBoxEx && ((ComboBoxEx)control).DataSource != null)
				return ((ComboBoxEx)control).SelectedValue ?? DBNull.Value;
			if (control is ComboBoxEx)
				return ((ComboBoxEx)control).SelectedIndex;
			if (control is NumericEditEx)
				return ((NumericEditEx)control).Value;
			if (control is IntegerUpDown)
				return ((IntegerUpDown)control).Value;
			if (control is CalendarCombo && ((CalendarCombo)control).ShowUpDown)
				return (int)((CalendarCombo)control).Value.TimeOfDay.TotalMinutes;
			if (control is CalendarCombo)
				return ((CalendarCombo)control).IsNullDate ? (object)DBNull.Value : ((CalendarCombo)control).Value.Date;
			return control.Text;
		}

		/// <summary>
		/// The settings as the form shows them; the working time of a day is the working hours less the lunch break.
		/// </summary>
		private Dictionary<string, object> Values()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (KeyValuePair<Control, string> parameter in parameters)
				values[parameter.Value] = GetValue(parameter.Key);
			foreach (KeyValuePair<string, RadioButtonEx[]> choice in choices)
				values[choice.Key] = Array.FindIndex(choice.Value, radio => radio.Checked);
			int days = 0;
			CheckBoxEx[] checkDays = WorkingDays;
			for (int i = 0; i < checkDays.Length; i++)
				days |= checkDays[i].Checked ? 1 << i : 0;
			values["Pjm5.WorkingDays"] = days;
			values["Pjm5.WorkTime"] = (int)((calendarComboEnd2.Value.TimeOfDay - calendarComboStart1.Value.TimeOfDay) - (calendarComboStart2.Value.TimeOfDay - calendarComboEnd1.Value.TimeOfDay)).TotalMinutes;
			return values;
		}

		/// <summary>
		/// Writes the settings the user changed.
		/// </summary>
		private void Save()
		{
			foreach (KeyValuePair<string, object> value in Values())
			{
				if (!value.Value.Equals(shown[value.Key]))
				{
					string[] name = value.Key.Split('.');
					App.Session.SetParameterValue(name[0], name[1], value.Value);
				}
			}
			App.Session.EnabledTasks = checkEnabledTasks.Checked;
			App.Session.EnabledServiceRequest = checkEnabledServiceRequest.Checked;
			App.Session.AdvancedTimeExpenseform = checkAdvancedTimeForm.Checked;
		}

		private void ReadCalendar()
		{
			gridCalendar.SetDataBinding(App.DataManager.ExecuteDataTable("pjm5CalendarBrowse"), string.Empty);
		}

		private void CategoryClick(object sender, EventArgs e)
		{
			UITabSettings.SelectedTab = (TabPage)((Control)sender).Tag;
		}

		private void ModuleChanged()
		{
			restartRequired = true;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				Save();
			}
			catch (Exception ex)
			{
				DialogResult = DialogResult.None;
				App.ShowError(ex);
			}
		}

		private void SettingsFormNew_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && restartRequired)
				App.ShowMessage(new ComponentResourceManager(typeof(SettingsFormNew)).GetString("RestartRequired"));
		}

		private void checkUsePhoneCalls_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkUseNorms_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkUseBudgetPlanning_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkEnabledTasks_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkEnabledServiceRequest_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkBoxFacture_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkUseCompanyRelationships_CheckedChanged(object sender, EventArgs e)
		{
			ModuleChanged();
		}

		private void checkBillableHoursFieldIsEditable_CheckedChanged(object sender, EventArgs e)
		{
			lblBillableHoursStyle.Enabled = cbBillableHoursStyle.Enabled = checkBillableHoursFieldIsEditable.Checked;
		}

		private void checkSyncContacts_CheckedChanged(object sender, EventArgs e)
		{
			labelSyncMode.Enabled = comboSyncMode.Enabled = checkSyncContacts.Checked;
		}

		private void ChkPlanPurchasesCheckedChanged(object sender, EventArgs e)
		{
			lblPlanProfitabilityText.Enabled = numPlanProfitablilty.Enabled = chkPlanPurchases.Checked;
		}

		/// <summary>
		/// A zero standard efficiency would make every norm infinite: OK waits for a positive one.
		/// </summary>
		private void numStandardEfficiency_TextChanged(object sender, EventArgs e)
		{
			buttonOK.Enabled = Convert.ToDecimal(numStandardEfficiency.Value) > 0;
		}

		/// <summary>
		/// The closing date shows in the label's tip, so that the user sees which period is locked.
		/// </summary>
		private void calendarComboPeriodClosingDate_ValueChanged(object sender, EventArgs e)
		{
			labelInfoPeriodClosingDate.ShowInfo = !calendarComboPeriodClosingDate.IsNullDate;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			try
			{
				using (CalendarSettings dialog = new CalendarSettings())
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
						ReadCalendar();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonChange_Click(object sender, EventArgs e)
		{
			try
			{
				GridEXRow row = gridCalendar.GetRow();
				if (row != null && row.RowType == RowType.Record)
				{
					using (CalendarSettings dialog = new CalendarSettings((DataRowView)row.DataRow))
					{
						if (dialog.ShowDialog(this) == DialogResult.OK)
							ReadCalendar();
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			try
			{
				GridEXRow row = gridCalendar.GetRow();
				if (row != null && row.RowType == RowType.Record)
				{
					App.DataManager.ExecuteNonQuery("pjm5CalendarDelete", ((DataRowView)row.DataRow)["Date"]);
					ReadCalendar();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void gridCalendar_DoubleClick(object sender, EventArgs e)
		{
			buttonChange_Click(sender, e);
		}

		/// <summary>
		/// A recurrent exclusion is stored in the year 1753 and shows as day and month only.
		/// </summary>
		private void gridCalendar_FormattingRow(object sender, RowLoadEventArgs e)
		{
			if (e.Row.RowType == RowType.Record && (bool)e.Row.Cells["Recurrent"].Value)
				e.Row.Cells["Date"].Text = ((DateTime)e.Row.Cells["Date"].Value).ToString("M");
		}

		private void buttonSourceBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.FileName = textWordDirectorySource.Text;
				dialog.Filter = "Word (*.dot;*.dotx)|*.dot;*.dotx";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					textWordDirectorySource.Text = dialog.FileName;
			}
		}

		private void buttonFolderBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.SelectedPath = textWordFolderSource.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					textWordFolderSource.Text = dialog.SelectedPath;
			}
		}
	}
}
