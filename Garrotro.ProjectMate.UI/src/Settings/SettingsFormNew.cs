/*
 * Builds a settings dialog with eight tab pages, category buttons, and OK and Cancel buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI.Settings
{
    /// <summary>
    /// Windows-форма настроек ProjectMate
    /// </summary>
    public partial class SettingsFormNew : ModalDialog
    {
        /// <summary>
        /// Layout stays suspended until all controls are placed, then resumes once.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garrotro.ProjectMate.UI.Settings.SettingsFormNew));
            Janus.Windows.GridEX.GridEXLayout gridCalendar_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            UITabSettings = new Garrotro.Adf.UI.BasicControl.UITabEx();
            pageGeneral = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelGeneral = new System.Windows.Forms.TableLayoutPanel();
            separatorCurrency = new Garrotro.Adf.UI.Separator();
            separatorVAT = new Garrotro.Adf.UI.Separator();
            tableLayoutPanelCurrency = new System.Windows.Forms.TableLayoutPanel();
            labelBaseCurrency = new Garrotro.Adf.UI.LabelInfo();
            labelNationalCurrency = new System.Windows.Forms.Label();
            comboNationalCurrency = new Garrotro.Adf.UI.DropDownList();
            comboBaseCurrency = new Garrotro.Adf.UI.DropDownList();
            tableLayoutPanelVATRate = new System.Windows.Forms.TableLayoutPanel();
            labelVATRate = new Garrotro.Adf.UI.LabelInfo();
            numericVATRate = new Garrotro.Adf.UI.NumericEditEx();
            panelGeneral = new System.Windows.Forms.Panel();
            labelGeneral = new System.Windows.Forms.Label();
            pageTime = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelTime = new System.Windows.Forms.TableLayoutPanel();
            separatorTimeOperationBlocking = new Garrotro.Adf.UI.Separator();
            separatorTimeEntries = new Garrotro.Adf.UI.Separator();
            separatorExpenses = new Garrotro.Adf.UI.Separator();
            separatorReportParameters = new Garrotro.Adf.UI.Separator();
            separatorTimeExpenses = new Garrotro.Adf.UI.Separator();
            tableLayoutPanelTimeExpenses = new System.Windows.Forms.TableLayoutPanel();
            labelRemoveBillableFlagHeader = new System.Windows.Forms.Label();
            checkAdvancedTimeForm = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            labelRemoveBillableFlagOnLineDelete = new System.Windows.Forms.Label();
            labelRemoveBillableFlagOnCalculationApprove = new System.Windows.Forms.Label();
            cbBillableFlagOnCalculationApproveBehaviour = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            cbBillableFlagOnLineDeleteBehaviour = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            tableLayoutPanelTimeEntries = new System.Windows.Forms.TableLayoutPanel();
            lblBillableHoursStyle = new System.Windows.Forms.Label();
            checkActivityTypeIsMandatory = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            lblTimeEntryColorSource = new System.Windows.Forms.Label();
            checkBillableHoursFieldIsEditable = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            cbBillableHoursStyle = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            cbTimeEntryColorSource = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            tableLayoutPanelExpenses = new System.Windows.Forms.TableLayoutPanel();
            checkExpenseCodeIsMandatory = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            tableLayoutPanelParameters = new System.Windows.Forms.TableLayoutPanel();
            labelEmployeeExpenses = new System.Windows.Forms.Label();
            textEmployeeExpenceCode = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            labelEmployeeCode = new System.Windows.Forms.Label();
            labelEmployeeName = new System.Windows.Forms.Label();
            textEmployeeExpenceName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            flowLayoutStandardEfficiency = new System.Windows.Forms.FlowLayoutPanel();
            labelStandardEfficiency = new System.Windows.Forms.Label();
            numStandardEfficiency = new Garrotro.Adf.UI.NumericEditEx();
            panelTimeExpenses = new System.Windows.Forms.Panel();
            labelTimeExpenses = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            labelInfoPeriodClosingDate = new Garrotro.Adf.UI.LabelInfo();
            calendarComboPeriodClosingDate = new Garrotro.Adf.UI.CalendarCombo();
            pageProjects = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelProjects = new System.Windows.Forms.TableLayoutPanel();
            separatorRounding = new Garrotro.Adf.UI.Separator();
            separatorMicrosoftProject = new Garrotro.Adf.UI.Separator();
            separatorContractParameters = new Garrotro.Adf.UI.Separator();
            separatorCalculationExport = new Garrotro.Adf.UI.Separator();
            separatorAutocomplete = new Garrotro.Adf.UI.Separator();
            separatorProjects = new Garrotro.Adf.UI.Separator();
            tableLayoutPanelProjectsInt = new System.Windows.Forms.TableLayoutPanel();
            checkUseNumeration = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkCheckTaskWorkOverdraft = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            labelProjectType = new System.Windows.Forms.Label();
            comboProjectType = new Garrotro.Adf.UI.DropDownList();
            checkUseSubProjects = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            tableLayoutPanelRounding = new System.Windows.Forms.TableLayoutPanel();
            labelRoundingMode = new System.Windows.Forms.Label();
            labelRoundInterval = new System.Windows.Forms.Label();
            comboRoundInterval = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            comboRoundingMode = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            tableLayoutPanelMicrosoftProject = new System.Windows.Forms.TableLayoutPanel();
            checkUncheckTimeEntry = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            tableLayoutPanelContactsParameters = new System.Windows.Forms.TableLayoutPanel();
            checkApplyVAT = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            tableLayoutPanelCalculationExport = new System.Windows.Forms.TableLayoutPanel();
            checkBoxShowRates = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkGroupByProjects = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkShowReportActivityTypes = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkGroupCalculationLines = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            labelIncludeCalculations = new System.Windows.Forms.Label();
            comboBoxGroupAdvCalc = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            tableLayoutPanelAutocomplete = new System.Windows.Forms.TableLayoutPanel();
            comboLanguageCode = new Garrotro.Adf.UI.DropDownList();
            labelLanguageCode = new System.Windows.Forms.Label();
            panelProjects = new System.Windows.Forms.Panel();
            labelProjects = new System.Windows.Forms.Label();
            pageAccounts = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelAccounting = new System.Windows.Forms.TableLayoutPanel();
            separatorInvoices = new Garrotro.Adf.UI.Separator();
            separatorStatements = new Garrotro.Adf.UI.Separator();
            separatorBudgets = new Garrotro.Adf.UI.Separator();
            separatorPrintCurrency = new Garrotro.Adf.UI.Separator();
            separatorServiceType = new Garrotro.Adf.UI.Separator();
            separatorFileAs = new Garrotro.Adf.UI.Separator();
            tableLayoutPanelPrintCurrency = new System.Windows.Forms.TableLayoutPanel();
            comboFactureCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            comboInvoiceCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            labelFactureCurrency = new System.Windows.Forms.Label();
            labelInvoiceCurrency = new System.Windows.Forms.Label();
            labelStatementCurrency = new System.Windows.Forms.Label();
            comboStatementCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            tableLayoutPanelInvoices = new System.Windows.Forms.TableLayoutPanel();
            labelCurrencyPoint = new System.Windows.Forms.Label();
            radioPaymentCurrencyPoint = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            radioInvoiceCurrencyPoint = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            comboInvoiceExpirationPeriodType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            numericInvoiceExpirationPeriod = new Garrotro.Adf.UI.IntegerUpDown();
            labelInvoiceExpiration = new System.Windows.Forms.Label();
            tableLayoutPanelStatements = new System.Windows.Forms.TableLayoutPanel();
            labelStatementCurrencyPoint = new System.Windows.Forms.Label();
            labelStatementReturn = new System.Windows.Forms.Label();
            comboBoxStatementCurrencyPoint = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            numericStatementReturn = new Garrotro.Adf.UI.IntegerUpDown();
            tableLayoutPanelBudgets = new System.Windows.Forms.TableLayoutPanel();
            chkPlanPurchases = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            numPlanProfitablilty = new Garrotro.Adf.UI.NumericEditEx();
            lblPlanProfitabilityText = new System.Windows.Forms.Label();
            tableLayoutPanelServiceType = new System.Windows.Forms.TableLayoutPanel();
            dropDownServiceType = new Garrotro.Adf.UI.DropDownList();
            labelServiceType = new System.Windows.Forms.Label();
            tableLayoutPanelFileAs = new System.Windows.Forms.TableLayoutPanel();
            labelFileAs = new System.Windows.Forms.Label();
            TaskRequestSeparator = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            textSeparator2 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            IssueSeparator = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            ServiceRequestSeparator = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            textSeparator1 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            checkFileAs = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            textSeparator3 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            checkFileAsComments = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkTaskRequest = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkFileAsService = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkIssue = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkServiceRequest = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkFileAsTask = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            panelAccounting = new System.Windows.Forms.Panel();
            labelAccounting = new System.Windows.Forms.Label();
            pageCalendar = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            separatorWorkingTime = new Garrotro.Adf.UI.Separator();
            separatorLunchTime = new Garrotro.Adf.UI.Separator();
            separatorWorkingDays = new Garrotro.Adf.UI.Separator();
            separatorHolidays = new Garrotro.Adf.UI.Separator();
            buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            buttonChange = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            gridCalendar = new Garrotro.Adf.UI.BasicControl.GridEx();
            tableLayoutPanelWorkingTime = new System.Windows.Forms.TableLayoutPanel();
            labelComboEnd1 = new System.Windows.Forms.Label();
            calendarComboStart1 = new Garrotro.Adf.UI.CalendarCombo();
            labelComboStart1 = new System.Windows.Forms.Label();
            calendarComboEnd2 = new Garrotro.Adf.UI.CalendarCombo();
            tableLayoutPanelLunchTime = new System.Windows.Forms.TableLayoutPanel();
            labelComboEnd2 = new System.Windows.Forms.Label();
            labelComboStart2 = new System.Windows.Forms.Label();
            calendarComboStart2 = new Garrotro.Adf.UI.CalendarCombo();
            calendarComboEnd1 = new Garrotro.Adf.UI.CalendarCombo();
            tableLayoutPanelWorkingDays = new System.Windows.Forms.TableLayoutPanel();
            checkDay3 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay2 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay4 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay5 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay6 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkDay7 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            panelCalendar = new System.Windows.Forms.Panel();
            labelCalendar = new System.Windows.Forms.Label();
            pageExport = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelExport = new System.Windows.Forms.TableLayoutPanel();
            separatorExportWord = new Garrotro.Adf.UI.Separator();
            separatorTemplateLanguage = new Garrotro.Adf.UI.Separator();
            comboTemplateLanguage = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            textWordDirectorySource = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            textWordFolderSource = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            buttonSourceBrowse = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            buttonFolderBrowse = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            radioDefault = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            radioFile = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            radioFolder = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            checkExchangeAllow = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkExportOnce = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            panelExport = new System.Windows.Forms.Panel();
            labelExport = new System.Windows.Forms.Label();
            separatorExchange = new Garrotro.Adf.UI.Separator();
            pageSync = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelSync = new System.Windows.Forms.TableLayoutPanel();
            separatorSyncParam = new Garrotro.Adf.UI.Separator();
            separatorSynchronize = new Garrotro.Adf.UI.Separator();
            checkSyncContacts = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkSyncCalendars = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkSyncMeetings = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            labelSyncMode = new System.Windows.Forms.Label();
            tableLayoutPanelSyncParam = new System.Windows.Forms.TableLayoutPanel();
            labelTimeZone = new System.Windows.Forms.Label();
            labelExchangeServerName = new System.Windows.Forms.Label();
            comboTimeZone = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            exchangeServerNameTextBox = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            panelSync = new System.Windows.Forms.Panel();
            labelSync = new System.Windows.Forms.Label();
            comboSyncMode = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            pageAdditional = new Janus.Windows.UI.Tab.UITabPage();
            tableLayoutPanelAdditional = new System.Windows.Forms.TableLayoutPanel();
            separatorAdditionalTimeExpense = new Garrotro.Adf.UI.Separator();
            separatorAdditionalProjects = new Garrotro.Adf.UI.Separator();
            separatorAdditionalAccounting = new Garrotro.Adf.UI.Separator();
            separatorCompaniesEmployees = new Garrotro.Adf.UI.Separator();
            checkUsePhoneCalls = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkUseBudgetPlanning = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkEnabledTasks = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkEnabledServiceRequest = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkShowFacture = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            checkUseCompanyRelationships = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            panelAdditional = new System.Windows.Forms.Panel();
            labelAdditional = new System.Windows.Forms.Label();
            panelCategoriesBorder = new Garrotro.Adf.UI.StackPanel();
            panelCategories = new Garrotro.Adf.UI.StackPanel();
            buttonGeneral = new Garrotro.Adf.UI.PictureButton();
            buttonTime = new Garrotro.Adf.UI.PictureButton();
            buttonProjects = new Garrotro.Adf.UI.PictureButton();
            buttonAccounting = new Garrotro.Adf.UI.PictureButton();
            buttonCalendar = new Garrotro.Adf.UI.PictureButton();
            buttonExport = new Garrotro.Adf.UI.PictureButton();
            buttonSync = new Garrotro.Adf.UI.PictureButton();
            buttonAdditional = new Garrotro.Adf.UI.PictureButton();
            buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            checkUseNorms = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(UITabSettings)).BeginInit();
            ((System.Windows.Forms.Control)UITabSettings).SuspendLayout();
            ((System.Windows.Forms.Control)pageGeneral).SuspendLayout();
            tableLayoutPanelGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorVAT)).BeginInit();
            tableLayoutPanelCurrency.SuspendLayout();
            tableLayoutPanelVATRate.SuspendLayout();
            panelGeneral.SuspendLayout();
            ((System.Windows.Forms.Control)pageTime).SuspendLayout();
            tableLayoutPanelTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeOperationBlocking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorExpenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorReportParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeExpenses)).BeginInit();
            tableLayoutPanelTimeExpenses.SuspendLayout();
            tableLayoutPanelTimeEntries.SuspendLayout();
            tableLayoutPanelExpenses.SuspendLayout();
            tableLayoutPanelParameters.SuspendLayout();
            flowLayoutStandardEfficiency.SuspendLayout();
            panelTimeExpenses.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.Windows.Forms.Control)pageProjects).SuspendLayout();
            tableLayoutPanelProjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorRounding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorMicrosoftProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorContractParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorCalculationExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAutocomplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorProjects)).BeginInit();
            tableLayoutPanelProjectsInt.SuspendLayout();
            tableLayoutPanelRounding.SuspendLayout();
            tableLayoutPanelMicrosoftProject.SuspendLayout();
            tableLayoutPanelContactsParameters.SuspendLayout();
            tableLayoutPanelCalculationExport.SuspendLayout();
            tableLayoutPanelAutocomplete.SuspendLayout();
            panelProjects.SuspendLayout();
            ((System.Windows.Forms.Control)pageAccounts).SuspendLayout();
            tableLayoutPanelAccounting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorInvoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorStatements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorBudgets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorPrintCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorServiceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorFileAs)).BeginInit();
            tableLayoutPanelPrintCurrency.SuspendLayout();
            tableLayoutPanelInvoices.SuspendLayout();
            tableLayoutPanelStatements.SuspendLayout();
            tableLayoutPanelBudgets.SuspendLayout();
            tableLayoutPanelServiceType.SuspendLayout();
            tableLayoutPanelFileAs.SuspendLayout();
            panelAccounting.SuspendLayout();
            ((System.Windows.Forms.Control)pageCalendar).SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorWorkingTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorLunchTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorWorkingDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorHolidays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridCalendar)).BeginInit();
            tableLayoutPanelWorkingTime.SuspendLayout();
            tableLayoutPanelLunchTime.SuspendLayout();
            tableLayoutPanelWorkingDays.SuspendLayout();
            panelCalendar.SuspendLayout();
            ((System.Windows.Forms.Control)pageExport).SuspendLayout();
            tableLayoutPanelExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorExportWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTemplateLanguage)).BeginInit();
            panelExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorExchange)).BeginInit();
            ((System.Windows.Forms.Control)pageSync).SuspendLayout();
            tableLayoutPanelSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorSyncParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorSynchronize)).BeginInit();
            tableLayoutPanelSyncParam.SuspendLayout();
            panelSync.SuspendLayout();
            ((System.Windows.Forms.Control)pageAdditional).SuspendLayout();
            tableLayoutPanelAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalTimeExpense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalProjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalAccounting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(separatorCompaniesEmployees)).BeginInit();
            panelAdditional.SuspendLayout();
            ((System.Windows.Forms.Control)panelCategoriesBorder).SuspendLayout();
            ((System.Windows.Forms.Control)panelCategories).SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(tableLayoutPanelMain, "tableLayoutPanelMain");
            tableLayoutPanelMain.Controls.Add(UITabSettings, 3, 1);
            tableLayoutPanelMain.Controls.Add(panelCategoriesBorder, 1, 1);
            tableLayoutPanelMain.Controls.Add(buttonCancel, 6, 3);
            tableLayoutPanelMain.Controls.Add(buttonOK, 4, 3);
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.SetColumnSpan(UITabSettings, 4);
            // 
            // UITabSettings
            // 
            resources.ApplyResources(UITabSettings, "UITabSettings");
            ((System.Windows.Forms.Control)UITabSettings).Name = "UITabSettings";
            ((Janus.Windows.UI.Tab.UITab)UITabSettings).Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
            ((Janus.Windows.UI.Tab.UITab)UITabSettings).TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] { pageGeneral, pageTime, pageProjects, pageAccounts, pageCalendar, pageExport, pageSync, pageAdditional });
            ((Janus.Windows.UI.Tab.UITab)UITabSettings).VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // pageGeneral
            // 
            resources.ApplyResources(pageGeneral, "pageGeneral");
            ((System.Windows.Forms.Control)pageGeneral).Controls.Add(tableLayoutPanelGeneral);
            ((System.Windows.Forms.Control)pageGeneral).Name = "pageGeneral";
            pageGeneral.TabStop = true;
            // 
            // tableLayoutPanelGeneral
            // 
            resources.ApplyResources(tableLayoutPanelGeneral, "tableLayoutPanelGeneral");
            tableLayoutPanelGeneral.Controls.Add(separatorCurrency, 1, 1);
            tableLayoutPanelGeneral.Controls.Add(separatorVAT, 1, 3);
            tableLayoutPanelGeneral.Controls.Add(tableLayoutPanelCurrency, 2, 2);
            tableLayoutPanelGeneral.Controls.Add(tableLayoutPanelVATRate, 2, 4);
            tableLayoutPanelGeneral.Controls.Add(panelGeneral, 0, 0);
            tableLayoutPanelGeneral.Name = "tableLayoutPanelGeneral";
            tableLayoutPanelGeneral.SetColumnSpan(separatorCurrency, 2);
            // 
            // separatorCurrency
            // 
            resources.ApplyResources(separatorCurrency, "separatorCurrency");
            ((System.Windows.Forms.Control)separatorCurrency).ForeColor = System.Drawing.SystemColors.ScrollBar;
            ((System.Windows.Forms.Control)separatorCurrency).Name = "separatorCurrency";
            tableLayoutPanelGeneral.SetColumnSpan(separatorVAT, 2);
            // 
            // separatorVAT
            // 
            resources.ApplyResources(separatorVAT, "separatorVAT");
            ((System.Windows.Forms.Control)separatorVAT).Name = "separatorVAT";
            // 
            // tableLayoutPanelCurrency
            // 
            resources.ApplyResources(tableLayoutPanelCurrency, "tableLayoutPanelCurrency");
            tableLayoutPanelCurrency.Controls.Add(labelBaseCurrency, 0, 1);
            tableLayoutPanelCurrency.Controls.Add(labelNationalCurrency, 0, 0);
            tableLayoutPanelCurrency.Controls.Add(comboNationalCurrency, 1, 0);
            tableLayoutPanelCurrency.Controls.Add(comboBaseCurrency, 1, 1);
            tableLayoutPanelCurrency.Name = "tableLayoutPanelCurrency";
            // 
            // labelBaseCurrency
            // 
            resources.ApplyResources(labelBaseCurrency, "labelBaseCurrency");
            ((System.Windows.Forms.Control)labelBaseCurrency).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)labelBaseCurrency).Name = "labelBaseCurrency";
            labelBaseCurrency.ShowInfo = false;
            labelBaseCurrency.ShowLabel = false;
            labelBaseCurrency.TipBackgroundColor = System.Drawing.SystemColors.Info;
            labelBaseCurrency.TipContentText = null;
            labelBaseCurrency.TipHeaderText = null;
            // 
            // labelNationalCurrency
            // 
            resources.ApplyResources(labelNationalCurrency, "labelNationalCurrency");
            labelNationalCurrency.Name = "labelNationalCurrency";
            // 
            // comboNationalCurrency
            // 
            resources.ApplyResources(comboNationalCurrency, "comboNationalCurrency");
            comboNationalCurrency.DisplayMember = "Code";
            comboNationalCurrency.ItemSource = "Currency";
            ((System.Windows.Forms.Control)comboNationalCurrency).Name = "comboNationalCurrency";
            comboNationalCurrency.SelectedIndex = -1;
            comboNationalCurrency.ShowOpenButton = false;
            comboNationalCurrency.Sort = "Code";
            comboNationalCurrency.ValueMember = "Code";
            // 
            // comboBaseCurrency
            // 
            resources.ApplyResources(comboBaseCurrency, "comboBaseCurrency");
            comboBaseCurrency.DisplayMember = "Code";
            comboBaseCurrency.ItemSource = "Currency";
            ((System.Windows.Forms.Control)comboBaseCurrency).Name = "comboBaseCurrency";
            comboBaseCurrency.SelectedIndex = -1;
            comboBaseCurrency.ShowOpenButton = false;
            comboBaseCurrency.Sort = "Code";
            comboBaseCurrency.ValueMember = "Code";
            // 
            // tableLayoutPanelVATRate
            // 
            resources.ApplyResources(tableLayoutPanelVATRate, "tableLayoutPanelVATRate");
            tableLayoutPanelVATRate.Controls.Add(labelVATRate, 0, 0);
            tableLayoutPanelVATRate.Controls.Add(numericVATRate, 1, 0);
            tableLayoutPanelVATRate.Name = "tableLayoutPanelVATRate";
            // 
            // labelVATRate
            // 
            resources.ApplyResources(labelVATRate, "labelVATRate");
            ((System.Windows.Forms.Control)labelVATRate).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)labelVATRate).Name = "labelVATRate";
            labelVATRate.ShowInfo = false;
            labelVATRate.ShowLabel = false;
            labelVATRate.TipBackgroundColor = System.Drawing.SystemColors.Info;
            labelVATRate.TipContentText = null;
            labelVATRate.TipHeaderText = null;
            // 
            // numericVATRate
            // 
            resources.ApplyResources(numericVATRate, "numericVATRate");
            numericVATRate.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            numericVATRate.FormatString = "0.##%";
            numericVATRate.IsNull = false;
            ((System.Windows.Forms.Control)numericVATRate).Name = "numericVATRate";
            numericVATRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.TreatAsZero;
            // 
            // panelGeneral
            // 
            resources.ApplyResources(panelGeneral, "panelGeneral");
            panelGeneral.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelGeneral.SetColumnSpan(panelGeneral, 4);
            panelGeneral.Controls.Add(labelGeneral);
            panelGeneral.Name = "panelGeneral";
            // 
            // labelGeneral
            // 
            resources.ApplyResources(labelGeneral, "labelGeneral");
            labelGeneral.Name = "labelGeneral";
            // 
            // pageTime
            // 
            resources.ApplyResources(pageTime, "pageTime");
            ((System.Windows.Forms.Control)pageTime).Controls.Add(tableLayoutPanelTime);
            ((System.Windows.Forms.Control)pageTime).Name = "pageTime";
            pageTime.TabStop = true;
            // 
            // tableLayoutPanelTime
            // 
            resources.ApplyResources(tableLayoutPanelTime, "tableLayoutPanelTime");
            tableLayoutPanelTime.Controls.Add(separatorTimeOperationBlocking, 1, 3);
            tableLayoutPanelTime.Controls.Add(separatorTimeEntries, 1, 5);
            tableLayoutPanelTime.Controls.Add(separatorExpenses, 1, 7);
            tableLayoutPanelTime.Controls.Add(separatorReportParameters, 1, 9);
            tableLayoutPanelTime.Controls.Add(separatorTimeExpenses, 1, 1);
            tableLayoutPanelTime.Controls.Add(tableLayoutPanelTimeExpenses, 2, 2);
            tableLayoutPanelTime.Controls.Add(tableLayoutPanelTimeEntries, 2, 6);
            tableLayoutPanelTime.Controls.Add(tableLayoutPanelExpenses, 2, 8);
            tableLayoutPanelTime.Controls.Add(tableLayoutPanelParameters, 2, 10);
            tableLayoutPanelTime.Controls.Add(panelTimeExpenses, 0, 0);
            tableLayoutPanelTime.Controls.Add(tableLayoutPanel1, 2, 4);
            tableLayoutPanelTime.Name = "tableLayoutPanelTime";
            tableLayoutPanelTime.SetColumnSpan(separatorTimeOperationBlocking, 2);
            // 
            // separatorTimeOperationBlocking
            // 
            resources.ApplyResources(separatorTimeOperationBlocking, "separatorTimeOperationBlocking");
            ((System.Windows.Forms.Control)separatorTimeOperationBlocking).Name = "separatorTimeOperationBlocking";
            tableLayoutPanelTime.SetColumnSpan(separatorTimeEntries, 2);
            // 
            // separatorTimeEntries
            // 
            resources.ApplyResources(separatorTimeEntries, "separatorTimeEntries");
            ((System.Windows.Forms.Control)separatorTimeEntries).Name = "separatorTimeEntries";
            tableLayoutPanelTime.SetColumnSpan(separatorExpenses, 2);
            // 
            // separatorExpenses
            // 
            resources.ApplyResources(separatorExpenses, "separatorExpenses");
            ((System.Windows.Forms.Control)separatorExpenses).Name = "separatorExpenses";
            tableLayoutPanelTime.SetColumnSpan(separatorReportParameters, 2);
            // 
            // separatorReportParameters
            // 
            resources.ApplyResources(separatorReportParameters, "separatorReportParameters");
            ((System.Windows.Forms.Control)separatorReportParameters).Name = "separatorReportParameters";
            tableLayoutPanelTime.SetColumnSpan(separatorTimeExpenses, 2);
            // 
            // separatorTimeExpenses
            // 
            resources.ApplyResources(separatorTimeExpenses, "separatorTimeExpenses");
            ((System.Windows.Forms.Control)separatorTimeExpenses).Name = "separatorTimeExpenses";
            // 
            // tableLayoutPanelTimeExpenses
            // 
            resources.ApplyResources(tableLayoutPanelTimeExpenses, "tableLayoutPanelTimeExpenses");
            tableLayoutPanelTimeExpenses.Controls.Add(labelRemoveBillableFlagHeader, 0, 1);
            tableLayoutPanelTimeExpenses.Controls.Add(checkAdvancedTimeForm, 0, 0);
            tableLayoutPanelTimeExpenses.Controls.Add(labelRemoveBillableFlagOnLineDelete, 1, 2);
            tableLayoutPanelTimeExpenses.Controls.Add(labelRemoveBillableFlagOnCalculationApprove, 1, 3);
            tableLayoutPanelTimeExpenses.Controls.Add(cbBillableFlagOnCalculationApproveBehaviour, 3, 3);
            tableLayoutPanelTimeExpenses.Controls.Add(cbBillableFlagOnLineDeleteBehaviour, 3, 2);
            tableLayoutPanelTimeExpenses.Name = "tableLayoutPanelTimeExpenses";
            // 
            // labelRemoveBillableFlagHeader
            // 
            resources.ApplyResources(labelRemoveBillableFlagHeader, "labelRemoveBillableFlagHeader");
            tableLayoutPanelTimeExpenses.SetColumnSpan(labelRemoveBillableFlagHeader, 4);
            labelRemoveBillableFlagHeader.Name = "labelRemoveBillableFlagHeader";
            // 
            // checkAdvancedTimeForm
            // 
            resources.ApplyResources(checkAdvancedTimeForm, "checkAdvancedTimeForm");
            ((System.Windows.Forms.Control)checkAdvancedTimeForm).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelTimeExpenses.SetColumnSpan(checkAdvancedTimeForm, 4);
            ((System.Windows.Forms.Control)checkAdvancedTimeForm).Name = "checkAdvancedTimeForm";
            // 
            // labelRemoveBillableFlagOnLineDelete
            // 
            resources.ApplyResources(labelRemoveBillableFlagOnLineDelete, "labelRemoveBillableFlagOnLineDelete");
            tableLayoutPanelTimeExpenses.SetColumnSpan(labelRemoveBillableFlagOnLineDelete, 2);
            labelRemoveBillableFlagOnLineDelete.Name = "labelRemoveBillableFlagOnLineDelete";
            // 
            // labelRemoveBillableFlagOnCalculationApprove
            // 
            resources.ApplyResources(labelRemoveBillableFlagOnCalculationApprove, "labelRemoveBillableFlagOnCalculationApprove");
            labelRemoveBillableFlagOnCalculationApprove.Name = "labelRemoveBillableFlagOnCalculationApprove";
            // 
            // cbBillableFlagOnCalculationApproveBehaviour
            // 
            resources.ApplyResources(cbBillableFlagOnCalculationApproveBehaviour, "cbBillableFlagOnCalculationApproveBehaviour");
            cbBillableFlagOnCalculationApproveBehaviour.DropDownWidth = 166;
            cbBillableFlagOnCalculationApproveBehaviour.MaxDropDownItems = 20;
            cbBillableFlagOnCalculationApproveBehaviour.MaxLength = 32767;
            ((System.Windows.Forms.Control)cbBillableFlagOnCalculationApproveBehaviour).Name = "cbBillableFlagOnCalculationApproveBehaviour";
            // 
            // cbBillableFlagOnLineDeleteBehaviour
            // 
            resources.ApplyResources(cbBillableFlagOnLineDeleteBehaviour, "cbBillableFlagOnLineDeleteBehaviour");
            cbBillableFlagOnLineDeleteBehaviour.DropDownWidth = 166;
            cbBillableFlagOnLineDeleteBehaviour.MaxDropDownItems = 20;
            cbBillableFlagOnLineDeleteBehaviour.MaxLength = 32767;
            ((System.Windows.Forms.Control)cbBillableFlagOnLineDeleteBehaviour).Name = "cbBillableFlagOnLineDeleteBehaviour";
            // 
            // tableLayoutPanelTimeEntries
            // 
            resources.ApplyResources(tableLayoutPanelTimeEntries, "tableLayoutPanelTimeEntries");
            tableLayoutPanelTimeEntries.Controls.Add(lblBillableHoursStyle, 0, 3);
            tableLayoutPanelTimeEntries.Controls.Add(checkActivityTypeIsMandatory, 0, 0);
            tableLayoutPanelTimeEntries.Controls.Add(lblTimeEntryColorSource, 0, 1);
            tableLayoutPanelTimeEntries.Controls.Add(checkBillableHoursFieldIsEditable, 0, 2);
            tableLayoutPanelTimeEntries.Controls.Add(cbBillableHoursStyle, 1, 3);
            tableLayoutPanelTimeEntries.Controls.Add(cbTimeEntryColorSource, 2, 1);
            tableLayoutPanelTimeEntries.Name = "tableLayoutPanelTimeEntries";
            // 
            // lblBillableHoursStyle
            // 
            resources.ApplyResources(lblBillableHoursStyle, "lblBillableHoursStyle");
            lblBillableHoursStyle.Name = "lblBillableHoursStyle";
            // 
            // checkActivityTypeIsMandatory
            // 
            resources.ApplyResources(checkActivityTypeIsMandatory, "checkActivityTypeIsMandatory");
            ((System.Windows.Forms.Control)checkActivityTypeIsMandatory).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelTimeEntries.SetColumnSpan(checkActivityTypeIsMandatory, 4);
            ((System.Windows.Forms.Control)checkActivityTypeIsMandatory).Name = "checkActivityTypeIsMandatory";
            // 
            // lblTimeEntryColorSource
            // 
            resources.ApplyResources(lblTimeEntryColorSource, "lblTimeEntryColorSource");
            tableLayoutPanelTimeEntries.SetColumnSpan(lblTimeEntryColorSource, 2);
            lblTimeEntryColorSource.Name = "lblTimeEntryColorSource";
            // 
            // checkBillableHoursFieldIsEditable
            // 
            resources.ApplyResources(checkBillableHoursFieldIsEditable, "checkBillableHoursFieldIsEditable");
            ((System.Windows.Forms.Control)checkBillableHoursFieldIsEditable).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelTimeEntries.SetColumnSpan(checkBillableHoursFieldIsEditable, 5);
            ((System.Windows.Forms.Control)checkBillableHoursFieldIsEditable).Name = "checkBillableHoursFieldIsEditable";
            ((Janus.Windows.EditControls.UICheckBox)checkBillableHoursFieldIsEditable).CheckedChanged += new System.EventHandler(checkBillableHoursFieldIsEditable_CheckedChanged);
            // 
            // cbBillableHoursStyle
            // 
            resources.ApplyResources(cbBillableHoursStyle, "cbBillableHoursStyle");
            tableLayoutPanelTimeEntries.SetColumnSpan(cbBillableHoursStyle, 3);
            cbBillableHoursStyle.DropDownWidth = 211;
            cbBillableHoursStyle.MaxDropDownItems = 20;
            cbBillableHoursStyle.MaxLength = 32767;
            ((System.Windows.Forms.Control)cbBillableHoursStyle).Name = "cbBillableHoursStyle";
            // 
            // cbTimeEntryColorSource
            // 
            resources.ApplyResources(cbTimeEntryColorSource, "cbTimeEntryColorSource");
            tableLayoutPanelTimeEntries.SetColumnSpan(cbTimeEntryColorSource, 3);
            cbTimeEntryColorSource.DropDownWidth = 156;
            cbTimeEntryColorSource.MaxDropDownItems = 20;
            cbTimeEntryColorSource.MaxLength = 32767;
            ((System.Windows.Forms.Control)cbTimeEntryColorSource).Name = "cbTimeEntryColorSource";
            // 
            // tableLayoutPanelExpenses
            // 
            resources.ApplyResources(tableLayoutPanelExpenses, "tableLayoutPanelExpenses");
            tableLayoutPanelExpenses.Controls.Add(checkExpenseCodeIsMandatory, 0, 0);
            tableLayoutPanelExpenses.Name = "tableLayoutPanelExpenses";
            // 
            // checkExpenseCodeIsMandatory
            // 
            resources.ApplyResources(checkExpenseCodeIsMandatory, "checkExpenseCodeIsMandatory");
            ((System.Windows.Forms.Control)checkExpenseCodeIsMandatory).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkExpenseCodeIsMandatory).Name = "checkExpenseCodeIsMandatory";
            // 
            // tableLayoutPanelParameters
            // 
            resources.ApplyResources(tableLayoutPanelParameters, "tableLayoutPanelParameters");
            tableLayoutPanelParameters.Controls.Add(labelEmployeeExpenses, 0, 0);
            tableLayoutPanelParameters.Controls.Add(textEmployeeExpenceCode, 2, 1);
            tableLayoutPanelParameters.Controls.Add(labelEmployeeCode, 1, 1);
            tableLayoutPanelParameters.Controls.Add(labelEmployeeName, 1, 2);
            tableLayoutPanelParameters.Controls.Add(textEmployeeExpenceName, 2, 2);
            tableLayoutPanelParameters.Controls.Add(flowLayoutStandardEfficiency, 0, 3);
            tableLayoutPanelParameters.Name = "tableLayoutPanelParameters";
            // 
            // labelEmployeeExpenses
            // 
            resources.ApplyResources(labelEmployeeExpenses, "labelEmployeeExpenses");
            tableLayoutPanelParameters.SetColumnSpan(labelEmployeeExpenses, 3);
            labelEmployeeExpenses.Name = "labelEmployeeExpenses";
            // 
            // textEmployeeExpenceCode
            // 
            resources.ApplyResources(textEmployeeExpenceCode, "textEmployeeExpenceCode");
            tableLayoutPanelParameters.SetColumnSpan(textEmployeeExpenceCode, 3);
            ((System.Windows.Forms.Control)textEmployeeExpenceCode).Name = "textEmployeeExpenceCode";
            // 
            // labelEmployeeCode
            // 
            resources.ApplyResources(labelEmployeeCode, "labelEmployeeCode");
            labelEmployeeCode.Name = "labelEmployeeCode";
            // 
            // labelEmployeeName
            // 
            resources.ApplyResources(labelEmployeeName, "labelEmployeeName");
            labelEmployeeName.Name = "labelEmployeeName";
            // 
            // textEmployeeExpenceName
            // 
            resources.ApplyResources(textEmployeeExpenceName, "textEmployeeExpenceName");
            tableLayoutPanelParameters.SetColumnSpan(textEmployeeExpenceName, 3);
            ((System.Windows.Forms.Control)textEmployeeExpenceName).Name = "textEmployeeExpenceName";
            // 
            // flowLayoutStandardEfficiency
            // 
            resources.ApplyResources(flowLayoutStandardEfficiency, "flowLayoutStandardEfficiency");
            tableLayoutPanelParameters.SetColumnSpan(flowLayoutStandardEfficiency, 5);
            flowLayoutStandardEfficiency.Controls.Add(labelStandardEfficiency);
            flowLayoutStandardEfficiency.Controls.Add(numStandardEfficiency);
            flowLayoutStandardEfficiency.Name = "flowLayoutStandardEfficiency";
            // 
            // labelStandardEfficiency
            // 
            resources.ApplyResources(labelStandardEfficiency, "labelStandardEfficiency");
            labelStandardEfficiency.Name = "labelStandardEfficiency";
            // 
            // numStandardEfficiency
            // 
            resources.ApplyResources(numStandardEfficiency, "numStandardEfficiency");
            numStandardEfficiency.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            numStandardEfficiency.FormatString = "0.##%";
            numStandardEfficiency.IsNull = false;
            ((System.Windows.Forms.Control)numStandardEfficiency).Name = "numStandardEfficiency";
            numStandardEfficiency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.TreatAsZero;
            ((System.Windows.Forms.Control)numStandardEfficiency).TextChanged += new System.EventHandler(numStandardEfficiency_TextChanged);
            // 
            // panelTimeExpenses
            // 
            resources.ApplyResources(panelTimeExpenses, "panelTimeExpenses");
            panelTimeExpenses.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelTime.SetColumnSpan(panelTimeExpenses, 4);
            panelTimeExpenses.Controls.Add(labelTimeExpenses);
            panelTimeExpenses.Name = "panelTimeExpenses";
            // 
            // labelTimeExpenses
            // 
            resources.ApplyResources(labelTimeExpenses, "labelTimeExpenses");
            labelTimeExpenses.Name = "labelTimeExpenses";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(labelInfoPeriodClosingDate, 0, 0);
            tableLayoutPanel1.Controls.Add(calendarComboPeriodClosingDate, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelInfoPeriodClosingDate
            // 
            resources.ApplyResources(labelInfoPeriodClosingDate, "labelInfoPeriodClosingDate");
            ((System.Windows.Forms.Control)labelInfoPeriodClosingDate).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)labelInfoPeriodClosingDate).Name = "labelInfoPeriodClosingDate";
            labelInfoPeriodClosingDate.ShowInfo = false;
            labelInfoPeriodClosingDate.ShowLabel = false;
            labelInfoPeriodClosingDate.TipBackgroundColor = System.Drawing.SystemColors.Info;
            labelInfoPeriodClosingDate.TipContentText = null;
            labelInfoPeriodClosingDate.TipHeaderText = null;
            // 
            // calendarComboPeriodClosingDate
            // 
            resources.ApplyResources(calendarComboPeriodClosingDate, "calendarComboPeriodClosingDate");
            calendarComboPeriodClosingDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarComboPeriodClosingDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            calendarComboPeriodClosingDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarComboPeriodClosingDate.IsNullDate = true;
            calendarComboPeriodClosingDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)calendarComboPeriodClosingDate).Name = "calendarComboPeriodClosingDate";
            calendarComboPeriodClosingDate.Nullable = true;
            calendarComboPeriodClosingDate.ShowNullButton = true;
            calendarComboPeriodClosingDate.ShowTodayButton = false;
            calendarComboPeriodClosingDate.ValueChanged += new System.EventHandler(calendarComboPeriodClosingDate_ValueChanged);
            // 
            // pageProjects
            // 
            resources.ApplyResources(pageProjects, "pageProjects");
            ((System.Windows.Forms.Control)pageProjects).Controls.Add(tableLayoutPanelProjects);
            ((System.Windows.Forms.Control)pageProjects).Name = "pageProjects";
            pageProjects.TabStop = true;
            // 
            // tableLayoutPanelProjects
            // 
            resources.ApplyResources(tableLayoutPanelProjects, "tableLayoutPanelProjects");
            tableLayoutPanelProjects.Controls.Add(separatorRounding, 1, 3);
            tableLayoutPanelProjects.Controls.Add(separatorMicrosoftProject, 1, 5);
            tableLayoutPanelProjects.Controls.Add(separatorContractParameters, 1, 7);
            tableLayoutPanelProjects.Controls.Add(separatorCalculationExport, 1, 9);
            tableLayoutPanelProjects.Controls.Add(separatorAutocomplete, 1, 11);
            tableLayoutPanelProjects.Controls.Add(separatorProjects, 1, 1);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelProjectsInt, 2, 2);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelRounding, 2, 4);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelMicrosoftProject, 2, 6);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelContactsParameters, 2, 8);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelCalculationExport, 2, 10);
            tableLayoutPanelProjects.Controls.Add(tableLayoutPanelAutocomplete, 2, 12);
            tableLayoutPanelProjects.Controls.Add(panelProjects, 0, 0);
            tableLayoutPanelProjects.Name = "tableLayoutPanelProjects";
            tableLayoutPanelProjects.SetColumnSpan(separatorRounding, 2);
            // 
            // separatorRounding
            // 
            resources.ApplyResources(separatorRounding, "separatorRounding");
            ((System.Windows.Forms.Control)separatorRounding).Name = "separatorRounding";
            tableLayoutPanelProjects.SetColumnSpan(separatorMicrosoftProject, 2);
            // 
            // separatorMicrosoftProject
            // 
            resources.ApplyResources(separatorMicrosoftProject, "separatorMicrosoftProject");
            ((System.Windows.Forms.Control)separatorMicrosoftProject).Name = "separatorMicrosoftProject";
            // 
            // separatorContractParameters
            // 
            resources.ApplyResources(separatorContractParameters, "separatorContractParameters");
            tableLayoutPanelProjects.SetColumnSpan(separatorContractParameters, 2);
            ((System.Windows.Forms.Control)separatorContractParameters).Name = "separatorContractParameters";
            tableLayoutPanelProjects.SetColumnSpan(separatorCalculationExport, 2);
            // 
            // separatorCalculationExport
            // 
            resources.ApplyResources(separatorCalculationExport, "separatorCalculationExport");
            ((System.Windows.Forms.Control)separatorCalculationExport).Name = "separatorCalculationExport";
            // 
            // separatorAutocomplete
            // 
            resources.ApplyResources(separatorAutocomplete, "separatorAutocomplete");
            tableLayoutPanelProjects.SetColumnSpan(separatorAutocomplete, 2);
            ((System.Windows.Forms.Control)separatorAutocomplete).Name = "separatorAutocomplete";
            tableLayoutPanelProjects.SetColumnSpan(separatorProjects, 2);
            // 
            // separatorProjects
            // 
            resources.ApplyResources(separatorProjects, "separatorProjects");
            ((System.Windows.Forms.Control)separatorProjects).Name = "separatorProjects";
            // 
            // tableLayoutPanelProjectsInt
            // 
            resources.ApplyResources(tableLayoutPanelProjectsInt, "tableLayoutPanelProjectsInt");
            tableLayoutPanelProjectsInt.Controls.Add(checkUseNumeration, 0, 3);
            tableLayoutPanelProjectsInt.Controls.Add(checkCheckTaskWorkOverdraft, 0, 0);
            tableLayoutPanelProjectsInt.Controls.Add(labelProjectType, 0, 1);
            tableLayoutPanelProjectsInt.Controls.Add(comboProjectType, 1, 1);
            tableLayoutPanelProjectsInt.Controls.Add(checkUseSubProjects, 0, 2);
            tableLayoutPanelProjectsInt.Name = "tableLayoutPanelProjectsInt";
            // 
            // checkUseNumeration
            // 
            resources.ApplyResources(checkUseNumeration, "checkUseNumeration");
            ((System.Windows.Forms.Control)checkUseNumeration).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelProjectsInt.SetColumnSpan(checkUseNumeration, 3);
            ((System.Windows.Forms.Control)checkUseNumeration).Name = "checkUseNumeration";
            // 
            // checkCheckTaskWorkOverdraft
            // 
            resources.ApplyResources(checkCheckTaskWorkOverdraft, "checkCheckTaskWorkOverdraft");
            ((System.Windows.Forms.Control)checkCheckTaskWorkOverdraft).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelProjectsInt.SetColumnSpan(checkCheckTaskWorkOverdraft, 3);
            ((System.Windows.Forms.Control)checkCheckTaskWorkOverdraft).Name = "checkCheckTaskWorkOverdraft";
            // 
            // labelProjectType
            // 
            resources.ApplyResources(labelProjectType, "labelProjectType");
            labelProjectType.Name = "labelProjectType";
            // 
            // comboProjectType
            // 
            resources.ApplyResources(comboProjectType, "comboProjectType");
            comboProjectType.DisplayMember = "Name";
            comboProjectType.ItemSource = "ProjectType";
            ((System.Windows.Forms.Control)comboProjectType).Name = "comboProjectType";
            comboProjectType.RowFilter = "[State] = 1";
            comboProjectType.SelectedIndex = -1;
            comboProjectType.ShowOpenButton = false;
            comboProjectType.Sort = "ID";
            comboProjectType.ValueMember = "ID";
            // 
            // checkUseSubProjects
            // 
            resources.ApplyResources(checkUseSubProjects, "checkUseSubProjects");
            ((System.Windows.Forms.Control)checkUseSubProjects).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUseSubProjects).Name = "checkUseSubProjects";
            // 
            // tableLayoutPanelRounding
            // 
            resources.ApplyResources(tableLayoutPanelRounding, "tableLayoutPanelRounding");
            tableLayoutPanelRounding.Controls.Add(labelRoundingMode, 0, 1);
            tableLayoutPanelRounding.Controls.Add(labelRoundInterval, 0, 0);
            tableLayoutPanelRounding.Controls.Add(comboRoundInterval, 2, 0);
            tableLayoutPanelRounding.Controls.Add(comboRoundingMode, 1, 1);
            tableLayoutPanelRounding.Name = "tableLayoutPanelRounding";
            // 
            // labelRoundingMode
            // 
            resources.ApplyResources(labelRoundingMode, "labelRoundingMode");
            labelRoundingMode.Name = "labelRoundingMode";
            // 
            // labelRoundInterval
            // 
            resources.ApplyResources(labelRoundInterval, "labelRoundInterval");
            tableLayoutPanelRounding.SetColumnSpan(labelRoundInterval, 2);
            labelRoundInterval.Name = "labelRoundInterval";
            // 
            // comboRoundInterval
            // 
            resources.ApplyResources(comboRoundInterval, "comboRoundInterval");
            comboRoundInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboRoundInterval.DropDownWidth = 63;
            comboRoundInterval.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboRoundInterval).Name = "comboRoundInterval";
            comboRoundInterval.SelectedText = null;
            // 
            // comboRoundingMode
            // 
            resources.ApplyResources(comboRoundingMode, "comboRoundingMode");
            tableLayoutPanelRounding.SetColumnSpan(comboRoundingMode, 2);
            comboRoundingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboRoundingMode.DropDownWidth = 105;
            comboRoundingMode.Items.AddRange(new object[] {
            resources.GetString("comboRoundingMode.Items"),
            resources.GetString("comboRoundingMode.Items1"),
            resources.GetString("comboRoundingMode.Items2"),
            resources.GetString("comboRoundingMode.Items3")});
            comboRoundingMode.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboRoundingMode).Name = "comboRoundingMode";
            comboRoundingMode.SelectedText = null;
            // 
            // tableLayoutPanelMicrosoftProject
            // 
            resources.ApplyResources(tableLayoutPanelMicrosoftProject, "tableLayoutPanelMicrosoftProject");
            tableLayoutPanelMicrosoftProject.Controls.Add(checkUncheckTimeEntry, 0, 0);
            tableLayoutPanelMicrosoftProject.Name = "tableLayoutPanelMicrosoftProject";
            // 
            // checkUncheckTimeEntry
            // 
            resources.ApplyResources(checkUncheckTimeEntry, "checkUncheckTimeEntry");
            ((System.Windows.Forms.Control)checkUncheckTimeEntry).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUncheckTimeEntry).Name = "checkUncheckTimeEntry";
            // 
            // tableLayoutPanelContactsParameters
            // 
            resources.ApplyResources(tableLayoutPanelContactsParameters, "tableLayoutPanelContactsParameters");
            tableLayoutPanelContactsParameters.Controls.Add(checkApplyVAT, 0, 0);
            tableLayoutPanelContactsParameters.Name = "tableLayoutPanelContactsParameters";
            // 
            // checkApplyVAT
            // 
            resources.ApplyResources(checkApplyVAT, "checkApplyVAT");
            ((System.Windows.Forms.Control)checkApplyVAT).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkApplyVAT).Name = "checkApplyVAT";
            // 
            // tableLayoutPanelCalculationExport
            // 
            resources.ApplyResources(tableLayoutPanelCalculationExport, "tableLayoutPanelCalculationExport");
            tableLayoutPanelCalculationExport.Controls.Add(checkBoxShowRates, 0, 2);
            tableLayoutPanelCalculationExport.Controls.Add(checkGroupByProjects, 0, 3);
            tableLayoutPanelCalculationExport.Controls.Add(checkShowReportActivityTypes, 0, 1);
            tableLayoutPanelCalculationExport.Controls.Add(checkGroupCalculationLines, 0, 0);
            tableLayoutPanelCalculationExport.Controls.Add(labelIncludeCalculations, 0, 4);
            tableLayoutPanelCalculationExport.Controls.Add(comboBoxGroupAdvCalc, 1, 4);
            tableLayoutPanelCalculationExport.Name = "tableLayoutPanelCalculationExport";
            // 
            // checkBoxShowRates
            // 
            resources.ApplyResources(checkBoxShowRates, "checkBoxShowRates");
            ((System.Windows.Forms.Control)checkBoxShowRates).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelCalculationExport.SetColumnSpan(checkBoxShowRates, 2);
            ((System.Windows.Forms.Control)checkBoxShowRates).Name = "checkBoxShowRates";
            ((Janus.Windows.EditControls.UICheckBase)checkBoxShowRates).WordWrap = false;
            // 
            // checkGroupByProjects
            // 
            resources.ApplyResources(checkGroupByProjects, "checkGroupByProjects");
            ((System.Windows.Forms.Control)checkGroupByProjects).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelCalculationExport.SetColumnSpan(checkGroupByProjects, 2);
            ((System.Windows.Forms.Control)checkGroupByProjects).Name = "checkGroupByProjects";
            // 
            // checkShowReportActivityTypes
            // 
            resources.ApplyResources(checkShowReportActivityTypes, "checkShowReportActivityTypes");
            ((System.Windows.Forms.Control)checkShowReportActivityTypes).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelCalculationExport.SetColumnSpan(checkShowReportActivityTypes, 2);
            ((System.Windows.Forms.Control)checkShowReportActivityTypes).Name = "checkShowReportActivityTypes";
            // 
            // checkGroupCalculationLines
            // 
            resources.ApplyResources(checkGroupCalculationLines, "checkGroupCalculationLines");
            ((System.Windows.Forms.Control)checkGroupCalculationLines).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelCalculationExport.SetColumnSpan(checkGroupCalculationLines, 2);
            ((System.Windows.Forms.Control)checkGroupCalculationLines).Name = "checkGroupCalculationLines";
            // 
            // labelIncludeCalculations
            // 
            resources.ApplyResources(labelIncludeCalculations, "labelIncludeCalculations");
            labelIncludeCalculations.Name = "labelIncludeCalculations";
            // 
            // comboBoxGroupAdvCalc
            // 
            resources.ApplyResources(comboBoxGroupAdvCalc, "comboBoxGroupAdvCalc");
            comboBoxGroupAdvCalc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxGroupAdvCalc.DropDownWidth = 172;
            comboBoxGroupAdvCalc.Items.AddRange(new object[] {
            resources.GetString("comboBoxGroupAdvCalc.Items"),
            resources.GetString("comboBoxGroupAdvCalc.Items1"),
            resources.GetString("comboBoxGroupAdvCalc.Items2")});
            comboBoxGroupAdvCalc.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboBoxGroupAdvCalc).Name = "comboBoxGroupAdvCalc";
            comboBoxGroupAdvCalc.SelectedText = null;
            // 
            // tableLayoutPanelAutocomplete
            // 
            resources.ApplyResources(tableLayoutPanelAutocomplete, "tableLayoutPanelAutocomplete");
            tableLayoutPanelAutocomplete.Controls.Add(comboLanguageCode, 0, 0);
            tableLayoutPanelAutocomplete.Controls.Add(labelLanguageCode, 0, 0);
            tableLayoutPanelAutocomplete.Name = "tableLayoutPanelAutocomplete";
            // 
            // comboLanguageCode
            // 
            resources.ApplyResources(comboLanguageCode, "comboLanguageCode");
            comboLanguageCode.DisplayMember = "Name";
            comboLanguageCode.ItemSource = "LanguageCode";
            ((System.Windows.Forms.Control)comboLanguageCode).Name = "comboLanguageCode";
            comboLanguageCode.SelectedIndex = -1;
            comboLanguageCode.ShowOpenButton = false;
            comboLanguageCode.Sort = "Name ASC";
            comboLanguageCode.ValueMember = "Code";
            // 
            // labelLanguageCode
            // 
            resources.ApplyResources(labelLanguageCode, "labelLanguageCode");
            labelLanguageCode.Name = "labelLanguageCode";
            // 
            // panelProjects
            // 
            resources.ApplyResources(panelProjects, "panelProjects");
            panelProjects.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelProjects.SetColumnSpan(panelProjects, 4);
            panelProjects.Controls.Add(labelProjects);
            panelProjects.Name = "panelProjects";
            // 
            // labelProjects
            // 
            resources.ApplyResources(labelProjects, "labelProjects");
            labelProjects.Name = "labelProjects";
            // 
            // pageAccounts
            // 
            resources.ApplyResources(pageAccounts, "pageAccounts");
            ((System.Windows.Forms.Control)pageAccounts).Controls.Add(tableLayoutPanelAccounting);
            ((System.Windows.Forms.Control)pageAccounts).Name = "pageAccounts";
            pageAccounts.TabStop = true;
            // 
            // tableLayoutPanelAccounting
            // 
            resources.ApplyResources(tableLayoutPanelAccounting, "tableLayoutPanelAccounting");
            tableLayoutPanelAccounting.Controls.Add(separatorInvoices, 1, 3);
            tableLayoutPanelAccounting.Controls.Add(separatorStatements, 1, 5);
            tableLayoutPanelAccounting.Controls.Add(separatorBudgets, 1, 7);
            tableLayoutPanelAccounting.Controls.Add(separatorPrintCurrency, 1, 1);
            tableLayoutPanelAccounting.Controls.Add(separatorServiceType, 1, 9);
            tableLayoutPanelAccounting.Controls.Add(separatorFileAs, 1, 11);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelPrintCurrency, 2, 2);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelInvoices, 2, 4);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelStatements, 2, 6);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelBudgets, 2, 8);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelServiceType, 2, 10);
            tableLayoutPanelAccounting.Controls.Add(tableLayoutPanelFileAs, 2, 12);
            tableLayoutPanelAccounting.Controls.Add(panelAccounting, 0, 0);
            tableLayoutPanelAccounting.Name = "tableLayoutPanelAccounting";
            tableLayoutPanelAccounting.SetColumnSpan(separatorInvoices, 2);
            // 
            // separatorInvoices
            // 
            resources.ApplyResources(separatorInvoices, "separatorInvoices");
            ((System.Windows.Forms.Control)separatorInvoices).Name = "separatorInvoices";
            tableLayoutPanelAccounting.SetColumnSpan(separatorStatements, 2);
            // 
            // separatorStatements
            // 
            resources.ApplyResources(separatorStatements, "separatorStatements");
            ((System.Windows.Forms.Control)separatorStatements).Name = "separatorStatements";
            tableLayoutPanelAccounting.SetColumnSpan(separatorBudgets, 2);
            // 
            // separatorBudgets
            // 
            resources.ApplyResources(separatorBudgets, "separatorBudgets");
            ((System.Windows.Forms.Control)separatorBudgets).Name = "separatorBudgets";
            tableLayoutPanelAccounting.SetColumnSpan(separatorPrintCurrency, 2);
            // 
            // separatorPrintCurrency
            // 
            resources.ApplyResources(separatorPrintCurrency, "separatorPrintCurrency");
            ((System.Windows.Forms.Control)separatorPrintCurrency).Name = "separatorPrintCurrency";
            tableLayoutPanelAccounting.SetColumnSpan(separatorServiceType, 2);
            // 
            // separatorServiceType
            // 
            resources.ApplyResources(separatorServiceType, "separatorServiceType");
            ((System.Windows.Forms.Control)separatorServiceType).Name = "separatorServiceType";
            tableLayoutPanelAccounting.SetColumnSpan(separatorFileAs, 2);
            // 
            // separatorFileAs
            // 
            resources.ApplyResources(separatorFileAs, "separatorFileAs");
            ((System.Windows.Forms.Control)separatorFileAs).Name = "separatorFileAs";
            // 
            // tableLayoutPanelPrintCurrency
            // 
            resources.ApplyResources(tableLayoutPanelPrintCurrency, "tableLayoutPanelPrintCurrency");
            tableLayoutPanelPrintCurrency.Controls.Add(comboFactureCurrency, 1, 2);
            tableLayoutPanelPrintCurrency.Controls.Add(comboInvoiceCurrency, 1, 1);
            tableLayoutPanelPrintCurrency.Controls.Add(labelFactureCurrency, 0, 2);
            tableLayoutPanelPrintCurrency.Controls.Add(labelInvoiceCurrency, 0, 1);
            tableLayoutPanelPrintCurrency.Controls.Add(labelStatementCurrency, 0, 0);
            tableLayoutPanelPrintCurrency.Controls.Add(comboStatementCurrency, 1, 0);
            tableLayoutPanelPrintCurrency.Name = "tableLayoutPanelPrintCurrency";
            // 
            // comboFactureCurrency
            // 
            resources.ApplyResources(comboFactureCurrency, "comboFactureCurrency");
            comboFactureCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboFactureCurrency.DropDownWidth = 99;
            comboFactureCurrency.Items.AddRange(new object[] {
            resources.GetString("comboFactureCurrency.Items"),
            resources.GetString("comboFactureCurrency.Items1")});
            comboFactureCurrency.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboFactureCurrency).Name = "comboFactureCurrency";
            comboFactureCurrency.SelectedText = null;
            // 
            // comboInvoiceCurrency
            // 
            resources.ApplyResources(comboInvoiceCurrency, "comboInvoiceCurrency");
            comboInvoiceCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboInvoiceCurrency.DropDownWidth = 99;
            comboInvoiceCurrency.Items.AddRange(new object[] {
            resources.GetString("comboInvoiceCurrency.Items"),
            resources.GetString("comboInvoiceCurrency.Items1")});
            comboInvoiceCurrency.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboInvoiceCurrency).Name = "comboInvoiceCurrency";
            comboInvoiceCurrency.SelectedText = null;
            // 
            // labelFactureCurrency
            // 
            resources.ApplyResources(labelFactureCurrency, "labelFactureCurrency");
            labelFactureCurrency.Name = "labelFactureCurrency";
            // 
            // labelInvoiceCurrency
            // 
            resources.ApplyResources(labelInvoiceCurrency, "labelInvoiceCurrency");
            labelInvoiceCurrency.Name = "labelInvoiceCurrency";
            // 
            // labelStatementCurrency
            // 
            resources.ApplyResources(labelStatementCurrency, "labelStatementCurrency");
            labelStatementCurrency.Name = "labelStatementCurrency";
            // 
            // comboStatementCurrency
            // 
            resources.ApplyResources(comboStatementCurrency, "comboStatementCurrency");
            comboStatementCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboStatementCurrency.DropDownWidth = 99;
            comboStatementCurrency.Items.AddRange(new object[] {
            resources.GetString("comboStatementCurrency.Items"),
            resources.GetString("comboStatementCurrency.Items1")});
            comboStatementCurrency.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboStatementCurrency).Name = "comboStatementCurrency";
            comboStatementCurrency.SelectedText = null;
            // 
            // tableLayoutPanelInvoices
            // 
            resources.ApplyResources(tableLayoutPanelInvoices, "tableLayoutPanelInvoices");
            tableLayoutPanelInvoices.Controls.Add(labelCurrencyPoint, 0, 1);
            tableLayoutPanelInvoices.Controls.Add(radioPaymentCurrencyPoint, 1, 1);
            tableLayoutPanelInvoices.Controls.Add(radioInvoiceCurrencyPoint, 2, 1);
            tableLayoutPanelInvoices.Controls.Add(comboInvoiceExpirationPeriodType, 2, 0);
            tableLayoutPanelInvoices.Controls.Add(numericInvoiceExpirationPeriod, 1, 0);
            tableLayoutPanelInvoices.Controls.Add(labelInvoiceExpiration, 0, 0);
            tableLayoutPanelInvoices.Name = "tableLayoutPanelInvoices";
            // 
            // labelCurrencyPoint
            // 
            resources.ApplyResources(labelCurrencyPoint, "labelCurrencyPoint");
            labelCurrencyPoint.Name = "labelCurrencyPoint";
            // 
            // radioPaymentCurrencyPoint
            // 
            resources.ApplyResources(radioPaymentCurrencyPoint, "radioPaymentCurrencyPoint");
            radioPaymentCurrencyPoint.Checked = true;
            ((System.Windows.Forms.Control)radioPaymentCurrencyPoint).Name = "radioPaymentCurrencyPoint";
            radioPaymentCurrencyPoint.TabStop = true;
            ((System.Windows.Forms.ButtonBase)radioPaymentCurrencyPoint).UseVisualStyleBackColor = true;
            // 
            // radioInvoiceCurrencyPoint
            // 
            resources.ApplyResources(radioInvoiceCurrencyPoint, "radioInvoiceCurrencyPoint");
            ((System.Windows.Forms.Control)radioInvoiceCurrencyPoint).Name = "radioInvoiceCurrencyPoint";
            ((System.Windows.Forms.ButtonBase)radioInvoiceCurrencyPoint).UseVisualStyleBackColor = true;
            // 
            // comboInvoiceExpirationPeriodType
            // 
            resources.ApplyResources(comboInvoiceExpirationPeriodType, "comboInvoiceExpirationPeriodType");
            comboInvoiceExpirationPeriodType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboInvoiceExpirationPeriodType.DropDownWidth = 139;
            comboInvoiceExpirationPeriodType.Items.AddRange(new object[] {
            resources.GetString("comboInvoiceExpirationPeriodType.Items"),
            resources.GetString("comboInvoiceExpirationPeriodType.Items1")});
            comboInvoiceExpirationPeriodType.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboInvoiceExpirationPeriodType).Name = "comboInvoiceExpirationPeriodType";
            comboInvoiceExpirationPeriodType.SelectedText = null;
            // 
            // numericInvoiceExpirationPeriod
            // 
            resources.ApplyResources(numericInvoiceExpirationPeriod, "numericInvoiceExpirationPeriod");
            ((System.Windows.Forms.Control)numericInvoiceExpirationPeriod).Name = "numericInvoiceExpirationPeriod";
            ((Janus.Windows.GridEX.EditControls.EditBase)numericInvoiceExpirationPeriod).TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            // 
            // labelInvoiceExpiration
            // 
            resources.ApplyResources(labelInvoiceExpiration, "labelInvoiceExpiration");
            labelInvoiceExpiration.Name = "labelInvoiceExpiration";
            // 
            // tableLayoutPanelStatements
            // 
            resources.ApplyResources(tableLayoutPanelStatements, "tableLayoutPanelStatements");
            tableLayoutPanelStatements.Controls.Add(labelStatementCurrencyPoint, 0, 1);
            tableLayoutPanelStatements.Controls.Add(labelStatementReturn, 0, 0);
            tableLayoutPanelStatements.Controls.Add(comboBoxStatementCurrencyPoint, 1, 1);
            tableLayoutPanelStatements.Controls.Add(numericStatementReturn, 1, 0);
            tableLayoutPanelStatements.Name = "tableLayoutPanelStatements";
            // 
            // labelStatementCurrencyPoint
            // 
            resources.ApplyResources(labelStatementCurrencyPoint, "labelStatementCurrencyPoint");
            labelStatementCurrencyPoint.Name = "labelStatementCurrencyPoint";
            // 
            // labelStatementReturn
            // 
            resources.ApplyResources(labelStatementReturn, "labelStatementReturn");
            labelStatementReturn.Name = "labelStatementReturn";
            // 
            // comboBoxStatementCurrencyPoint
            // 
            resources.ApplyResources(comboBoxStatementCurrencyPoint, "comboBoxStatementCurrencyPoint");
            tableLayoutPanelStatements.SetColumnSpan(comboBoxStatementCurrencyPoint, 2);
            comboBoxStatementCurrencyPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxStatementCurrencyPoint.DropDownWidth = 154;
            comboBoxStatementCurrencyPoint.Items.AddRange(new object[] {
            resources.GetString("comboBoxStatementCurrencyPoint.Items"),
            resources.GetString("comboBoxStatementCurrencyPoint.Items1")});
            comboBoxStatementCurrencyPoint.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboBoxStatementCurrencyPoint).Name = "comboBoxStatementCurrencyPoint";
            comboBoxStatementCurrencyPoint.SelectedText = null;
            // 
            // numericStatementReturn
            // 
            resources.ApplyResources(numericStatementReturn, "numericStatementReturn");
            ((System.Windows.Forms.Control)numericStatementReturn).Name = "numericStatementReturn";
            ((Janus.Windows.GridEX.EditControls.EditBase)numericStatementReturn).TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            // 
            // tableLayoutPanelBudgets
            // 
            resources.ApplyResources(tableLayoutPanelBudgets, "tableLayoutPanelBudgets");
            tableLayoutPanelBudgets.Controls.Add(chkPlanPurchases, 0, 1);
            tableLayoutPanelBudgets.Controls.Add(numPlanProfitablilty, 1, 0);
            tableLayoutPanelBudgets.Controls.Add(lblPlanProfitabilityText, 0, 0);
            tableLayoutPanelBudgets.Name = "tableLayoutPanelBudgets";
            // 
            // chkPlanPurchases
            // 
            resources.ApplyResources(chkPlanPurchases, "chkPlanPurchases");
            ((System.Windows.Forms.Control)chkPlanPurchases).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)chkPlanPurchases).Name = "chkPlanPurchases";
            ((Janus.Windows.EditControls.UICheckBox)chkPlanPurchases).CheckedChanged += new System.EventHandler(ChkPlanPurchasesCheckedChanged);
            // 
            // numPlanProfitablilty
            // 
            resources.ApplyResources(numPlanProfitablilty, "numPlanProfitablilty");
            numPlanProfitablilty.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            numPlanProfitablilty.FormatString = "0.##%";
            numPlanProfitablilty.IsNull = false;
            ((System.Windows.Forms.Control)numPlanProfitablilty).Name = "numPlanProfitablilty";
            numPlanProfitablilty.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.TreatAsZero;
            // 
            // lblPlanProfitabilityText
            // 
            resources.ApplyResources(lblPlanProfitabilityText, "lblPlanProfitabilityText");
            lblPlanProfitabilityText.Name = "lblPlanProfitabilityText";
            // 
            // tableLayoutPanelServiceType
            // 
            resources.ApplyResources(tableLayoutPanelServiceType, "tableLayoutPanelServiceType");
            tableLayoutPanelServiceType.Controls.Add(dropDownServiceType, 0, 0);
            tableLayoutPanelServiceType.Controls.Add(labelServiceType, 0, 0);
            tableLayoutPanelServiceType.Name = "tableLayoutPanelServiceType";
            // 
            // dropDownServiceType
            // 
            resources.ApplyResources(dropDownServiceType, "dropDownServiceType");
            dropDownServiceType.DisplayMember = "Name";
            dropDownServiceType.ItemSource = "ServiceType";
            ((System.Windows.Forms.Control)dropDownServiceType).Name = "dropDownServiceType";
            dropDownServiceType.RowFilter = "[State]=1";
            dropDownServiceType.SelectedIndex = -1;
            dropDownServiceType.ShowOpenButton = false;
            dropDownServiceType.Sort = "ID";
            dropDownServiceType.ValueMember = "ID";
            // 
            // labelServiceType
            // 
            resources.ApplyResources(labelServiceType, "labelServiceType");
            labelServiceType.Name = "labelServiceType";
            // 
            // tableLayoutPanelFileAs
            // 
            resources.ApplyResources(tableLayoutPanelFileAs, "tableLayoutPanelFileAs");
            tableLayoutPanelFileAs.Controls.Add(labelFileAs, 0, 0);
            tableLayoutPanelFileAs.Controls.Add(TaskRequestSeparator, 1, 1);
            tableLayoutPanelFileAs.Controls.Add(textSeparator2, 1, 2);
            tableLayoutPanelFileAs.Controls.Add(IssueSeparator, 1, 3);
            tableLayoutPanelFileAs.Controls.Add(ServiceRequestSeparator, 1, 4);
            tableLayoutPanelFileAs.Controls.Add(textSeparator1, 1, 5);
            tableLayoutPanelFileAs.Controls.Add(checkFileAs, 2, 1);
            tableLayoutPanelFileAs.Controls.Add(textSeparator3, 3, 1);
            tableLayoutPanelFileAs.Controls.Add(checkFileAsComments, 4, 1);
            tableLayoutPanelFileAs.Controls.Add(checkTaskRequest, 0, 1);
            tableLayoutPanelFileAs.Controls.Add(checkFileAsService, 0, 2);
            tableLayoutPanelFileAs.Controls.Add(checkIssue, 0, 3);
            tableLayoutPanelFileAs.Controls.Add(checkServiceRequest, 0, 4);
            tableLayoutPanelFileAs.Controls.Add(checkFileAsTask, 0, 5);
            tableLayoutPanelFileAs.Name = "tableLayoutPanelFileAs";
            // 
            // labelFileAs
            // 
            resources.ApplyResources(labelFileAs, "labelFileAs");
            tableLayoutPanelFileAs.SetColumnSpan(labelFileAs, 6);
            labelFileAs.Name = "labelFileAs";
            // 
            // TaskRequestSeparator
            // 
            resources.ApplyResources(TaskRequestSeparator, "TaskRequestSeparator");
            ((System.Windows.Forms.Control)TaskRequestSeparator).Name = "TaskRequestSeparator";
            // 
            // textSeparator2
            // 
            resources.ApplyResources(textSeparator2, "textSeparator2");
            ((System.Windows.Forms.Control)textSeparator2).Name = "textSeparator2";
            // 
            // IssueSeparator
            // 
            resources.ApplyResources(IssueSeparator, "IssueSeparator");
            ((System.Windows.Forms.Control)IssueSeparator).Name = "IssueSeparator";
            // 
            // ServiceRequestSeparator
            // 
            resources.ApplyResources(ServiceRequestSeparator, "ServiceRequestSeparator");
            ((System.Windows.Forms.Control)ServiceRequestSeparator).Name = "ServiceRequestSeparator";
            // 
            // textSeparator1
            // 
            resources.ApplyResources(textSeparator1, "textSeparator1");
            ((System.Windows.Forms.Control)textSeparator1).Name = "textSeparator1";
            // 
            // checkFileAs
            // 
            resources.ApplyResources(checkFileAs, "checkFileAs");
            ((System.Windows.Forms.Control)checkFileAs).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkFileAs).Name = "checkFileAs";
            // 
            // textSeparator3
            // 
            resources.ApplyResources(textSeparator3, "textSeparator3");
            ((System.Windows.Forms.Control)textSeparator3).Name = "textSeparator3";
            // 
            // checkFileAsComments
            // 
            resources.ApplyResources(checkFileAsComments, "checkFileAsComments");
            ((System.Windows.Forms.Control)checkFileAsComments).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkFileAsComments).Name = "checkFileAsComments";
            // 
            // checkTaskRequest
            // 
            resources.ApplyResources(checkTaskRequest, "checkTaskRequest");
            ((System.Windows.Forms.Control)checkTaskRequest).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkTaskRequest).Name = "checkTaskRequest";
            // 
            // checkFileAsService
            // 
            resources.ApplyResources(checkFileAsService, "checkFileAsService");
            ((System.Windows.Forms.Control)checkFileAsService).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkFileAsService).Name = "checkFileAsService";
            // 
            // checkIssue
            // 
            resources.ApplyResources(checkIssue, "checkIssue");
            ((System.Windows.Forms.Control)checkIssue).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkIssue).Name = "checkIssue";
            // 
            // checkServiceRequest
            // 
            resources.ApplyResources(checkServiceRequest, "checkServiceRequest");
            ((System.Windows.Forms.Control)checkServiceRequest).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkServiceRequest).Name = "checkServiceRequest";
            // 
            // checkFileAsTask
            // 
            resources.ApplyResources(checkFileAsTask, "checkFileAsTask");
            ((System.Windows.Forms.Control)checkFileAsTask).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkFileAsTask).Name = "checkFileAsTask";
            // 
            // panelAccounting
            // 
            resources.ApplyResources(panelAccounting, "panelAccounting");
            panelAccounting.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelAccounting.SetColumnSpan(panelAccounting, 4);
            panelAccounting.Controls.Add(labelAccounting);
            panelAccounting.Name = "panelAccounting";
            // 
            // labelAccounting
            // 
            resources.ApplyResources(labelAccounting, "labelAccounting");
            labelAccounting.Name = "labelAccounting";
            // 
            // pageCalendar
            // 
            resources.ApplyResources(pageCalendar, "pageCalendar");
            ((System.Windows.Forms.Control)pageCalendar).Controls.Add(tableLayoutPanel7);
            ((System.Windows.Forms.Control)pageCalendar).Name = "pageCalendar";
            pageCalendar.TabStop = true;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(tableLayoutPanel7, "tableLayoutPanel7");
            tableLayoutPanel7.Controls.Add(separatorWorkingTime, 1, 1);
            tableLayoutPanel7.Controls.Add(separatorLunchTime, 1, 3);
            tableLayoutPanel7.Controls.Add(separatorWorkingDays, 1, 5);
            tableLayoutPanel7.Controls.Add(separatorHolidays, 1, 7);
            tableLayoutPanel7.Controls.Add(buttonAdd, 3, 8);
            tableLayoutPanel7.Controls.Add(buttonChange, 3, 9);
            tableLayoutPanel7.Controls.Add(buttonRemove, 3, 10);
            tableLayoutPanel7.Controls.Add(gridCalendar, 2, 8);
            tableLayoutPanel7.Controls.Add(tableLayoutPanelWorkingTime, 2, 2);
            tableLayoutPanel7.Controls.Add(tableLayoutPanelLunchTime, 2, 4);
            tableLayoutPanel7.Controls.Add(tableLayoutPanelWorkingDays, 2, 6);
            tableLayoutPanel7.Controls.Add(panelCalendar, 0, 0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.SetColumnSpan(separatorWorkingTime, 3);
            // 
            // separatorWorkingTime
            // 
            resources.ApplyResources(separatorWorkingTime, "separatorWorkingTime");
            ((System.Windows.Forms.Control)separatorWorkingTime).Name = "separatorWorkingTime";
            tableLayoutPanel7.SetColumnSpan(separatorLunchTime, 3);
            // 
            // separatorLunchTime
            // 
            resources.ApplyResources(separatorLunchTime, "separatorLunchTime");
            ((System.Windows.Forms.Control)separatorLunchTime).Name = "separatorLunchTime";
            tableLayoutPanel7.SetColumnSpan(separatorWorkingDays, 3);
            // 
            // separatorWorkingDays
            // 
            resources.ApplyResources(separatorWorkingDays, "separatorWorkingDays");
            ((System.Windows.Forms.Control)separatorWorkingDays).Name = "separatorWorkingDays";
            tableLayoutPanel7.SetColumnSpan(separatorHolidays, 3);
            // 
            // separatorHolidays
            // 
            resources.ApplyResources(separatorHolidays, "separatorHolidays");
            ((System.Windows.Forms.Control)separatorHolidays).Name = "separatorHolidays";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(buttonAdd, "buttonAdd");
            ((System.Windows.Forms.Control)buttonAdd).Name = "buttonAdd";
            ((System.Windows.Forms.Control)buttonAdd).Click += new System.EventHandler(buttonAdd_Click);
            // 
            // buttonChange
            // 
            resources.ApplyResources(buttonChange, "buttonChange");
            ((System.Windows.Forms.Control)buttonChange).Name = "buttonChange";
            ((System.Windows.Forms.Control)buttonChange).Click += new System.EventHandler(buttonChange_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(buttonRemove, "buttonRemove");
            ((System.Windows.Forms.Control)buttonRemove).Name = "buttonRemove";
            ((System.Windows.Forms.Control)buttonRemove).Click += new System.EventHandler(buttonRemove_Click);
            // 
            // gridCalendar
            // 
            gridCalendar.AcceptsEscape = false;
            gridCalendar.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(gridCalendar, "gridCalendar");
            gridCalendar.ColumnAutoResize = true;
            resources.ApplyResources(gridCalendar_DesignTimeLayout, "gridCalendar_DesignTimeLayout");
            gridCalendar.DesignTimeLayout = gridCalendar_DesignTimeLayout;
            gridCalendar.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            gridCalendar.GroupByBoxVisible = false;
            gridCalendar.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            ((System.Windows.Forms.Control)gridCalendar).Name = "gridCalendar";
            gridCalendar.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
            tableLayoutPanel7.SetRowSpan(gridCalendar, 4);
            gridCalendar.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ForwardMoveOnly;
            gridCalendar.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            gridCalendar.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(gridCalendar_FormattingRow);
            ((System.Windows.Forms.Control)gridCalendar).DoubleClick += new System.EventHandler(gridCalendar_DoubleClick);
            // 
            // tableLayoutPanelWorkingTime
            // 
            resources.ApplyResources(tableLayoutPanelWorkingTime, "tableLayoutPanelWorkingTime");
            tableLayoutPanelWorkingTime.Controls.Add(labelComboEnd1, 2, 0);
            tableLayoutPanelWorkingTime.Controls.Add(calendarComboStart1, 1, 0);
            tableLayoutPanelWorkingTime.Controls.Add(labelComboStart1, 0, 0);
            tableLayoutPanelWorkingTime.Controls.Add(calendarComboEnd2, 3, 0);
            tableLayoutPanelWorkingTime.Name = "tableLayoutPanelWorkingTime";
            // 
            // labelComboEnd1
            // 
            resources.ApplyResources(labelComboEnd1, "labelComboEnd1");
            labelComboEnd1.Name = "labelComboEnd1";
            // 
            // calendarComboStart1
            // 
            resources.ApplyResources(calendarComboStart1, "calendarComboStart1");
            calendarComboStart1.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarComboStart1.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            calendarComboStart1.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarComboStart1.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)calendarComboStart1).Name = "calendarComboStart1";
            calendarComboStart1.Nullable = true;
            calendarComboStart1.ShowDropDown = false;
            calendarComboStart1.ShowUpDown = true;
            // 
            // labelComboStart1
            // 
            resources.ApplyResources(labelComboStart1, "labelComboStart1");
            labelComboStart1.Name = "labelComboStart1";
            // 
            // calendarComboEnd2
            // 
            resources.ApplyResources(calendarComboEnd2, "calendarComboEnd2");
            calendarComboEnd2.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarComboEnd2.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            calendarComboEnd2.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarComboEnd2.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)calendarComboEnd2).Name = "calendarComboEnd2";
            calendarComboEnd2.Nullable = true;
            calendarComboEnd2.ShowDropDown = false;
            calendarComboEnd2.ShowUpDown = true;
            // 
            // tableLayoutPanelLunchTime
            // 
            resources.ApplyResources(tableLayoutPanelLunchTime, "tableLayoutPanelLunchTime");
            tableLayoutPanelLunchTime.Controls.Add(labelComboEnd2, 2, 0);
            tableLayoutPanelLunchTime.Controls.Add(labelComboStart2, 0, 0);
            tableLayoutPanelLunchTime.Controls.Add(calendarComboStart2, 3, 0);
            tableLayoutPanelLunchTime.Controls.Add(calendarComboEnd1, 1, 0);
            tableLayoutPanelLunchTime.Name = "tableLayoutPanelLunchTime";
            // 
            // labelComboEnd2
            // 
            resources.ApplyResources(labelComboEnd2, "labelComboEnd2");
            labelComboEnd2.Name = "labelComboEnd2";
            // 
            // labelComboStart2
            // 
            resources.ApplyResources(labelComboStart2, "labelComboStart2");
            labelComboStart2.Name = "labelComboStart2";
            // 
            // calendarComboStart2
            // 
            resources.ApplyResources(calendarComboStart2, "calendarComboStart2");
            calendarComboStart2.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarComboStart2.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            calendarComboStart2.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarComboStart2.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)calendarComboStart2).Name = "calendarComboStart2";
            calendarComboStart2.Nullable = true;
            calendarComboStart2.ShowDropDown = false;
            calendarComboStart2.ShowUpDown = true;
            // 
            // calendarComboEnd1
            // 
            resources.ApplyResources(calendarComboEnd1, "calendarComboEnd1");
            calendarComboEnd1.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            calendarComboEnd1.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            calendarComboEnd1.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            calendarComboEnd1.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)calendarComboEnd1).Name = "calendarComboEnd1";
            calendarComboEnd1.Nullable = true;
            calendarComboEnd1.ShowDropDown = false;
            calendarComboEnd1.ShowUpDown = true;
            // 
            // tableLayoutPanelWorkingDays
            // 
            resources.ApplyResources(tableLayoutPanelWorkingDays, "tableLayoutPanelWorkingDays");
            tableLayoutPanelWorkingDays.Controls.Add(checkDay3, 0, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay2, 0, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay1, 0, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay4, 3, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay5, 4, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay6, 5, 0);
            tableLayoutPanelWorkingDays.Controls.Add(checkDay7, 6, 0);
            tableLayoutPanelWorkingDays.Name = "tableLayoutPanelWorkingDays";
            // 
            // checkDay3
            // 
            resources.ApplyResources(checkDay3, "checkDay3");
            ((System.Windows.Forms.Control)checkDay3).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay3).Name = "checkDay3";
            // 
            // checkDay2
            // 
            resources.ApplyResources(checkDay2, "checkDay2");
            ((System.Windows.Forms.Control)checkDay2).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay2).Name = "checkDay2";
            // 
            // checkDay1
            // 
            resources.ApplyResources(checkDay1, "checkDay1");
            ((System.Windows.Forms.Control)checkDay1).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay1).Name = "checkDay1";
            // 
            // checkDay4
            // 
            resources.ApplyResources(checkDay4, "checkDay4");
            ((System.Windows.Forms.Control)checkDay4).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay4).Name = "checkDay4";
            // 
            // checkDay5
            // 
            resources.ApplyResources(checkDay5, "checkDay5");
            ((System.Windows.Forms.Control)checkDay5).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay5).Name = "checkDay5";
            // 
            // checkDay6
            // 
            resources.ApplyResources(checkDay6, "checkDay6");
            ((System.Windows.Forms.Control)checkDay6).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay6).Name = "checkDay6";
            // 
            // checkDay7
            // 
            resources.ApplyResources(checkDay7, "checkDay7");
            ((System.Windows.Forms.Control)checkDay7).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkDay7).Name = "checkDay7";
            // 
            // panelCalendar
            // 
            resources.ApplyResources(panelCalendar, "panelCalendar");
            panelCalendar.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanel7.SetColumnSpan(panelCalendar, 5);
            panelCalendar.Controls.Add(labelCalendar);
            panelCalendar.Name = "panelCalendar";
            // 
            // labelCalendar
            // 
            resources.ApplyResources(labelCalendar, "labelCalendar");
            labelCalendar.Name = "labelCalendar";
            // 
            // pageExport
            // 
            resources.ApplyResources(pageExport, "pageExport");
            ((System.Windows.Forms.Control)pageExport).Controls.Add(tableLayoutPanelExport);
            ((System.Windows.Forms.Control)pageExport).Name = "pageExport";
            pageExport.TabStop = true;
            // 
            // tableLayoutPanelExport
            // 
            resources.ApplyResources(tableLayoutPanelExport, "tableLayoutPanelExport");
            tableLayoutPanelExport.Controls.Add(separatorExportWord, 1, 1);
            tableLayoutPanelExport.Controls.Add(separatorTemplateLanguage, 1, 7);
            tableLayoutPanelExport.Controls.Add(comboTemplateLanguage, 2, 8);
            tableLayoutPanelExport.Controls.Add(textWordDirectorySource, 3, 4);
            tableLayoutPanelExport.Controls.Add(textWordFolderSource, 3, 6);
            tableLayoutPanelExport.Controls.Add(buttonSourceBrowse, 5, 4);
            tableLayoutPanelExport.Controls.Add(buttonFolderBrowse, 5, 6);
            tableLayoutPanelExport.Controls.Add(radioDefault, 2, 2);
            tableLayoutPanelExport.Controls.Add(radioFile, 2, 3);
            tableLayoutPanelExport.Controls.Add(radioFolder, 2, 5);
            tableLayoutPanelExport.Controls.Add(checkExchangeAllow, 2, 10);
            tableLayoutPanelExport.Controls.Add(checkExportOnce, 2, 11);
            tableLayoutPanelExport.Controls.Add(panelExport, 0, 0);
            tableLayoutPanelExport.Controls.Add(separatorExchange, 1, 9);
            tableLayoutPanelExport.Name = "tableLayoutPanelExport";
            tableLayoutPanelExport.SetColumnSpan(separatorExportWord, 5);
            // 
            // separatorExportWord
            // 
            resources.ApplyResources(separatorExportWord, "separatorExportWord");
            ((System.Windows.Forms.Control)separatorExportWord).Name = "separatorExportWord";
            tableLayoutPanelExport.SetColumnSpan(separatorTemplateLanguage, 5);
            // 
            // separatorTemplateLanguage
            // 
            resources.ApplyResources(separatorTemplateLanguage, "separatorTemplateLanguage");
            ((System.Windows.Forms.Control)separatorTemplateLanguage).Name = "separatorTemplateLanguage";
            // 
            // comboTemplateLanguage
            // 
            resources.ApplyResources(comboTemplateLanguage, "comboTemplateLanguage");
            tableLayoutPanelExport.SetColumnSpan(comboTemplateLanguage, 2);
            comboTemplateLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboTemplateLanguage.DropDownWidth = 114;
            comboTemplateLanguage.FormattingEnabled = true;
            comboTemplateLanguage.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboTemplateLanguage).Name = "comboTemplateLanguage";
            comboTemplateLanguage.SelectedText = null;
            // 
            // textWordDirectorySource
            // 
            resources.ApplyResources(textWordDirectorySource, "textWordDirectorySource");
            tableLayoutPanelExport.SetColumnSpan(textWordDirectorySource, 2);
            ((System.Windows.Forms.Control)textWordDirectorySource).Name = "textWordDirectorySource";
            // 
            // textWordFolderSource
            // 
            resources.ApplyResources(textWordFolderSource, "textWordFolderSource");
            tableLayoutPanelExport.SetColumnSpan(textWordFolderSource, 2);
            ((System.Windows.Forms.Control)textWordFolderSource).Name = "textWordFolderSource";
            // 
            // buttonSourceBrowse
            // 
            resources.ApplyResources(buttonSourceBrowse, "buttonSourceBrowse");
            ((System.Windows.Forms.Control)buttonSourceBrowse).Name = "buttonSourceBrowse";
            ((System.Windows.Forms.Control)buttonSourceBrowse).Click += new System.EventHandler(buttonSourceBrowse_Click);
            // 
            // buttonFolderBrowse
            // 
            resources.ApplyResources(buttonFolderBrowse, "buttonFolderBrowse");
            ((System.Windows.Forms.Control)buttonFolderBrowse).Name = "buttonFolderBrowse";
            ((System.Windows.Forms.Control)buttonFolderBrowse).Click += new System.EventHandler(buttonFolderBrowse_Click);
            // 
            // radioDefault
            // 
            resources.ApplyResources(radioDefault, "radioDefault");
            radioDefault.Checked = true;
            tableLayoutPanelExport.SetColumnSpan(radioDefault, 3);
            ((System.Windows.Forms.Control)radioDefault).Name = "radioDefault";
            radioDefault.TabStop = true;
            ((System.Windows.Forms.ButtonBase)radioDefault).UseVisualStyleBackColor = true;
            // 
            // radioFile
            // 
            resources.ApplyResources(radioFile, "radioFile");
            tableLayoutPanelExport.SetColumnSpan(radioFile, 3);
            ((System.Windows.Forms.Control)radioFile).Name = "radioFile";
            ((System.Windows.Forms.ButtonBase)radioFile).UseVisualStyleBackColor = true;
            // 
            // radioFolder
            // 
            resources.ApplyResources(radioFolder, "radioFolder");
            tableLayoutPanelExport.SetColumnSpan(radioFolder, 3);
            ((System.Windows.Forms.Control)radioFolder).Name = "radioFolder";
            ((System.Windows.Forms.ButtonBase)radioFolder).UseVisualStyleBackColor = true;
            // 
            // checkExchangeAllow
            // 
            resources.ApplyResources(checkExchangeAllow, "checkExchangeAllow");
            ((System.Windows.Forms.Control)checkExchangeAllow).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelExport.SetColumnSpan(checkExchangeAllow, 4);
            ((System.Windows.Forms.Control)checkExchangeAllow).Name = "checkExchangeAllow";
            // 
            // checkExportOnce
            // 
            resources.ApplyResources(checkExportOnce, "checkExportOnce");
            ((System.Windows.Forms.Control)checkExportOnce).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelExport.SetColumnSpan(checkExportOnce, 4);
            ((System.Windows.Forms.Control)checkExportOnce).Name = "checkExportOnce";
            // 
            // panelExport
            // 
            resources.ApplyResources(panelExport, "panelExport");
            panelExport.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelExport.SetColumnSpan(panelExport, 7);
            panelExport.Controls.Add(labelExport);
            panelExport.Name = "panelExport";
            // 
            // labelExport
            // 
            resources.ApplyResources(labelExport, "labelExport");
            labelExport.Name = "labelExport";
            tableLayoutPanelExport.SetColumnSpan(separatorExchange, 5);
            // 
            // separatorExchange
            // 
            resources.ApplyResources(separatorExchange, "separatorExchange");
            ((System.Windows.Forms.Control)separatorExchange).Name = "separatorExchange";
            // 
            // pageSync
            // 
            resources.ApplyResources(pageSync, "pageSync");
            ((System.Windows.Forms.Control)pageSync).Controls.Add(tableLayoutPanelSync);
            ((System.Windows.Forms.Control)pageSync).Name = "pageSync";
            pageSync.TabStop = true;
            // 
            // tableLayoutPanelSync
            // 
            resources.ApplyResources(tableLayoutPanelSync, "tableLayoutPanelSync");
            tableLayoutPanelSync.Controls.Add(separatorSyncParam, 1, 1);
            tableLayoutPanelSync.Controls.Add(separatorSynchronize, 1, 3);
            tableLayoutPanelSync.Controls.Add(checkSyncContacts, 2, 4);
            tableLayoutPanelSync.Controls.Add(checkSyncCalendars, 2, 5);
            tableLayoutPanelSync.Controls.Add(checkSyncMeetings, 2, 6);
            tableLayoutPanelSync.Controls.Add(labelSyncMode, 2, 7);
            tableLayoutPanelSync.Controls.Add(tableLayoutPanelSyncParam, 2, 2);
            tableLayoutPanelSync.Controls.Add(panelSync, 0, 0);
            tableLayoutPanelSync.Controls.Add(comboSyncMode, 3, 7);
            tableLayoutPanelSync.Name = "tableLayoutPanelSync";
            tableLayoutPanelSync.SetColumnSpan(separatorSyncParam, 4);
            // 
            // separatorSyncParam
            // 
            resources.ApplyResources(separatorSyncParam, "separatorSyncParam");
            ((System.Windows.Forms.Control)separatorSyncParam).Name = "separatorSyncParam";
            tableLayoutPanelSync.SetColumnSpan(separatorSynchronize, 4);
            // 
            // separatorSynchronize
            // 
            resources.ApplyResources(separatorSynchronize, "separatorSynchronize");
            ((System.Windows.Forms.Control)separatorSynchronize).Name = "separatorSynchronize";
            // 
            // checkSyncContacts
            // 
            resources.ApplyResources(checkSyncContacts, "checkSyncContacts");
            ((System.Windows.Forms.Control)checkSyncContacts).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelSync.SetColumnSpan(checkSyncContacts, 3);
            ((System.Windows.Forms.Control)checkSyncContacts).Name = "checkSyncContacts";
            ((Janus.Windows.EditControls.UICheckBox)checkSyncContacts).CheckedChanged += new System.EventHandler(checkSyncContacts_CheckedChanged);
            // 
            // checkSyncCalendars
            // 
            resources.ApplyResources(checkSyncCalendars, "checkSyncCalendars");
            ((System.Windows.Forms.Control)checkSyncCalendars).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelSync.SetColumnSpan(checkSyncCalendars, 3);
            ((System.Windows.Forms.Control)checkSyncCalendars).Name = "checkSyncCalendars";
            // 
            // checkSyncMeetings
            // 
            resources.ApplyResources(checkSyncMeetings, "checkSyncMeetings");
            ((System.Windows.Forms.Control)checkSyncMeetings).BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelSync.SetColumnSpan(checkSyncMeetings, 3);
            ((System.Windows.Forms.Control)checkSyncMeetings).Name = "checkSyncMeetings";
            // 
            // labelSyncMode
            // 
            resources.ApplyResources(labelSyncMode, "labelSyncMode");
            labelSyncMode.Name = "labelSyncMode";
            // 
            // tableLayoutPanelSyncParam
            // 
            resources.ApplyResources(tableLayoutPanelSyncParam, "tableLayoutPanelSyncParam");
            tableLayoutPanelSync.SetColumnSpan(tableLayoutPanelSyncParam, 3);
            tableLayoutPanelSyncParam.Controls.Add(labelTimeZone, 0, 1);
            tableLayoutPanelSyncParam.Controls.Add(labelExchangeServerName, 0, 0);
            tableLayoutPanelSyncParam.Controls.Add(comboTimeZone, 1, 1);
            tableLayoutPanelSyncParam.Controls.Add(exchangeServerNameTextBox, 2, 0);
            tableLayoutPanelSyncParam.Name = "tableLayoutPanelSyncParam";
            // 
            // labelTimeZone
            // 
            resources.ApplyResources(labelTimeZone, "labelTimeZone");
            labelTimeZone.Name = "labelTimeZone";
            // 
            // labelExchangeServerName
            // 
            resources.ApplyResources(labelExchangeServerName, "labelExchangeServerName");
            tableLayoutPanelSyncParam.SetColumnSpan(labelExchangeServerName, 2);
            labelExchangeServerName.Name = "labelExchangeServerName";
            // 
            // comboTimeZone
            // 
            resources.ApplyResources(comboTimeZone, "comboTimeZone");
            tableLayoutPanelSyncParam.SetColumnSpan(comboTimeZone, 2);
            comboTimeZone.DisplayMember = "DisplayName";
            comboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboTimeZone.DropDownWidth = 388;
            comboTimeZone.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboTimeZone).Name = "comboTimeZone";
            comboTimeZone.SelectedText = null;
            comboTimeZone.ValueMember = "id";
            // 
            // exchangeServerNameTextBox
            // 
            resources.ApplyResources(exchangeServerNameTextBox, "exchangeServerNameTextBox");
            ((System.Windows.Forms.Control)exchangeServerNameTextBox).Name = "exchangeServerNameTextBox";
            // 
            // panelSync
            // 
            resources.ApplyResources(panelSync, "panelSync");
            panelSync.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelSync.SetColumnSpan(panelSync, 6);
            panelSync.Controls.Add(labelSync);
            panelSync.Name = "panelSync";
            // 
            // labelSync
            // 
            resources.ApplyResources(labelSync, "labelSync");
            labelSync.Name = "labelSync";
            // 
            // comboSyncMode
            // 
            resources.ApplyResources(comboSyncMode, "comboSyncMode");
            comboSyncMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboSyncMode.DropDownWidth = 294;
            comboSyncMode.Items.AddRange(new object[] {
            resources.GetString("comboSyncMode.Items"),
            resources.GetString("comboSyncMode.Items1"),
            resources.GetString("comboSyncMode.Items2")});
            comboSyncMode.MaxDropDownItems = 20;
            ((System.Windows.Forms.Control)comboSyncMode).Name = "comboSyncMode";
            comboSyncMode.SelectedText = null;
            // 
            // pageAdditional
            // 
            resources.ApplyResources(pageAdditional, "pageAdditional");
            ((System.Windows.Forms.Control)pageAdditional).Controls.Add(tableLayoutPanelAdditional);
            ((System.Windows.Forms.Control)pageAdditional).Name = "pageAdditional";
            pageAdditional.TabStop = true;
            // 
            // tableLayoutPanelAdditional
            // 
            resources.ApplyResources(tableLayoutPanelAdditional, "tableLayoutPanelAdditional");
            tableLayoutPanelAdditional.Controls.Add(separatorAdditionalTimeExpense, 1, 1);
            tableLayoutPanelAdditional.Controls.Add(separatorAdditionalProjects, 1, 4);
            tableLayoutPanelAdditional.Controls.Add(separatorAdditionalAccounting, 1, 8);
            tableLayoutPanelAdditional.Controls.Add(separatorCompaniesEmployees, 1, 10);
            tableLayoutPanelAdditional.Controls.Add(checkUsePhoneCalls, 2, 2);
            tableLayoutPanelAdditional.Controls.Add(checkUseNorms, 2, 3);
            tableLayoutPanelAdditional.Controls.Add(checkUseBudgetPlanning, 2, 5);
            tableLayoutPanelAdditional.Controls.Add(checkEnabledTasks, 2, 6);
            tableLayoutPanelAdditional.Controls.Add(checkEnabledServiceRequest, 2, 7);
            tableLayoutPanelAdditional.Controls.Add(checkShowFacture, 2, 9);
            tableLayoutPanelAdditional.Controls.Add(checkUseCompanyRelationships, 2, 11);
            tableLayoutPanelAdditional.Controls.Add(panelAdditional, 0, 0);
            tableLayoutPanelAdditional.Name = "tableLayoutPanelAdditional";
            tableLayoutPanelAdditional.SetColumnSpan(separatorAdditionalTimeExpense, 2);
            // 
            // separatorAdditionalTimeExpense
            // 
            resources.ApplyResources(separatorAdditionalTimeExpense, "separatorAdditionalTimeExpense");
            ((System.Windows.Forms.Control)separatorAdditionalTimeExpense).Name = "separatorAdditionalTimeExpense";
            tableLayoutPanelAdditional.SetColumnSpan(separatorAdditionalProjects, 2);
            // 
            // separatorAdditionalProjects
            // 
            resources.ApplyResources(separatorAdditionalProjects, "separatorAdditionalProjects");
            ((System.Windows.Forms.Control)separatorAdditionalProjects).Name = "separatorAdditionalProjects";
            tableLayoutPanelAdditional.SetColumnSpan(separatorAdditionalAccounting, 2);
            // 
            // separatorAdditionalAccounting
            // 
            resources.ApplyResources(separatorAdditionalAccounting, "separatorAdditionalAccounting");
            ((System.Windows.Forms.Control)separatorAdditionalAccounting).Name = "separatorAdditionalAccounting";
            tableLayoutPanelAdditional.SetColumnSpan(separatorCompaniesEmployees, 2);
            // 
            // separatorCompaniesEmployees
            // 
            resources.ApplyResources(separatorCompaniesEmployees, "separatorCompaniesEmployees");
            ((System.Windows.Forms.Control)separatorCompaniesEmployees).Name = "separatorCompaniesEmployees";
            // 
            // checkUsePhoneCalls
            // 
            resources.ApplyResources(checkUsePhoneCalls, "checkUsePhoneCalls");
            ((System.Windows.Forms.Control)checkUsePhoneCalls).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUsePhoneCalls).Name = "checkUsePhoneCalls";
            ((Janus.Windows.EditControls.UICheckBox)checkUsePhoneCalls).CheckedChanged += new System.EventHandler(checkUsePhoneCalls_CheckedChanged);
            // 
            // checkUseNorms
            // 
            resources.ApplyResources(checkUseNorms, "checkUseNorms");
            ((System.Windows.Forms.Control)checkUseNorms).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUseNorms).Name = "checkUseNorms";
            ((Janus.Windows.EditControls.UICheckBox)checkUseNorms).CheckedChanged += new System.EventHandler(checkUseNorms_CheckedChanged);
            // 
            // checkUseBudgetPlanning
            // 
            resources.ApplyResources(checkUseBudgetPlanning, "checkUseBudgetPlanning");
            ((System.Windows.Forms.Control)checkUseBudgetPlanning).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUseBudgetPlanning).Name = "checkUseBudgetPlanning";
            ((Janus.Windows.EditControls.UICheckBox)checkUseBudgetPlanning).CheckedChanged += new System.EventHandler(checkUseBudgetPlanning_CheckedChanged);
            // 
            // checkEnabledTasks
            // 
            resources.ApplyResources(checkEnabledTasks, "checkEnabledTasks");
            ((System.Windows.Forms.Control)checkEnabledTasks).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkEnabledTasks).Name = "checkEnabledTasks";
            ((Janus.Windows.EditControls.UICheckBox)checkEnabledTasks).CheckedChanged += new System.EventHandler(checkEnabledTasks_CheckedChanged);
            // 
            // checkEnabledServiceRequest
            // 
            resources.ApplyResources(checkEnabledServiceRequest, "checkEnabledServiceRequest");
            ((System.Windows.Forms.Control)checkEnabledServiceRequest).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkEnabledServiceRequest).Name = "checkEnabledServiceRequest";
            ((Janus.Windows.EditControls.UICheckBox)checkEnabledServiceRequest).CheckedChanged += new System.EventHandler(checkEnabledServiceRequest_CheckedChanged);
            // 
            // checkShowFacture
            // 
            resources.ApplyResources(checkShowFacture, "checkShowFacture");
            ((System.Windows.Forms.Control)checkShowFacture).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkShowFacture).Name = "checkShowFacture";
            ((Janus.Windows.EditControls.UICheckBox)checkShowFacture).CheckedChanged += new System.EventHandler(checkBoxFacture_CheckedChanged);
            // 
            // checkUseCompanyRelationships
            // 
            resources.ApplyResources(checkUseCompanyRelationships, "checkUseCompanyRelationships");
            ((System.Windows.Forms.Control)checkUseCompanyRelationships).BackColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)checkUseCompanyRelationships).Name = "checkUseCompanyRelationships";
            ((Janus.Windows.EditControls.UICheckBox)checkUseCompanyRelationships).CheckedChanged += new System.EventHandler(checkUseCompanyRelationships_CheckedChanged);
            // 
            // panelAdditional
            // 
            resources.ApplyResources(panelAdditional, "panelAdditional");
            panelAdditional.BackColor = System.Drawing.SystemColors.Control;
            tableLayoutPanelAdditional.SetColumnSpan(panelAdditional, 4);
            panelAdditional.Controls.Add(labelAdditional);
            panelAdditional.Name = "panelAdditional";
            // 
            // labelAdditional
            // 
            resources.ApplyResources(labelAdditional, "labelAdditional");
            labelAdditional.Name = "labelAdditional";
            // 
            // panelCategoriesBorder
            // 
            resources.ApplyResources(panelCategoriesBorder, "panelCategoriesBorder");
            ((System.Windows.Forms.Control)panelCategoriesBorder).BackColor = System.Drawing.SystemColors.ControlDark;
            ((System.Windows.Forms.Control)panelCategoriesBorder).Controls.Add(panelCategories);
            ((System.Windows.Forms.Control)panelCategoriesBorder).Name = "panelCategoriesBorder";
            // 
            // panelCategories
            // 
            resources.ApplyResources(panelCategories, "panelCategories");
            ((System.Windows.Forms.Control)panelCategories).BackColor = System.Drawing.SystemColors.Window;
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonGeneral);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonTime);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonProjects);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonAccounting);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonCalendar);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonExport);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonSync);
            ((System.Windows.Forms.Control)panelCategories).Controls.Add(buttonAdditional);
            ((System.Windows.Forms.Control)panelCategories).Name = "panelCategories";
            // 
            // buttonGeneral
            // 
            buttonGeneral.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonGeneral, "buttonGeneral");
            ((System.Windows.Forms.Control)buttonGeneral).Name = "buttonGeneral";
            buttonGeneral.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonGeneral.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonGeneral.ShowFocusRectangle = false;
            buttonGeneral.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            buttonGeneral.StateStyles.SelectedFormatStyle.BackColorAlphaMode = Janus.Windows.UI.AlphaMode.Opaque;
            buttonGeneral.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonGeneral.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonTime
            // 
            buttonTime.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonTime, "buttonTime");
            ((System.Windows.Forms.Control)buttonTime).Name = "buttonTime";
            buttonTime.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonTime.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonTime.ShowFocusRectangle = false;
            buttonTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonTime.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonProjects
            // 
            buttonProjects.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonProjects, "buttonProjects");
            ((System.Windows.Forms.Control)buttonProjects).Name = "buttonProjects";
            buttonProjects.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonProjects.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonProjects.ShowFocusRectangle = false;
            buttonProjects.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonProjects.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonAccounting
            // 
            buttonAccounting.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonAccounting, "buttonAccounting");
            ((System.Windows.Forms.Control)buttonAccounting).Name = "buttonAccounting";
            buttonAccounting.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonAccounting.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonAccounting.ShowFocusRectangle = false;
            buttonAccounting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonAccounting.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonCalendar
            // 
            buttonCalendar.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonCalendar, "buttonCalendar");
            ((System.Windows.Forms.Control)buttonCalendar).Name = "buttonCalendar";
            buttonCalendar.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonCalendar.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonCalendar.ShowFocusRectangle = false;
            buttonCalendar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonCalendar.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonExport
            // 
            buttonExport.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonExport, "buttonExport");
            ((System.Windows.Forms.Control)buttonExport).Name = "buttonExport";
            buttonExport.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonExport.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonExport.ShowFocusRectangle = false;
            buttonExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonExport.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonSync
            // 
            buttonSync.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonSync, "buttonSync");
            ((System.Windows.Forms.Control)buttonSync).Name = "buttonSync";
            buttonSync.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonSync.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonSync.ShowFocusRectangle = false;
            buttonSync.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonSync.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonAdditional
            // 
            buttonAdditional.Appearance = Janus.Windows.UI.Appearance.FlatBorderless;
            resources.ApplyResources(buttonAdditional, "buttonAdditional");
            ((System.Windows.Forms.Control)buttonAdditional).Name = "buttonAdditional";
            buttonAdditional.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonAdditional.Office2007CustomColor = System.Drawing.Color.Transparent;
            buttonAdditional.ShowFocusRectangle = false;
            buttonAdditional.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonAdditional.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            // 
            // buttonCancel
            // 
            buttonCancel.Appearance = Janus.Windows.UI.Appearance.Flat;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            ((System.Windows.Forms.Control)buttonCancel).Name = "buttonCancel";
            buttonCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonCancel.Office2007CustomColor = System.Drawing.Color.White;
            buttonCancel.ShowFocusRectangle = false;
            // 
            // buttonOK
            // 
            buttonOK.Appearance = Janus.Windows.UI.Appearance.Flat;
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(buttonOK, "buttonOK");
            ((System.Windows.Forms.Control)buttonOK).Name = "buttonOK";
            buttonOK.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            buttonOK.Office2007CustomColor = System.Drawing.Color.White;
            buttonOK.ShowFocusRectangle = false;
            ((System.Windows.Forms.Control)buttonOK).Click += new System.EventHandler(buttonOK_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(tableLayoutPanelMain);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Name = "SettingsFormNew";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(SettingsFormNew_FormClosing);
            tableLayoutPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(UITabSettings)).EndInit();
            ((System.Windows.Forms.Control)UITabSettings).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageGeneral).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageGeneral).PerformLayout();
            tableLayoutPanelGeneral.ResumeLayout(false);
            tableLayoutPanelGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorVAT)).EndInit();
            tableLayoutPanelCurrency.ResumeLayout(false);
            tableLayoutPanelCurrency.PerformLayout();
            tableLayoutPanelVATRate.ResumeLayout(false);
            tableLayoutPanelVATRate.PerformLayout();
            panelGeneral.ResumeLayout(false);
            panelGeneral.PerformLayout();
            ((System.Windows.Forms.Control)pageTime).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageTime).PerformLayout();
            tableLayoutPanelTime.ResumeLayout(false);
            tableLayoutPanelTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeOperationBlocking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorExpenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorReportParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTimeExpenses)).EndInit();
            tableLayoutPanelTimeExpenses.ResumeLayout(false);
            tableLayoutPanelTimeExpenses.PerformLayout();
            tableLayoutPanelTimeEntries.ResumeLayout(false);
            tableLayoutPanelTimeEntries.PerformLayout();
            tableLayoutPanelExpenses.ResumeLayout(false);
            tableLayoutPanelParameters.ResumeLayout(false);
            tableLayoutPanelParameters.PerformLayout();
            flowLayoutStandardEfficiency.ResumeLayout(false);
            flowLayoutStandardEfficiency.PerformLayout();
            panelTimeExpenses.ResumeLayout(false);
            panelTimeExpenses.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.Windows.Forms.Control)pageProjects).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageProjects).PerformLayout();
            tableLayoutPanelProjects.ResumeLayout(false);
            tableLayoutPanelProjects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorRounding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorMicrosoftProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorContractParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorCalculationExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAutocomplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorProjects)).EndInit();
            tableLayoutPanelProjectsInt.ResumeLayout(false);
            tableLayoutPanelProjectsInt.PerformLayout();
            tableLayoutPanelRounding.ResumeLayout(false);
            tableLayoutPanelRounding.PerformLayout();
            tableLayoutPanelMicrosoftProject.ResumeLayout(false);
            tableLayoutPanelContactsParameters.ResumeLayout(false);
            tableLayoutPanelCalculationExport.ResumeLayout(false);
            tableLayoutPanelCalculationExport.PerformLayout();
            tableLayoutPanelAutocomplete.ResumeLayout(false);
            tableLayoutPanelAutocomplete.PerformLayout();
            panelProjects.ResumeLayout(false);
            panelProjects.PerformLayout();
            ((System.Windows.Forms.Control)pageAccounts).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageAccounts).PerformLayout();
            tableLayoutPanelAccounting.ResumeLayout(false);
            tableLayoutPanelAccounting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorInvoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorStatements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorBudgets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorPrintCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorServiceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorFileAs)).EndInit();
            tableLayoutPanelPrintCurrency.ResumeLayout(false);
            tableLayoutPanelPrintCurrency.PerformLayout();
            tableLayoutPanelInvoices.ResumeLayout(false);
            tableLayoutPanelInvoices.PerformLayout();
            tableLayoutPanelStatements.ResumeLayout(false);
            tableLayoutPanelStatements.PerformLayout();
            tableLayoutPanelBudgets.ResumeLayout(false);
            tableLayoutPanelBudgets.PerformLayout();
            tableLayoutPanelServiceType.ResumeLayout(false);
            tableLayoutPanelServiceType.PerformLayout();
            tableLayoutPanelFileAs.ResumeLayout(false);
            tableLayoutPanelFileAs.PerformLayout();
            panelAccounting.ResumeLayout(false);
            panelAccounting.PerformLayout();
            ((System.Windows.Forms.Control)pageCalendar).ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorWorkingTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorLunchTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorWorkingDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorHolidays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridCalendar)).EndInit();
            tableLayoutPanelWorkingTime.ResumeLayout(false);
            tableLayoutPanelWorkingTime.PerformLayout();
            tableLayoutPanelLunchTime.ResumeLayout(false);
            tableLayoutPanelLunchTime.PerformLayout();
            tableLayoutPanelWorkingDays.ResumeLayout(false);
            panelCalendar.ResumeLayout(false);
            panelCalendar.PerformLayout();
            ((System.Windows.Forms.Control)pageExport).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageExport).PerformLayout();
            tableLayoutPanelExport.ResumeLayout(false);
            tableLayoutPanelExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorExportWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorTemplateLanguage)).EndInit();
            panelExport.ResumeLayout(false);
            panelExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorExchange)).EndInit();
            ((System.Windows.Forms.Control)pageSync).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageSync).PerformLayout();
            tableLayoutPanelSync.ResumeLayout(false);
            tableLayoutPanelSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorSyncParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorSynchronize)).EndInit();
            tableLayoutPanelSyncParam.ResumeLayout(false);
            tableLayoutPanelSyncParam.PerformLayout();
            panelSync.ResumeLayout(false);
            panelSync.PerformLayout();
            ((System.Windows.Forms.Control)pageAdditional).ResumeLayout(false);
            ((System.Windows.Forms.Control)pageAdditional).PerformLayout();
            tableLayoutPanelAdditional.ResumeLayout(false);
            tableLayoutPanelAdditional.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalTimeExpense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalProjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorAdditionalAccounting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(separatorCompaniesEmployees)).EndInit();
            panelAdditional.ResumeLayout(false);
            panelAdditional.PerformLayout();
            ((System.Windows.Forms.Control)panelCategoriesBorder).ResumeLayout(false);
            ((System.Windows.Forms.Control)panelCategories).ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
