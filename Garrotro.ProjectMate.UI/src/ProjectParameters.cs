/*
 * An editor panel for a project's settings: support requests and the issue notifications tied to
 * them, time rounding, the allowed activity types and expense codes, a public folder, a language
 * and an optional colour label. The constructor builds the grid-laid controls and then nudges a
 * few by screen DPI. PreInitialize fills the lists and colour combo from the record and session
 * parameters, and PostInitialize renders the type lists as text and applies session defaults to
 * new projects. Commands and buttons open dialogs that mark the editor dirty on OK. Before saving,
 * the chosen colour is written back to the record, and after saving the owning frame is refreshed.
 */
namespace Garrotro.ProjectMate.UI {
	using System;
	using System.Windows.Forms;
	using Garrotro.Adf.UI;
	using Garrotro.Adf.CommandBars;
	using Garrotro.Adf.Data;
	using Garrotro.ProjectMate;
	using Garrotro.Adf;
	using System.Drawing;
using Garrotro.ProjectMate.Notification;

	public class ProjectParameters : Garrotro.Adf.UI.EditorControl
	{
        private Separator separator3;
        private Separator separator5;
        /// <summary>
        /// Container for non-visual components; the grid layout manager is created with it, so
        /// disposing it in Dispose releases the layout manager too.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AutoComplete autoComplete1;
        /// <summary>
        /// Read-only, borderless display of the project's expense codes, written only by
        /// GenerateTextString.
        /// </summary>
        private RichTextBox textExpenseCode;
        /// <summary>
        /// Read-only, borderless display of the project's activity types, rebuilt after the
        /// activity dialog returns OK.
        /// </summary>
        private RichTextBox textActivityType;
        protected Garrotro.Adf.UI.BasicControl.ComboBoxEx comboRoundInterval;
        protected Label label10;
        protected Label label9;
        protected Garrotro.Adf.UI.BasicControl.ComboBoxEx comboRoundingMode;
        private Separator separator4;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkRequestSupport;
        private Separator separator1;
        /// <summary>
        /// Places each control in a cell by the string keys of its row and column definitions; the
        /// order rows are added in InitializeComponent sets their top-to-bottom order.
        /// </summary>
        private GridLayoutManager gridLayoutManager1;
        private RowDefinition rowDefinition1;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinitionLabelSep;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition11;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkPostponeIssue;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkCloseIssue;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkResolveIssue;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkOpenIssue;
        protected Label label1;
        private ColumnDefinition columnDefinition1;
        private RowDefinition rowDefinition12;
        private RowDefinition rowDefinition13;
        private RowDefinition rowDefinition14;
        private ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFolder;
        private Separator separatorFolder;
        private DocumentReference textFolder;
        private RowDefinition rowDefinitionLang;
        protected Label label2;
        private Garrotro.Adf.UI.DropDownList comboLanguageCode;
        private Separator separator7;
        private RowDefinition rowDefinition19;
        /// <summary>
        /// Has a column span but no row key, so its grid position is not used and
        /// AdjustControlsPosition sets its location.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUseSubProjects;
        private ColumnDefinition columnDefinition3;
        private ColumnDefinition columnDefinition4;
        private ColumnDefinition columnDefinition5;
        private Label lblColorLabel;
        private ColorComboBox ccbColorLabel;
        /// <summary>
        /// Decided once in PreInitialize and read again in OnSaving; it stays false if
        /// PreInitialize fails before assigning it, and then no colour is written.
        /// </summary>
        private bool colorLabelIsEnabled;
        private RowDefinition rowDefinitionLabel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnAddActivityTypes;
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnAddExpenseTypes;

		public ProjectParameters() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            AdjustControlsPosition();
        }

