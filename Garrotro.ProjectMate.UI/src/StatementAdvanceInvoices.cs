/*
 * Edits the advance-invoice section of a statement: a grid lists the advance invoices linked to
 * the statement, and a return date can carry an optional reminder time. The grid is loaded by the
 * pjm5StatementAdvanceBrowse command for the statement ID, first in PreInitialize and again after
 * appends, edits and successful removes. The context menu on pictureButton2 routes through
 * menuItem_Click, and OnUpdateUI enables its items from edit rights and the current grid row.
 * Changes to the return date flow through UpdateReminder, InitReminderSetting and EnableReminder.
 * The dialog-driven actions detach the date handlers while they run and reattach them in finally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf.Data;
using System.ComponentModel;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf;
using Garrotro.Adf.Security;
using Garrotro.ProjectMate.Notification.Reminder;

namespace Garrotro.ProjectMate.UI{
	/// <summary>
	/// Editor page built on EditorControl. PreInitialize fills the grid before it calls the base,
	/// and PostInitialize calls the base before it sets up the reminder.
	/// </summary>
	public class StatementAdvanceInvoices : Garrotro.Adf.UI.EditorControl 
	{
		/// <summary>
		/// Container created first in InitializeComponent and handed to gridLayoutManager1. Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.Separator separatorAdvance;
		/// <summary>
		/// Holds the reminder moment. It is enabled only through EnableReminder, and only while
		/// checkReminder is both enabled and checked.
		/// </summary>
		private Garrotro.Adf.UI.Calendar calendarReminderTime;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkReminder;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Nullable date with a None button. Its four change events and KeyDown drive the reminder
		/// state, but only between WireEvents and UnwireEvents.
		/// </summary>
		private Garrotro.Adf.UI.CalendarCombo calendarReturnDate;
		private Garrotro.Adf.UI.Separator separator2;
		/// <summary>
		/// Read-only grid (AllowEdit is false). RefreshAdvanceInvoiceList gives it a new DataTable
		/// on each load.
		/// </summary>
		private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
		/// <summary>
		/// Gets contextMenu1 as its menu in the constructor.
		/// </summary>
		protected Garrotro.Adf.UI.PictureButton pictureButton2;
		private Garrotro.Adf.CommandBars.MenuItem menuItemAppend;
		private Garrotro.Adf.CommandBars.MenuItem menuItem2;
		private Garrotro.Adf.CommandBars.MenuItem menuItemOpen;
		private Garrotro.Adf.CommandBars.MenuItem menuItemEdit;
		private Garrotro.Adf.CommandBars.MenuItem menuItem5;
		private Garrotro.Adf.CommandBars.MenuItem menuItemDelete;
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition6;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		private RowDefinition rowDefinition6;
		private RowDefinition rowDefinition7;
		private RowDefinition rowDefinition8;
		private RowDefinition rowDefinition9;
		private RowDefinition rowDefinition10;
		private RowDefinition rowDefinition11;
		
		/// <summary>
		/// Holds six items in this order: append, edit, menuItem2, open, menuItem5, delete. Only
		/// append, edit, open and delete have a Click handler, and all four share menuItem_Click.
		/// </summary>
		protected System.Windows.Forms.ContextMenu contextMenu1; 
		private RowDefinition rowExchange;
		private Separator separatorExchange;
		private RowDefinition rowExchangeCheckbox;
		private CheckBoxEx checkExchange;
		private RowDefinition rowExported;
		private RowDefinition rowExportedBy;
		/// <summary>
		/// Read-only employee reference. The Exported setter shows or hides it together with the
		/// three export labels.
		/// </summary>
		private Garrotro.Adf.UI.DocumentReferenceFiltered listExportedBy;
		private Label labelExported;
		private Label labelExportEmployee;
		private Label labelExportDate;

        public object Exported
        {
            get { return null; }
            set
            {
                // DBNull hides all export details. Any other value shows them, with the value's
                // text in labelExported.
                if (value == DBNull.Value)
                {
                    labelExportDate.Visible = false;
                    labelExported.Visible = false;
                    labelExportEmployee.Visible = false;
                    listExportedBy.Visible = false;
                }
                else
                {
                    labelExportDate.Visible = true;
                    labelExported.Visible = true;
                    labelExportEmployee.Visible = true;
                    listExportedBy.Visible = true;
                    labelExported.Text = value.ToString();
                }
            }
        }
		public StatementAdvanceInvoices() 
		{
			// Builds the controls, the layout rows and columns, and the menu Click wiring before
			// the button gets its menu.
			InitializeComponent();

            // The append, edit, open and delete actions are reached through this button's menu.
            pictureButton2.ContextMenu = contextMenu1;
		}

        /// <summary>
        /// Recomputes the menu state on every refresh. For example, with edit rights and two
        /// records where the current row is a group row, Append and Open are enabled while Edit and
        /// Delete are not. Without edit rights but with records, only Open is enabled.
        /// </summary>
        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            // Printing is switched off on every UI refresh. A command that the frame does not
            // register comes back null and is skipped.
            Command prevCommand = ParentFrame.CommandManager.Commands[Commands.PrintPreviewID];
            Command printCommand = ParentFrame.CommandManager.Commands[Commands.PrintID];
            Command instantPrintCommand = ParentFrame.CommandManager.Commands[Commands.PrintImmediateID];

            if (prevCommand != null) prevCommand.Enabled = false;
            if (printCommand != null) printCommand.Enabled = false;
            if (instantPrintCommand != null) instantPrintCommand.Enabled = false;

            bool editable = DocumentManager.CanEdit(DataSource);

            menuItemAppend.Enabled = editable;
            // Open needs no edit rights, only a non-empty grid. On a group row, OpenAdvanceInvoice
            // then just returns.
            menuItemOpen.Enabled = gridEX1.RecordCount > 0;
            // Edit and delete need edit rights and at least one row. This check comes first, so
            // GetRow is only asked for a row when the grid has records.
            editable &= menuItemOpen.Enabled;

            if (editable)
            {
                GridEXRow row = gridEX1.GetRow();
                // Group rows carry no DataRowView, so only record rows can be edited or deleted.
                editable = row.RowType == RowType.Record;
            }

            menuItemEdit.Enabled = editable;
            menuItemDelete.Enabled = editable;
        }

        protected override void PreInitialize()
        {
            // The list is filled before the base initialization runs.
            RefreshAdvanceInvoiceList();

            // Append and delete start enabled only while the data source is loading. OnUpdateUI
            // later recomputes them from edit rights and the grid.
            bool append = (DataSource.State == DataState.Loading);
            menuItemAppend.Enabled = append;
            menuItemDelete.Enabled = append;

            base.PreInitialize();
        }

        protected override void PostInitialize()
        {
            base.PostInitialize();
            // The reminder is only offered when a return date is already stored.
            EnableReminder(DataSource["ReturnDate"]!=DBNull.Value);
        }

        #region *** Initialization

		private void InitReturnDate()
		{
			int period = (int) App.Session.GetParameterValue(
				"Pjm5", "StatementReturnPeriod");

			DateTime statementDate = (DateTime) DataSource["Date"];
			calendarReturnDate.BindableValue = statementDate.AddDays(period);
			Dirty = true;
		}

		/// <summary>
		/// Applies the statement reminder defaults from ReminderSettingService: the initial checked
		/// state, and an offset in minutes from the reminder date. UpdateReminder calls it right
		/// after copying the return date into calendarReminderTime.
		/// </summary>
		private void InitReminderSetting()
		{
			try
			{
				ReminderSettingService settings = new ReminderSettingService();
				// Selects the setting row by the numeric class of Pjm5.Statement and the literal
				// subtype.
				settings.RowFilter = string.Format("[Class]={0} AND [Subtype]='{1}'", 
					App.DocumentManager.GetClass("Pjm5.Statement"), 
					"MD");

				// Any non-zero InitialState starts the reminder checked. Non-critical failures,
				// such as a missing setting or a bad cast, are shown to the user, and the reminder
				// values keep whatever they held before.
				checkReminder.Checked = settings["InitialState"] != 0;

				// With no reminder time set, only the checked state is applied and the time is
				// left untouched.
				if (calendarReminderTime.Value != null && 
					calendarReminderTime.Value != DBNull.Value)
				{
					DateTime d = (DateTime)calendarReminderTime.Value;
					// The reminder falls InitialInterval minutes before midnight at the start of
					// the reminder day, and the time of day is dropped. For example, an
					// InitialInterval of 90 gives 22:30 on the previous day.
					calendarReminderTime.Value = d.Date.AddMinutes(
						(-1)*settings["InitialInterval"]);
				}
			}
			catch(Exception exception)
			{
				// Critical exceptions are rethrown rather than shown.
				if(Garrotro.Adf.Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
		}

		#endregion

        #region *** Wire Events

        /// <summary>
        /// This list must mirror WireEvents, or handlers pile up or go missing after each dialog.
        /// </summary>
        protected override void UnwireEvents()
        {
            calendarReturnDate.ValueChanged -= new EventHandler(calendarReturnDate_ValueChanged);
            calendarReturnDate.BindableValueChanged -= new EventHandler(calendarReturnDate_BindableValueChanged);
            calendarReturnDate.NoneButtonClick -= new EventHandler(calendarReturnDate_NoneButtonClick);
            calendarReturnDate.TodayButtonClick -= new EventHandler(calendarReturnDate_TodayButtonClick);
            checkReminder.CheckedChanged -= new EventHandler(checkReminder_CheckedChanged);
			calendarReturnDate.KeyDown -= new KeyEventHandler(calendarReturnDate_KeyDown);
            base.UnwireEvents();
        }

        /// <summary>
        /// Each call must be paired with one UnwireEvents. AppendAdvanceInvoice and
        /// EditAdvanceInvoice make both calls around their dialogs.
        /// </summary>
        protected override void WireEvents()
        {
            calendarReturnDate.ValueChanged += new EventHandler(calendarReturnDate_ValueChanged);
            calendarReturnDate.BindableValueChanged += new EventHandler(calendarReturnDate_BindableValueChanged);
            calendarReturnDate.NoneButtonClick += new EventHandler(calendarReturnDate_NoneButtonClick);
            calendarReturnDate.TodayButtonClick += new EventHandler(calendarReturnDate_TodayButtonClick);
            checkReminder.CheckedChanged += new EventHandler(checkReminder_CheckedChanged);
			calendarReturnDate.KeyDown += new KeyEventHandler(calendarReturnDate_KeyDown);
            base.WireEvents();
        }

		#endregion

		#region *** Event Handlers

		private void comboScale_SelectedIndexChanged(object sender, EventArgs e)
		{
			Dirty = true;
		}

		private void calendarReturnDate_Validated(object sender, EventArgs e)
		{
			UpdateReminder();
		}

		private void calendarReturnDate_BindableValueChanged(object sender, EventArgs e)
		{
			UpdateReminder();
		}

		protected override void OnAfterValidate(EventArgs e)
		{
			base.OnAfterValidate(e);

			// Once validation is done, a disabled reminder checkbox is cleared so that it does not
			// stay checked without a return date.
			if(!checkReminder.Enabled)
				checkReminder.Checked = false;
		}

		private void calendarReturnDate_KeyDown(object sender, KeyEventArgs e)
		{
			// Clearing the date with Delete disables the reminder, just as the None button does.
			if(e.KeyCode == Keys.Delete)
				EnableReminder(false);
		}

		/// <summary>
		/// Keeps the checkbox's enabled state and recomputes only the picker from the new Checked
		/// value. This also runs when InitReminderSetting sets Checked while handlers are attached.
		/// </summary>
		private void checkReminder_CheckedChanged(object sender, EventArgs e)
		{
			EnableReminder(checkReminder.Enabled);
		}
		#endregion

        #region *** General Event Functions

		/// <summary>
		/// Recomputes the whole reminder from the return date. It also resets Checked to the
		/// configured initial state, so changing the date overrides an earlier manual choice.
		/// </summary>
		private void UpdateReminder()
		{
			bool enable = false;

			if (calendarReturnDate.BindableValue != null &&
				calendarReturnDate.BindableValue != DBNull.Value)
			{
				enable = true;

				// The return date must be copied into the reminder time before InitReminderSetting
				// runs, because that method computes its offset from calendarReminderTime.Value.
				calendarReminderTime.Value = calendarReturnDate.BindableValue;
				InitReminderSetting();
			}        
        
			// This final call decides the outcome. For example, a date set with an InitialState of
			// 1 leaves the checkbox enabled and checked and the picker enabled. A cleared date
			// disables both controls but leaves Checked as it was until OnAfterValidate clears it.
			EnableReminder(enable);
		}

		/// <summary>
		/// Changes only Enabled states and never Checked. It is called from PostInitialize,
		/// UpdateReminder and the date and checkbox handlers.
		/// </summary>
		private void EnableReminder(bool enable)
		{
			checkReminder.Enabled = enable;
			// The time picker is usable only when the reminder is allowed and also checked. The
			// checkbox alone can be enabled while the picker stays off.
			calendarReminderTime.Enabled = enable && checkReminder.Checked;
		}

		private void calendarReturnDate_TodayButtonClick(object sender, EventArgs e)
		{
			UpdateReminder();
		}
	    
		/// <summary>
		/// Only the controls are disabled; the reminder time keeps its current value.
		/// </summary>
		private void calendarReturnDate_NoneButtonClick(object sender, EventArgs e)
		{
			EnableReminder(false);
		}

		/// <summary>
		/// Both ValueChanged and BindableValueChanged run UpdateReminder. Because each run copies
		/// the return date in again before applying the offset, running it twice yields the same
		/// reminder time.
		/// </summary>
		private void calendarReturnDate_ValueChanged(object sender, EventArgs e)
		{
			UpdateReminder();
		}

        #endregion

        /// <summary>
        /// Two-step append. A selector seeded with this statement's ID and a date range lets the
        /// user pick, and then the selector's Selected value goes with the statement to
        /// StatementAdvanceInvoiceNew.
        /// </summary>
        private void AppendAdvanceInvoice()
        {
            // Handlers stay detached while the dialogs run and the data is requeried, so rebinding
            // the return date does not run UpdateReminder and reset the reminder. The finally
            // block reattaches them even after an error.
            UnwireEvents();
			try
			{
				// show statement selection dialog
				using (SelectorDialog dialog = new SelectorDialog("AdvanceStatementSelector", false))
				{
					// initialize dialog
					dialog.SetDbParameter("@ID", DataSource["ID"]);

					// The selector starts out showing the last three months up to today.
					dialog.SetParameterValue("PeriodStart", DateTime.Today.AddMonths(-3));
					dialog.SetParameterValue("PeriodEnd", DateTime.Today);

					if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
					{
						// The statement is requeried before the detail dialog so that the dialog
						// works on current data.
						DataSource.Requery();

						// edit statement detail
						using (StatementAdvanceInvoiceNew dlgAdvanceInvoice = new
                                   StatementAdvanceInvoiceNew(DataSource, dialog.Selected))
						{
							// The detail dialog's result is not examined; the grid is reloaded
							// either way.
							dlgAdvanceInvoice.ShowDialog(ParentForm);
						}
					}
				}

                // The list is refreshed whether the selection was confirmed or cancelled.
                RefreshAdvanceInvoiceList();
			}
			catch(Exception e)
			{
				// When an earlier step throws, the error is shown and the list refresh is skipped.
				App.ShowError(e);
			}
            finally
            {
                WireEvents();
            }
        }

        /// <summary>
        /// Opens the same detail dialog for the current record row whether or not the statement is
        /// editable. The third argument carries the lack of edit rights.
        /// </summary>
        private void EditAdvanceInvoice()
        {
            GridEXRow row = gridEX1.GetRow();
            // Returns quietly when the current row is not a record. Both the Edit menu item and a
            // double-click lead here.
            if (row.RowType != RowType.Record) return;

            DataRowView advanceStatementDetailView = (DataRowView)row.DataRow;

            UnwireEvents();
            try
            {
                using (StatementAdvanceInvoiceNew dlgAdvanceInvoice = new
                           StatementAdvanceInvoiceNew(DataSource,
                           advanceStatementDetailView, !DocumentManager.CanEdit(DataSource)))
                {
                    dlgAdvanceInvoice.ShowDialog();
                }

                RefreshAdvanceInvoiceList();
            }
            catch (Exception e)
            {
                App.ShowError(e);
            }
            finally
            {
                WireEvents();
            }
        }
        /// <summary>
        /// Loads the statement's advance invoices with pjm5StatementAdvanceBrowse, keyed by the
        /// statement ID, and binds the result to the grid. The connection is released when its
        /// using block ends.
        /// </summary>
        private void RefreshAdvanceInvoiceList()
        {
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5StatementAdvanceBrowse"))
            {
                cmd.Parameters["@ID"].Value = DataSource["ID"];

                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    // A failure in Open propagates to the caller. Only errors raised after the
                    // connection opens are shown here.
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;

                        using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
                        {
                            // A new table replaces the grid source on every refresh, so no stale
                            // rows remain.
                            DataTable t = new DataTable();
							adapter.Fill(t);

							gridEX1.DataSource = t;
							// Makes the grid reread the newly bound table.
							gridEX1.Refetch();
                        }
                    }
					catch (Exception e)
					{
						App.ShowError(e);
					}
                }
            } 
        }

        /// <summary>
        /// Removes the current record row's link through pjm5StatementAdvanceRemove, which gets
        /// both the statement ID and the row's ID.
        /// </summary>
        private void RemoveAdvanceInvoice()
        {
            GridEXRow row = gridEX1.GetRow();
            if (row.RowType != RowType.Record) return;

            DataRowView advanceStatementDetailView = (DataRowView)row.DataRow;

            // Nothing is removed unless the user answers Yes to the prompt naming the invoice
            // number.
            if (App.Question(string.Format(Properties.Resources.ConfirmAdvanceInvoiceDelete, advanceStatementDetailView["Number"])) == DialogResult.Yes)
            {
                using (AdfCommand cmd = App.DataManager.GetCommand("pjm5StatementAdvanceRemove"))
                {
                    cmd.Parameters["@ID"].Value = DataSource["ID"];
                    cmd.Parameters["@AdvanceInvoiceID"].Value = advanceStatementDetailView["ID"];
                    
                    using (AdfConnection conn = App.Session.CreateConnection())
                    {
                        // Opening sits outside the try, so a failure here is not shown by this
                        // method and goes to the caller.
                        conn.Open();
                        try
                        {
                            cmd.Connection = conn;
                            cmd.ExecuteNonQuery();

                            // The list is reloaded only after the remove succeeded.
                            RefreshAdvanceInvoiceList();
                        }
                        catch (Exception e)
                        {
                            App.ShowError(e);
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }   
        }

        private void OpenAdvanceInvoice()
        {
            GridEXRow row = gridEX1.GetRow();
            if (row.RowType != RowType.Record) return;

            DataRowView advanceStatementDetailView = (DataRowView)row.DataRow;

            // The row's ID is loaded as an invoice document and opened in the statement's context.
            IDataItem advanceInvoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(new object[] { advanceStatementDetailView["ID"] });

			// The invoice opens in its own window, and the grid is not reloaded afterwards.
			App.WindowManager.Open(advanceInvoice, DataSource.Context);
        }

        /// <summary>
        /// Shared Click handler for the four action items, matched by reference. Any other sender
        /// does nothing.
        /// </summary>
        private void menuItem_Click(object sender, System.EventArgs e)
        {
            if (sender == menuItemAppend)
            {
                AppendAdvanceInvoice();
            }
            else if (sender == menuItemEdit)
            {
                EditAdvanceInvoice();
            }
            else if (sender == menuItemDelete)
            {
                RemoveAdvanceInvoice();
            }
            else if (sender == menuItemOpen)
            {
                OpenAdvanceInvoice();
            }
        }

        private void gridEX1_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click follows the same rules as the Edit menu item.
            if (menuItemEdit.Enabled)
            {
                EditAdvanceInvoice();
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer container; the base then disposes the
			// control itself.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementAdvanceInvoices));
			this.separatorAdvance = new Garrotro.Adf.UI.Separator();
			this.calendarReminderTime = new Garrotro.Adf.UI.Calendar();
			this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.calendarReturnDate = new Garrotro.Adf.UI.CalendarCombo();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.pictureButton2 = new Garrotro.Adf.UI.PictureButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemAppend = new Garrotro.Adf.CommandBars.MenuItem();
			this.menuItemEdit = new Garrotro.Adf.CommandBars.MenuItem();
			this.menuItem2 = new Garrotro.Adf.CommandBars.MenuItem();
			this.menuItemOpen = new Garrotro.Adf.CommandBars.MenuItem();
			this.menuItem5 = new Garrotro.Adf.CommandBars.MenuItem();
			this.menuItemDelete = new Garrotro.Adf.CommandBars.MenuItem();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowExchange = new Garrotro.Adf.UI.RowDefinition();
			this.rowExchangeCheckbox = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.separatorExchange = new Garrotro.Adf.UI.Separator();
			this.checkExchange = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.rowExported = new Garrotro.Adf.UI.RowDefinition();
			this.rowExportedBy = new Garrotro.Adf.UI.RowDefinition();
			this.listExportedBy = new Garrotro.Adf.UI.DocumentReferenceFiltered();
			this.labelExported = new System.Windows.Forms.Label();
			this.labelExportEmployee = new System.Windows.Forms.Label();
			this.labelExportDate = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorExchange)).BeginInit();
			this.SuspendLayout();
			// 
			// separatorAdvance
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorAdvance, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorAdvance, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorAdvance, 3);
			resources.ApplyResources(this.separatorAdvance, "separatorAdvance");
			this.separatorAdvance.Name = "separatorAdvance";
			this.gridLayoutManager1.SetRowKey(this.separatorAdvance, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.separatorAdvance, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// calendarReminderTime
			// 
			this.gridLayoutManager1.SetColumnKey(this.calendarReminderTime, "columnDefinition2");
			this.calendarReminderTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
			resources.ApplyResources(this.calendarReminderTime, "calendarReminderTime");
			this.calendarReminderTime.Interval = 15;
			this.calendarReminderTime.Name = "calendarReminderTime";
			this.gridLayoutManager1.SetRowKey(this.calendarReminderTime, "rowDefinition3");
			// 
			// checkReminder
			// 
			resources.ApplyResources(this.checkReminder, "checkReminder");
			this.gridLayoutManager1.SetColumnKey(this.checkReminder, "columnDefinition1");
			this.checkReminder.Name = "checkReminder";
			this.gridLayoutManager1.SetRowKey(this.checkReminder, "rowDefinition3");
			this.checkReminder.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition2");
			// 
			// calendarReturnDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarReturnDate, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.calendarReturnDate, "columnDefinition2");
			this.calendarReturnDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarReturnDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarReturnDate.DropDownCalendar.Font")));
			this.calendarReturnDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarReturnDate.DropDownCalendar.HeaderFont")));
			this.calendarReturnDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarReturnDate, "calendarReturnDate");
			this.calendarReturnDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarReturnDate.Name = "calendarReturnDate";
			this.calendarReturnDate.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarReturnDate, "rowDefinition2");
			this.calendarReturnDate.ShowNullButton = true;
			this.calendarReturnDate.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
			// 
			// separator2
			// 
			this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.separator2, "separator2");
			this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator2, 3);
			this.separator2.Name = "separator2";
			this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// gridEX1
			// 
			this.gridLayoutManager1.SetAlignment(this.gridEX1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridEX1.AllowCardSizing = false;
			this.gridEX1.AllowColumnDrag = false;
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridEX1.ColumnAutoResize = true;
			this.gridLayoutManager1.SetColumnKey(this.gridEX1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.gridEX1, 3);
			resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
			this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
			this.gridEX1.GroupByBoxVisible = false;
			this.gridEX1.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseControlStyle;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.Name = "gridEX1";
			this.gridLayoutManager1.SetRowKey(this.gridEX1, "rowDefinition11");
			this.gridLayoutManager1.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Both);
			this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
			// 
			// pictureButton2
			// 
			this.gridLayoutManager1.SetAlignment(this.pictureButton2, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.pictureButton2, "columnDefinition1");
			resources.ApplyResources(this.pictureButton2, "pictureButton2");
			this.pictureButton2.Name = "pictureButton2";
			this.gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinition10");
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAppend,
            this.menuItemEdit,
            this.menuItem2,
            this.menuItemOpen,
            this.menuItem5,
            this.menuItemDelete});
			// 
			// menuItemAppend
			// 
			this.menuItemAppend.Command = null;
			this.menuItemAppend.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItemAppend.Index = 0;
			this.menuItemAppend.OwnerDraw = true;
			resources.ApplyResources(this.menuItemAppend, "menuItemAppend");
			this.menuItemAppend.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Command = null;
			this.menuItemEdit.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.OwnerDraw = true;
			resources.ApplyResources(this.menuItemEdit, "menuItemEdit");
			this.menuItemEdit.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Command = null;
			this.menuItem2.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItem2.Index = 2;
			this.menuItem2.OwnerDraw = true;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Command = null;
			this.menuItemOpen.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItemOpen.Index = 3;
			this.menuItemOpen.OwnerDraw = true;
			resources.ApplyResources(this.menuItemOpen, "menuItemOpen");
			this.menuItemOpen.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Command = null;
			this.menuItem5.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItem5.Index = 4;
			this.menuItem5.OwnerDraw = true;
			resources.ApplyResources(this.menuItem5, "menuItem5");
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Command = null;
			this.menuItemDelete.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.menuItemDelete.Index = 5;
			this.menuItemDelete.OwnerDraw = true;
			resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
			this.menuItemDelete.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition6});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowExchange,
            this.rowExchangeCheckbox,
            this.rowExported,
            this.rowExportedBy,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition11,
            this.rowDefinition10});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(92, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(180, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// rowExchange
			// 
			this.rowExchange.Key = "rowExchange";
			// 
			// rowExchangeCheckbox
			// 
			this.rowExchangeCheckbox.Key = "rowExchangeCheckbox";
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
			// rowDefinition11
			// 
			this.rowDefinition11.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition11.Key = "rowDefinition11";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// separatorExchange
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorExchange, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorExchange, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorExchange, 3);
			resources.ApplyResources(this.separatorExchange, "separatorExchange");
			this.separatorExchange.Name = "separatorExchange";
			this.gridLayoutManager1.SetRowKey(this.separatorExchange, "rowExchange");
			this.gridLayoutManager1.SetStretch(this.separatorExchange, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// checkExchange
			// 
			this.gridLayoutManager1.SetAlignment(this.checkExchange, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkExchange, "checkExchange");
			this.gridLayoutManager1.SetColumnKey(this.checkExchange, "columnDefinition1");
			this.checkExchange.Name = "checkExchange";
			this.gridLayoutManager1.SetRowKey(this.checkExchange, "rowExchangeCheckbox");
			this.checkExchange.UseVisualStyleBackColor = true;
			this.gridLayoutManager1.SetAlignment(this.checkReminder, System.Drawing.ContentAlignment.MiddleLeft);
			// 
			// rowExported
			// 
			this.rowExported.Key = "rowExported";
			// 
			// rowExportedBy
			// 
			this.rowExportedBy.Key = "rowExportedBy";
			// 
			// listExportedBy
			// 
			this.gridLayoutManager1.SetAlignment(this.listExportedBy, System.Drawing.ContentAlignment.MiddleLeft);
			this.listExportedBy.AutoCompleteList = "Employee";
			resources.ApplyResources(this.listExportedBy, "listExportedBy");
			this.listExportedBy.BackColor = System.Drawing.Color.WhiteSmoke;
			this.gridLayoutManager1.SetColumnKey(this.listExportedBy, "columnDefinition2");
			this.listExportedBy.DocumentClass = "Adf.Employee";
			this.listExportedBy.Name = "listExportedBy";
			this.listExportedBy.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.listExportedBy, "rowExportedBy");
			this.gridLayoutManager1.SetStretch(this.listExportedBy, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelExported
			// 
			this.gridLayoutManager1.SetAlignment(this.labelExported, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelExported, "labelExported");
			this.gridLayoutManager1.SetColumnKey(this.labelExported, "columnDefinition2");
			this.labelExported.Name = "labelExported";
			this.gridLayoutManager1.SetRowKey(this.labelExported, "rowExported");
			// 
			// labelExportEmployee
			// 
			this.gridLayoutManager1.SetAlignment(this.labelExportEmployee, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelExportEmployee, "labelExportEmployee");
			this.gridLayoutManager1.SetColumnKey(this.labelExportEmployee, "columnDefinition1");
			this.labelExportEmployee.Name = "labelExportEmployee";
			this.gridLayoutManager1.SetRowKey(this.labelExportEmployee, "rowExportedBy");
			// 
			// labelExportDate
			// 
			this.gridLayoutManager1.SetAlignment(this.labelExportDate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelExportDate, "labelExportDate");
			this.gridLayoutManager1.SetColumnKey(this.labelExportDate, "columnDefinition1");
			this.labelExportDate.Name = "labelExportDate";
			this.gridLayoutManager1.SetRowKey(this.labelExportDate, "rowExported");
			// 
			// StatementAdvanceInvoices
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.listExportedBy);
			this.Controls.Add(this.labelExported);
			this.Controls.Add(this.labelExportEmployee);
			this.Controls.Add(this.labelExportDate);
			this.Controls.Add(this.checkExchange);
			this.Controls.Add(this.separatorExchange);
			this.Controls.Add(this.pictureButton2);
			this.Controls.Add(this.gridEX1);
			this.Controls.Add(this.calendarReminderTime);
			this.Controls.Add(this.checkReminder);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.calendarReturnDate);
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.separatorAdvance);
			this.Name = "StatementAdvanceInvoices";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorExchange)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
