/*
 * Provides a dictionary-item editing panel for activity types. It covers the flags, project type,
 * unit, VAT settings, a price grid, an optional colour picker and a grid of per-language journal
 * defaults. The constructor builds the controls, adjusts margins and hides the phone-call flag
 * according to a session parameter. PreInitialize sets up the colour picker from the record's
 * Color field, and PostInitialize binds the Defaults table. Add and Edit open a
 * JournalEntryDefaults dialog, and Delete runs a database command; all three refresh the parent
 * frame afterwards. colorLabelIsEnabled is set in PreInitialize and read again in OnSaving to
 * decide whether the colour is written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.Services;
using Janus.Windows.GridEX;
using Garrotro.ProjectMate.Data;
using System.Drawing;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// This panel edits an activity type, covering its flags, project type, unit, VAT, price rows,
    /// colour label and per-language journal defaults.
    /// </summary>
    public class ActivityType : Garrotro.Adf.UI.DictionaryItemControlBase
    {
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBillable;
        protected Garrotro.Adf.UI.Separator separator1;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAddToNewProject;
        /// <summary>
        /// Lists ProjectType items by Name, sorted by ID, with ID as the selected value.
        /// </summary>
        protected Garrotro.Adf.UI.DropDownList comboProjectType;
        protected System.Windows.Forms.Label labelCostCenter;
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
        private Garrotro.Adf.UI.RowDefinition rowDefinition1;
        private Garrotro.Adf.UI.RowDefinition rowDefinition2;
        private Garrotro.Adf.UI.RowDefinition rowDefinition3;
        private Garrotro.Adf.UI.RowDefinition rowDefinition4;
        private Garrotro.Adf.UI.RowDefinition rowDefinition5;
        private Garrotro.Adf.UI.RowDefinition rowDefinition11;
        private Garrotro.Adf.UI.RowDefinition rowDefinition12;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkPhoneCallAccessible;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
        protected Garrotro.Adf.UI.Separator separator2;
        private Garrotro.Adf.UI.RowDefinition rowDefinition6;
        private Garrotro.Adf.UI.RowDefinition rowDefinitionLang;
        /// <summary>
        /// Shows the Defaults table bound in PostInitialize; Edit and Delete act on its current
        /// record row.
        /// </summary>
        protected Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonDelete;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonEdit;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private Garrotro.Adf.UI.RowDefinition rowDefinition7;
        protected System.Windows.Forms.Label labelVATRate;
        protected Garrotro.Adf.UI.Separator separatorPrice;
        private Garrotro.Adf.UI.RowDefinition rowDefinition8;
        private Garrotro.Adf.UI.RowDefinition rowDefinition9;
        private Garrotro.Adf.UI.RowDefinition rowDefinition10;
        private Garrotro.Adf.UI.RowDefinition rowDefinitionContacts;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkVatIsIncluded;
        /// <summary>
        /// Set up in the designer to accept negative numbers as well as a null value.
        /// </summary>
        protected Garrotro.Adf.UI.NumericEditEx numericVatRate;
        /// <summary>
        /// Holds the price rows; its DataMember follows PriceDataMember once that is set to a
        /// non-empty value, and ProcessCmdKey watches its DataChanged flag.
        /// </summary>
        protected Garrotro.Adf.UI.BasicControl.GridEx gridPrice;
        protected System.Windows.Forms.Label lblColorLabel;
        protected Garrotro.Adf.UI.ColorComboBox ccbColorLabel;
        protected System.Windows.Forms.Label labelUOM;
        /// <summary>
        /// Lists UOM items sorted by Name and stores the selected item's ID.
        /// </summary>
        protected Garrotro.Adf.UI.DropDownList comboUOM;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stays false for any document class other than Adf.ActivityType, because PreInitialize
        /// returns before setting it, so OnSaving never writes a colour for those documents.
        /// </summary>
        private bool colorLabelIsEnabled;

        /// <summary>
        /// Margin changes follow InitializeComponent so they override the designer values; doing
        /// them earlier would let the designer code overwrite them.
        /// </summary>
        public ActivityType()
        {
            this.InitializeComponent();

            float dpix = 96;
            // Graphics.FromHwnd with IntPtr.Zero gives a screen Graphics, so DpiX is the screen's
            // horizontal DPI; the using block releases it right after reading, and the initial 96
            // is always replaced.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpix = graphics.DpiX;
            }

            // Only an exact 120 DPI screen gets a bottom margin of 3 instead of the designer's 2.
            // Every other DPI keeps the designer value.
            if (dpix == 120f)
            {
                gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 3));
            }

            // This runs after InitializeComponent, so it replaces the designer's top margin of 5
            // with 3.
            this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));

            // The unboxing cast requires the parameter to hold a bool.
            if (!(bool)App.Session.GetParameterValue("Pjm5", "UsePhoneCalls"))
            {
                this.checkPhoneCallAccessible.Visible = false;
            }
        }

        /// <summary>
        /// The designer container, which owns gridLayoutManager1, is disposed only on explicit
        /// disposal; base.Dispose then handles the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

         private string priceDataMember = string.Empty;
        /// <summary>
        /// DefaultValue("") tells the designer that an empty value needs no serialization.
        /// </summary>
        [DefaultValue("")]
        public string PriceDataMember
        {
            get
            {
                return priceDataMember;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                // Null is folded into the empty string, so null and "" count as the same value and
                // raise no change. The grid starts with DataMember "ExpenseCodePrice" while this
                // field starts empty, so assigning "" leaves the grid on "ExpenseCodePrice".
                if (this.priceDataMember != value)
                {
                    this.priceDataMember = value;
                    this.OnPriceDataMemberChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Runs only when PriceDataMember actually changes, so the price grid is rebound once per
        /// distinct value.
        /// </summary>
        protected virtual void OnPriceDataMemberChanged(EventArgs e)
        {
            this.gridPrice.DataMember = this.priceDataMember;
        }


        protected override void PostInitialize()
        {
            // The "Defaults" table is bound before base.PostInitialize runs, so the base sees a
            // populated grid.
            this.gridEX1.DataSource = DataSource.DataSet.Tables["Defaults"];
            base.PostInitialize();
        }

        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();
            GridEXRow row = gridEX1.GetRow();
            // b is true only when a current row exists and it is a data record, not a group or
            // new-item row.
            bool b = (row != null) && (row.RowType == RowType.Record);
            // Add depends on the record state, while Edit and Delete need a real record row rather
            // than a group or new-item row. All three stay disabled while the panel has unsaved
            // changes.
            this.buttonAdd.Enabled = DataSource.State != StateNames.Unlocked && !this.Dirty;
            this.buttonDelete.Enabled = b && !this.Dirty;
            this.buttonEdit.Enabled = b && !this.Dirty;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridPrice_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityType));
            this.checkBillable = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.checkAddToNewProject = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.comboProjectType = new Garrotro.Adf.UI.DropDownList();
            this.labelCostCenter = new System.Windows.Forms.Label();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionLang = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionContacts = new Garrotro.Adf.UI.RowDefinition();
            this.checkPhoneCallAccessible = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonEdit = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.separatorPrice = new Garrotro.Adf.UI.Separator();
            this.labelVATRate = new System.Windows.Forms.Label();
            this.numericVatRate = new Garrotro.Adf.UI.NumericEditEx();
            this.checkVatIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.gridPrice = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.lblColorLabel = new System.Windows.Forms.Label();
            this.ccbColorLabel = new Garrotro.Adf.UI.ColorComboBox();
            this.comboUOM = new Garrotro.Adf.UI.DropDownList();
            this.labelUOM = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCode
            // 
            this.gridLayoutManager1.SetAlignment(this.labelCode, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelCode, "columnDefinition1");
            resources.ApplyResources(this.labelCode, "labelCode");
            this.gridLayoutManager1.SetRowKey(this.labelCode, "rowDefinition2");
            // 
            // textCode
            // 
            this.gridLayoutManager1.SetAlignment(this.textCode, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textCode, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textCode, 2);
            resources.ApplyResources(this.textCode, "textCode");
            this.gridLayoutManager1.SetRowKey(this.textCode, "rowDefinition2");
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
            // 
            // textComments
            // 
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 6);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinitionContacts");
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinitionContacts");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCategories, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinitionContacts");
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinitionContacts");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // checkBillable
            // 
            this.gridLayoutManager1.SetAlignment(this.checkBillable, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkBillable, "checkBillable");
            this.checkBillable.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkBillable, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.checkBillable, 2);
            this.checkBillable.Name = "checkBillable";
            this.gridLayoutManager1.SetRowKey(this.checkBillable, "rowDefinition4");
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // checkAddToNewProject
            // 
            this.gridLayoutManager1.SetAlignment(this.checkAddToNewProject, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkAddToNewProject, "checkAddToNewProject");
            this.checkAddToNewProject.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkAddToNewProject, "columnDefinition3");
            this.checkAddToNewProject.Name = "checkAddToNewProject";
            this.gridLayoutManager1.SetRowKey(this.checkAddToNewProject, "rowDefinition4");
            // 
            // comboProjectType
            // 
            resources.ApplyResources(this.comboProjectType, "comboProjectType");
            this.comboProjectType.DisplayMember = "Name";
            this.comboProjectType.ItemSource = "ProjectType";
            this.comboProjectType.Name = "comboProjectType";
            this.gridLayoutManager1.SetRowKey(this.comboProjectType, "rowDefinition2");
            this.comboProjectType.SelectedIndex = -1;
            this.comboProjectType.ShowOpenButton = false;
            this.comboProjectType.Sort = "ID ASC";
            this.comboProjectType.ValueMember = "ID";
            // 
            // labelCostCenter
            // 
            resources.ApplyResources(this.labelCostCenter, "labelCostCenter");
            this.labelCostCenter.Name = "labelCostCenter";
            this.gridLayoutManager1.SetRowKey(this.labelCostCenter, "rowDefinition2");
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition7,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition6,
            this.rowDefinitionLang,
            this.rowDefinition11,
            this.rowDefinition12,
            this.rowDefinition10,
            this.rowDefinitionContacts});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(20, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(168, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.MinWidth = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(77, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinition3
            // 
            this.rowDefinition3.Key = "rowDefinition3";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinitionLang
            // 
            this.rowDefinitionLang.Key = "rowDefinitionLang";
            // 
            // rowDefinition11
            // 
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Height = new Garrotro.Adf.UI.GridLength(75, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinitionContacts
            // 
            this.rowDefinitionContacts.Key = "rowDefinitionContacts";
            // 
            // checkPhoneCallAccessible
            // 
            this.gridLayoutManager1.SetAlignment(this.checkPhoneCallAccessible, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkPhoneCallAccessible, "checkPhoneCallAccessible");
            this.checkPhoneCallAccessible.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkPhoneCallAccessible, "columnDefinition5");
            this.gridLayoutManager1.SetColumnSpan(this.checkPhoneCallAccessible, 3);
            this.checkPhoneCallAccessible.Name = "checkPhoneCallAccessible";
            this.gridLayoutManager1.SetRowKey(this.checkPhoneCallAccessible, "rowDefinition4");
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 7);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // gridEX1
            // 
            this.gridEX1.AllowCardSizing = false;
            this.gridEX1.AllowColumnDrag = false;
            this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEX1.CardBorders = false;
            this.gridEX1.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.gridEX1.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridEX1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.gridEX1, 6);
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gridEX1.GroupByBoxVisible = false;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Blue;
            this.gridLayoutManager1.SetRowKey(this.gridEX1, "rowDefinitionLang");
            this.gridLayoutManager1.SetRowSpan(this.gridEX1, 3);
            this.gridLayoutManager1.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Fill);
            this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonAdd
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonAdd, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonAdd, "columnDefinition7");
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.gridLayoutManager1.SetRowKey(this.buttonAdd, "rowDefinitionLang");
            this.gridLayoutManager1.SetStretch(this.buttonAdd, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonEdit, "columnDefinition7");
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.gridLayoutManager1.SetRowKey(this.buttonEdit, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.buttonEdit, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonDelete, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonDelete, "columnDefinition7");
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.gridLayoutManager1.SetRowKey(this.buttonDelete, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.buttonDelete, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // separatorPrice
            // 
            this.gridLayoutManager1.SetColumnKey(this.separatorPrice, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorPrice, 7);
            resources.ApplyResources(this.separatorPrice, "separatorPrice");
            this.separatorPrice.Name = "separatorPrice";
            this.gridLayoutManager1.SetRowKey(this.separatorPrice, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.separatorPrice, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelVATRate
            // 
            this.gridLayoutManager1.SetAlignment(this.labelVATRate, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelVATRate, "labelVATRate");
            this.gridLayoutManager1.SetColumnKey(this.labelVATRate, "columnDefinition1");
            this.labelVATRate.Name = "labelVATRate";
            this.gridLayoutManager1.SetRowKey(this.labelVATRate, "rowDefinition8");
            // 
            // numericVatRate
            // 
            this.gridLayoutManager1.SetAlignment(this.numericVatRate, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericVatRate.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericVatRate, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.numericVatRate, 2);
            this.numericVatRate.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Number;
            this.numericVatRate.IsNull = false;
            resources.ApplyResources(this.numericVatRate, "numericVatRate");
            this.numericVatRate.Name = "numericVatRate";
            this.numericVatRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.gridLayoutManager1.SetRowKey(this.numericVatRate, "rowDefinition8");
            // 
            // checkVatIsIncluded
            // 
            this.gridLayoutManager1.SetAlignment(this.checkVatIsIncluded, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkVatIsIncluded, "checkVatIsIncluded");
            this.checkVatIsIncluded.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkVatIsIncluded, "columnDefinition5");
            this.gridLayoutManager1.SetColumnSpan(this.checkVatIsIncluded, 3);
            this.checkVatIsIncluded.Name = "checkVatIsIncluded";
            this.gridLayoutManager1.SetRowKey(this.checkVatIsIncluded, "rowDefinition8");
            // 
            // gridPrice
            // 
            this.gridPrice.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPrice.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            resources.ApplyResources(this.gridPrice, "gridPrice");
            this.gridPrice.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridPrice, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.gridPrice, 7);
            this.gridPrice.DataMember = "ExpenseCodePrice";
            resources.ApplyResources(gridPrice_DesignTimeLayout, "gridPrice_DesignTimeLayout");
            this.gridPrice.DesignTimeLayout = gridPrice_DesignTimeLayout;
            this.gridPrice.GroupByBoxVisible = false;
            this.gridPrice.Name = "gridPrice";
            this.gridPrice.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Blue;
            this.gridLayoutManager1.SetRowKey(this.gridPrice, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.gridPrice, Garrotro.Adf.UI.Stretch.Fill);
            this.gridPrice.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridPrice.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPrice_CellUpdated);
            this.gridPrice.Enter += new System.EventHandler(this.gridPrice_Enter);
            this.gridPrice.Leave += new System.EventHandler(this.gridPrice_Leave);
            // 
            // lblColorLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.lblColorLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.lblColorLabel, "lblColorLabel");
            this.gridLayoutManager1.SetColumnKey(this.lblColorLabel, "columnDefinition6");
            this.lblColorLabel.Name = "lblColorLabel";
            this.gridLayoutManager1.SetRowKey(this.lblColorLabel, "rowDefinition7");
            // 
            // ccbColorLabel
            // 
            resources.ApplyResources(this.ccbColorLabel, "ccbColorLabel");
            this.ccbColorLabel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbColorLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ccbColorLabel.FormattingEnabled = true;
            this.ccbColorLabel.Name = "ccbColorLabel";
            this.gridLayoutManager1.SetRowKey(this.ccbColorLabel, "rowDefinition7");
            this.ccbColorLabel.SelectedIndexChanged += new System.EventHandler(this.ccbColorLabel_SelectedIndexChanged);
            // 
            // comboUOM
            // 
            this.gridLayoutManager1.SetAlignment(this.comboUOM, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboUOM, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.comboUOM, 2);
            this.comboUOM.DisplayMember = "Name";
            resources.ApplyResources(this.comboUOM, "comboUOM");
            this.comboUOM.ItemSource = "UOM";
            this.comboUOM.Name = "comboUOM";
            this.gridLayoutManager1.SetRowKey(this.comboUOM, "rowDefinition7");
            this.comboUOM.SelectedIndex = -1;
            this.comboUOM.ShowOpenButton = false;
            this.comboUOM.Sort = "Name ASC";
            this.comboUOM.ValueMember = "ID";
            // 
            // labelUOM
            // 
            resources.ApplyResources(this.labelUOM, "labelUOM");
            this.labelUOM.Name = "labelUOM";
            // 
            // ActivityType
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ccbColorLabel);
            this.Controls.Add(this.lblColorLabel);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.gridPrice);
            this.Controls.Add(this.checkVatIsIncluded);
            this.Controls.Add(this.numericVatRate);
            this.Controls.Add(this.labelVATRate);
            this.Controls.Add(this.separatorPrice);
            this.Controls.Add(this.labelUOM);
            this.Controls.Add(this.comboUOM);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.gridEX1);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.checkPhoneCallAccessible);
            this.Controls.Add(this.comboProjectType);
            this.Controls.Add(this.labelCostCenter);
            this.Controls.Add(this.checkAddToNewProject);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.checkBillable);
            this.Name = "ActivityType";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.checkBillable, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.checkAddToNewProject, 0);
            this.Controls.SetChildIndex(this.labelCostCenter, 0);
            this.Controls.SetChildIndex(this.comboProjectType, 0);
            this.Controls.SetChildIndex(this.checkPhoneCallAccessible, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.gridEX1, 0);
            this.Controls.SetChildIndex(this.buttonEdit, 0);
            this.Controls.SetChildIndex(this.comboUOM, 0);
            this.Controls.SetChildIndex(this.labelUOM, 0);
            this.Controls.SetChildIndex(this.separatorPrice, 0);
            this.Controls.SetChildIndex(this.labelVATRate, 0);
            this.Controls.SetChildIndex(this.numericVatRate, 0);
            this.Controls.SetChildIndex(this.checkVatIsIncluded, 0);
            this.Controls.SetChildIndex(this.gridPrice, 0);
            this.Controls.SetChildIndex(this.buttonAdd, 0);
            this.Controls.SetChildIndex(this.buttonDelete, 0);
            this.Controls.SetChildIndex(this.lblColorLabel, 0);
            this.Controls.SetChildIndex(this.ccbColorLabel, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.textCode, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.labelCode, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // A defaults dialog cannot open while the panel has unsaved changes. OnUpdateUI also
            // disables this button in that state.
            if (Dirty)
            {
                App.ShowMessage("Нужно сохранить");
                return;
            }
            // The using block disposes the dialog after it closes, whatever result it returned.
            using (JournalEntryDefaults addForm = new JournalEntryDefaults(DataSource, null))
            {
                if (addForm.ShowDialog() == DialogResult.OK)
                {
                    // The panel refreshes only when the dialog ends with OK.
                    ParentFrame.DoRefresh();
                }
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Uses the same unsaved-changes guard as buttonAdd_Click.
            if (Dirty)
            {
                App.ShowMessage("Нужно сохранить");
                return;
            }
            DataRowView data = null;
            GridEXRow row = gridEX1.GetRow();
            if ((row != null) && (row.RowType == RowType.Record))
            {
                // The cast assumes the grid's rows come from the DataTable bound in
                // PostInitialize, which yields DataRowView items.
                data = (DataRowView)row.DataRow;
            }
            // If no record row is selected, data stays null, which is the same argument Add
            // passes.
            using (JournalEntryDefaults editForm = new JournalEntryDefaults(DataSource, data))
            {
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    ParentFrame.DoRefresh();
                }
            }
        }

        protected virtual string DeleteDefaultsCommand
        {
            get
            {
                return "adfActivityTypeDefaultsDelete";
            }
        }

        /// <summary>
        /// These are empty hooks for derived panels.
        /// </summary>
        protected virtual void gridPrice_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Like gridPrice_Enter, this has no body here and is wired to the price grid in
        /// InitializeComponent.
        /// </summary>
        protected virtual void gridPrice_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Raised for each updated price cell; it has no body here.
        /// </summary>
        protected virtual void gridPrice_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Escape in the price grid with a pending edit only clears the grid's DataChanged
                // flag and consumes the key. A second Escape, or one with nothing pending, goes on
                // to the base handler.
                if (gridPrice.Focused)
                {
                    if (this.gridPrice.DataChanged)
                    {
                        this.gridPrice.DataChanged = false;
                        return true;
                    }
                }
            }
            // All other keys, and Escape outside the price grid, reach the base handler unchanged.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Does nothing when no record row is current. Otherwise it deletes that language's
        /// defaults entry directly in the database through its own connection, outside the panel's
        /// save, then refreshes the frame.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DataRowView data = null;
            GridEXRow row = gridEX1.GetRow();
            if ((row != null) && (row.RowType == RowType.Record))
            {
                try
                {
                    data = (DataRowView)row.DataRow;
                    // The using block disposes the connection even if the command throws; the
                    // explicit Close runs only on success.
                    using (AdfConnection conn = App.Session.CreateConnection())
                    {
                        conn.Open();
                        using (AdfCommand cmd = App.DataManager.GetCommand(this.DeleteDefaultsCommand))
                        {
                            cmd.Connection = conn;
                            // A defaults entry is keyed by the activity type ID plus its language
                            // code, so only the selected language's entry is removed.
                            cmd.Parameters["@ID"].Value = DataSource["ID"];
                            cmd.Parameters["@LanguageCode"].Value = data["LanguageCode"];
                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    ParentFrame.DoRefresh();
                }
                catch (Exception ex)
                {
                    // On failure the error is shown and the panel is not refreshed.
                    IMessageBoxService messageBoxService = ServiceManager.GetService<IMessageBoxService>();
                    messageBoxService.ShowError(null, ex);
                }
            }
        }


        #region Color

        /// <summary>
        /// Any exception, including a failed parameter cast, is shown and swallowed, and the later
        /// base.PreInitialize call is then skipped. For other document classes the colour controls
        /// keep their designer state.
        /// </summary>
        protected override void PreInitialize()
        {
            try
            {
                if (this.DataSource.Document.ClassName != "Adf.ActivityType")
                {
                    base.PreInitialize();
                    return;
                }

                // The colour picker is shown only when TimeEntryColorSource equals 1; a missing
                // parameter falls back to 2, which hides it. The unboxing cast requires the stored
                // value to be an int.
                this.colorLabelIsEnabled = (int)App.Session.GetParameterValue("Pjm7", "TimeEntryColorSource", 2) == 1;
                this.lblColorLabel.Visible = this.colorLabelIsEnabled;
                this.ccbColorLabel.Visible = this.colorLabelIsEnabled;

                if (this.colorLabelIsEnabled)
                {
                    // The list is filled before any selection is made. Index 0 is selected first,
                    // so a new item with a null ID also starts on the first standard entry.
                    this.ccbColorLabel.FillWithStandardValues();
                    this.ccbColorLabel.SelectedIndex = 0;
                    if (DataSource.ID != null)
                    {
                        // DBNull is read as 0, and 0 means no colour, so the first standard entry
                        // stays selected.
                        int color = DataSource["Color"] != DBNull.Value ? (int)this.DataSource["Color"] : 0;
                        if (color != 0)
                        {
                            // A non-zero stored value is handed to the picker as-is.
                            ccbColorLabel.Value = color;
                        }
                        else
                        {
                            ccbColorLabel.SelectedIndex = 0;
                        }
                    }
                }

                base.PreInitialize();

            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// For other document classes, or with the picker hidden, saving goes straight to the base
        /// with the Color field untouched.
        /// </summary>
        protected override void OnSaving(CancelEventArgs e)
        {
            if (this.DataSource.Document.ClassName == "Adf.ActivityType" && this.colorLabelIsEnabled)
            {
                // The colour is written only for Adf.ActivityType documents with the picker shown, and before
                // base.OnSaving so the base saving sees it.
                DataSource["Color"] = ccbColorLabel.Value;
            }

            base.OnSaving(e);
        }


        /// <summary>
        /// Any selection change marks the panel dirty, which makes OnUpdateUI disable Add, Edit and
        /// Delete until the changes are saved.
        /// </summary>
        private void ccbColorLabel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
        }
        #endregion
    }
}
