/*
 * Provides the edit window for a project record on top of ProjectBase. InitializeComponent places
 * every control on a grid addressed by string column and row keys. The constructor then hides or
 * disables controls based on session parameters and user access rights. The framework hooks run as
 * follows: PreInitialize sets filters, defaults, the manager and the folder link, and
 * PostInitialize sets read-only states, loads parent-project data and records the starting manager
 * and assistant IDs. While saving, OnCommandExecuted, OnAfterValidate, OnSaving and OnSaved check
 * the record and annotate it, using state kept in the fields between those hooks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using static Garrotro.Adf.Common;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.RichText;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.StyledControls;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.ProjectMate.Folder;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Представляет окно нового проекта.
    /// </summary>
    public sealed class ProjectNew :ProjectBase
    {
        private CalendarCombo _calendarEndDate;
        private Label _labelEnd;
        /// <summary>
        /// Holds the selected project manager. PreInitialize makes it read-only, so the user can
        /// change it only through the dialog opened by _buttonManager.
        /// </summary>
        private DocumentReference _listManager;
        private Garrotro.Adf.UI.BasicControl.ButtonEx _buttonManager;
        /// <summary>
        /// Owns the layout manager built in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private Container components = null;
        private Label _label2;
        private Label _label4;
        private DropDownList _comboProjectType;
        private Label _label5;
        private LabelInfo _currencyInformerLabel;
        private DropDownList _comboCurrencyCode;
        private Separator _separator1;
        /// <summary>
        /// Controls are attached to cells by key strings such as "columnDefinition3", so renaming a
        /// definition's Key detaches every control that refers to it.
        /// </summary>
        private GridLayoutManager _gridLayoutManager1;
        private ColumnDefinition _columnDefinition1;
        private ColumnDefinition _columnDefinition2;
        private RowDefinition _rowDefinition1;
        private RowDefinition _rowDefinition2;
        private RowDefinition _rowDefinition3;
        private RowDefinition _rowDefinition4;
        private RowDefinition _rowDefinition5;
        private RowDefinition _rowDefinition6;
        private RowDefinition _rowDefinition7;
        private RowDefinition _rowDefinition8;
        private RowDefinition _rowDefinition9;
        private RowDefinition _rowDefinition10;
        private RowDefinition _rowDefinition11;
        private RowDefinition _rowDefinition12;
        private RowDefinition _rowDefinition13;
        private ColumnDefinition _columnDefinition3;
        private ColumnDefinition _columnDefinition4;
        private ColumnDefinition _columnDefinition5;
        private ColumnDefinition _columnDefinition6;
        private ColumnDefinition _columnDefinition7;
        private RowDefinition _rowDefinitionFolder;
        private LinkLabelEx _linkFolder;
        private Label _labelFolder;
        private Label _label6;
        private CalendarCombo _calendarActualEndDate;
        /// <summary>
        /// Read-only list of parent projects, filled in DoParentProjectCommand either from the
        /// owner frame's record or from a stored procedure.
        /// </summary>
        private TextListBox _listParentProjects;
        private Label _label7;
        private RowDefinition _rowDefinitionLabel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx _buttonManagerAssistant;
        private DocumentReference _listManagerAssistant;
        /// <summary>
        /// Read-only percent value, shown together with _label2 only when the tasks parameter
        /// allows it.
        /// </summary>
        private NumericEditEx _numericPercentComplete;
        private Garrotro.Adf.UI.DropDownList _comboProjectStage;
        private Label _label8;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition8;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition9;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition10;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition11;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition12;
        private Garrotro.Adf.UI.ColumnDefinition _columnDefinition13;

        #region Fields
        
        /// <summary>
        /// Filled from ParentProjectID in DoParentProjectCommand. Nothing shown here clears it, so
        /// after it gets a value it stays set for the life of the window.
        /// </summary>
        private int? _parentID;
        /// <summary>
        /// Stays false until the first currency value change. OnCurrencyChanged treats that first
        /// change as the initial load of the field, not as a user edit.
        /// </summary>
        private bool showMessageOnOpenWindow;
        /// <summary>
        /// Set by the second and later currency changes and read in OnSaved to decide whether to
        /// show the currencyChanged message.
        /// </summary>
        private bool isCurrencyChanged;
        /// <summary>
        /// Recorded in OnSaving from the state before saving, so that OnSaved can tell a newly
        /// inserted project from an edited one.
        /// </summary>
        private bool isCreatedFirstTime;
        /// <summary>
        /// Идентификатор зам. менеджера до вхождения в форму. Используется для недопущения циклического добавления в лист участников.
        /// </summary>
        private int currentManagerAssistantID;
        /// <summary>
        /// Идентификатор менеджера до вхождения в форму. Используется для недопущения циклического добавления в лист участников.
        /// </summary>
        private int currentManagerID;

        /// <summary>
        /// Список участников проекта был изменен
        /// </summary>
        private Boolean listOfProjectParticipantsWasChanged;

        #endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ProjectNew()
        {
            // Must run first, because every later statement in the constructor touches controls
            // that this call creates.
            this.InitializeComponent();

            // Переопределяем ширину колонки,
            // для того чтобы html-label имело такой же размер как и обычный текст.
            this._gridLayoutManager1.ColumnDefinitions[0].Width = new GridLength(101);

            // Многоуровневая настройка компоновщика для Desktop DPI в 120%
            if (SystemParameters.DpiX == 120f)
            {
                // At 120 DPI the bottom margin of the comments box changes from the designer's 2
                // to 3 pixels.
                this._gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 3));
            }

            // Replaces the designer margin (2, 5, 2, 2) of labelName, moving its top offset from 5
            // to 3 pixels.
            this._gridLayoutManager1.SetMargin(this.labelName, new Thickness(2, 3, 2, 2));

            // Проверить использовать или нет закладку-Tasks
            object enabledTasks = App.Session.GetParameterValue("Pjm6", "EnabledTasks");

            // The parameter is converted with ToString and parsed as a Boolean, so only "True" or
            // "False" text (in any letter case) is honoured.
            Boolean tasksEnabled;
            if (!Boolean.TryParse(enabledTasks.ToString(), out tasksEnabled))
            {
                // Any value that does not parse, for example "1" or an empty string, enables the
                // tasks controls.
                tasksEnabled = true;
            }

            // Hides the percent-complete field and its label when tasks are disabled.
            this._numericPercentComplete.Visible = tasksEnabled;
            this._label2.Visible = tasksEnabled;

            // Пытаемся включить возможность использования кнопки "Project manager"

            var editProject = App.Session.User.HasAccess("ManageProject") 
                && App.Session.User.HasAccess("EditProject")
                && App.Session.User.HasAccess("EditAssignment");

            // Assigning a project manager needs all four rights: ManageProject, EditProject,
            // EditAssignment and AssignProjectManager.
            var assignPM = editProject 
                && App.Session.User.HasAccess("AssignProjectManager");

            // OnUpdateUI recomputes this button's state from the same four rights on every UI
            // update, so this value is only the starting one.
            _buttonManager.Enabled = assignPM;

            //Проверяем опция: использовать внутреннюю нумерацию или нет.
            Object useNumParam = App.Session.GetParameterValue("Pjm7", "UseNumeration");
            Boolean useNumParamVal;
            // Parsed the same way as the tasks parameter: text that is not a Boolean leaves
            // numbering enabled.
            if (!Boolean.TryParse(useNumParam.ToString(), out useNumParamVal))
            {
                useNumParamVal = true;
            }

            // The button shown here raises textNumber_ButtonClick, which asks GenerateNumber for
            // the next number.
            this.textNumber.ShowButton = useNumParamVal;

            // Places the currency info icon with absolute coordinates rather than through the grid
            // layout.
            this.InitializeCurrencyInformerLabel();

            // The flags are reset before the handler is attached, so the first ValueChanged that
            // follows is counted as the load of the field.
            showMessageOnOpenWindow = false;
            isCurrencyChanged = false;
            _comboCurrencyCode.ValueChanged += new EventHandler(OnCurrencyChanged); 
        }

        /// <summary>
        /// Инициализация цветового информера для поля _currencyCode
        /// </summary>
        private void InitializeCurrencyInformerLabel()
        {
            this._currencyInformerLabel.ShowInfo = true;
            this._currencyInformerLabel.ShowLabel = true;
            this._currencyInformerLabel
                .AddToolTip(
                    Resources.CurrencyInformerHeader,
                    Resources.CurrencyInformerBody, 
                    0);
            // Making the form the parent puts the icon directly on it, so the pixel values passed
            // to SetBounds are relative to the form.
            this._currencyInformerLabel.Parent = this;
            this._currencyInformerLabel.Text = String.Empty;

            // Base pixel position of the icon. The two checks below adjust it for the UI culture
            // and for the DPI setting.
            int left = 44;
            int top = 218; // Расположение borderbox
            // When the UI culture is not "ru-RU", the icon moves 6 pixels to the right, so left
            // goes from 44 to 50.
            if (System.Globalization.CultureInfo.CurrentUICulture.Name != "ru-RU")
            {
                left += 6;
            }
        
            // Многоуровневая настройка расположения для Desktop DPI в 120%
            if (SystemParameters.DpiX == 120f)
            {
                // At 120 DPI the icon moves 16 pixels up and 2 pixels right. For a non-Russian UI
                // the result is left 52, top 202.
                top -= 16; // borderbox смещается на 16 пикселей вверх для Desktop DPI в 120%
                left += 2;
            }

            // The icon is always 10 by 10 pixels, whatever the culture or DPI.
            this._currencyInformerLabel.SetBounds(left, top, 10, 10);
        }


        /// <summary>
        /// Очищает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">True если управляемые ресурсы должны быть освобождены; иначе false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization. The
            // base class is always called afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectNew));
            this._calendarEndDate = new Garrotro.Adf.UI.CalendarCombo();
            this._labelEnd = new System.Windows.Forms.Label();
            this._listManager = new Garrotro.Adf.UI.DocumentReference();
            this._buttonManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this._label2 = new System.Windows.Forms.Label();
            this._label4 = new System.Windows.Forms.Label();
            this._comboProjectType = new Garrotro.Adf.UI.DropDownList();
            this._label5 = new System.Windows.Forms.Label();
            this._currencyInformerLabel = new Garrotro.Adf.UI.LabelInfo();
            this._comboCurrencyCode = new Garrotro.Adf.UI.DropDownList();
            this._separator1 = new Garrotro.Adf.UI.Separator();
            this._numericPercentComplete = new Garrotro.Adf.UI.NumericEditEx();
            this._gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this._columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition12 = new Garrotro.Adf.UI.ColumnDefinition();
            this._columnDefinition13 = new Garrotro.Adf.UI.ColumnDefinition();
            this._rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinitionLabel = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinitionFolder = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this._rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
            this._linkFolder = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this._labelFolder = new System.Windows.Forms.Label();
            this._label6 = new System.Windows.Forms.Label();
            this._calendarActualEndDate = new Garrotro.Adf.UI.CalendarCombo();
            this._listParentProjects = new Garrotro.Adf.UI.TextListBox();
            this._label7 = new System.Windows.Forms.Label();
            this._buttonManagerAssistant = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this._listManagerAssistant = new Garrotro.Adf.UI.DocumentReference();
            this._comboProjectStage = new Garrotro.Adf.UI.DropDownList();
            this._label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSupplier
            // 
            this._gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this.buttonSupplier, 2);
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this._gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition4");
            this._gridLayoutManager1.SetStretch(this.buttonSupplier, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // listSupplierID
            // 
            this._gridLayoutManager1.SetAlignment(this.listSupplierID, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.listSupplierID, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this.listSupplierID, 11);
            resources.ApplyResources(this.listSupplierID, "listSupplierID");
            this._gridLayoutManager1.SetRowKey(this.listSupplierID, "rowDefinition4");
            this._gridLayoutManager1.SetStretch(this.listSupplierID, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // separatorSupplier
            // 
            this._gridLayoutManager1.SetColumnKey(this.separatorSupplier, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this.separatorSupplier, 13);
            resources.ApplyResources(this.separatorSupplier, "separatorSupplier");
            this._gridLayoutManager1.SetRowKey(this.separatorSupplier, "rowDefinition3");
            this._gridLayoutManager1.SetStretch(this.separatorSupplier, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // comboCostCenter
            // 
            this._gridLayoutManager1.SetAlignment(this.comboCostCenter, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.comboCostCenter, "columnDefinition9");
            this._gridLayoutManager1.SetColumnSpan(this.comboCostCenter, 5);
            resources.ApplyResources(this.comboCostCenter, "comboCostCenter");
            this._gridLayoutManager1.SetRowKey(this.comboCostCenter, "rowDefinition2");
            this._gridLayoutManager1.SetStretch(this.comboCostCenter, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // labelCostCenter
            // 
            this._gridLayoutManager1.SetAlignment(this.labelCostCenter, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.labelCostCenter, "columnDefinition8");
            resources.ApplyResources(this.labelCostCenter, "labelCostCenter");
            this._gridLayoutManager1.SetMargin(this.labelCostCenter, new Thickness(7, 2, 2, 2));
            this._gridLayoutManager1.SetRowKey(this.labelCostCenter, "rowDefinition2");
            // 
            // label1
            // 
            this._gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition4");
            resources.ApplyResources(this.label1, "label1");
            this._gridLayoutManager1.SetMargin(this.label1, new Thickness(7, 2, 2, 2));
            this._gridLayoutManager1.SetRowKey(this.label1, "rowDefinition8");
            // 
            // comboPriority
            // 
            this._gridLayoutManager1.SetAlignment(this.comboPriority, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.comboPriority, "columnDefinition5");
            resources.ApplyResources(this.comboPriority, "comboPriority");
            this._gridLayoutManager1.SetRowKey(this.comboPriority, "rowDefinition7");
            this.comboPriority.Sort = "Name";
            // 
            // numericDuration
            // 
            this._gridLayoutManager1.SetAlignment(this.numericDuration, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.numericDuration, "columnDefinition5");
            resources.ApplyResources(this.numericDuration, "numericDuration");
            this._gridLayoutManager1.SetRowKey(this.numericDuration, "rowDefinition8");
            this.numericDuration.TabStop = false;
            // 
            // label3
            // 
            this.label3.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this._gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition4");
            resources.ApplyResources(this.label3, "label3");
            this._gridLayoutManager1.SetMargin(this.label3, new Thickness(7, 2, 2, 2));
            this._gridLayoutManager1.SetRowKey(this.label3, "rowDefinition7");
            // 
            // labelDate
            // 
            this._gridLayoutManager1.SetAlignment(this.labelDate, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.labelDate, "columnDefinition1");
            resources.ApplyResources(this.labelDate, "labelDate");
            this._gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition7");
            // 
            // calendarDate
            // 
            this._gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.calendarDate, "columnDefinition3");
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)(this.calendarDate.DropDownCalendar)).Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this._gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition7");
            // 
            // labelNumber
            // 
            this._gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this._gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition2");
            // 
            // textNumber
            // 
            this._gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this.textNumber, 5);
            resources.ApplyResources(this.textNumber, "textNumber");
            this._gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
            this.textNumber.ShowButton = true;
            this._gridLayoutManager1.SetStretch(this.textNumber, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            this.textNumber.ButtonClick += new System.EventHandler(this.textNumber_ButtonClick);
            // 
            // labelName
            // 
            this._gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
            this._gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this._gridLayoutManager1.SetMargin(this.labelName, new Thickness(2, 5, 2, 2));
            this._gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
            // 
            // textComments
            // 
            this.textComments.AllowNotes = true;
            this._gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this.textComments, 13);
            resources.ApplyResources(this.textComments, "textComments");
            this._gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 2));
            this._gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition12");
            this._gridLayoutManager1.SetStretch(this.textComments, ((Garrotro.Adf.UI.Stretch)((Garrotro.Adf.UI.Stretch.Horizontal | Garrotro.Adf.UI.Stretch.Vertical))));
            // 
            // textFileAs
            // 
            this._gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this.textFileAs, 11);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this._gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
            this._gridLayoutManager1.SetStretch(this.textFileAs, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // listContacts
            // 
            this._gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this._gridLayoutManager1.SetColumnSpan(this.listContacts, 6);
            resources.ApplyResources(this.listContacts, "listContacts");
            this._gridLayoutManager1.SetMargin(this.listContacts, new Thickness(2, 0, 2, 4));
            this._gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition13");
            this._gridLayoutManager1.SetStretch(this.listContacts, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // listCategories
            // 
            this._gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition9");
            this._gridLayoutManager1.SetColumnSpan(this.listCategories, 5);
            resources.ApplyResources(this.listCategories, "listCategories");
            this._gridLayoutManager1.SetMargin(this.listCategories, new Thickness(2, 0, 2, 4));
            this._gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition13");
            this._gridLayoutManager1.SetStretch(this.listCategories, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // buttonCategories
            // 
            this._gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition8");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this._gridLayoutManager1.SetMargin(this.buttonCategories, new Thickness(2, 0, 2, 4));
            this._gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition13");
            this._gridLayoutManager1.SetStretch(this.buttonCategories, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // buttonContacts
            // 
            this._gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this._gridLayoutManager1.SetMargin(this.buttonContacts, new Thickness(2, 0, 2, 4));
            this._gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition13");
            this._gridLayoutManager1.SetStretch(this.buttonContacts, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // calendarEndDate
            // 
            this._gridLayoutManager1.SetAlignment(this._calendarEndDate, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this._calendarEndDate, "columnDefinition3");
            this._calendarEndDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)(this._calendarEndDate.DropDownCalendar)).Font = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.Font")));
            this._calendarEndDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.HeaderFont")));
            this._calendarEndDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            this._calendarEndDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this._calendarEndDate, "calendarEndDate");
            this._calendarEndDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this._calendarEndDate.Name = "calendarEndDate";
            this._calendarEndDate.Nullable = true;
            this._gridLayoutManager1.SetRowKey(this._calendarEndDate, "rowDefinition8");
            this._calendarEndDate.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
            // 
            // labelEnd
            // 
            this._gridLayoutManager1.SetAlignment(this._labelEnd, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._labelEnd, "labelEnd");
            this._gridLayoutManager1.SetColumnKey(this._labelEnd, "columnDefinition1");
            this._labelEnd.Name = "labelEnd";
            this._gridLayoutManager1.SetRowKey(this._labelEnd, "rowDefinition8");
            // 
            // listManager
            // 
            this._gridLayoutManager1.SetAlignment(this._listManager, System.Drawing.ContentAlignment.MiddleLeft);
            this._listManager.AutoCompleteList = "Employee";
            resources.ApplyResources(this._listManager, "listManager");
            this._listManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.DBC;
            this._gridLayoutManager1.SetColumnKey(this._listManager, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this._listManager, 11);
            this._listManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this._listManager.DocumentClass = "Adf.Employee";
            this._listManager.Name = "listManager";
            this._gridLayoutManager1.SetRowKey(this._listManager, "rowDefinition5");
            this._gridLayoutManager1.SetStretch(this._listManager, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // buttonManager
            // 
            this._gridLayoutManager1.SetColumnKey(this._buttonManager, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this._buttonManager, 2);
            resources.ApplyResources(this._buttonManager, "buttonManager");
            this._buttonManager.Name = "buttonManager";
            this._gridLayoutManager1.SetRowKey(this._buttonManager, "rowDefinition5");
            this._gridLayoutManager1.SetStretch(this._buttonManager, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            this._buttonManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this._buttonManager.Click += new System.EventHandler(this.buttonManager_Click);
            // 
            // label2
            // 
            this._gridLayoutManager1.SetAlignment(this._label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label2, "label2");
            this._gridLayoutManager1.SetColumnKey(this._label2, "columnDefinition6");
            this._gridLayoutManager1.SetMargin(this._label2, new Thickness(7, 2, 2, 2));
            this._label2.Name = "label2";
            this._gridLayoutManager1.SetRowKey(this._label2, "rowDefinition8");
            // 
            // label4
            // 
            this._gridLayoutManager1.SetAlignment(this._label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label4, "label4");
            this._gridLayoutManager1.SetColumnKey(this._label4, "columnDefinition4");
            this._gridLayoutManager1.SetMargin(this._label4, new Thickness(7, 2, 2, 2));
            this._label4.Name = "label4";
            this._gridLayoutManager1.SetRowKey(this._label4, "rowDefinitionLabel");
            // 
            // comboProjectType
            // 
            this._gridLayoutManager1.SetAlignment(this._comboProjectType, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this._comboProjectType, "columnDefinition5");
            this._gridLayoutManager1.SetColumnSpan(this._comboProjectType, 9);
            this._comboProjectType.DisplayMember = "Name";
            resources.ApplyResources(this._comboProjectType, "comboProjectType");
            this._comboProjectType.ItemSource = "ProjectType";
            this._comboProjectType.Name = "comboProjectType";
            this._gridLayoutManager1.SetRowKey(this._comboProjectType, "rowDefinitionLabel");
            this._comboProjectType.SelectedIndex = -1;
            this._comboProjectType.ShowOpenButton = false;
            this._comboProjectType.Sort = "ID";
            this._gridLayoutManager1.SetStretch(this._comboProjectType, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            this._comboProjectType.ValueMember = "ID";
            // 
            // label5
            // 
            this._gridLayoutManager1.SetAlignment(this._label5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label5, "label5");
            this._gridLayoutManager1.SetColumnKey(this._label5, "columnDefinition1");
            this._label5.Name = "label5";
            this._gridLayoutManager1.SetRowKey(this._label5, "rowDefinitionLabel");
            // 
            // currencyInformerLabel
            // 
            resources.ApplyResources(this._currencyInformerLabel, "currencyInformerLabel");
            this._gridLayoutManager1.SetColumnKey(this._currencyInformerLabel, "columnDefinition2");
            this._gridLayoutManager1.SetRowKey(this._currencyInformerLabel, "rowDefinitionLabel");
            this._currencyInformerLabel.BackColor = System.Drawing.Color.Transparent;
            this._currencyInformerLabel.Name = "currencyInformerLabel";
            this._currencyInformerLabel.TipBackgroundColor = System.Drawing.SystemColors.Info;
            this._currencyInformerLabel.TipContentText = null;
            this._currencyInformerLabel.TipHeaderText = null;
            // 
            // comboCurrencyCode
            // 
            this._gridLayoutManager1.SetAlignment(this._comboCurrencyCode, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this._comboCurrencyCode, "columnDefinition3");
            this._comboCurrencyCode.DisplayMember = "Code";
            resources.ApplyResources(this._comboCurrencyCode, "comboCurrencyCode");
            this._comboCurrencyCode.ItemSource = "Currency";
            this._comboCurrencyCode.Name = "comboCurrencyCode";
            this._gridLayoutManager1.SetRowKey(this._comboCurrencyCode, "rowDefinitionLabel");
            this._comboCurrencyCode.SelectedIndex = -1;
            this._comboCurrencyCode.ShowOpenButton = false;
            this._comboCurrencyCode.Sort = "Code ASC";
            this._comboCurrencyCode.ValueMember = "Code";
            // 
            // separator1
            // 
            this._gridLayoutManager1.SetColumnKey(this._separator1, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this._separator1, 13);
            resources.ApplyResources(this._separator1, "separator1");
            this._separator1.Name = "separator1";
            this._gridLayoutManager1.SetRowKey(this._separator1, "rowDefinition10");
            this._gridLayoutManager1.SetStretch(this._separator1, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // numericPercentComplete
            // 
            this._gridLayoutManager1.SetAlignment(this._numericPercentComplete, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this._numericPercentComplete, "columnDefinition8");
            resources.ApplyResources(this._numericPercentComplete, "numericPercentComplete");
            this._numericPercentComplete.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Standard;
            this._numericPercentComplete.FormatString = "0";
            this._numericPercentComplete.IsNull = false;
            this._numericPercentComplete.Name = "numericPercentComplete";
            this._numericPercentComplete.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this._numericPercentComplete.ReadOnly = true;
            this._gridLayoutManager1.SetRowKey(this._numericPercentComplete, "rowDefinition8");
            this._numericPercentComplete.TabStop = false;
            // 
            // gridLayoutManager1
            // 
            this._gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this._columnDefinition1,
            this._columnDefinition2,
            this._columnDefinition3,
            this._columnDefinition4,
            this._columnDefinition5,
            this._columnDefinition6,
            this._columnDefinition7,
            this._columnDefinition8,
            this._columnDefinition9,
            this._columnDefinition10,
            this._columnDefinition11,
            this._columnDefinition12,
            this._columnDefinition13});
            this._gridLayoutManager1.ContainerControl = this;
            this._gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this._rowDefinition1,
            this._rowDefinition2,
            this._rowDefinition3,
            this._rowDefinition4,
            this._rowDefinition5,
            this._rowDefinition6,
            this._rowDefinition7,
            this._rowDefinition8,
            this._rowDefinition9,
            this._rowDefinition10,
            this._rowDefinitionLabel,
            this._rowDefinitionFolder,
            this._rowDefinition11,
            this._rowDefinition12,
            this._rowDefinition13});
            this._columnDefinition1.Key = "columnDefinition1";
            this._columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition2.Key = "columnDefinition2";
            this._columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition3.Key = "columnDefinition3";
            this._columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(108, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition4.Key = "columnDefinition4";
            this._columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition5.Key = "columnDefinition5";
            this._columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(104, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition6.Key = "columnDefinition6";
            this._columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(74, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition7.Key = "columnDefinition7";
            this._columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._columnDefinition8.Key = "columnDefinition8";
            this._columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(91, Garrotro.Adf.UI.GridUnitType.Pixel);
            this._columnDefinition9.Key = "columnDefinition9";
            this._columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._columnDefinition10.Key = "columnDefinition10";
            this._columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._columnDefinition11.Key = "columnDefinition11";
            this._columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._columnDefinition12.Key = "columnDefinition12";
            this._columnDefinition12.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._columnDefinition13.Key = "columnDefinition13";
            this._columnDefinition13.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._rowDefinition1.Key = "rowDefinition1";
            this._rowDefinition2.Key = "rowDefinition2";
            this._rowDefinition3.Key = "rowDefinition3";
            this._rowDefinition4.Key = "rowDefinition4";
            this._rowDefinition5.Key = "rowDefinition5";
            this._rowDefinition6.Key = "rowDefinition6";
            this._rowDefinition7.Key = "rowDefinition7";
            this._rowDefinition8.Key = "rowDefinition8";
            this._rowDefinition9.Key = "rowDefinition9";
            this._rowDefinition10.Key = "rowDefinition10";
            this._rowDefinitionLabel.Key = "rowDefinitionLabel";
            this._rowDefinitionFolder.Key = "rowDefinitionFolder";
            this._rowDefinition11.Key = "rowDefinition11";
            this._rowDefinition12.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this._rowDefinition12.Key = "rowDefinition12";
            this._rowDefinition13.Key = "rowDefinition13";
            // 
            // linkFolder
            // 
            this._gridLayoutManager1.SetAlignment(this._linkFolder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._linkFolder, "linkFolder");
            this._gridLayoutManager1.SetColumnKey(this._linkFolder, "columnDefinition3");
            this._gridLayoutManager1.SetMargin(this._linkFolder, new Thickness(0, 3, 2, 2));
            this._linkFolder.Name = "linkFolder";
            this._gridLayoutManager1.SetRowKey(this._linkFolder, "rowDefinition11");
            this._gridLayoutManager1.SetStretch(this._linkFolder, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Vertical)));
            this._linkFolder.TabStop = true;
            this._linkFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFolder_LinkClicked);
            // 
            // labelFolder
            // 
            this._gridLayoutManager1.SetAlignment(this._labelFolder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._labelFolder, "labelFolder");
            this._gridLayoutManager1.SetColumnKey(this._labelFolder, "columnDefinition1");
            this._gridLayoutManager1.SetMargin(this._labelFolder, new Thickness(2, 3, 2, 2));
            this._labelFolder.Name = "labelFolder";
            this._gridLayoutManager1.SetRowKey(this._labelFolder, "rowDefinition11");
            this._gridLayoutManager1.SetStretch(this._labelFolder, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Vertical)));
            // 
            // label6
            // 
            this._gridLayoutManager1.SetAlignment(this._label6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label6, "label6");
            this._gridLayoutManager1.SetColumnKey(this._label6, "columnDefinition1");
            this._label6.Name = "label6";
            this._gridLayoutManager1.SetRowKey(this._label6, "rowDefinition9");
            // 
            // calendarActualEndDate
            // 
            this._gridLayoutManager1.SetAlignment(this._calendarActualEndDate, System.Drawing.ContentAlignment.MiddleLeft);
            this._gridLayoutManager1.SetColumnKey(this._calendarActualEndDate, "columnDefinition3");
            this._calendarActualEndDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            ((System.Windows.Forms.Control)(this._calendarActualEndDate.DropDownCalendar)).Font = ((System.Drawing.Font)(resources.GetObject("calendarActualEndDate.DropDownCalendar.Font")));
            this._calendarActualEndDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarActualEndDate.DropDownCalendar.HeaderFont")));
            this._calendarActualEndDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            this._calendarActualEndDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this._calendarActualEndDate, "calendarActualEndDate");
            this._calendarActualEndDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this._calendarActualEndDate.Name = "calendarActualEndDate";
            this._calendarActualEndDate.Nullable = true;
            this._gridLayoutManager1.SetRowKey(this._calendarActualEndDate, "rowDefinition9");
            // 
            // listParentProjects
            // 
            this._listParentProjects.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Custom;
            this._listParentProjects.BackColor = System.Drawing.SystemColors.Window;
            this._listParentProjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._gridLayoutManager1.SetColumnKey(this._listParentProjects, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this._listParentProjects, 11);
            this._listParentProjects.DefaultForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._listParentProjects, "listParentProjects");
            this._listParentProjects.ForeColor = System.Drawing.Color.Blue;
            this._gridLayoutManager1.SetMargin(this._listParentProjects, new Thickness(2, 4, 2, 2));
            this._listParentProjects.Name = "listParentProjects";
            this._listParentProjects.ReadOnly = true;
            this._gridLayoutManager1.SetRowKey(this._listParentProjects, "rowDefinitionFolder");
            this._gridLayoutManager1.SetStretch(this._listParentProjects, ((Garrotro.Adf.UI.Stretch)((Garrotro.Adf.UI.Stretch.Horizontal | Garrotro.Adf.UI.Stretch.Vertical))));
            // 
            // label7
            // 
            this._gridLayoutManager1.SetAlignment(this._label7, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label7, "label7");
            this._gridLayoutManager1.SetColumnKey(this._label7, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this._label7, 2);
            this._label7.Name = "label7";
            this._gridLayoutManager1.SetRowKey(this._label7, "rowDefinitionFolder");
            this._gridLayoutManager1.SetStretch(this._label7, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Vertical)));
            // 
            // buttonManagerAssistant
            // 
            this._gridLayoutManager1.SetColumnKey(this._buttonManagerAssistant, "columnDefinition1");
            this._gridLayoutManager1.SetColumnSpan(this._buttonManagerAssistant, 2);
            resources.ApplyResources(this._buttonManagerAssistant, "buttonManagerAssistant");
            this._buttonManagerAssistant.Name = "buttonManagerAssistant";
            this._gridLayoutManager1.SetRowKey(this._buttonManagerAssistant, "rowDefinition6");
            this._gridLayoutManager1.SetStretch(this._buttonManagerAssistant, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            this._buttonManagerAssistant.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this._buttonManagerAssistant.Click += new System.EventHandler(this.buttonManagerAssistant_Click);
            // 
            // listManagerAssistant
            // 
            this._gridLayoutManager1.SetAlignment(this._listManagerAssistant, System.Drawing.ContentAlignment.MiddleLeft);
            this._listManagerAssistant.AutoCompleteList = "Employee";
            this._listManagerAssistant.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.DBC;
            this._gridLayoutManager1.SetColumnKey(this._listManagerAssistant, "columnDefinition3");
            this._gridLayoutManager1.SetColumnSpan(this._listManagerAssistant, 11);
            this._listManagerAssistant.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this._listManagerAssistant.DocumentClass = "Adf.Employee";
            resources.ApplyResources(this._listManagerAssistant, "listManagerAssistant");
            this._listManagerAssistant.Name = "listManagerAssistant";
            this._gridLayoutManager1.SetRowKey(this._listManagerAssistant, "rowDefinition6");
            this._gridLayoutManager1.SetStretch(this._listManagerAssistant, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            // 
            // comboProjectStage
            // 
            this._gridLayoutManager1.SetColumnKey(this._comboProjectStage, "columnDefinition5");
            this._gridLayoutManager1.SetColumnSpan(this._comboProjectStage, 9);
            this._comboProjectStage.DisplayMember = "Name";
            resources.ApplyResources(this._comboProjectStage, "comboProjectStage");
            this._comboProjectStage.ItemSource = "ProjectStage";
            this._comboProjectStage.Name = "comboProjectStage";
            this._gridLayoutManager1.SetRowKey(this._comboProjectStage, "rowDefinition9");
            this._comboProjectStage.SelectedIndex = -1;
            this._comboProjectStage.ShowOpenButton = false;
            this._comboProjectStage.Sort = "Name";
            this._gridLayoutManager1.SetStretch(this._comboProjectStage, ((Garrotro.Adf.UI.Stretch)(Garrotro.Adf.UI.Stretch.Horizontal)));
            this._comboProjectStage.ValueMember = "ID";
            // 
            // label8
            // 
            this._gridLayoutManager1.SetAlignment(this._label8, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this._label8, "label8");
            this._gridLayoutManager1.SetColumnKey(this._label8, "columnDefinition4");
            this._gridLayoutManager1.SetMargin(this._label8, new Thickness(7, 2, 2, 2));
            this._label8.Name = "label8";
            this._gridLayoutManager1.SetRowKey(this._label8, "rowDefinition9");
            // 
            // ProjectNew
            // 
            this.Controls.Add(this._label8);
            this.Controls.Add(this._comboProjectStage);
            this.Controls.Add(this._listManagerAssistant);
            this.Controls.Add(this._buttonManagerAssistant);
            this.Controls.Add(this._label7);
            this.Controls.Add(this._listParentProjects);
            this.Controls.Add(this._calendarActualEndDate);
            this.Controls.Add(this._label6);
            this.Controls.Add(this._labelFolder);
            this.Controls.Add(this._linkFolder);
            this.Controls.Add(this._numericPercentComplete);
            this.Controls.Add(this._separator1);
            this.Controls.Add(this._label4);
            this.Controls.Add(this._comboProjectType);
            this.Controls.Add(this._label5);
            this.Controls.Add(this._comboCurrencyCode);
            this.Controls.Add(this._label2);
            this.Controls.Add(this._listManager);
            this.Controls.Add(this._buttonManager);
            this.Controls.Add(this._calendarEndDate);
            this.Controls.Add(this._labelEnd);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectNew";
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.separatorSupplier, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.listSupplierID, 0);
            this.Controls.SetChildIndex(this.labelCostCenter, 0);
            this.Controls.SetChildIndex(this.comboCostCenter, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.numericDuration, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.comboPriority, 0);
            this.Controls.SetChildIndex(this._labelEnd, 0);
            this.Controls.SetChildIndex(this._calendarEndDate, 0);
            this.Controls.SetChildIndex(this._buttonManager, 0);
            this.Controls.SetChildIndex(this._listManager, 0);
            this.Controls.SetChildIndex(this._label2, 0);
            this.Controls.SetChildIndex(this._comboCurrencyCode, 0);
            this.Controls.SetChildIndex(this._label5, 0);
            this.Controls.SetChildIndex(this._comboProjectType, 0);
            this.Controls.SetChildIndex(this._label4, 0);
            this.Controls.SetChildIndex(this._separator1, 0);
            this.Controls.SetChildIndex(this._numericPercentComplete, 0);
            this.Controls.SetChildIndex(this._linkFolder, 0);
            this.Controls.SetChildIndex(this._labelFolder, 0);
            this.Controls.SetChildIndex(this._label6, 0);
            this.Controls.SetChildIndex(this._calendarActualEndDate, 0);
            this.Controls.SetChildIndex(this._listParentProjects, 0);
            this.Controls.SetChildIndex(this._label7, 0);
            this.Controls.SetChildIndex(this._buttonManagerAssistant, 0);
            this.Controls.SetChildIndex(this._listManagerAssistant, 0);
            this.Controls.SetChildIndex(this._comboProjectStage, 0);
            this.Controls.SetChildIndex(this._label8, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        /// <summary>
        /// Parent project Id.
        /// </summary>
        public int ParentProjectID { get; set; }

        /// <summary>
        /// Called before saving begins.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected override void OnAfterValidate(EventArgs e)
        {
            // The supplier is checked before the manager, so when both are missing only the
            // supplier message is shown.
            if (listSupplierID.Objects.Count == 0)
              {
                 // Focus moves to the selection button before the exception, so the user lands on
                 // the control that fixes the problem.
                 buttonSupplier.Focus();
                 throw new AdfException(Resources.SupplierIsRequired);
              }

            // The manager list is read-only, so focus goes to _buttonManager, which is the only
            // way to fill it.
            if (this._listManager.Objects.Count == 0)
            {
                this._buttonManager.Focus();
                throw new AdfException(Resources.ProjectManagerIsRequired);
            }
            // The base validation runs only when both the supplier and the manager are present.
            base.OnAfterValidate(e);
        }
        /// <summary>
        /// Реакция на изменение волюты
        /// </summary>
        /// <param name="sender">Отправляющий</param>
        /// <param name="e">Описание</param>
        private void OnCurrencyChanged(object sender, EventArgs e)
        {
            //Можно менять сообщение при открытии/закрытии окна только при двух условиях:
            // - Tакое изменение прошло не на загрузке окна или закрытии окна
            // - Окно нового проекта открылось, пошли первые изменения
            if (showMessageOnOpenWindow)
                isCurrencyChanged = true;
            else
                showMessageOnOpenWindow = true;
        }
        /// <summary>
        /// Sets the project manager to the current user.
        /// </summary>
        private void SetProjectManager()
        {
            // Finds the Employee row linked to the current session user. The check below treats
            // DBNull as the result when no such employee exists.
            object empId = App.ComboDataSources.LookUp(
                "Employee",
                "ID",
                String.Format("[UserID]={0}", App.Session.User.ID));

            // Stays DBNull when the user has no employee, so the supplier may then be set to
            // DBNull.
            object company = DBNull.Value;

            if (empId != DBNull.Value)
            {
                company = App.ComboDataSources.LookUp(
                    "Employee",
                    "CompanyID",
                    String.Format("[ID]={0}", empId));
            }

            // DBNull converts to an empty string, so a project without a supplier gets the current
            // user's company.
            if (DataSource["SupplierCompanyID"].ToString() == "")
                DataSource["SupplierCompanyID"] = company;
            else
            {
                // When a supplier exists, it is kept only if its Company row is marked Own.
                // Otherwise it is replaced by the user's company. The cast expects the lookup to
                // return a bool.
                bool own = (bool)App.ComboDataSources.LookUp(
                    "Company",
                    "Own",
                    string.Format("[ID] = {0}", DataSource["SupplierCompanyID"]));

                if (!own)
                    DataSource["SupplierCompanyID"] = company;
            }

            // The manager is set to the user's employee, or to DBNull when no employee is linked
            // to the user.
            DataSource["ProjectManagerEmployeeID"] = empId;
        }

        /// <summary>
        /// Устанавливает формат окна, на основе свойств объекта.
        /// </summary>
        private void SetLayout()
        {
            //После сохранения проекта установить все остальные поля в состояние ReadOnly
            if (DataSource.DataSet.Tables["MsProject"].Rows.Count > 0)
            {
                // When the record has rows in the MsProject table, the date, currency, comments
                // and stage fields become read-only. DoParentProjectCommand may then change these
                // settings again.
                calendarDate.ReadOnly = true;
                _comboCurrencyCode.ReadOnly = true;
                textComments.ReadOnly = true;
                _comboProjectStage.ReadOnly = true;
            }
            else
            {
                calendarDate.ReadOnly = false;
                _comboCurrencyCode.ReadOnly = false;
                textComments.ReadOnly = false;
                _comboProjectStage.ReadOnly = false;
            }

            // Если EstimatedManHour = 0
            object estimatedManHour = DataSource["EstimatedManHour"];

            // The end date stays editable when EstimatedManHour is DBNull or 0. For example, 0
            // keeps it enabled and 12.5 disables it.
            Boolean allowEdit = true;
            if (estimatedManHour != DBNull.Value && (decimal)estimatedManHour != 0)
            {
                allowEdit = false;
            }

            // Блокируем возможность задать сроки проекта, только если EstimatedManHour > 0
            this._calendarEndDate.Enabled = allowEdit;
        }
        /// <summary>
        /// Устанавливает фильтр для валют
        /// </summary>
        private void SetCurrencyFilter()
        {
            //добавляем в фильтр условие,
            //необходимое для случая, когда в проекте уже указана валюта,
            //срок действия у которой закончился
            string filter = "[State]=1";
            // Adds the project's current code to the filter so that an inactive currency still
            // appears, giving for example "[State]=1 OR [Code]='EUR'".
            if (DataSource["CurrencyCode"] != DBNull.Value)
                filter += string.Format(" OR [Code]='{0}'", DataSource["CurrencyCode"]);
            // The code is inserted into the filter text unescaped, so a code containing a quote
            // would change the filter expression.
            _comboCurrencyCode.RowFilter = filter;
        }
        /// <summary>
        /// Устанавливает фильтр для стадии проекта
        /// </summary>
        private void SetProjectStageFilter()
        {
            // New projects can choose only active stages. Existing projects also keep their
            // current stage visible even if it is inactive.
            if (DataSource.State == ObjectState.Inserted)
            {
                _comboProjectStage.RowFilter = string.Format("[State]=1");
            }
            else
            {
                // A missing stage ID is replaced by 0, giving the filter "([State] = 1) OR
                // ([ID]=0)".
                _comboProjectStage.RowFilter =
                    String.Format(
                        "([State] = 1) OR ([ID]={0})", 
                        DataSource["ProjectStageID"] == DBNull.Value ? 0 : DataSource["ProjectStageID"]);
            }
        }
        /// <summary>
        /// Performs initialization before creating and activating visible resources.
        /// This method is called immediately before CreateViewport.
        /// </summary>
        protected override void PreInitialize()
        {
            // Non-critical errors are shown to the user, and base.PreInitialize still runs
            // afterwards.
            try
            {
                CheckFrequentlyUsed();

                // The default type is unboxed straight to Int32, so the parameter must hold an int
                // value.
                if (DataSource.State == ObjectState.Inserted)
                    DataSource["ProjectTypeID"] = (Int32)App.Session.GetParameterValue("Pjm5", "DefaultProjectType");

                // The filters are set before SetProjectManager and the folder lookup so that they
                // apply to the values loaded next.
                SetCurrencyFilter();
                SetProjectStageFilter();
                //вводить в список участников разрешается только путем нажатия на buttonManager.
                _listManager.ReadOnly = true;

                // Only new projects get the current user as manager. Existing projects keep the
                // manager stored in the record.
                if (DataSource.State == ObjectState.Inserted)
                    SetProjectManager();

                // The folder label and link are shown only when the project has a folder.
                if (DataSource["FolderID"] != DBNull.Value)
                {
                    _labelFolder.Visible = true;
                    _linkFolder.Visible = true;
                    // A visible folder shows its full path through GetFolder. Otherwise only the
                    // folder's Name from the lookup cache is shown.
                    if ((Boolean)DataSource["FolderVisible"])
                    {
                        Garrotro.ProjectMate.Folder.Folder current =
                            Garrotro.ProjectMate.Folder.Folder.GetFolder((int)DataSource["FolderID"]);
                        _linkFolder.Text = current.Path;
                    }
                    else
                    {
                        _linkFolder.Text =
                            App.ComboDataSources.LookUp(
                                "Folder",
                                "Name",
                                string.Format("ID={0}", DataSource["FolderID"])).ToString();
                    }
                }
                else
                {
                    _labelFolder.Visible = false;
                    _linkFolder.Visible = false;
                }
                // Only active project types can be chosen, whether the project is new or existing.
                _comboProjectType.RowFilter = "[State] = 1";
                SetProjectStageFilter();
            }
            catch (Exception exception)
            {
                // Critical exceptions leave the method before base.PreInitialize is called.
                if (Common.IsCriticalException(exception))
                    throw;
                else
                    App.ShowError(exception);
            }
            base.PreInitialize();
        }
        /// <summary>
        /// Writes the field settings and prepares for input.
        /// </summary>
        protected override void PostInitialize()
        {
            // The base runs first. The steps below then read the selections of the manager and
            // assistant controls.
            base.PostInitialize();

            // SetLayout runs before DoParentProjectCommand, so the read-only settings that
            // DoParentProjectCommand gives currency, type and stage override the ones set here.
            SetLayout();
            DoParentProjectCommand();
            // The flag is set by the previous save in OnCommandExecuted. Resetting the cached
            // Assignment source makes later participant checks see the new participants.
            if (listOfProjectParticipantsWasChanged)
            {
                App.ComboDataSources["Assignment"].Reset();
                listOfProjectParticipantsWasChanged = false;
            }

            // -1 means no assistant was selected. These IDs are the baseline that the save command
            // compares against to detect a change.
            currentManagerAssistantID = this._listManagerAssistant.SelectedItem == null
                ? -1
                : this._listManagerAssistant.SelectedItem.ID;
            currentManagerID = this._listManager.SelectedItem == null
                ? -1
                : this._listManager.SelectedItem.ID;
        }
        /// <summary>
        /// This method handles the wiring of events to method handlers.
        /// </summary>
        protected override void WireEvents()
        {
            // calendarDate and _calendarEndDate recompute the duration, and numericDuration
            // recomputes the end date. The handlers unwire all three subscriptions while they
            // write.
            this.calendarDate.BindableValueChanged += new EventHandler(this.OnProjectDatesValueChanged);
            this._calendarEndDate.BindableValueChanged += new EventHandler(this.OnProjectDatesValueChanged);
            this.numericDuration.ValueChanged += new EventHandler(this.OnDurationValueChanged);

            base.WireEvents();
        }
        /// <summary>
        /// Called if a dormant resource should be forced to do any outstanding UI updates.
        /// </summary>
        protected override void UnwireEvents()
        {
            // Removing a new delegate instance works because delegates with the same target and
            // method compare equal.
            this.calendarDate.BindableValueChanged -= new EventHandler(this.OnProjectDatesValueChanged);
            this._calendarEndDate.BindableValueChanged -= new EventHandler(this.OnProjectDatesValueChanged);
            this.numericDuration.ValueChanged -= new EventHandler(this.OnDurationValueChanged);

            base.UnwireEvents();
        }
        /// <summary>
        /// Обработчик события изменения значения в поле даты начала/окончания
        /// </summary>
        /// <param name="sender">Календарь</param>
        /// <param name="e">Аргумент события</param>
        private void OnProjectDatesValueChanged(object sender, EventArgs e)
        {
            // Unwiring first stops the write to numericDuration from raising
            // OnDurationValueChanged, which would otherwise write back to the end date.
            UnwireEvents();
            try
            {
                // When the end date is empty, the duration keeps its previous value.
                if (!_calendarEndDate.IsNullDate)
                    numericDuration.Value = EnterpriseCalendar.GetWorkingDays(
                        calendarDate.Value,
                        this._calendarEndDate.Value);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                // The handlers are rewired even when the calculation throws.
                WireEvents();
            }
        }

        /// <summary>
        /// Событие изменения значения поля "Duration"
        /// </summary>
        /// <param name="sender">Источник данных</param>
        /// <param name="e">Аргумент события</param>
        private void OnDurationValueChanged(object sender, EventArgs e)
        {
            // Unwiring stops the write to the end date from raising OnProjectDatesValueChanged,
            // and with it a recomputation of the duration.
            UnwireEvents();
            try
            {
                // При удалении значения очищаем дату окончания проекта
                if (numericDuration.Value == DBNull.Value)
                {
                    // Clearing the duration clears the end date.
                    _calendarEndDate.IsNullDate = true;
                }
                else
                {
                    // Duration не может быть меньше 0
                    if ((decimal)numericDuration.Value < 0)
                    {
                        // A negative duration is reported and replaced by 0 before the end date is
                        // calculated.
                        App.ShowMessage(Resources.DurationCannotBeLessThanZero);
                        numericDuration.Value = 0;
                    }

                    // Округляем значение Duration до большего целого
                    // Округление необходимо, только потому что мы не можем драматически 
                    // поменять API EnterpriseCalendar с double на decimal
                    Decimal durationDecimalValue = (decimal) numericDuration.Value;
                    // Rounds any fraction up to the next integer: 2.3 gives 2 + 1 = 3, and 4.0
                    // gives 4 + 0 = 4. A value too large for Int32 throws, and the catch below
                    // reports it.
                    Int32 durationRoundedValue = Convert.ToInt32(Decimal.Truncate(durationDecimalValue) + 
                        ((durationDecimalValue - Decimal.Truncate(durationDecimalValue)) > 0 ? 1 : 0));

                    // Рассчитываем дату окончания исходя из длительности проекта
                    _calendarEndDate.Value =
                        EnterpriseCalendar.AddWorkingDays(
                            calendarDate.Value,
                            durationRoundedValue);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and the handlers are rewired in the finally block.
                App.ShowError(ex);
            }
            finally
            {
                this.WireEvents();
            }
        }
        /// <summary>
        /// Updates the UI for the active command.
        /// </summary>
        protected override void OnUpdateUI()
        {
            // Uses the same four rights as the constructor, so the manager buttons always follow
            // the current session rights.
            var editEnabled = App.Session.User.HasAccess("ManageProject")
                && App.Session.User.HasAccess("EditProject")
                && App.Session.User.HasAccess("EditAssignment")
                && App.Session.User.HasAccess("AssignProjectManager");

            base.OnUpdateUI();

            // New projects cannot use these four commands until they are saved.
            bool active = DataSource != null && DataSource.State != ObjectState.Inserted;
            CommandManager mgr = ParentFrame.CommandManager;

            mgr.EnableCommand("Pjm5.NamedLists", active);
            mgr.EnableCommand("Pjm5.ProjectParameters", active);
            mgr.EnableCommand("Pjm6.DocumentNumbering", active);
            mgr.EnableCommand("Pjm5.InvokeActivityExpenseWizard", active);
            _buttonManager.Enabled = editEnabled;
            // The assistant button is also enabled when the record's ProjectPM flag is true, even
            // without the four rights.
            _buttonManagerAssistant.Enabled = editEnabled || (bool)DataSource["ProjectPM"];
            
            // The timer command is enabled only for a project in the Updated state.
            Boolean openedDocument = DataSource != null && DataSource.State == ObjectState.Updated;

            mgr.EnableCommand(Commands.CreateTimerAndStartID, openedDocument);
        }

        /// <summary>
        /// Performs command execution.
        /// </summary>
        /// <param name="e">CommandEventArgs contains the command to be processed.</param>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            // The timer extension receives the record built from the first row of the first table,
            // added to the command parameters.
            if (e.Command.CommandID == Commands.CreateTimerAndStartID)
            {
                var supertimerManager = App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer");
                e.Parameters["DocumentRecord"] = new DocumentRecord(DataSource.DataSet.Tables[0].Rows[0]);
                supertimerManager.OnCommandExecuted(e);
            }
            
            String filter;
            Object linkedTask;
            int linkedTaskID;
            DialogResult linkedTaskDialogResult;
            switch (e.Command.Name)
            {
                // Closing a project may complete a parent task, so the code first checks whether
                // some Task names this project as its SubProjectID.
                case "Pjm5.ProjectClose":

                    //Спросить о том, что это одновременно закроет родительский проект,
                    //и родительский таск перейдет в состояние завершено
                    filter = string.Format("[ProjectID]={0}", (Object[])DataSource.ID);
                    linkedTask = App.ComboDataSources.LookUp("Task", "SubProjectID", filter);
                    // Yes is the default, so a project with no linked task goes straight to the
                    // active-tasks check.
                    linkedTaskDialogResult = DialogResult.Yes;

                    // The question is asked only when the lookup returns a value that parses as an
                    // integer, which means a linked task exists.
                    if (int.TryParse(linkedTask.ToString(), out linkedTaskID))
                    {
                        linkedTaskDialogResult = App.Question(
                            Resources.ParentProjectCompleteWarning,
                            Resources.DoNotShowThisMessage,
                            false,
                            "ParentProjectComplete");
                        if (linkedTaskDialogResult == DialogResult.No)
                        {
                           // Handled marks the close as declined. base.OnCommandExecuted is still
                           // called below.
                           e.Handled = true;
                        }
                    }
                    
                    // The active-tasks warning is asked only after Yes to the first question, or
                    // when there is no linked task, and only when HasActiveTasks is a non-null
                    // true.
                    if (linkedTaskDialogResult == DialogResult.Yes &&
                        !(DataSource["HasActiveTasks"] is DBNull) &&
                        (Boolean)DataSource["HasActiveTasks"])
                    {
                        if (App.Question(
                            Resources.ProjectActiveTasksCompleteWarning,
                            Resources.DoNotShowThisMessage,
                            false,
                            "ParentTaskComplete") == DialogResult.No)
                        {
                            e.Handled = true;
                        }
                    }

                    break;
                case "Save":
                case "SaveAndClose":

                    // Попытка добавить заместителя менеджера проекта в список участников проекта.
                    DocumentRecord newAssistant = this._listManagerAssistant.SelectedItem;
                    Boolean addAssistantToParticipants = false;
                    // The assistant is offered as a participant only when one is selected and
                    // differs from the baseline taken in PostInitialize.
                    if (newAssistant != null && newAssistant.ID != this.currentManagerAssistantID)
                    {
                        // Projects with a parent skip the participant question.
                        if (DataSource["ParentProjectID"] == DBNull.Value)
                        {
                            addAssistantToParticipants =
                                ShowDialogAddToParticipants(newAssistant, "ChangeManagerAssistant") ==
                                DialogResult.Yes;
                        }
                    }

                    // The flag is written on every save and is false whenever the question was not
                    // asked or not answered Yes.
                    DataSource["AddManagerAssistantToParticipants"] = addAssistantToParticipants;

                    // Попытка добавить менеджера проекта в список участников проекта.
                    DocumentRecord newManager = this._listManager.SelectedItem;
                    Boolean addManagerToParticipants = false;
                    if (newManager != null)
                    {
                        // An ID of -1 marks a record that has not been saved yet. In that case the
                        // manager is offered even when unchanged.
                        if ((int)DataSource["ID"] == -1 || newManager.ID != this.currentManagerID)
                        {
                            if (DataSource["ParentProjectID"] == DBNull.Value)
                            {
                                addManagerToParticipants =
                                    ShowDialogAddToParticipants(newManager, "ChangeProjectManager") ==
                                    DialogResult.Yes;
                            }
                        }
                    }

                    DataSource["AddManagerToParticipants"] = addManagerToParticipants;

                    // PostInitialize reads this flag after the save to refresh the Assignment
                    // cache.
                    listOfProjectParticipantsWasChanged = addAssistantToParticipants || addManagerToParticipants;

                    break;
                default:
                    break;
            }
            base.OnCommandExecuted(e);
        }

        /// <summary>
        /// Asks whether to add the employee as a participant, but only for an unsaved project (ID
        /// -1) or an employee with no active assignment to this project.
        /// </summary>
        DialogResult ShowDialogAddToParticipants(DocumentRecord doc, String dialogKey)
        {
            // For example, project 15 and employee 42 give "[ProjectID]=15 AND [EmployeeID]=42 AND
            // [State]=1".
            String optionsFilter = String.Format("[ProjectID]={0} AND [EmployeeID]={1} AND [State]=1",
                                                 DataSource["ID"], doc.ID);
            DataView options = App.ComboDataSources["Assignment"].GetDataView(optionsFilter, String.Empty);


            if ((int) DataSource["ID"] == -1 || options.Count == 0)
            {
                return
                    App.Question(
                        String.Format(Resources.AddToParticipants, doc.FileAs),
                        Resources.DoNotShowThisMessage, false, dialogKey
                        );
            }
            // Cancel means the employee is already an active participant. Callers compare the
            // result with Yes, so this counts as not adding.
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the actions available for the document.
        /// </summary>
        protected override ICollection GetActions()
        {
            // Offers a single action, the command that creates and starts a timer for this
            // document.
            return new Command[] { Command.CreateInstance("CreateTimerAndStart") };
        }

        /// <summary>
        /// Обрабatывает event нажатия по LinkLabel и вызывает соответствий метод Folder.
        /// </summary>
        private void linkFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A click on the link does nothing when the project has no folder.
                if (DataSource["FolderID"] != DBNull.Value)
                {
                    Garrotro.ProjectMate.Folder.Folder current = Garrotro.ProjectMate.Folder.Folder.GetFolder((int)DataSource["FolderID"]);
                    current.OpenWindow();
                }
            }
            catch (Exception exception)
            {
                App.ShowError(exception);
            }
        }

        private void textNumber_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // A new project has no ID yet, so its number is requested without a project ID.
                if (DataSource.State == ObjectState.Inserted)
                {
                    this.GenerateNumber(this.listSupplierID.Value);
                }
                else
                {
                    // An existing project passes the first part of its ID.
                    this.GenerateNumber(this.listSupplierID.Value, DataSource.ID[0]);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Генерирует и подставляет в поле Number очередной номер для указанной компании и
        /// проекта.
        /// </summary>
        /// <param name="companyID">ID компании</param>
        /// <param name="projectID">ID проекта</param>
        private void GenerateNumber(Object companyID, Object projectID = null)
        {
            // Without a supplier, no number is generated and the text stays as it is.
            if (companyID == DBNull.Value)
                return;

            DocumentNumber number;
            if (projectID == null)
            {
                // The number depends on the supplier company, the record's Guid and the start date
                // in calendarDate.
                number = DocumentNumber.GetDocumentNumber((int)companyID, null,
                    DataSource.Guid, calendarDate.Value, true);
            }
            else
            {
                number = DocumentNumber.GetDocumentNumber((int)companyID, (int)projectID,
                    DataSource.Guid, calendarDate.Value, true);
            }

            // Only the control text is set. The formatted number reaches the record through the
            // control's binding.
            textNumber.Text = number.FormatNumber();
        }
        /// <summary>
        /// Обработчик события нажатия на кнопку Project Manager.
        /// Вызывает диалог выбора Project Manager`а и, в случае нажатия OK, заполняет поле Project Managaer.
        /// </summary>
        /// <param name="sender">Источник данных события.</param>
        /// <param name="e">Аргументы события.</param>
        private void buttonManager_Click(object sender, EventArgs e)
        {
            try
            {
                using (ProjectManagerSelectorDialog dialog = new ProjectManagerSelectorDialog())
                {
                    dialog.ContactType = ContactType.Employee;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Setting Value directly fills the list even though it is read-only to the
                        // user.
                        this._listManager.Value = dialog.Selected.ID;
                    }
                }
            }
            catch (Exception exception)
            {
                // Critical exceptions propagate. All others are only shown.
                if (Common.IsCriticalException(exception))
                    throw;
                App.ShowError(exception);
            }
        }
        private void buttonManagerAssistant_Click(object sender, EventArgs e)
        {
            try
            {
                // The same dialog is opened with a browse key of its own for the assistant.
                using (ProjectManagerSelectorDialog dialog =
                    new ProjectManagerSelectorDialog("pjm7EmployeeManagerAssistantBrowse"))
                {
                    dialog.ContactType = ContactType.Employee;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this._listManagerAssistant.Value = dialog.Selected.ID;
                    }
                }
            }
            catch (Exception exception)
            {
                if (Common.IsCriticalException(exception))
                    throw;
                App.ShowError(exception);
            }
        }
        private void DoParentProjectCommand()
        {
            // _parentID keeps the last parent seen. When ParentProjectID is DBNull, a value from
            // an earlier call stays in place.
            if (DataSource["ParentProjectID"] != DBNull.Value)
            {
                this._parentID = (int)DataSource["ParentProjectID"];
            }
            
            // A new child project takes its data from the record of the owner frame, which the
            // code treats as the parent project.
            if ((DataSource.State == ObjectState.Inserted) && this._parentID.HasValue)
            {
                //Копируем данные родительского проекта
                IDataItem parent = ParentFrame.Context.Owner.DataItem;
                foreach (DataColumn col in parent.DataSet.Tables[0].Columns)
                {
                    // ID, State and read-only columns are skipped, as are columns missing from
                    // this project's table.
                    if (col.ColumnName != "ID" &&
                        col.ColumnName != "State" &&
                        col.ReadOnly == false &&
                        ((DataSet)DataSource.DataSource).Tables[0].Columns[col.ColumnName] != null)
                    {
                        // Only the first row of the parent's first table is copied.
                        DataSource[col.ColumnName] = parent.DataSet.Tables[0].Rows[0][col.ColumnName];
                    }
                }

                //обновление данных родительского проекта
                DataSource["ParentProjectID"] = _parentID.Value;

                // The parent number is cut to 30 characters and "/?" is appended, so "PRJ-7"
                // becomes "PRJ-7/?" and the result is never longer than 32 characters.
                string tempNumber = (string)DataSource["Number"];
                DataSource["Number"] = (tempNumber.Length > 30 ? tempNumber.Substring(0, 30)
                    : tempNumber) + "/?";
                // The copied values are pushed into the controls one by one after being written to
                // the record.
                this.textNumber.Text = (string)DataSource["Number"];
                this.comboCostCenter.Value = DataSource["CostCenterID"];
                this.listSupplierID.Value = DataSource["SupplierCompanyID"];
                this._listManager.Value = DataSource["ProjectManagerEmployeeID"];
                this._listManagerAssistant.Value = DataSource["ManagerAssistantEmployeeID"];
                this.comboPriority.Value = DataSource["PriorityID"];
                _comboCurrencyCode.Value = DataSource["CurrencyCode"];
                _comboProjectType.Value = DataSource["ProjectTypeID"];
                _comboProjectStage.Value = DataSource["ProjectStageID"];

                //Заполняем ProjectParent
                DocumentRecord doc = new DocumentRecord(
                    (Int32)parent.ID[0],
                    (Int16)parent["Class"],
                    parent.State,
                    parent.Name);

                // The single parent is shown in the parent list.
                this._listParentProjects.Items.Add(doc);

                //Запрет редактирования ProjecCurrency
                _comboCurrencyCode.ReadOnly = true;
                _comboProjectType.ReadOnly = true;
                _comboProjectStage.ReadOnly = true;
            }
            else
            {
                //Заполняем форму Parents
                using (AdfConnection con = App.Session.CreateConnection())
                {
                    // For any other record, the parent chain is read from the
                    // pjm6ProjectParentsGet stored procedure using the record's ID.
                    con.Open();
                    using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("pjm6ProjectParentsGet"))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters["@ID"].Value = DataSource["ID"];
                        cmd.Connection = con;
                        AdfDataAdapter da = new AdfDataAdapter(cmd);
                        DataSet ds = new DataSet();
                        da.Fill(ds);

                        // The text is cleared before the rows are added again, so that repeated
                        // initialization starts from an empty list.
                        this._listParentProjects.Text = String.Empty;

                        // The label and the list are shown only when at least one parent row comes
                        // back.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            this._label7.Visible = this._listParentProjects.Visible = true;
                        }
                        else
                        {
                            this._label7.Visible = this._listParentProjects.Visible = false;
                        }

                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            DocumentRecord doc = new DocumentRecord(row);
                            // Records already in the list are not added again.
                            if (!this._listParentProjects.Items.Contains(doc))
                              this._listParentProjects.Items.Add(doc);
                        }
                    }
                }
                // Type is unlocked here; the stage stays locked while the project has a linked
                // plan, as SetLayout set it, and currency locking is left to SetLayout.
                _comboProjectType.ReadOnly = false;
                _comboProjectStage.ReadOnly = DataSource.DataSet.Tables["MsProject"].Rows.Count > 0;
            }
        }
        /// <summary>
        /// Runs before the base saving logic and can cancel the save through e.Cancel.
        /// </summary>
        protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
        {
            //Запомнить, создавался проект или это только редактирование
            //для слуяая изменения после вки в базу
            isCreatedFirstTime = DataSource.State == ObjectState.Inserted;
            
            //Проверка на отрицательный interval
           try
            {
                // An empty end date skips the check. An end date earlier than the start date
                // cancels the save.
                if (!_calendarEndDate.IsNullDate && _calendarEndDate.Value < calendarDate.Value)
                {
                    App.ShowError(Resources.ErrorStartGreaterThanEnd, new object[0]);
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Any error while reading the dates also cancels the save.
                e.Cancel = true;
                App.ShowError(ex);
            }
            // The base is called with Cancel already set when one of the checks failed.
            base.OnSaving(e);
        }

        protected override void OnSaved(EventArgs e)
        {
            // The currency message is shown only for an existing project whose currency changed
            // after the window loaded.
            if (isCurrencyChanged && !isCreatedFirstTime)
                App.ShowError(Resources.currencyChanged);
            
            base.OnSaved(e);
        }
    }

}