        /// <summary>
        /// Must run after InitializeComponent because it reads designer-set locations.
        /// checkUseSubProjects has no grid row, so it is placed by hand in line with
        /// checkResolveIssue. Only 96 and 120 DPI get extra offsets and button widths; other DPIs
        /// keep the designer values.
        /// </summary>
        private void AdjustControlsPosition() {
            // The DPI is compared exactly with 96 and 120, so a fractional or other scale takes
            // neither branch.
            float dpi = SystemParameters.DpiX;
            Point pnt = checkRequestSupport.Location;
            Point resolveIssueLocation = checkResolveIssue.Location;
            // X comes from the resolve-issue box and Y from the support-request box, so at 96 DPI
            // a support box at Y 40 puts the sub-projects box at Y 42.
            pnt.X = resolveIssueLocation.X;
            if (dpi == 96) {
                pnt.Y += 2;
            } else if (dpi == 120) {
                pnt.Y -= 4;
            }
            checkUseSubProjects.Location = pnt;
            pnt = ccbColorLabel.Location;
            Point roundIntervalLocation = comboRoundInterval.Location;
            // The colour combo sits 56 pixels right of the round-interval combo, and the language
            // list is aligned to it.
            pnt.X = roundIntervalLocation.X + 56;
            ccbColorLabel.Location = pnt;
            // Y comes from label2, so the language list lines up with its label's row rather than
            // the colour combo's.
            comboLanguageCode.Location = new Point(ccbColorLabel.Location.X, label2.Location.Y);
            if (dpi == 96) {
                this.btnAddActivityTypes.Width = 20;
                this.btnAddExpenseTypes.Width = 20;
            } else if (dpi == 120) {
                // Stretch is turned off before the width is set at 120 DPI, so the grid's Fill
                // does not resize the button.
                this.gridLayoutManager1.SetStretch(this.btnAddActivityTypes, Stretch.None);
                this.btnAddActivityTypes.Width = 19;
                this.gridLayoutManager1.SetStretch(this.btnAddExpenseTypes, Stretch.None);
                this.btnAddExpenseTypes.Width = 19;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectParameters));
            this.separator3 = new Garrotro.Adf.UI.Separator();
            this.separator5 = new Garrotro.Adf.UI.Separator();
            this.autoComplete1 = new Garrotro.Adf.UI.AutoComplete();
            this.textExpenseCode = new System.Windows.Forms.RichTextBox();
            this.textActivityType = new System.Windows.Forms.RichTextBox();
            this.comboRoundInterval = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboRoundingMode = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.checkRequestSupport = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionLabelSep = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionLabel = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition19 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionLang = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition14 = new Garrotro.Adf.UI.RowDefinition();
            this.buttonFolder = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textFolder = new Garrotro.Adf.UI.DocumentReference();
            this.separator7 = new Garrotro.Adf.UI.Separator();
            this.separatorFolder = new Garrotro.Adf.UI.Separator();
            this.checkPostponeIssue = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkCloseIssue = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkResolveIssue = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkOpenIssue = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.comboLanguageCode = new Garrotro.Adf.UI.DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.checkUseSubProjects = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.lblColorLabel = new System.Windows.Forms.Label();
            this.ccbColorLabel = new Garrotro.Adf.UI.ColorComboBox();
            this.btnAddActivityTypes = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.btnAddExpenseTypes = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFolder)).BeginInit();
            this.SuspendLayout();
            // 
            // separator3
            // 
            resources.ApplyResources(this.separator3, "separator3");
            this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator3, 5);
            this.gridLayoutManager1.SetMargin(this.separator3, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.separator3.Name = "separator3";
            this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // separator5
            // 
            resources.ApplyResources(this.separator5, "separator5");
            this.gridLayoutManager1.SetColumnKey(this.separator5, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator5, 5);
            this.gridLayoutManager1.SetMargin(this.separator5, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.separator5.Name = "separator5";
            this.gridLayoutManager1.SetRowKey(this.separator5, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.separator5, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // textExpenseCode
            // 
            resources.ApplyResources(this.textExpenseCode, "textExpenseCode");
            this.textExpenseCode.BackColor = System.Drawing.SystemColors.Control;
            this.textExpenseCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridLayoutManager1.SetColumnKey(this.textExpenseCode, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textExpenseCode, 4);
            this.gridLayoutManager1.SetMargin(this.textExpenseCode, new Garrotro.Adf.UI.Thickness(4D, 2D, 0D, 2D));
            this.textExpenseCode.Name = "textExpenseCode";
            this.textExpenseCode.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.textExpenseCode, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.textExpenseCode, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // textActivityType
            // 
            resources.ApplyResources(this.textActivityType, "textActivityType");
            this.textActivityType.BackColor = System.Drawing.SystemColors.Control;
            this.textActivityType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridLayoutManager1.SetColumnKey(this.textActivityType, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textActivityType, 4);
            this.gridLayoutManager1.SetMargin(this.textActivityType, new Garrotro.Adf.UI.Thickness(4D, 2D, 0D, 2D));
            this.textActivityType.Name = "textActivityType";
            this.textActivityType.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.textActivityType, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.textActivityType, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // comboRoundInterval
            // 
            resources.ApplyResources(this.comboRoundInterval, "comboRoundInterval");
            this.gridLayoutManager1.SetColumnKey(this.comboRoundInterval, "columnDefinition2");
            this.comboRoundInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRoundInterval.DropDownWidth = 136;
            this.comboRoundInterval.Name = "comboRoundInterval";
            this.gridLayoutManager1.SetRowKey(this.comboRoundInterval, "rowDefinition8");
            this.comboRoundInterval.SelectedText = null;
            this.gridLayoutManager1.SetStretch(this.comboRoundInterval, Garrotro.Adf.UI.Stretch.Fill);
            this.comboRoundInterval.SelectedIndexChanged += new System.EventHandler(this.comboRoundInterval_SelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.gridLayoutManager1.SetColumnKey(this.label10, "columnDefinition1");
            this.gridLayoutManager1.SetMargin(this.label10, new Garrotro.Adf.UI.Thickness(2D, 2D, 15D, 2D));
            this.label10.Name = "label10";
            this.gridLayoutManager1.SetRowKey(this.label10, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.label10, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.gridLayoutManager1.SetColumnKey(this.label9, "columnDefinition3");
            this.gridLayoutManager1.SetMargin(this.label9, new Garrotro.Adf.UI.Thickness(15D, 2D, 15D, 2D));
            this.label9.Name = "label9";
            this.gridLayoutManager1.SetRowKey(this.label9, "rowDefinition8");
            // 
            // comboRoundingMode
            // 
            resources.ApplyResources(this.comboRoundingMode, "comboRoundingMode");
            this.gridLayoutManager1.SetColumnKey(this.comboRoundingMode, "columnDefinition4");
            this.comboRoundingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRoundingMode.DropDownWidth = 158;
            this.comboRoundingMode.Items.AddRange(new object[] {
            resources.GetString("comboRoundingMode.Items"),
            resources.GetString("comboRoundingMode.Items1"),
            resources.GetString("comboRoundingMode.Items2"),
            resources.GetString("comboRoundingMode.Items3")});
            this.gridLayoutManager1.SetMargin(this.comboRoundingMode, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.comboRoundingMode.Name = "comboRoundingMode";
            this.gridLayoutManager1.SetRowKey(this.comboRoundingMode, "rowDefinition8");
            this.comboRoundingMode.SelectedText = null;
            this.gridLayoutManager1.SetStretch(this.comboRoundingMode, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // separator4
            // 
            resources.ApplyResources(this.separator4, "separator4");
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 5);
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkRequestSupport
            // 
            resources.ApplyResources(this.checkRequestSupport, "checkRequestSupport");
            this.checkRequestSupport.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkRequestSupport, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.checkRequestSupport, 5);
            this.gridLayoutManager1.SetMargin(this.checkRequestSupport, new Garrotro.Adf.UI.Thickness(7D, 2D, 2D, 2D));
            this.checkRequestSupport.Name = "checkRequestSupport";
            this.gridLayoutManager1.SetRowKey(this.checkRequestSupport, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.checkRequestSupport, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 5);
            this.gridLayoutManager1.SetMargin(this.separator1, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition10,
            this.rowDefinitionLabelSep,
            this.rowDefinitionLabel,
            this.rowDefinition19,
            this.rowDefinitionLang,
            this.rowDefinition11,
            this.rowDefinition12,
            this.rowDefinition13,
            this.rowDefinition14});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(140D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(160D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinitionLabelSep
            // 
            this.rowDefinitionLabelSep.Key = "rowDefinitionLabelSep";
            // 
            // rowDefinitionLabel
            // 
            this.rowDefinitionLabel.Key = "rowDefinitionLabel";
            // 
            // rowDefinition19
            // 
            this.rowDefinition19.Key = "rowDefinition19";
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
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // rowDefinition13
            // 
            this.rowDefinition13.Key = "rowDefinition13";
            // 
            // rowDefinition14
            // 
            this.rowDefinition14.Key = "rowDefinition14";
            // 
            // buttonFolder
            // 
            resources.ApplyResources(this.buttonFolder, "buttonFolder");
            this.buttonFolder.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Outlook;
            this.gridLayoutManager1.SetColumnKey(this.buttonFolder, "columnDefinition5");
            this.gridLayoutManager1.SetMargin(this.buttonFolder, new Garrotro.Adf.UI.Thickness(0D, 2D, 0D, 2D));
            this.buttonFolder.Name = "buttonFolder";
            this.gridLayoutManager1.SetRowKey(this.buttonFolder, "rowDefinition14");
            this.gridLayoutManager1.SetStretch(this.buttonFolder, Garrotro.Adf.UI.Stretch.Fill);
            this.buttonFolder.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // textFolder
            // 
            resources.ApplyResources(this.textFolder, "textFolder");
            this.textFolder.AutoCompleteList = "Folder";
            this.textFolder.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Standard;
            this.gridLayoutManager1.SetColumnKey(this.textFolder, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textFolder, 4);
            this.textFolder.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.textFolder.DocumentClass = "Pjm5.Folder";
            this.gridLayoutManager1.SetMargin(this.textFolder, new Garrotro.Adf.UI.Thickness(5D, 2D, 0D, 2D));
            this.textFolder.Name = "textFolder";
            this.gridLayoutManager1.SetRowKey(this.textFolder, "rowDefinition14");
            this.gridLayoutManager1.SetStretch(this.textFolder, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // separator7
            // 
            resources.ApplyResources(this.separator7, "separator7");
            this.gridLayoutManager1.SetColumnKey(this.separator7, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator7, 5);
            this.gridLayoutManager1.SetMargin(this.separator7, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.separator7.Name = "separator7";
            this.gridLayoutManager1.SetRowKey(this.separator7, "rowDefinition19");
            this.gridLayoutManager1.SetStretch(this.separator7, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // separatorFolder
            // 
            resources.ApplyResources(this.separatorFolder, "separatorFolder");
            this.gridLayoutManager1.SetColumnKey(this.separatorFolder, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorFolder, 5);
            this.gridLayoutManager1.SetMargin(this.separatorFolder, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.separatorFolder.Name = "separatorFolder";
            this.gridLayoutManager1.SetRowKey(this.separatorFolder, "rowDefinition13");
            this.gridLayoutManager1.SetStretch(this.separatorFolder, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkPostponeIssue
            // 
            resources.ApplyResources(this.checkPostponeIssue, "checkPostponeIssue");
            this.checkPostponeIssue.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetMargin(this.checkPostponeIssue, new Garrotro.Adf.UI.Thickness(7D, 2D, 0D, 2D));
            this.checkPostponeIssue.Name = "checkPostponeIssue";
            this.gridLayoutManager1.SetRowKey(this.checkPostponeIssue, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.checkPostponeIssue, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkCloseIssue
            // 
            resources.ApplyResources(this.checkCloseIssue, "checkCloseIssue");
            this.checkCloseIssue.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkCloseIssue, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.checkCloseIssue, 2);
            this.gridLayoutManager1.SetMargin(this.checkCloseIssue, new Garrotro.Adf.UI.Thickness(7D, 2D, 2D, 2D));
            this.checkCloseIssue.Name = "checkCloseIssue";
            this.gridLayoutManager1.SetRowKey(this.checkCloseIssue, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.checkCloseIssue, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkResolveIssue
            // 
            resources.ApplyResources(this.checkResolveIssue, "checkResolveIssue");
            this.checkResolveIssue.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetMargin(this.checkResolveIssue, new Garrotro.Adf.UI.Thickness(7D, 2D, 0D, 2D));
            this.checkResolveIssue.Name = "checkResolveIssue";
            this.gridLayoutManager1.SetRowKey(this.checkResolveIssue, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.checkResolveIssue, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkOpenIssue
            // 
            resources.ApplyResources(this.checkOpenIssue, "checkOpenIssue");
            this.checkOpenIssue.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkOpenIssue, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.checkOpenIssue, 2);
            this.gridLayoutManager1.SetMargin(this.checkOpenIssue, new Garrotro.Adf.UI.Thickness(7D, 2D, 2D, 2D));
            this.checkOpenIssue.Name = "checkOpenIssue";
            this.gridLayoutManager1.SetRowKey(this.checkOpenIssue, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.checkOpenIssue, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.label1, 5);
            this.gridLayoutManager1.SetMargin(this.label1, new Garrotro.Adf.UI.Thickness(2D, 2D, 0D, 2D));
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.label1, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // comboLanguageCode
            // 
            resources.ApplyResources(this.comboLanguageCode, "comboLanguageCode");
            this.comboLanguageCode.DisplayMember = "Name";
            this.comboLanguageCode.ItemSource = "LanguageCode";
            this.comboLanguageCode.Name = "comboLanguageCode";
            this.gridLayoutManager1.SetRowKey(this.comboLanguageCode, "rowDefinitionLang");
            this.comboLanguageCode.SelectedIndex = -1;
            this.comboLanguageCode.ShowOpenButton = false;
            this.comboLanguageCode.Sort = "Name ASC";
            this.comboLanguageCode.ValueMember = "Code";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinitionLang");
            this.gridLayoutManager1.SetStretch(this.label2, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // checkUseSubProjects
            // 
            resources.ApplyResources(this.checkUseSubProjects, "checkUseSubProjects");
            this.checkUseSubProjects.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnSpan(this.checkUseSubProjects, 2);
            this.gridLayoutManager1.SetMargin(this.checkUseSubProjects, new Garrotro.Adf.UI.Thickness(7D, 2D, 0D, 2D));
            this.checkUseSubProjects.Name = "checkUseSubProjects";
            this.gridLayoutManager1.SetStretch(this.checkUseSubProjects, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // lblColorLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.lblColorLabel, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.lblColorLabel, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.lblColorLabel, 2);
            resources.ApplyResources(this.lblColorLabel, "lblColorLabel");
            this.gridLayoutManager1.SetMargin(this.lblColorLabel, new Garrotro.Adf.UI.Thickness(2D, 3D, 2D, 2D));
            this.lblColorLabel.Name = "lblColorLabel";
            this.gridLayoutManager1.SetRowKey(this.lblColorLabel, "rowDefinitionLabel");
            this.gridLayoutManager1.SetStretch(this.lblColorLabel, Garrotro.Adf.UI.Stretch.Fill);
            // 
            // ccbColorLabel
            // 
            this.ccbColorLabel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbColorLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ccbColorLabel, "ccbColorLabel");
            this.ccbColorLabel.FormattingEnabled = true;
            this.ccbColorLabel.Name = "ccbColorLabel";
            this.gridLayoutManager1.SetRowKey(this.ccbColorLabel, "rowDefinitionLabel");
            this.ccbColorLabel.SelectedIndexChanged += new System.EventHandler(this.ccbColorLabel_SelectedIndexChanged);
            // 
            // btnAddActivityTypes
            // 
            this.gridLayoutManager1.SetColumnKey(this.btnAddActivityTypes, "columnDefinition5");
            resources.ApplyResources(this.btnAddActivityTypes, "btnAddActivityTypes");
            this.gridLayoutManager1.SetMargin(this.btnAddActivityTypes, new Garrotro.Adf.UI.Thickness(0D, 2D, 0D, 2D));
            this.btnAddActivityTypes.Name = "btnAddActivityTypes";
            this.gridLayoutManager1.SetRowKey(this.btnAddActivityTypes, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.btnAddActivityTypes, Garrotro.Adf.UI.Stretch.Fill);
            this.btnAddActivityTypes.Click += new System.EventHandler(this.btnAddActivityTypes_Click);
            // 
            // btnAddExpenseTypes
            // 
            resources.ApplyResources(this.btnAddExpenseTypes, "btnAddExpenseTypes");
            this.gridLayoutManager1.SetColumnKey(this.btnAddExpenseTypes, "columnDefinition5");
            resources.ApplyResources(this.btnAddExpenseTypes, "btnAddExpenseTypes");
            this.gridLayoutManager1.SetMargin(this.btnAddExpenseTypes, new Garrotro.Adf.UI.Thickness(0D, 2D, 0D, 2D));
            this.btnAddExpenseTypes.Name = "btnAddExpenseTypes";
            this.gridLayoutManager1.SetRowKey(this.btnAddExpenseTypes, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.btnAddExpenseTypes, Garrotro.Adf.UI.Stretch.Fill);
            this.btnAddExpenseTypes.Click += new System.EventHandler(this.btnAddExpenseTypes_Click);
            // 
            // ProjectParameters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnAddExpenseTypes);
            this.Controls.Add(this.btnAddActivityTypes);
            this.Controls.Add(this.ccbColorLabel);
            this.Controls.Add(this.lblColorLabel);
            this.Controls.Add(this.checkUseSubProjects);
            this.Controls.Add(this.separator7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboLanguageCode);
            this.Controls.Add(this.textFolder);
            this.Controls.Add(this.buttonFolder);
            this.Controls.Add(this.separatorFolder);
            this.Controls.Add(this.checkPostponeIssue);
            this.Controls.Add(this.checkCloseIssue);
            this.Controls.Add(this.checkResolveIssue);
            this.Controls.Add(this.checkOpenIssue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkRequestSupport);
            this.Controls.Add(this.comboRoundInterval);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.comboRoundingMode);
            this.Controls.Add(this.textExpenseCode);
            this.Controls.Add(this.separator3);
            this.Controls.Add(this.separator5);
            this.Controls.Add(this.textActivityType);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.separator1);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectParameters";
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFolder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Limits the language list to rows with State 1, but always adds the project's current
        /// code so an inactive language already saved still shows. For code "de" the filter becomes
        /// "[State]=1 OR [Code]='de'".
        /// </summary>
        private void SetLanguageCodeFilter() {
            string filter = "[State]=1";
            // Projects without a saved language get only active languages.
            if (base.DataSource["ProjectLanguageCode"] != DBNull.Value) {
                filter += string.Format(" OR [Code]='{0}'", base.DataSource["ProjectLanguageCode"]);
            }
            // The filter string applies to the combo's rows, so calling this again replaces the
            // earlier filter.
            comboLanguageCode.RowFilter = filter;
        }

		protected override void PreInitialize() {
            // The session parameter RoundInterval is used as an index into this list, so the order
            // matters: index 6 selects 15. Inserting or reordering values changes what every
            // stored index means.
            comboRoundInterval.Items.AddRange(new object[] {0, 3, 5, 6, 10, 12, 15, 30, 60});

            // Reads the record, so DataSource must already be set when PreInitialize runs.
            SetLanguageCodeFilter();
            try {
                // The colour label appears only when TimeEntryColorSource is 0. The default of 2
                // hides it when the parameter is unset.
                colorLabelIsEnabled = (int)App.Session.GetParameterValue("Pjm7", "TimeEntryColorSource", 2) == 0;
                lblColorLabel.Visible = colorLabelIsEnabled;
                ccbColorLabel.Visible = colorLabelIsEnabled;
                if (colorLabelIsEnabled) {
                    // The standard colours are loaded and the first one is selected, so a new
                    // record with no ID still shows a valid colour.
                    ccbColorLabel.FillWithStandardValues();
                    ccbColorLabel.SelectedIndex = 0;
                    if (base.DataSource.ID != null)
                    {
                        // DBNull and 0 both mean no colour, and both fall back to the first
                        // standard entry.
                        int colorValue = base.DataSource["Color"] != System.DBNull.Value ?
                            (int)base.DataSource["Color"] : 0;

                        if (colorValue != 0) {
                            // A stored non-zero colour is handed to the combo as its value.
                            ccbColorLabel.Value = colorValue;
                        }
                        else {
                            ccbColorLabel.SelectedIndex = 0;
                        }
                    }
                }
                // The base step runs last inside the try, so if an earlier step throws, the error
                // is shown and the base step is not reached.
                base.PreInitialize();
            } catch (Exception ex) {
                // Critical exceptions propagate; any other is shown to the user and swallowed.
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void SetProjectTemplateLayout() {
        }

		protected override void PostInitialize() {
            // The read-only type lists are filled before base initialization runs.
            GenerateTextString(textActivityType, base.DataSource.DataSet.Tables["ProjectActivityType"]);
            GenerateTextString(textExpenseCode, base.DataSource.DataSet.Tables["ProjectExpenseCode"]);
			base.PostInitialize();
            if (base.DataSource.State == DataItemState.Created) {
                // Only newly created projects take the session defaults. Both parameters are list
                // indices, into the interval list above and the four resource-loaded rounding
                // modes.
                comboRoundInterval.SelectedIndex = (int) App.Session.GetParameterValue("Pjm5", "RoundInterval");
                // Setting SelectedIndex here raises comboRoundInterval_SelectedIndexChanged, which
                // marks the new project dirty.
                comboRoundingMode.SelectedIndex = (int) App.Session.GetParameterValue("Pjm5", "RoundingMode");
             }
		}

		/// <summary>
		/// These are separate ifs, not else-ifs. Every matched command is marked handled, and the
		/// base handler still runs afterwards in all cases.
		/// </summary>
		protected override void OnCommandExecuted(CommandEventArgs e) {
            if (e.Command.Name == "UD.AddActivityType") {
                DoActivityTypeCommand();
                e.Handled = true;
            } if (e.Command.Name == "UD.AddExpenseCode") {
                DoExpenseCodeCommand();
                e.Handled = true;
            } if (e.Command.Name == "Pjm5.ChangeProjectNotificationTemplate") {
                DoNotificationTemplates();
                e.Handled = true;
            }
			// The base handler sees e with Handled already set for the three commands matched
			// above.
			base.OnCommandExecuted (e);
		}

        /// <summary>
        /// Delete is always disabled here. The four issue checkboxes follow the support-request box
        /// on every UI update. The folder button also needs the AccessToPublicFolders right.
        /// </summary>
        protected override void OnUpdateUI() {
            base.OnUpdateUI();
            // When there is no DataSource, canEdit stays false, which disables both add commands
            // and the folder button.
            bool canEdit = false;
            if (base.DataSource != null) {
                canEdit = DocumentManager.CanEdit(base.DataSource);
            }
            base.ParentFrame.CommandManager.EnableCommand("UD.AddActivityType", canEdit);
            base.ParentFrame.CommandManager.EnableCommand("UD.AddExpenseCode", canEdit);
            base.ParentFrame.CommandManager.EnableCommand("Delete", false);
            // Enabled tracks the Checked state each time the UI is updated, so the issue boxes
            // react only on the next update.
            EnableExternalNotification(checkRequestSupport.Checked);

            buttonFolder.Enabled = (canEdit && App.Session.User.HasAccess("AccessToPublicFolders"));
        }

        private void DoNotificationTemplates() {
            // The record's ID goes to the template dialog, and the using block disposes the form
            // whether or not it returns OK.
            using (NotificationTemplates notificationForm = new NotificationTemplates(base.DataSource["ID"])) {
                try {
                    if (notificationForm.ShowDialog(this) == DialogResult.OK) {
                        // Only OK marks the project dirty; Cancel leaves the dirty state
                        // unchanged.
                        base.Dirty = true;
                    }
                } catch (Exception ex) {
                    if(Common.IsCriticalException(ex)) throw;
                    App.ShowError(ex);
                }
            }
        }
        /// <summary>
        /// Offers only active activity types sorted by Name. On OK the editor is marked dirty and
        /// the text is rebuilt from the dialog's selection table.
        /// </summary>
        private void DoActivityTypeCommand() {
            // The filter keeps rows with State 1, and the rows are sorted by Name.
            System.Data.DataView dataView = App.ComboDataSources["ActivityType"].GetDataView("[State]=1", "Name");
            using (ContractActivityExpense dlgForm = new ContractActivityExpense()){
                dlgForm.CaptionForm = Properties.Resources.ChooseActivityTypes;
                // ToTable copies the filtered view into a new table, so the dialog gets a snapshot
                // of the active types.
                dlgForm.OriginDataSource = dataView.ToTable();
                dlgForm.SelectDataSource = base.DataSource.DataSet.Tables["ProjectActivityType"];
                dlgForm.ProjectType = base.DataSource["ProjectTypeID"];
                try {
                    if (dlgForm.ShowDialog(this) == DialogResult.OK) {
                        base.Dirty = true;
                        // The text is rebuilt from the dialog's SelectDataSource after OK, not
                        // from the record's table.
                        GenerateTextString(textActivityType, dlgForm.SelectDataSource);
                    }
                }
                catch (Exception ex) {
                    if (Common.IsCriticalException(ex)) throw;
                    App.ShowError(ex);
                }
            }
        }

        /// <summary>
        /// Same flow as the activity types, for active expense codes.
        /// </summary>
        private void DoExpenseCodeCommand() {
            System.Data.DataView dataView = App.ComboDataSources["ExpenseCode"].GetDataView("[State]=1", "Name");
            using (ContractActivityExpense dlgForm = new ContractActivityExpense()){
                dlgForm.CaptionForm = Properties.Resources.ChooseExpenseTypes;
                // As for activity types, the choices are a copied table of active expense codes.
                dlgForm.OriginDataSource = dataView.ToTable();
                dlgForm.SelectDataSource = base.DataSource.DataSet.Tables["ProjectExpenseCode"];
                dlgForm.ProjectType = base.DataSource["ProjectTypeID"];
                try {
                    if (dlgForm.ShowDialog(this) == DialogResult.OK) {
                        base.Dirty = true;
                        // Only the expense text box is rebuilt; the activity text stays as it was.
                        GenerateTextString(textExpenseCode, dlgForm.SelectDataSource);
                    }
                }
			    catch (Exception ex){
                    if (Common.IsCriticalException(ex)) throw;
                    App.ShowError(ex);
                }
            }
		}

        /// <summary>
        /// Lists only rows whose Actively is true, with non-billable names in gray. Names are
        /// separated by commas, and a period goes after the last row. An empty table shows the None
        /// text.
        /// </summary>
        private void GenerateTextString(RichTextBox control, System.Data.DataTable table) {
            // Clearing first means each call replaces the whole text rather than appending.
            control.Clear();
            // SelectedText takes the current SelectionColor, so the colour must be set before each
            // piece of text is inserted.
            control.SelectionColor = Color.Black;
            if (table.Rows.Count == 0) {
                // With no rows only the None text is written, and the loop below does nothing.
                control.SelectedText = Properties.Resources.None;
            }
            for (int i=0; i<table.Rows.Count; i++) {
                System.Data.DataRow row = table.Rows[i];
                // Example: rows A (active, billable), B (inactive) and C (active, not billable)
                // give "A, C.", with C in gray and the separators in black.
                if (Convert.ToBoolean(row["Actively"])) {
                    control.SelectionColor = Color.Black;
                    if (!Convert.ToBoolean(row["Billable"])) {
                        control.SelectionColor = Color.Gray;
                    }
                    control.SelectedText = row["Name"].ToString();
                    // The colour is reset to black so that separators never take the gray of a
                    // non-billable name.
                    control.SelectionColor = Color.Black;
                    if (i == (table.Rows.Count - 1)) {
                        control.SelectedText = ".";
                    } else {
                        control.SelectedText = ", ";
                    }
                }
            }
        }

        protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
        {
            // The colour is written into the data before the base save runs, so it is included in
            // what is saved.
            if (colorLabelIsEnabled) {
                // Skipped when the colour label is hidden, so the stored Color field stays
                // untouched.
                base.DataSource["Color"] = ccbColorLabel.Value;
            }
            base.OnSaving(e);
        }

        /// <summary>
        /// Обработчик события Saved (произошло сохранения информации).
        /// </summary>
        /// <param name="e">Параметры события.</param>
        /// <remarks>
        /// При получении информации о произошедшем сохранении производится обновление
        /// данных в родительской форме.
        /// </remarks>
        protected override void OnSaved(EventArgs e)
        {
            // After the base save completes, the owning frame, if any, is refreshed.
            base.OnSaved(e);
            // The frame that owns this editor's frame is cast and refreshed; when no owner is set,
            // nothing is refreshed.
            Garrotro.Adf.UI.FrameWindowBase parentForm = (Garrotro.Adf.UI.FrameWindowBase)this.ParentFrame.Context.Owner;
            if (parentForm != null) {
                parentForm.DoRefresh();
            }
        }

        private void comboRoundInterval_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Any change, including a SelectedIndex set by code, marks the editor dirty.
            base.Dirty = true;
        }

        /// <summary>
        /// Called from OnUpdateUI with the support-request box's checked state; all four issue
        /// boxes share one enabled state.
        /// </summary>
        private void EnableExternalNotification(bool enable) {
            checkCloseIssue.Enabled    = enable;
            checkOpenIssue.Enabled     = enable;
            checkPostponeIssue.Enabled = enable;
            checkResolveIssue.Enabled  = enable;
        }

        /// <summary>
        /// Clears the issue flags when support requests are off, so disabled boxes keep no ticks
        /// from before.
        /// </summary>
        protected override void OnAfterValidate(EventArgs e) {
            base.OnAfterValidate(e);
            // The clearing runs after the base validation, so only a validation pass resets the
            // flags; unticking the support box alone only disables them.
            if (!checkRequestSupport.Checked) {
                checkCloseIssue.Checked    = false;
                checkResolveIssue.Checked  = false;
                checkPostponeIssue.Checked = false;
                checkOpenIssue.Checked     = false;
            }
        }

        private void buttonFolder_Click(object sender, EventArgs e) {
            // The folder dialog is shown without an owner window and disposed by the using block.
            using (FolderSelect dlg = new FolderSelect()) {
                // The folder and the dirty flag change only when the dialog returns OK.
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // The chosen folder ID becomes the reference box's value.
                    this.textFolder.Value = dlg.FolderID;
                    base.Dirty = true;
                }
            }
        }

        private void textFolder_TextChanged(object sender, EventArgs e) {

        }

        private void ccbColorLabel_SelectedIndexChanged(object sender, EventArgs e) {
            // Setting SelectedIndex or Value from PreInitialize also raises this handler and marks
            // the editor dirty.
            base.Dirty = true;
        }

        private void btnAddActivityTypes_Click(object sender, EventArgs e) {
            // The plus button and the UD.AddActivityType command share one dialog flow.
            DoActivityTypeCommand();
        }

        private void btnAddExpenseTypes_Click(object sender, EventArgs e) {
            // The plus button and the UD.AddExpenseCode command share one dialog flow.
            DoExpenseCodeCommand();
        }

        /// <summary>
        /// Loaded once per process from a manifest resource found through the namespace of the
        /// Issue type.
        /// </summary>
        private static readonly Image DwsHome = new Bitmap(typeof(Issue), "dwshome.png");
	}
}
