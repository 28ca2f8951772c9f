/*
 * Edits one SuperTimer in a modal form: on load the timer's fields are copied into the controls,
 * and Start, Pause, Stop, Apply and OK copy them back before acting on the timer. The timer is
 * assigned once through Timer, which subscribes to its StateChanged and PropertyChanged events;
 * Dispose removes those subscriptions. An Application.Idle handler keeps the buttons, start time
 * and duration in step with the timer, and enables Apply from the dirty flag. The internalUpdate
 * flag stops timer change notifications from reloading the controls while they are being copied.
 * Choosing a project filters the activity type list and clears the chosen document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Shared = Garrotro.Adf.UI;

using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents the edit dialog window for the SuperTimer component.
	/// </summary>
	public sealed class SuperTimerEditDialog : Garrotro.Adf.UI.ModalDialog
	{
		#region Cosntruction and destruction code

		/// <summary>
		/// Initializes a new instance of the <see cref="SuperTimerEditDialog"/> class.
		/// </summary>
		public SuperTimerEditDialog()
		{
			// Also wires the change handlers used below. Timer must be assigned before the form
			// loads, because OnLoad reads the timer's fields without a null check.
			InitializeComponent();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="SuperTimerEditDialog"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Application.Idle is static and would keep calling this handler, and keep the
				// dialog alive, after disposal.
				Application.Idle -= new EventHandler( Application_Idle );

				// Unsubscribes from the timer so its events no longer reach this dialog.
				Detach();

				// The container owns the two grid layout managers and the auto-complete storage,
				// which were created with it.
				if( components != null ) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof(SuperTimerEditDialog) );
			this.tabControl1 = new Garrotro.Adf.UI.BasicControl.UITabEx();
			this.tabPage1 = new Janus.Windows.UI.Tab.UITabPage();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.comboDuration = new Garrotro.Adf.UI.DurationControl();
			this.label3 = new System.Windows.Forms.Label();
			this.calendarStart = new Garrotro.Adf.UI.Calendar();
			this.label2 = new System.Windows.Forms.Label();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.comboType = new Garrotro.Adf.UI.DropDownList();
			this.labelType = new System.Windows.Forms.Label();
			this.refProject = new Garrotro.Adf.UI.DocumentReference();
			this.buttonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.checkPersistent = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.buttonStop = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonPause = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonStart = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.textComments = new Garrotro.Adf.UI.CommentsControl();
			this.buttonContact = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.refContact = new Garrotro.Adf.UI.DocumentReference();
			this.refDocument = new Garrotro.Adf.UI.DocumentReference();
			this.buttonDocument = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.textFileAs = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.gridLayoutManager1 = new Shared.GridLayoutManager( this.components );
			this.columnDefinition1 = new Shared.ColumnDefinition();
			this.columnDefinition2 = new Shared.ColumnDefinition();
			this.columnDefinition3 = new Shared.ColumnDefinition();
			this.columnDefinition11 = new Shared.ColumnDefinition();
			this.rowDefinition1 = new Shared.RowDefinition();
			this.rowDefinition2 = new Shared.RowDefinition();
			this.buttonApply = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.gridLayoutManager2 = new Shared.GridLayoutManager( this.components );
			this.columnDefinition4 = new Shared.ColumnDefinition();
			this.columnDefinition5 = new Shared.ColumnDefinition();
			this.columnDefinition6 = new Shared.ColumnDefinition();
			this.columnDefinition7 = new Shared.ColumnDefinition();
			this.columnDefinition8 = new Shared.ColumnDefinition();
			this.columnDefinition9 = new Shared.ColumnDefinition();
			this.columnDefinition10 = new Shared.ColumnDefinition();
			this.rowDefinition9 = new Shared.RowDefinition();
			this.rowDefinition3 = new Shared.RowDefinition();
			this.rowDefinition10 = new Shared.RowDefinition();
			this.rowDefinition7 = new Shared.RowDefinition();
			this.rowDefinition4 = new Shared.RowDefinition();
			this.rowDefinition5 = new Shared.RowDefinition();
			this.rowDefinition6 = new Shared.RowDefinition();
			this.rowDefinition12 = new Shared.RowDefinition();
			this.rowDefinition13 = new Shared.RowDefinition();
			this.rowDefinition14 = new Shared.RowDefinition();
			this.rowDefinition8 = new Shared.RowDefinition();
			this.rowDefinition11 = new Shared.RowDefinition();
			this.autoComplete1 = new Garrotro.Adf.UI.AutoComplete();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.autoCompleteStorage1 = new Garrotro.Adf.UI.AutoCompleteStorage( this.components );
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).BeginInit();
			this.flowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl1
			//
			this.tabControl1.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey( this.tabControl1, "columnDefinition1" );
			this.gridLayoutManager1.SetColumnSpan( this.tabControl1, 4 );
			resources.ApplyResources( this.tabControl1, "tabControl1" );
			this.tabControl1.Name = "tabControl1";
			this.gridLayoutManager1.SetRowKey( this.tabControl1, "rowDefinition1" );
			this.gridLayoutManager1.SetStretch( this.tabControl1, Shared.Stretch.Horizontal | Shared.Stretch.Vertical );
			this.tabControl1.TabPages.AddRange( new Janus.Windows.UI.Tab.UITabPage[] {
																						this.tabPage1} );
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add( this.separator2 );
			this.tabPage1.Controls.Add( this.comboDuration );
			this.tabPage1.Controls.Add( this.label3 );
			this.tabPage1.Controls.Add( this.calendarStart );
			this.tabPage1.Controls.Add( this.label2 );
			this.tabPage1.Controls.Add( this.separator1 );
			this.tabPage1.Controls.Add( this.comboType );
			this.tabPage1.Controls.Add( this.labelType );
			this.tabPage1.Controls.Add( this.refProject );
			this.tabPage1.Controls.Add( this.buttonProject );
			this.tabPage1.Controls.Add( this.checkPersistent );
			this.tabPage1.Controls.Add( this.flowLayoutPanel );
			this.tabPage1.Controls.Add( this.textComments );
			this.tabPage1.Controls.Add( this.buttonContact );
			this.tabPage1.Controls.Add( this.refContact );
			this.tabPage1.Controls.Add( this.refDocument );
			this.tabPage1.Controls.Add( this.buttonDocument );
			this.tabPage1.Controls.Add( this.textFileAs );
			this.tabPage1.Controls.Add( this.label1 );
			resources.ApplyResources( this.tabPage1, "tabPage1" );
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.TabStop = true;
			//
			// separator2
			//
			this.gridLayoutManager2.SetColumnKey( this.separator2, "columnDefinition4" );
			this.gridLayoutManager2.SetColumnSpan( this.separator2, 7 );
			resources.ApplyResources( this.separator2, "separator2" );
			this.separator2.Name = "separator2";
			this.gridLayoutManager2.SetRowKey( this.separator2, "rowDefinition12" );
			this.gridLayoutManager2.SetStretch( this.separator2, Shared.Stretch.Horizontal );
			//
			// comboDuration
			//
			this.gridLayoutManager2.SetAlignment( this.comboDuration, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager2.SetColumnKey( this.comboDuration, "columnDefinition5" );
			resources.ApplyResources( this.comboDuration, "comboDuration" );
			this.comboDuration.Name = "comboDuration";
			this.gridLayoutManager2.SetRowKey( this.comboDuration, "rowDefinition6" );
			//
			// label3
			//
			this.gridLayoutManager2.SetAlignment( this.label3, System.Drawing.ContentAlignment.MiddleLeft );
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.label3, "columnDefinition4" );
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			this.gridLayoutManager2.SetRowKey( this.label3, "rowDefinition6" );
			//
			// calendarStart
			//
			this.gridLayoutManager2.SetAlignment( this.calendarStart, System.Drawing.ContentAlignment.MiddleLeft );
			this.calendarStart.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.calendarStart, "columnDefinition5" );
			this.calendarStart.DefaultTime = System.TimeSpan.Parse( "12:00:00" );
			resources.ApplyResources( this.calendarStart, "calendarStart" );
			this.calendarStart.Interval = 15;
			this.calendarStart.Name = "calendarStart";
			this.gridLayoutManager2.SetRowKey( this.calendarStart, "rowDefinition5" );
			//
			// label2
			//
			this.gridLayoutManager2.SetAlignment( this.label2, System.Drawing.ContentAlignment.MiddleLeft );
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.label2, "columnDefinition4" );
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			this.gridLayoutManager2.SetRowKey( this.label2, "rowDefinition5" );
			//
			// separator1
			//
			this.gridLayoutManager2.SetColumnKey( this.separator1, "columnDefinition4" );
			this.gridLayoutManager2.SetColumnSpan( this.separator1, 7 );
			resources.ApplyResources( this.separator1, "separator1" );
			this.separator1.Name = "separator1";
			this.gridLayoutManager2.SetRowKey( this.separator1, "rowDefinition4" );
			this.gridLayoutManager2.SetStretch( this.separator1, Shared.Stretch.Horizontal );
			//
			// comboType
			//
			this.gridLayoutManager2.SetColumnKey( this.comboType, "columnDefinition5" );
			this.gridLayoutManager2.SetColumnSpan( this.comboType, 2 );
			this.comboType.DisplayMember = "Name";
			resources.ApplyResources( this.comboType, "comboType" );
			this.comboType.ItemSource = "ProjectActivityType";
			this.comboType.Name = "comboType";
			this.gridLayoutManager2.SetRowKey( this.comboType, "rowDefinition10" );
			this.comboType.ShowOpenButton = false;
			this.comboType.Sort = "Name ASC";
			this.gridLayoutManager2.SetStretch( this.comboType, Shared.Stretch.Horizontal );
			this.comboType.ValueMember = "ID";
			this.comboType.ValueChanged += new System.EventHandler( this.comboType_ValueChanged );
			//
			// labelType
			//
			this.gridLayoutManager2.SetAlignment( this.labelType, System.Drawing.ContentAlignment.MiddleLeft );
			this.labelType.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.labelType, "columnDefinition4" );
			resources.ApplyResources( this.labelType, "labelType" );
			this.labelType.Name = "labelType";
			this.gridLayoutManager2.SetRowKey( this.labelType, "rowDefinition10" );
			//
			// refProject
			//
			this.refProject.AutoCompleteList = "OwnProjects";
			resources.ApplyResources( this.refProject, "refProject" );
			this.gridLayoutManager2.SetColumnKey( this.refProject, "columnDefinition5" );
			this.gridLayoutManager2.SetColumnSpan( this.refProject, 6 );
			this.refProject.DocumentClass = "Pjm5.Project";
			this.refProject.Name = "refProject";
			this.gridLayoutManager2.SetRowKey( this.refProject, "rowDefinition9" );
			this.gridLayoutManager2.SetStretch( this.refProject, Shared.Stretch.Horizontal );
			this.refProject.ValueChanged += new System.EventHandler( this.refProject_ValueChanged );
			this.refProject.RowFilter = "[State] = 2";
			//
			// buttonProject
			//
			this.gridLayoutManager2.SetColumnKey( this.buttonProject, "columnDefinition4" );
			resources.ApplyResources( this.buttonProject, "buttonProject" );
			this.buttonProject.Name = "buttonProject";
			this.gridLayoutManager2.SetRowKey( this.buttonProject, "rowDefinition9" );
			this.gridLayoutManager2.SetStretch( this.buttonProject, Shared.Stretch.Horizontal );
			this.buttonProject.Click += new System.EventHandler( this.buttonProject_Click );
			//
			// checkPersistent
			//
			this.gridLayoutManager2.SetAlignment( this.checkPersistent, System.Drawing.ContentAlignment.MiddleLeft );
			this.checkPersistent.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.checkPersistent, "columnDefinition4" );
			resources.ApplyResources( this.checkPersistent, "checkPersistent" );
			this.checkPersistent.Name = "checkPersistent";
			this.gridLayoutManager2.SetRowKey( this.checkPersistent, "rowDefinition14" );
			this.checkPersistent.UseVisualStyleBackColor = false;
			this.checkPersistent.CheckedChanged += new System.EventHandler( this.checkPersistent_CheckedChanged );
			//
			// buttonStop
			//
			resources.ApplyResources( this.buttonStop, "buttonStop" );
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Click += new System.EventHandler( this.buttonStop_Click );
			this.buttonStop.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office;
			this.buttonStop.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
			//
			// buttonPause
			//
			resources.ApplyResources( this.buttonPause, "buttonPause" );
			this.buttonPause.Name = "buttonPause";
			this.buttonPause.Click += new System.EventHandler( this.buttonPause_Click );
			this.buttonPause.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office;
			this.buttonPause.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
			//
			// buttonStart
			//
			resources.ApplyResources( this.buttonStart, "buttonStart" );
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Click += new System.EventHandler( this.buttonStart_Click );
			this.buttonStart.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office;
			this.buttonStart.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
			//
			// flowLayoutPanel
			//
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			resources.ApplyResources( this.flowLayoutPanel, "flowLayoutPanel" );
			this.gridLayoutManager2.SetRowKey( this.flowLayoutPanel, "rowDefinition5" );
			this.flowLayoutPanel.Controls.Add( this.buttonStart );
			this.flowLayoutPanel.Controls.Add( this.buttonPause );
			this.flowLayoutPanel.Controls.Add( this.buttonStop );
			this.flowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetMargin( this.flowLayoutPanel, new Shared.Thickness( 0, 0, 0, 1 ) );
			//
			// textComments
			//
			this.textComments.AllowDrop = true;
			this.textComments.AllowNotes = true;
			this.textComments.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.textComments, "columnDefinition4" );
			this.gridLayoutManager2.SetColumnSpan( this.textComments, 7 );
			resources.ApplyResources( this.textComments, "textComments" );
			this.gridLayoutManager2.SetMargin( this.textComments, new Shared.Thickness( 0 ) );
			this.textComments.MaxLength = 2048;
			this.textComments.Name = "textComments";
			this.textComments.ReadOnly = false;
			this.gridLayoutManager2.SetRowKey( this.textComments, "rowDefinition8" );
			this.textComments.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.gridLayoutManager2.SetStretch( this.textComments, Shared.Stretch.Horizontal | Shared.Stretch.Vertical );
			this.textComments.View = Garrotro.Adf.UI.CommentsView.TEXT;
			//
			// buttonContact
			//
			this.gridLayoutManager2.SetColumnKey( this.buttonContact, "columnDefinition4" );
			resources.ApplyResources( this.buttonContact, "buttonContact" );
			this.buttonContact.Name = "buttonContact";
			this.gridLayoutManager2.SetRowKey( this.buttonContact, "rowDefinition11" );
			this.gridLayoutManager2.SetStretch( this.buttonContact, Shared.Stretch.Horizontal );
			this.buttonContact.Click += new System.EventHandler( this.buttonContact_Click );
			//
			// refContact
			//
			resources.ApplyResources( this.refContact, "refContact" );
			this.gridLayoutManager2.SetColumnKey( this.refContact, "columnDefinition5" );
			this.gridLayoutManager2.SetColumnSpan( this.refContact, 6 );
			this.refContact.Name = "refContact";
			this.gridLayoutManager2.SetRowKey( this.refContact, "rowDefinition11" );
			this.gridLayoutManager2.SetStretch( this.refContact, Shared.Stretch.Horizontal );
			//
			// refDocument
			//
			resources.ApplyResources( this.refDocument, "refDocument" );
			this.gridLayoutManager2.SetColumnKey( this.refDocument, "columnDefinition5" );
			this.gridLayoutManager2.SetColumnSpan( this.refDocument, 6 );
			this.refDocument.Name = "refDocument";
			this.gridLayoutManager2.SetRowKey( this.refDocument, "rowDefinition7" );
			this.gridLayoutManager2.SetStretch( this.refDocument, Shared.Stretch.Horizontal );
			//
			// buttonDocument
			//
			this.gridLayoutManager2.SetColumnKey( this.buttonDocument, "columnDefinition4" );
			resources.ApplyResources( this.buttonDocument, "buttonDocument" );
			this.buttonDocument.Name = "buttonDocument";
			this.gridLayoutManager2.SetRowKey( this.buttonDocument, "rowDefinition7" );
			this.gridLayoutManager2.SetStretch( this.buttonDocument, Shared.Stretch.Horizontal );
			this.buttonDocument.Click += new System.EventHandler( this.buttonDocument_Click );
			//
			// textFileAs
			//
			this.autoComplete1.SetAutoComplete( this.textFileAs, true );
			this.autoComplete1.SetAutoCompleteKey( this.textFileAs, "SuperTimer" );
			this.textFileAs.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.autoComplete1.SetAutoCompleteMode( this.textFileAs, Garrotro.Adf.UI.AutoCompleteMode.Auto );
			this.textFileAs.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.gridLayoutManager2.SetColumnKey( this.textFileAs, "columnDefinition5" );
			this.gridLayoutManager2.SetColumnSpan( this.textFileAs, 6 );
			resources.ApplyResources( this.textFileAs, "textFileAs" );
			this.textFileAs.Name = "textFileAs";
			this.gridLayoutManager2.SetRowKey( this.textFileAs, "rowDefinition3" );
			this.gridLayoutManager2.SetStretch( this.textFileAs, Shared.Stretch.Horizontal );
			this.textFileAs.TextChanged += new System.EventHandler( this.textFileAs_TextChanged );
			//
			// label1
			//
			this.gridLayoutManager2.SetAlignment( this.label1, System.Drawing.ContentAlignment.MiddleLeft );
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey( this.label1, "columnDefinition4" );
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			this.gridLayoutManager2.SetRowKey( this.label1, "rowDefinition3" );
			//
			// buttonCancel
			//
			this.gridLayoutManager1.SetColumnKey( this.buttonCancel, "columnDefinition11" );
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources( this.buttonCancel, "buttonCancel" );
			this.buttonCancel.Name = "buttonCancel";
			this.gridLayoutManager1.SetRowKey( this.buttonCancel, "rowDefinition2" );
			this.gridLayoutManager1.SetStretch( this.buttonCancel, Shared.Stretch.Horizontal );
			//
			// buttonOK
			//
			this.gridLayoutManager1.SetColumnKey( this.buttonOK, "columnDefinition2" );
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources( this.buttonOK, "buttonOK" );
			this.buttonOK.Name = "buttonOK";
			this.gridLayoutManager1.SetRowKey( this.buttonOK, "rowDefinition2" );
			this.gridLayoutManager1.SetStretch( this.buttonOK, Shared.Stretch.Horizontal );
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			//
			// gridLayoutManager1
			//
			this.gridLayoutManager1.ColumnDefinitions.AddRange( new Shared.ColumnDefinition[] {
																								  this.columnDefinition1,
																								  this.columnDefinition2,
																								  this.columnDefinition3,
																								  this.columnDefinition11} );
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.Margin = new Shared.Thickness( 4 );
			this.gridLayoutManager1.RowDefinitions.AddRange( new Shared.RowDefinition[] {
																							this.rowDefinition1,
																							this.rowDefinition2} );
			//
			// columnDefinition1
			//
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Shared.GridLength( 0, Shared.GridUnitType.Proportional );
			//
			// columnDefinition2
			//
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Shared.GridLength( 84, Shared.GridUnitType.Pixel );
			//
			// columnDefinition3
			//
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Shared.GridLength( 84, Shared.GridUnitType.Pixel );
			//
			// columnDefinition11
			//
			this.columnDefinition11.Key = "columnDefinition11";
			this.columnDefinition11.Width = new Shared.GridLength( 84, Shared.GridUnitType.Pixel );
			//
			// rowDefinition1
			//
			this.rowDefinition1.Height = new Shared.GridLength( 0, Shared.GridUnitType.Proportional );
			this.rowDefinition1.Key = "rowDefinition1";
			this.rowDefinition1.MinHeight = new Shared.GridLength( 200, Shared.GridUnitType.Pixel );
			//
			// rowDefinition2
			//
			this.rowDefinition2.Key = "rowDefinition2";
			//
			// buttonApply
			//
			this.gridLayoutManager1.SetColumnKey( this.buttonApply, "columnDefinition3" );
			resources.ApplyResources( this.buttonApply, "buttonApply" );
			this.buttonApply.Name = "buttonApply";
			this.gridLayoutManager1.SetRowKey( this.buttonApply, "rowDefinition2" );
			this.gridLayoutManager1.SetStretch( this.buttonApply, Shared.Stretch.Horizontal );
			this.buttonApply.Click += new System.EventHandler( this.buttonApply_Click );
			//
			// gridLayoutManager2
			//
			this.gridLayoutManager2.ColumnDefinitions.AddRange( new Shared.ColumnDefinition[] {
																								  this.columnDefinition4,
																								  this.columnDefinition5,
																								  this.columnDefinition6,
																								  this.columnDefinition7,
																								  this.columnDefinition8,
																								  this.columnDefinition9,
																								  this.columnDefinition10} );
			this.gridLayoutManager2.ContainerControl = this.tabPage1;
			this.gridLayoutManager2.Margin = new Shared.Thickness( 4 );
			this.gridLayoutManager2.RowDefinitions.AddRange( new Shared.RowDefinition[] {
																							this.rowDefinition9,
																							this.rowDefinition3,
																							this.rowDefinition10,
																							this.rowDefinition7,
																							this.rowDefinition4,
																							this.rowDefinition5,
																							this.rowDefinition6,
																							this.rowDefinition12,
																							this.rowDefinition13,
																							this.rowDefinition14,
																							this.rowDefinition8,
																							this.rowDefinition11} );
			//
			// columnDefinition4
			//
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Shared.GridLength( 96, Shared.GridUnitType.Pixel );
			//
			// columnDefinition5
			//
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Shared.GridLength( 24, Shared.GridUnitType.Pixel );
			//
			// columnDefinition6
			//
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Shared.GridLength( 0, Shared.GridUnitType.Proportional );
			//
			// columnDefinition7
			//
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Shared.GridLength( 8, Shared.GridUnitType.Pixel );
			//
			// columnDefinition8
			//
			this.columnDefinition8.Key = "columnDefinition8";
			this.columnDefinition8.Width = new Shared.GridLength( 96, Shared.GridUnitType.Pixel );
			//
			// columnDefinition9
			//
			this.columnDefinition9.Key = "columnDefinition9";
			this.columnDefinition9.Width = new Shared.GridLength( 24, Shared.GridUnitType.Pixel );
			//
			// columnDefinition10
			//
			this.columnDefinition10.Key = "columnDefinition10";
			this.columnDefinition10.Width = new Shared.GridLength( 0, Shared.GridUnitType.Proportional );
			//
			// rowDefinition9
			//
			this.rowDefinition9.Key = "rowDefinition9";
			//
			// rowDefinition3
			//
			this.rowDefinition3.Key = "rowDefinition3";
			//
			// rowDefinition10
			//
			this.rowDefinition10.Key = "rowDefinition10";
			//
			// rowDefinition7
			//
			this.rowDefinition7.Key = "rowDefinition7";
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
			// rowDefinition8
			//
			this.rowDefinition8.Height = new Shared.GridLength( 0, Shared.GridUnitType.Proportional );
			this.rowDefinition8.Key = "rowDefinition8";
			//
			// rowDefinition11
			//
			this.rowDefinition11.Key = "rowDefinition11";
			//
			// autoComplete1
			//
			this.autoComplete1.Storage = this.autoCompleteStorage1;
			//
			// SuperTimerEditDialog
			//
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.buttonApply );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.tabControl1 );
			this.Name = "SuperTimerEditDialog";
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
			this.tabControl1.ResumeLayout( false );
			this.tabPage1.ResumeLayout( false );
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).EndInit();
			this.flowLayoutPanel.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		private Garrotro.Adf.UI.BasicControl.UITabEx tabControl1;
		private Janus.Windows.UI.Tab.UITabPage tabPage1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		/// <summary>
		/// Null until Timer is assigned. Attach, Detach and the Idle handler check for null, but
		/// PushTimerProperties and PullTimerProperties use it directly.
		/// </summary>
		private SuperTimer timer;
		private Shared.GridLayoutManager gridLayoutManager1;
		private Shared.RowDefinition rowDefinition1;
		private Shared.RowDefinition rowDefinition2;
		private Shared.ColumnDefinition columnDefinition1;
		private Shared.ColumnDefinition columnDefinition2;
		private Shared.ColumnDefinition columnDefinition3;
		private Shared.GridLayoutManager gridLayoutManager2;
		private Shared.ColumnDefinition columnDefinition4;
		private Shared.ColumnDefinition columnDefinition5;
		private Shared.ColumnDefinition columnDefinition6;
		private Shared.ColumnDefinition columnDefinition7;
		private Shared.ColumnDefinition columnDefinition8;
		private Shared.ColumnDefinition columnDefinition9;
		private Shared.ColumnDefinition columnDefinition10;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDocument;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonContact;
		private Shared.RowDefinition rowDefinition3;
		private Shared.RowDefinition rowDefinition4;
		private Shared.RowDefinition rowDefinition5;
		private Garrotro.Adf.UI.DocumentReference refContact;
		private Garrotro.Adf.UI.DocumentReference refDocument;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textFileAs;
		private Shared.RowDefinition rowDefinition6;
		private Garrotro.Adf.UI.CommentsControl textComments;
		private Shared.RowDefinition rowDefinition7;
		private Shared.RowDefinition rowDefinition8;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonStart;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonStop;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonPause;
		private Garrotro.Adf.UI.AutoComplete autoComplete1;
		private Garrotro.Adf.UI.AutoCompleteStorage autoCompleteStorage1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkPersistent;
		private Shared.RowDefinition rowDefinition9;
		private Garrotro.Adf.UI.DocumentReference refProject;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonProject;
		private Garrotro.Adf.UI.DropDownList comboType;
		private System.Windows.Forms.Label labelType;
		private Shared.RowDefinition rowDefinition10;
		private Shared.RowDefinition rowDefinition11;
		private Shared.RowDefinition rowDefinition12;
		private Shared.RowDefinition rowDefinition13;
		private Shared.RowDefinition rowDefinition14;
		private Garrotro.Adf.UI.Separator separator1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Garrotro.Adf.UI.Separator separator2;
		private DurationControl comboDuration;
		private Garrotro.Adf.UI.Calendar calendarStart;
		private Shared.ColumnDefinition columnDefinition11;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonApply;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;

		/// <summary>
		/// Set by the control change handlers and the selector buttons, and cleared at load and
		/// after a successful Apply. Only the Idle handler reads it, to enable Apply.
		/// </summary>
		bool dirty = false;
		/// <summary>
		/// True only while PullTimerProperties is writing to the timer.
		/// </summary>
		bool internalUpdate;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the timer component being edited.
		/// </summary>
		/// <remarks>
		/// The following arguments are expected:
		/// <param name="value">A SuperTimer component instance.</param>
		/// <exception cref="ArgumentNullException"><i>value</i> cannot be null.</exception>
		/// <exception cref="InvalidOperationException">The property cannot be set more than once.</exception>
		/// </remarks>
		[DefaultValue( null )]
		[Browsable( false )]
		public SuperTimer Timer
		{
			get
			{
				return timer;
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "value" );
				}
				// The timer can be set only once, because Attach subscribes to its events. A
				// second timer would leave the first one's handlers attached.
				if( timer != null )
				{
					throw new InvalidOperationException();
				}

				timer = value;

				// Runs after the field is set, because Attach reads the timer through the Timer
				// getter and would subscribe nothing before that.
				Attach();
			}
		}

		/// <summary>
		/// Since Timer accepts a value only once, these subscriptions are made at most once per
		/// dialog.
		/// </summary>
		private void Attach()
		{
			if( Timer != null )
			{
				Timer.StateChanged += new EventHandler( Timer_StateChanged );
				Timer.PropertyChanged += new PropertyChangedEventHandler( Timer_PropertyChanged );
			}
		}

		/// <summary>
		/// Removing through a new delegate works because delegates for the same method and target
		/// compare equal.
		/// </summary>
		private void Detach()
		{
			if( Timer != null )
			{
				Timer.StateChanged -= new EventHandler( Timer_StateChanged );
				Timer.PropertyChanged -= new PropertyChangedEventHandler( Timer_PropertyChanged );
			}
		}
		#endregion

		#region Event handlers and command methods

		/// <summary>
		/// Raises the Load event.
		/// </summary>
		/// <param name="e">EventArguments.</param>
		protected override void OnLoad( EventArgs e )
		{
			// Throws if Timer was never assigned.
			PushTimerProperties();

			Application.Idle += new EventHandler( Application_Idle );
			// Subscribed only after the push, so loading the timer's comments does not count as an
			// edit.
			textComments.TextChanged += new EventHandler( textComments_TextChanged ); 
			// PushTimerProperties sets the text, type and check controls, whose change handlers
			// mark the dialog dirty. Resetting here leaves Apply disabled until the user edits
			// something.
			dirty = false;

			base.OnLoad( e );
		}

		/// <summary>
		/// If the timer raises StateChanged, Timer_StateChanged closes the dialog with OK once
		/// Start returns.
		/// </summary>
		private void buttonStart_Click( object sender, EventArgs e )
		{
			try
			{
				// Edits are copied to the timer before its state changes, so Start, Pause and Stop
				// act on the current values.
				PullTimerProperties();

				Timer.Start();
			}
			catch( Exception error )
			{
				// PullTimerProperties writes the fields one by one, so an error partway leaves the
				// earlier fields already copied to the timer.
				App.ShowError( error );
			}
		}

		private void buttonPause_Click( object sender, EventArgs e )
		{
			try
			{
				PullTimerProperties();

				Timer.Pause();
			}
			catch( Exception error )
			{
				App.ShowError( error );
			}
		}

		private void buttonStop_Click( object sender, EventArgs e )
		{
			try
			{
				PullTimerProperties();

				Timer.Stop();
			}
			catch( Exception error )
			{
				App.ShowError( error );
			}
		}

		/// <summary>
		/// Application.Idle fires each time the message queue empties, so this runs many times
		/// while the dialog is open.
		/// </summary>
		private void Application_Idle( object sender, EventArgs e )
		{
			if( Timer != null )
			{
				// Re-evaluated on every idle pass, so the buttons and the start and duration
				// fields follow changes made to the timer elsewhere.
				buttonStart.Enabled = !Timer.IsStarted;
				buttonPause.Enabled = Timer.IsStarted;
				buttonStop.Enabled = !Timer.IsStopped;

				// These two controls are overwritten on every pass and are not copied back by
				// PullTimerProperties, so anything typed into them is replaced by the timer's
				// values.
				calendarStart.Value = Timer.StartTime;
				// Truncated to whole minutes. For example, 90.9 minutes shows as 90.
				comboDuration.Value = ( int )Timer.Duration.TotalMinutes;
			}

			// Kept outside the null check, so Apply follows dirty even with no timer.
			buttonApply.Enabled = dirty;
		}

		/// <summary>
		/// Reloads the controls after changes made to the timer from outside this dialog. Their
		/// change handlers may then set dirty, and unlike at load nothing resets it.
		/// </summary>
		private void Timer_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			try
			{
				if( !internalUpdate )
					PushTimerProperties();
			}
			catch( Exception error )
			{
				App.ShowError( error );
			}
		}

		/// <summary>
		/// Gets the document reference. This value will be null
		/// if no document has been selected.
		/// </summary>
		internal DocumentRecord Document
		{
			get 
			{
				// A selected document takes precedence over the project. The project is returned
				// only when no document is chosen.
				if( refDocument.SelectedItem != null )
					return refDocument.SelectedItem;
				else
					return refProject.SelectedItem;
			}
			set
			{
				// The class code is looked up by the same document name that GetAssociatedProject
				// uses.
				short classProject = App.DocumentManager.Documents["Pjm5.Project"].Class;

				if( value != null )
				{
					// A project record goes into refProject only, and any chosen document is
					// cleared.
					if( value.Class == classProject )
					{
						refProject.SelectedItem = value;
						refDocument.SelectedItem = null;
					}
					else
					{
						// For a non-project document, the project is looked up in the database and
						// may be null.
						refProject.SelectedItem = GetAssociatedProject( value );
						// refProject must be set before refDocument. refProject_ValueChanged
						// clears refDocument, so the reverse order would drop the document just
						// assigned.
						refDocument.SelectedItem = value;
					}
				}
				else
				{
					refProject.SelectedItem = null;
					refDocument.SelectedItem = null;
				}
			}
		}

		/// <summary>
		/// Runs a scalar SQL function on the record's class and ID over a new session connection,
		/// which the using block disposes. It returns the project record loaded by the returned ID,
		/// or null.
		/// </summary>
		private DocumentRecord GetAssociatedProject( DocumentRecord record )
		{
			// Created without a connection; the connection is assigned once it has been opened
			// below.
			using( AdfCommand command = new AdfCommand( "SELECT dbo.fnPjm5GetDocumentProject(@DocumentClass, @DocumentID)", ( AdfConnection )null ) )
			{
				command.CommandType = System.Data.CommandType.Text;
				command.Parameters.AddWithValue( "@DocumentClass", record.Class );
				command.Parameters.AddWithValue( "@DocumentID", record.ID );

				using( AdfConnection connection = App.Session.CreateConnection() )
				{
					command.Connection = connection;
					connection.Open();

					object id = command.ExecuteScalar();
					// Any non-int scalar, such as DBNull, makes the method return null.
					if( id is int )
					{
						short classProject = App.DocumentManager.Documents["Pjm5.Project"].Class;
						return DocumentRecord.Load( classProject,( int )id );
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Document is set before the type. Setting it changes refProject, whose handler rebuilds
		/// the type filter, and that filter keeps the timer's own type listed. Setting the type
		/// afterwards therefore picks it from the list for the new project.
		/// </summary>
		private void PushTimerProperties()
		{
			textFileAs.Text = timer.FileAs;
			textComments.Text = timer.Comments;
			refContact.SelectedItem = timer.Contact;
			// For a non-project record, this setter makes a database query.
			Document = timer.DocumentRecord;
			comboType.Value = timer.ActivityTypeID;
			checkPersistent.Checked = timer.Persistent;
		}

		/// <summary>
		/// Start time and duration are not copied here; the timer keeps its own values for them.
		/// </summary>
		private void PullTimerProperties()
		{
			// Setting timer properties raises PropertyChanged, which would call
			// PushTimerProperties and overwrite the controls while they are still being read. For
			// example, once FileAs is set, the pending comments would be replaced by the timer's
			// old Comments. This flag suppresses that until every field has been copied.
			internalUpdate = true;
			try
			{
				timer.FileAs = textFileAs.Text;
				timer.Comments = textComments.Text;
				timer.Contact = refContact.SelectedItem;
				// The getter returns the document when one is chosen, otherwise the project. For
				// example, with project P and no document, the timer receives P.
				timer.DocumentRecord = Document;
				timer.ActivityTypeID = comboType.Value;
				timer.Persistent = checkPersistent.Checked;
			}
			finally
			{
				internalUpdate = false;
			}
		}

		/// <summary>
		/// The button's DialogResult is OK, so the form closes on success. Unlike Apply, Save is
		/// not called here.
		/// </summary>
		private void buttonOK_Click( object sender, EventArgs e )
		{
			try
			{
				PullTimerProperties();
			}
			catch( Exception error )
			{
				// Keeps the dialog open when copying the values fails.
				DialogResult = DialogResult.None;
				App.ShowError( error );
			}
		}

		/// <summary>
		/// refContact has no change handler, so dirty is set here after a selection.
		/// </summary>
		private void buttonContact_Click( object sender, EventArgs e )
		{
			try
			{
			using( ContactSelectorDialog dialog = new ContactSelectorDialog() )
				{
					if( dialog.ShowDialog( this ) == DialogResult.OK )
					{
						refContact.SelectedItem = dialog.Selected;
						refContact.Focus();
						dirty = true;
					}
				}
			}
			catch( Exception error )
			{
				App.ShowError( error );
			}
		}

		/// <summary>
		/// The Document setter decides whether the chosen record fills refProject or refDocument.
		/// </summary>
		private void buttonDocument_Click( object sender, EventArgs e )
		{
			try
			{
				using( DocumentSelectorDialog dialog = new DocumentSelectorDialog() )
				{
					if( dialog.ShowDialog( this ) == DialogResult.OK )
					{
						Document = dialog.SelectedItem;
						refDocument.Focus();
						dirty = true;
					}
				}
			}
			catch( Exception error )
			{
				App.ShowError( error );
			}
		}

		private void Timer_StateChanged( object sender, EventArgs e )
		{
			// Setting DialogResult on a modal form closes it, so any timer state change ends the
			// dialog with OK.
			DialogResult = DialogResult.OK;
		}

		private void buttonProject_Click( object sender, EventArgs e )
		{
			// The project selector dialog lives in a separate assembly,
			// so it is created by reflection.
			Type type = Type.GetType( "Garrotro.ProjectMate.UI.ProjectSelectorDialog, Garrotro.ProjectMate.UI" );
			using( Form form = ( Form )Activator.CreateInstance( type ) )
			{
				if( form.ShowDialog() == DialogResult.OK )
				{
					// The selection is read by property name, so the dialog type must expose a
					// property called SelectedItem holding a DocumentRecord.
					DocumentRecord selectedItem = ( DocumentRecord )TypeDescriptor.GetProperties( form )["SelectedItem"].GetValue( form );

					// This raises refProject_ValueChanged, which refilters the types and clears
					// refDocument.
					refProject.SelectedItem = selectedItem;
					refProject.Focus();
					dirty = true;
				}
			}
		}

		/// <summary>
		/// Builds the activity type filter from the project's value and the timer's current type,
		/// using DBNull.Value when there is no timer or no type.
		/// </summary>
		private void refProject_ValueChanged( object sender, EventArgs e )
		{
			object activityTypeId = ( timer != null && timer.ActivityTypeID != null ) ? timer.ActivityTypeID : DBNull.Value;
			comboType.RowFilter = GetTypeFilter( refProject.Value, activityTypeId );
			// The type list is disabled when the filter leaves no items.
			comboType.Enabled = comboType.Items.Count > 0;
			// Changing the project drops any previously chosen document.
			refDocument.SelectedItem = null;
		}

		/// <summary>
		/// The checks compare against the DBNull.Value singleton by reference.
		/// </summary>
		private string GetTypeFilter( object projectId, object activityTypeId )
		{
			if( projectId != DBNull.Value )
			{
				if( activityTypeId != DBNull.Value )
				{
					// With project 5 and type 12 this yields "[ProjectID]=5 AND ([State]=1 OR
					// [ID]=12)". The given type stays listed even when its State is not 1.
					return string.Format( "[ProjectID]={0} AND ([State]=1 OR [ID]={1})", projectId, activityTypeId );
				}
				else
				{
					// For example, project 5 with no type gives "[ProjectID]=5 AND [State]=1".
					return string.Format( "[ProjectID]={0} AND [State]=1", projectId );
				}
			}
			else
			{
				// Without a project, only types with State 0 are offered.
				return "[State]=0";
			}
		}

		/// <summary>
		/// Saves the timer but leaves the dialog open.
		/// </summary>
		private void buttonApply_Click( object sender, EventArgs e )
		{
			try
			{
				PullTimerProperties();
				Timer.Save();
				// Cleared only after a successful save, so a failed save leaves Apply enabled.
				dirty = false;
			}
			catch( Exception error )
			{
				// Makes sure the form does not close after a failed save.
				DialogResult = DialogResult.None;
				App.ShowError( error );
			}
		}

		/// <summary>
		/// This handler and the next three mark the dialog as edited, which enables Apply on the
		/// next idle pass.
		/// </summary>
		private void textFileAs_TextChanged( object sender, EventArgs e )
		{
			dirty = true;
		}

		private void comboType_ValueChanged( object sender, EventArgs e )
		{
			dirty = true;
		}

		private void checkPersistent_CheckedChanged( object sender, EventArgs e )
		{
			dirty = true;
		}

		private void textComments_TextChanged( object sender, EventArgs e )
		{
			dirty = true;
		}
		#endregion
	}
}
