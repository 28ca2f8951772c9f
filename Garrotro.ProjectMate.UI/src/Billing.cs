/*
 * Edits the billing settings of a project or project template through a DataSource row supplied by
 * the DocumentBaseControl base class. PreInitialize fills the discount combos before the base
 * step. PostInitialize prepares the recurrence controls, scales stored percentage fractions up for
 * display and then sets _isLoaded, so that later combo changes reset the values. OnSaving scales
 * percentages back down before the base save. The recurrence buttons open a dialog and insert,
 * update or delete a schedule record over short-lived connections, keeping its ID in one of three
 * project columns, while the next-date buttons ask a named command for a date. Four ValueChanged
 * handlers are wired in code, not in the designer, so they can be suspended while they write to
 * their own editors.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Data.Common;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.Data;

using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Billing settings page for a project: VAT, grouping, recurrence schedules and next payment
	/// dates for calculations, statements and invoices, and four discounts each given as a
	/// percentage or an amount.
	/// </summary>
	public class Billing : DocumentBaseControl
	{
	    #region Private fields
		/// <summary>
		/// False from the start of PreInitialize until the last step of PostInitialize. While it is
		/// false, the type and view combo handlers keep the editor values instead of zeroing them,
		/// so the values loaded with the record survive the combos being set.
		/// </summary>
		private bool _isLoaded;

		/// <summary>
		/// These three project columns hold the ID of each document type's recurrence record, and
		/// DBNull means no schedule. GetColumnByDocType maps Calculation, Statement and Invoice to
		/// these names.
		/// </summary>
		private const string CalculationColumnName = "CalculationRecurrencePatternID";
		private const string StatementColumnName = "StatementRecurrencePatternID";
		private const string InvoiceColumnName = "InvoiceRecurrencePatternID";
		#endregion

		#region Designer Code
		/// <summary>
		/// Holds designer components such as gridLayoutManager1. Dispose releases it only when
		/// disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Places each control by the column and row keys set in InitializeComponent. The
		/// constructor changes two margins on it after InitializeComponent has run.
		/// </summary>
		private Adf.UI.GridLayoutManager gridLayoutManager1;
		private Adf.UI.ColumnDefinition columnDefinition1;
		private Adf.UI.ColumnDefinition columnDefinition2;
		private Adf.UI.ColumnDefinition columnDefinition3;
		private Adf.UI.ColumnDefinition columnDefinition4;
		private Adf.UI.RowDefinition rowDefinition21;
		private Adf.UI.ColumnDefinition columnDefinition5;
		private Adf.UI.ColumnDefinition columnDefinition6;
		private Adf.UI.ColumnDefinition columnDefinition7;
		private Adf.UI.RowDefinition rowDefinition24;
		private Adf.UI.RowDefinition rowDefinitionSettingsSeparator;
		private Adf.UI.RowDefinition rowDefinitionVAT;
		private Adf.UI.RowDefinition rowDefinitionShowRates;
		private Adf.UI.RowDefinition rowDefinitionCalculationSettings;
		private Adf.UI.RowDefinition rowDefinition10;
		private Adf.UI.RowDefinition rowDefinition16;
		private Adf.UI.RowDefinition rowDefinition20;
		private Adf.UI.RowDefinition rowDefinition13;
		private Adf.UI.RowDefinition rowDefinition18;
		private Adf.UI.Separator separator4;
		private Adf.UI.BasicControl.CheckBoxEx checkApplyVAT;
		private Adf.UI.BasicControl.CheckBoxEx checkRatesWithVAT;
		private Adf.UI.BasicControl.CheckBoxEx checkGroupCalculationLines;
		private Adf.UI.BasicControl.CheckBoxEx checkShowRates;
		private Adf.UI.Separator separator2;
		/// <summary>
		/// The Tag of each button holds the AssistantDocumentType set by ConfigRecurrence.
		/// DoRecurrenceCommand casts it back, so the Tag must be set before a click.
		/// </summary>
		private Adf.UI.BasicControl.ButtonEx buttonCalculationRecurrence;
		private Adf.UI.BasicControl.ButtonEx buttonStatementRecurrence;
		private Adf.UI.BasicControl.ButtonEx buttonInvoiceRecurrence;
		/// <summary>
		/// These read-only boxes show each stored pattern's ToString text. An empty text disables
		/// the matching next-date button in UpdateAssistantRecurrences.
		/// </summary>
		private Adf.UI.BasicControl.TextBoxEx textBoxCalculationRecurrence;
		private Adf.UI.BasicControl.TextBoxEx textBoxStatementRecurrence;
		private Adf.UI.BasicControl.TextBoxEx textBoxInvoiceRecurrence;
		/// <summary>
		/// Nullable calendars. NextPaymentDate sends their date to the command when one is set and
		/// writes the returned date back.
		/// </summary>
		private Adf.UI.CalendarCombo calendarCalculationNextPaymentDate;
		private Adf.UI.CalendarCombo calendarStatementNextPaymentDate;
		private Adf.UI.CalendarCombo calendarInvoiceNextPaymentDate;
		/// <summary>
		/// All three share the NextPaymentDate handler and are told apart by the
		/// AssistantDocumentType in their Tag.
		/// </summary>
		private Adf.UI.BasicControl.ButtonEx buttonCalculationNextDate;
		private Adf.UI.BasicControl.ButtonEx buttonStatementNextDate;
		private Adf.UI.BasicControl.ButtonEx buttonInvoiceNextDate;
		private Adf.UI.RowDefinition rowDefinition23;
		private Adf.UI.BasicControl.CheckBoxEx checkShowReportActivityTypes;
		private Adf.UI.RowDefinition rowDefinition25;
		private Adf.UI.RowDefinition rowDefinition26;
		private Adf.UI.RowDefinition rowDefinitionDiscountSeparator;
		private Adf.UI.BasicControl.ComboBoxEx comboBoxGroupAdvCalc;
		private System.Windows.Forms.Label _labelGroupingAdvancedCalculations;
		private System.Windows.Forms.Label _labelNumericCode;
		/// <summary>
		/// Hidden together with _labelNumericCode for project templates by
		/// UpdateAssistantRecurrences.
		/// </summary>
		private DocumentNumberBox _textBoxExNumericCode;
		private Adf.UI.Separator separator5;
		private Adf.UI.RowDefinition rowDefinitionDiscountByTime;
		private Adf.UI.RowDefinition rowDefinitionDiscountByExpense;
		private Adf.UI.RowDefinition rowDefinitionDiscountByPhone;
		private Adf.UI.RowDefinition rowDefinitionDiscountByServiceRequest;
		/// <summary>
		/// Each type combo gets five items in PreInitialize. Its selected index decides, in
		/// comboBoxDiscountType_SelectedIndexChanged, whether the view combo and the value editor
		/// can be edited.
		/// </summary>
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountTypeByTime;
		private System.Windows.Forms.Label labelByTime;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountTypeByServiceRequest;
		private System.Windows.Forms.Label labelByServiceRequest;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountTypeByPhone;
		private System.Windows.Forms.Label labelByPhone;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountTypeByExpense;
		private System.Windows.Forms.Label labelByExpense;
		/// <summary>
		/// Each view combo has two items: index 0 is a percentage, and any other index is an amount
		/// in the record's CurrencyCode.
		/// </summary>
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountViewByServiceRequest;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountViewByPhone;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountViewByExpense;
		private Adf.UI.BasicControl.ComboBoxEx comboDiscountViewByTime;
		private System.Windows.Forms.Label labelDiscountView;
		/// <summary>
		/// A percentage is shown as a whole number, for example 15 for a stored 0.15, and an amount
		/// is shown as stored. numericDiscountTotal_ValueChanged turns negative input positive.
		/// </summary>
		private Adf.UI.NumericEditEx numericDiscountTotalByServiceRequest;
		private Adf.UI.NumericEditEx numericDiscountTotalByPhone;
        private Adf.UI.NumericEditEx numericDiscountTotalByExpense;
		private Adf.UI.NumericEditEx numericDiscountTotalByTime;
		/// <summary>
		/// Each label shows % or the currency code, as set by
		/// comboBoxDiscountView_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.Label labelCurByTime;
		private System.Windows.Forms.Label labelCurByServiceRequest;
		private System.Windows.Forms.Label labelCurByPhone;
		private System.Windows.Forms.Label labelCurByExpense;
		private Adf.UI.BasicControl.CheckBoxEx checkGroupByProjects;
        private Garrotro.Adf.UI.Separator separatorExportCalculateSettings;
        private Garrotro.Adf.UI.RowDefinition rowExportCalculateSettings;
        private Garrotro.Adf.UI.RowDefinition rowDefinition1;
		#endregion

        /// <summary>
        /// Builds the controls and then adjusts two margins that InitializeComponent set.
        /// </summary>
        public Billing()
		{
			// This call is necessary for the Windows.Forms Designer.
			InitializeComponent();

			float DPI;
			// Passing IntPtr.Zero gives a Graphics for the whole screen, so DpiX is the display's
			// horizontal DPI. The using block disposes the Graphics once the value has been read.
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
			{
				DPI = g.DpiX;
			}
			
			// At 120 DPI the comments box gets a bottom margin of 3 instead of the designer's 2.
			if (DPI == (float)120.0)
			{
				gridLayoutManager1.SetMargin(textComments, new Thickness(0, 2, 0, 3));
			}

			// This overrides the designer's top margin of 5 for labelName with 3.
			gridLayoutManager1.SetMargin(labelName, new Thickness(2, 3, 2, 2));			
		}

		/// <summary>
		/// Fills the grouping combo and the eight discount combos with resource strings, then calls
		/// the base step.
		/// </summary>
		protected override void PreInitialize()
		{
			// This is cleared on every initialization, so a reload does not reset values through
			// the combo handlers before PostInitialize finishes.
			_isLoaded = false;

            // The guards keep repeated PreInitialize calls from adding the items twice. The
            // handlers depend on item order: type indexes 0 to 4, and view index 0 for percentage
            // and 1 for amount.
            if (comboBoxGroupAdvCalc.Items.Count == 0)
            {
                this.comboBoxGroupAdvCalc.Items.AddRange(new object[] { Properties.Resources.comboBoxGroupAdvCalc_Items, Properties.Resources.comboBoxGroupAdvCalc_Items1, Properties.Resources.comboBoxGroupAdvCalc_Items2 });
            }

            if (comboDiscountTypeByTime.Items.Count == 0)
			{
				// All four type combos get the same five items in the same order, so the shared
				// handlers can treat an index alike for every discount row.
				this.comboDiscountTypeByTime.Items.AddRange(new object[] {Properties.Resources.DiscountType_Item, Properties.Resources.DiscountType_Item1, Properties.Resources.DiscountType_Item2, Properties.Resources.DiscountType_Item3, Properties.Resources.DiscountType_Item4});
			}
			if (comboDiscountViewByTime.Items.Count == 0)
			{
				this.comboDiscountViewByTime.Items.AddRange(new object[] {Properties.Resources.DiscountView_Item, Properties.Resources.DiscountView_Item1});
			}

			if (comboDiscountTypeByExpense.Items.Count == 0)
			{
				this.comboDiscountTypeByExpense.Items.AddRange(new object[] {Properties.Resources.DiscountType_Item, Properties.Resources.DiscountType_Item1, Properties.Resources.DiscountType_Item2, Properties.Resources.DiscountType_Item3, Properties.Resources.DiscountType_Item4});
			}
			if (comboDiscountViewByExpense.Items.Count == 0)
			{
				this.comboDiscountViewByExpense.Items.AddRange(new object[] {Properties.Resources.DiscountView_Item, Properties.Resources.DiscountView_Item1});
			}

			if (comboDiscountTypeByPhone.Items.Count == 0)
			{
				this.comboDiscountTypeByPhone.Items.AddRange(new object[] {Properties.Resources.DiscountType_Item, Properties.Resources.DiscountType_Item1, Properties.Resources.DiscountType_Item2, Properties.Resources.DiscountType_Item3, Properties.Resources.DiscountType_Item4});
			}
			if (comboDiscountViewByPhone.Items.Count == 0)
			{
				this.comboDiscountViewByPhone.Items.AddRange(new object[] {Properties.Resources.DiscountView_Item, Properties.Resources.DiscountView_Item1});
			}

			if (comboDiscountTypeByServiceRequest.Items.Count == 0)
			{
				this.comboDiscountTypeByServiceRequest.Items.AddRange(new object[] {Properties.Resources.DiscountType_Item, Properties.Resources.DiscountType_Item1, Properties.Resources.DiscountType_Item2, Properties.Resources.DiscountType_Item3, Properties.Resources.DiscountType_Item4});
			}
			if (comboDiscountViewByServiceRequest.Items.Count == 0)
			{
				this.comboDiscountViewByServiceRequest.Items.AddRange(new object[] {Properties.Resources.DiscountView_Item, Properties.Resources.DiscountView_Item1});
			}
            
			base.PreInitialize();
		}

		
		/// <summary>
		/// The order matters. Recurrence text is filled before UpdateAssistantRecurrences reads it,
		/// and the percentage scaling runs last, just before _isLoaded becomes true.
		/// </summary>
		protected override void PostInitialize()
		{
			// Sets the button Tags and the recurrence text for non-template projects before
			// anything reads them.
			ConfigRecurrence();

			// ApplyVAT is copied into the checkbox only when the column is not null. A null leaves
			// the checkbox as it is.
			if (DataSource["ApplyVAT"] != DBNull.Value)
			{
				this.checkApplyVAT.Checked = (bool)DataSource["ApplyVAT"];
			}

			// When service requests are disabled, only the controls are hidden. OnSaving still
			// writes DiscountByServiceRequest.
			if (!App.Session.EnabledServiceRequest.Value)
			{
				labelByServiceRequest.Visible = false;
				labelCurByServiceRequest.Visible = false;
				comboDiscountTypeByServiceRequest.Visible = false;
				comboDiscountViewByServiceRequest.Visible = false;
				numericDiscountTotalByServiceRequest.Visible = false;
			}
			
			base.PostInitialize();
			
			UpdateAssistantRecurrences();

			// The view combos use index 0 for a percentage: the row stores a fraction and the
			// editor shows it times 100, so 0.15 is shown as 15. This runs after
			// base.PostInitialize and while _isLoaded is still false, so the view and type
			// handlers do not reset the values to 0 during loading.
			if  (comboDiscountViewByTime.SelectedIndex == 0) 
			{
				numericDiscountTotalByTime.Value = (decimal)numericDiscountTotalByTime.Value * 100;
			}
			if  (comboDiscountViewByExpense.SelectedIndex == 0)
			{
				numericDiscountTotalByExpense.Value = (decimal)numericDiscountTotalByExpense.Value *100;
			}
			if (comboDiscountViewByPhone.SelectedIndex == 0)
			{
				numericDiscountTotalByPhone.Value = (decimal)numericDiscountTotalByPhone.Value *100;
			}
			if (comboDiscountViewByServiceRequest.SelectedIndex == 0)
			{
				numericDiscountTotalByServiceRequest.Value = (decimal)numericDiscountTotalByServiceRequest.Value *100;
			}

			// From here on, a change of discount type or view clears the value in its editor.
			_isLoaded=true;
		}
		/// <summary>
		/// The division is done in decimal, so a displayed 12.5 becomes exactly 0.125 with no
		/// floating-point rounding.
		/// </summary>
		protected override void OnSaving(CancelEventArgs e)
		{
			if (comboDiscountViewByTime.SelectedIndex == 0) 
			{				
				// Only percentage values are divided back to a fraction (15 becomes 0.15); amounts
				// are written as typed. The four columns are assigned before base.OnSaving is
				// called.
				DataSource["DiscountByTime"] = (decimal)numericDiscountTotalByTime.Value / 100;
			}
			if (comboDiscountViewByExpense.SelectedIndex == 0) 
			{
				DataSource["DiscountByExpense"] = (decimal)numericDiscountTotalByExpense.Value / 100;
			}
			if (comboDiscountViewByPhone.SelectedIndex == 0) 
			{
				DataSource["DiscountByPhone"] = (decimal)numericDiscountTotalByPhone.Value / 100;
			}
			if (comboDiscountViewByServiceRequest.SelectedIndex == 0) 
			{
				DataSource["DiscountByServiceRequest"] = (decimal)numericDiscountTotalByServiceRequest.Value / 100;
			}
			
			base.OnSaving(e);
		}

		#region Recurrence
		/// <summary>
		/// Opens the recurrence dialog for the clicked button's document type. Then it inserts,
		/// updates or deletes the schedule, depending on the dialog result and on whether the
		/// project column already holds an ID. The using block disposes the dialog after every
		/// outcome, and any exception is shown through App.ShowError instead of leaving the
		/// handler.
		/// </summary>
		private void DoRecurrenceCommand(object sender, EventArgs e)
		{
			try
			{
				using (AssistantRecurrenceDialog dlg = new AssistantRecurrenceDialog())
				{
					// The button Tag holds the document type. ConfigRecurrence sets it, and only
					// for documents that are not project templates.
					ButtonEx btn = (ButtonEx)sender;
					AssistantDocumentType type = (AssistantDocumentType)btn.Tag;
					string columnName = GetColumnByDocType(type);

					// This is set before a stored pattern is loaded, so the dialog's default
					// pattern also carries the right type.
					dlg.RecurrencePattern.DocumentType = type;
					
					object pattern = DataSource[columnName];
					
					// With no stored pattern, the dialog keeps its default pattern and delete
					// stays disabled. A loaded pattern replaces the default, so DocumentType is
					// set again inside LoadRecurrence, and ColumnName is set below on whichever
					// pattern is in use.
					if (pattern != DBNull.Value)
					{
						dlg.RecurrencePattern = LoadRecurrence(type, (int)pattern);
						dlg.EnableDelete = true;
					}
					
					dlg.RecurrencePattern.ColumnName = columnName;
					// The button caption is appended to the dialog title, so each of the three
					// dialogs is labeled by its button.
					dlg.Text += " (" + btn.Text + ")";

					// OK saves and Abort deletes. Any other result changes no data.
					DialogResult dlgResult = dlg.ShowDialog(this);

					if (dlgResult == DialogResult.OK)
					{
						// An existing ID in the column means update. Otherwise insert, which also
						// stores the new ID in the column.
						if (DataSource[columnName] != DBNull.Value)
						{
							UpdateRecurrence(dlg.RecurrencePattern);
						}
						else
						{
							SaveRecurrence(dlg.RecurrencePattern);
						}
					}

					// Abort is the dialog's delete result. It removes the record and clears the
					// project column.
					if (dlgResult == DialogResult.Abort)
					{
						DeleteRecurrence(dlg.RecurrencePattern);
					}

					// The text is refreshed after every outcome, including Cancel.
					SetStringToRecurrenceTextBox(type);
					UpdateAssistantRecurrences();
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Asks the database for the next payment date of one document type and puts it in that
		/// type's calendar. The type is sent as a class name string and the project as its ID.
		/// Errors are shown through App.ShowError.
		/// </summary>
		private void NextPaymentDate(object sender, EventArgs e)
		{
			try
			{
				AssistantDocumentType type = (AssistantDocumentType)((ButtonEx)sender).Tag;
				CalendarCombo calendarCombo = GetCalendarComboByDocType(type);
				string className = String.Empty;

				// An unknown type leaves className empty, and the command still runs with it.
				switch (type)
				{
					case AssistantDocumentType.Calculation :
						className = "Pjm5.Calculation";
						break;
					case AssistantDocumentType.Statement :
						className = "Pjm5.Statement";
						break;
					case AssistantDocumentType.Invoice :
						className = "Pjm5.Invoice";
						break;
				}

				// Each call opens its own connection. The using blocks dispose the command and the
				// connection even when ExecuteScalar throws.
				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cn.Open();

					using (AdfCommand cmd = App.DataManager.GetCommand("pjm6ProjectNextPaymentDateGet"))
					{
						cmd.Connection = cn;
						cmd.Parameters["@ProjectID"].Value = Convert.ToInt32(DataSource["ID"]);
						cmd.Parameters["@ClassName"].Value = className;

						// With no date in the calendar, the @Date parameter is left unset.
						if (!calendarCombo.IsNullDate)
						{
							cmd.Parameters["@Date"].Value = calendarCombo.Value;
						}

						object val = cmd.ExecuteScalar();
						// Only a DateTime result changes the calendar. A null result leaves the
						// current date unchanged.
						if (val is DateTime)
						{
							calendarCombo.Value = (DateTime)val;
						}
					}

					cn.Close();
				}

				// The recurrence text is reloaded as well, which opens a second connection when a
				// pattern ID is stored.
				SetStringToRecurrenceTextBox(type);
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}


		private void SetDirty(object sender, EventArgs e)
		{
			this.Dirty = true;
		}

		/// <summary>
		/// Maps a document type to its project column. DoRecurrenceCommand, UpdateRecurrence and
		/// SetStringToRecurrenceTextBox use the result.
		/// </summary>
		private string GetColumnByDocType(AssistantDocumentType type)
		{
			switch (type)
			{
				case AssistantDocumentType.Calculation : 
					return CalculationColumnName;

				case AssistantDocumentType.Statement :
					return StatementColumnName;

				case AssistantDocumentType.Invoice :
					return InvoiceColumnName;
			}
			// Unknown document types give an empty column name.
			return string.Empty;
		}

		/// <summary>
		/// Only NextPaymentDate uses this, with the type taken from the clicked button's Tag.
		/// </summary>
		private CalendarCombo GetCalendarComboByDocType(AssistantDocumentType type)
		{
			switch (type)
			{
				case AssistantDocumentType.Calculation : 
					return calendarCalculationNextPaymentDate;
				case AssistantDocumentType.Statement :
					return calendarStatementNextPaymentDate;
				case AssistantDocumentType.Invoice :
					return calendarInvoiceNextPaymentDate;
			}
			// Unknown document types give null.
			return null;
		}

		/// <summary>
		/// Reads one recurrence record by ID over a fresh connection and copies its columns into a
		/// new pattern. Integer columns are unboxed as int before the enum casts, so each of them
		/// must come back as an int or the cast throws. DoRecurrenceCommand and
		/// SetStringToRecurrenceTextBox both rely on this method.
		/// </summary>
		private AssistantRecurrencePattern LoadRecurrence(AssistantDocumentType type, int id)
		{
			AssistantRecurrencePattern pattern = new AssistantRecurrencePattern();

			using (AdfConnection cn = App.Session.CreateConnection())
			{
				cn.Open();

				using (AdfCommand cmd = App.DataManager.GetCommand("pjm6AssistantRecurrenceGet"))
				{
					cmd.Connection = cn;
					cmd.Parameters["@ID"].Value = id;

					DataTable dt = new DataTable();
					AdfDataAdapter da = new AdfDataAdapter(cmd);
					// Fill loads every returned row, but only the first one is read.
					da.Fill(dt);

					// When no row is found, the new pattern is returned with its default values,
					// and IsNew is not set.
					if (dt.Rows.Count > 0)
					{
						pattern.IsNew = false;
						DataRow row = dt.Rows[0];

						pattern.DocumentType = type;
						pattern.RecurrenceType = (AssistantRecurrenceType)(int)row["RecurrenceType"];
						pattern.PatternDayTransferRule = (DayTransferRule)(int)row["DayTransferRule"];
						// StartDate is cast directly, so a null start date would throw here.
						pattern.PatternStartDate = (DateTime)row["StartDate"];

						// A missing end date means no end date. Occurrences is -1 when no count is
						// stored, and it is always -1 when an end date exists.
						if (row["EndDate"] == DBNull.Value)
						{
							pattern.NoEndData = true;
							pattern.Occurrences = (row["Occurrences"] == DBNull.Value) ? -1 : (int)row["Occurrences"];
						}
						else
						{
							pattern.NoEndData = false;
							pattern.PatternEndDate = (DateTime)row["EndDate"];
							pattern.Occurrences = -1;
						}

						pattern.Interval = (int)row["Interval"];
						pattern.DayOfWeekMask = (DayOfWeekMask)(int)row["DayOfWeekMask"];
						pattern.Instance = (int)row["Instance"];
						pattern.MonthOfYear = (Month)(int)row["MonthOfYear"];
						pattern.DayOfMonth = (int)row["DayOfMonth"];
					}
				}
				cn.Close();
			}
			return pattern;
		}


		/// <summary>
		/// Inserts a new recurrence record for this project and stores its ID in the project column
		/// named by the pattern. It sets the same schedule parameters as UpdateRecurrence, plus the
		/// project ID and the document type.
		/// </summary>
		private void SaveRecurrence(AssistantRecurrencePattern pattern)
		{
			using (AdfConnection cn = App.Session.CreateConnection())
			{
				cn.Open();

				using (AdfCommand cmd = App.DataManager.GetCommand("pjm6AssistantRecurrenceInsert"))
				{
					cmd.Connection = cn;
					cmd.Parameters["@ProjectID"].Value = Convert.ToInt32(DataSource["ID"]);
					cmd.Parameters["@DocumentType"].Value = (int)pattern.DocumentType ;
					cmd.Parameters["@StartDate"].Value = pattern.PatternStartDate;

					// This mirrors LoadRecurrence: the count is sent only when there is no end
					// date and Occurrences is 0 or more. With -1, neither the end date nor the
					// count parameter is set.
					if (pattern.NoEndData)
					{
						if (pattern.Occurrences >=0)
						{
							cmd.Parameters["@Occurrences"].Value = pattern.Occurrences;
						}
					}
					else
					{
						cmd.Parameters["@EndDate"].Value = pattern.PatternEndDate;
					}

					// Convert.ToInt32 on the enum gives its underlying number, which is the same
					// value as the (int) casts on the lines below.
					cmd.Parameters["@RecurrenceType"].Value = Convert.ToInt32(pattern.RecurrenceType);
					cmd.Parameters["@Interval"].Value = pattern.Interval;
					cmd.Parameters["@DayOfWeekMask"].Value = (int)pattern.DayOfWeekMask;
					cmd.Parameters["@Instance"].Value = pattern.Instance;
					cmd.Parameters["@MonthOfYear"].Value = (int)pattern.MonthOfYear;
					cmd.Parameters["@DayOfMonth"].Value = pattern.DayOfMonth;
					cmd.Parameters["@DayTransferRule"].Value = (int)pattern.PatternDayTransferRule;

					// The scalar result is the new recurrence ID. It is written into the project
					// column, and Dirty is raised so that the reference is saved with the project.
					int recurrenceID = Convert.ToInt32(cmd.ExecuteScalar());

					DataSource[(string)pattern.ColumnName] = recurrenceID;
				}
			}
			
			this.Dirty = true;
		}

		/// <summary>
		/// The column named by pattern.ColumnName must hold an ID when this is called, because
		/// Convert.ToInt32 throws on DBNull. DoRecurrenceCommand calls it only for an Abort result.
		/// </summary>
		private void DeleteRecurrence(AssistantRecurrencePattern pattern)
		{
			// The ID is read before the column is cleared, because the delete command still needs
			// it.
			int id = Convert.ToInt32(DataSource[(string)pattern.ColumnName]);
			DataSource[(string)pattern.ColumnName] = DBNull.Value;

			using (AdfConnection cn = App.Session.CreateConnection())
			{
				cn.Open();

				using (AdfCommand cmd = App.DataManager.GetCommand("pjm6AssistantRecurrenceDelete"))
				{
					cmd.Connection = cn;
					cmd.Parameters["@ID"].Value = id;
					cmd.Parameters["@ProjectID"].Value = Convert.ToInt32(DataSource["ID"]);
					cmd.Parameters["@DocumentType"].Value = (int)pattern.DocumentType ;

					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Rewrites the schedule of the existing record whose ID is in the first row of the Project
		/// table. Neither the document type nor the project is sent, so only the schedule fields
		/// change.
		/// </summary>
		private void UpdateRecurrence(AssistantRecurrencePattern pattern)
		{
			using (AdfConnection cn = App.Session.CreateConnection())
			{
				string colName = GetColumnByDocType(pattern.DocumentType);

				cn.Open();

				using (AdfCommand cmd = App.DataManager.GetCommand("pjm6AssistantRecurrenceUpdate"))
				{
					cmd.Connection = cn;
					// The ID is read from the first row of the Project table through the pattern's
					// ColumnName.
					cmd.Parameters["@ID"].Value = Convert.ToInt32(DataSource.DataSet.Tables["Project"].Rows[0][(string)pattern.ColumnName]);
					cmd.Parameters["@StartDate"].Value = pattern.PatternStartDate;

					// This follows the same end rule as SaveRecurrence: an end date, or a count of
					// 0 or more, or neither when Occurrences is -1.
					if (pattern.NoEndData)
					{
						if (pattern.Occurrences >= 0)
						{
							cmd.Parameters["@Occurrences"].Value = pattern.Occurrences;
						}
					}
					else
					{
						cmd.Parameters["@EndDate"].Value = pattern.PatternEndDate;
					}

					cmd.Parameters["@RecurrenceType"].Value = Convert.ToInt32(pattern.RecurrenceType);
					cmd.Parameters["@Interval"].Value = pattern.Interval;
					cmd.Parameters["@DayOfWeekMask"].Value = (int)pattern.DayOfWeekMask;
					cmd.Parameters["@Instance"].Value = pattern.Instance;
					cmd.Parameters["@MonthOfYear"].Value = (int)pattern.MonthOfYear;
					cmd.Parameters["@DayOfMonth"].Value = pattern.DayOfMonth;
					cmd.Parameters["@DayTransferRule"].Value = (int)pattern.PatternDayTransferRule;
					
					cmd.ExecuteNonQuery();

				}

			}
			// Marks the page dirty after the database update, as SaveRecurrence does.
			this.Dirty = true;
		}

		/// <summary>
		/// Shows the stored pattern of one document type in its read-only text box, using the text
		/// from the pattern's ToString.
		/// </summary>
		private void SetStringToRecurrenceTextBox(AssistantDocumentType type)
		{
			string columnName = GetColumnByDocType(type);
			object pattern = DataSource[columnName];
			TextBoxEx tbx = new TextBoxEx(); 	

			switch (type)
			{
				case AssistantDocumentType.Calculation :
					tbx = textBoxCalculationRecurrence; 
					break;
				case AssistantDocumentType.Statement :
					tbx = textBoxStatementRecurrence;
					break;
				case AssistantDocumentType.Invoice :
					tbx = textBoxInvoiceRecurrence;
					break;
			}

			// Only an int ID loads a pattern. DBNull clears the text. Each call opens its own
			// connection.
			if (pattern is int)
			{
				AssistantRecurrencePattern rec = LoadRecurrence(type, (int)pattern);
				tbx.Text = rec.ToString();
			}
			else
			{
				tbx.Text = string.Empty;
			}
		}

		/// <summary>
		/// Called from PostInitialize. A template is detected by the class name that
		/// App.DocumentManager returns for the DataSource Guid. For other projects, each pair of
		/// buttons gets its type in Tag and each text box gets its pattern text, with one database
		/// read for each stored pattern.
		/// </summary>
		private void ConfigRecurrence()
		{
			// Project templates get no recurrence setup. Their buttons keep no Tag, and
			// UpdateAssistantRecurrences hides them.
			bool visible = (App.DocumentManager.GetClassName(this.DataSource.Guid) != "Pjm5.ProjectTemplate");

			if(visible)
			{
				this.buttonCalculationRecurrence.Tag = AssistantDocumentType.Calculation;
				this.buttonCalculationNextDate.Tag = AssistantDocumentType.Calculation;
				this.SetStringToRecurrenceTextBox(AssistantDocumentType.Calculation);

				this.buttonStatementRecurrence.Tag = AssistantDocumentType.Statement;
				this.buttonStatementNextDate.Tag = AssistantDocumentType.Statement;
				this.SetStringToRecurrenceTextBox(AssistantDocumentType.Statement);

				this.buttonInvoiceRecurrence.Tag = AssistantDocumentType.Invoice;
				this.buttonInvoiceNextDate.Tag = AssistantDocumentType.Invoice;
				this.SetStringToRecurrenceTextBox(AssistantDocumentType.Invoice);
			}
		}

		#endregion

		/// <summary>
		/// Shows or hides the recurrence, next-date and numeric code controls with the same
		/// template test as ConfigRecurrence. It runs after loading and after each recurrence
		/// dialog, so a new or deleted pattern enables or disables its next-date button. For
		/// example, when only an invoice pattern is stored, only the invoice next-date button is
		/// enabled.
		/// </summary>
		private void UpdateAssistantRecurrences()
		{
		
			bool visible = (App.DocumentManager.GetClassName(this.DataSource.Guid) != "Pjm5.ProjectTemplate");
		
			this.separator2.Visible = visible;
			this.buttonCalculationRecurrence.Visible = visible;
			this.buttonStatementRecurrence.Visible = visible;
			this.buttonInvoiceRecurrence.Visible = visible;
			this.textBoxCalculationRecurrence.Visible = visible;
			this.textBoxStatementRecurrence.Visible = visible;
			this.textBoxInvoiceRecurrence.Visible = visible;
			this.calendarCalculationNextPaymentDate.Visible = visible;
			this.calendarStatementNextPaymentDate.Visible = visible;
			this.calendarInvoiceNextPaymentDate.Visible = visible;
			// The next-date button is disabled only when the page is visible for this document and
			// it has no recurrence text. For project templates it stays enabled but hidden. This
			// relies on ConfigRecurrence having filled the text boxes first.
			this.buttonCalculationNextDate.Enabled = (string.IsNullOrEmpty(textBoxCalculationRecurrence.Text) && visible) ? false : true;
			this.buttonStatementNextDate.Enabled = (string.IsNullOrEmpty(textBoxStatementRecurrence.Text) && visible) ? false : true;
			this.buttonInvoiceNextDate.Enabled = (string.IsNullOrEmpty(textBoxInvoiceRecurrence.Text) && visible) ? false : true;
			this.buttonCalculationNextDate.Visible = visible;
			this.buttonStatementNextDate.Visible = visible;
			this.buttonInvoiceNextDate.Visible = visible;
			this._labelNumericCode.Visible = visible;
			this._textBoxExNumericCode.Visible = visible;
		}

		

		#region Event Handlers
		/// <summary>
		/// Shared by the four type combos. The sender picks the matching view combo and editor, and
		/// any other sender falls to the service request pair. Index 0 locks both controls, indexes
		/// 1 and 2 unlock both, and indexes 3 and 4 force the amount view. Any other index, such as
		/// -1, leaves the access as it is. Dirty is set on every call, including calls made while
		/// loading.
		/// </summary>
		private void comboBoxDiscountType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBoxEx cbo = sender as ComboBoxEx;
			ComboBoxEx comboDiscountView;
			NumericEditEx numericDiscountTotal;

			if (sender == this.comboDiscountTypeByTime)
			{
				comboDiscountView = this.comboDiscountViewByTime;
				numericDiscountTotal = this.numericDiscountTotalByTime;
			}
			else if (sender == this.comboDiscountTypeByExpense)
			{
				comboDiscountView = this.comboDiscountViewByExpense;
				numericDiscountTotal = this.numericDiscountTotalByExpense;
			}
			else if (sender == this.comboDiscountTypeByPhone)
			{
				comboDiscountView = this.comboDiscountViewByPhone;
				numericDiscountTotal = this.numericDiscountTotalByPhone;
			}
			else
			{
				comboDiscountView = this.comboDiscountViewByServiceRequest;
				numericDiscountTotal = this.numericDiscountTotalByServiceRequest;
			}
			
			// Example: type 3 on the phone row sets the phone view to amount, locks the view,
			// leaves the value editable, and zeroes the value once loading is done.
			if (cbo.SelectedIndex == 0) 
			{
				comboDiscountView.ReadOnly = true;
				numericDiscountTotal.ReadOnly = true;
			}
			else if ((cbo.SelectedIndex == 1) || (cbo.SelectedIndex ==2)) 
			{
				comboDiscountView.ReadOnly = false;
				numericDiscountTotal.ReadOnly = false;

			}
			else if ((cbo.SelectedIndex == 3) || (cbo.SelectedIndex ==4)) 
			{
				// Types 3 and 4 force the view to amount and lock it. Changing the index also runs
				// comboBoxDiscountView_SelectedIndexChanged, which sets the currency label.
				comboDiscountView.SelectedIndex = 1;
				comboDiscountView.ReadOnly = true;
				numericDiscountTotal.ReadOnly = false;
			}

			// A type change clears the value only after loading, so values read from the record
			// are kept when the combos are first filled.
			if(_isLoaded) 
			{
				numericDiscountTotal.Value = 0;
			}
			this.Dirty = true;
		}

		/// <summary>
		/// Shared by the four view combos. The sender picks the matching editor and unit label, and
		/// any other sender falls to the service request pair. Dirty is set on every call,
		/// including calls made while loading.
		/// </summary>
		private void comboBoxDiscountView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBoxEx cbo = sender as ComboBoxEx;
			NumericEditEx numericDiscountTotal;
			Label	label;
			
			if (sender == this.comboDiscountViewByTime)
			{
				numericDiscountTotal = this.numericDiscountTotalByTime;
				label = this.labelCurByTime;
			}
			else if (sender == this.comboDiscountViewByExpense)
			{
				numericDiscountTotal = this.numericDiscountTotalByExpense;
				label = this.labelCurByExpense;
			}
			else if (sender == this.comboDiscountViewByPhone)
			{
				numericDiscountTotal = this.numericDiscountTotalByPhone;
				label = this.labelCurByPhone;
			}
			else
			{
				numericDiscountTotal = this.numericDiscountTotalByServiceRequest;
				label = this.labelCurByServiceRequest;
			}

			// A value in one unit means nothing in the other, so switching between percentage and
			// amount clears it, but only after loading.
			if(_isLoaded==true) 
			{
				numericDiscountTotal.Value = 0;
			}
			if (cbo.SelectedIndex == 0) 
			{
				label.Text = "%";
				// A percentage is shown with up to two decimals, so 12.345 is shown as 12.35.
				numericDiscountTotal.FormatString = "0.##";
			}
			else 
			{
				// The currency is read from the record's CurrencyCode column at every change, and
				// an amount clears the format string.
				label.Text = DataSource["CurrencyCode"].ToString();
				numericDiscountTotal.FormatString = ""; 
			}
			this.Dirty = true;
		}

		/// <summary>
		/// Makes a typed value positive and caps it at 100 for type 1 in percentage view. A DBNull
		/// value is left alone and does not mark the page dirty.
		/// </summary>
		private void numericDiscountTotal_ValueChanged(object sender, System.EventArgs e)
		{
			if ((sender as NumericEditEx).Value != DBNull.Value)
			{
				// The handler sets Value on the same editor it listens to, so all four
				// ValueChanged handlers are detached until the end of the block to keep them from
				// running again for their own changes.
				this.UnwireEvents();
								
				ComboBoxEx comboDiscountView,comboDiscountType;
				(sender as NumericEditEx).Value = Math.Abs((decimal)(sender as NumericEditEx).Value);
				NumericEditEx numericDiscountTotal = sender as NumericEditEx;
				
				if (sender == this.numericDiscountTotalByTime)
				{
					comboDiscountView = this.comboDiscountViewByTime;
					comboDiscountType = this.comboDiscountTypeByTime;
				}
				else if (sender == this.numericDiscountTotalByExpense)
				{
					comboDiscountView = this.comboDiscountViewByExpense;
					comboDiscountType = this.comboDiscountTypeByExpense;
				}
				else if (sender == this.numericDiscountTotalByPhone)
				{
					comboDiscountView = this.comboDiscountViewByPhone;
					comboDiscountType = this.comboDiscountTypeByPhone;
				}
				else
				{
					comboDiscountView = this.comboDiscountViewByServiceRequest;
					comboDiscountType = this.comboDiscountTypeByServiceRequest;
				}
				// Type index 1 with a percentage view is capped at 100, so 150 becomes 100. Other
				// types and amount views are not capped.
				if(comboDiscountType.SelectedIndex == 1 && comboDiscountView.SelectedIndex ==0 && (decimal)numericDiscountTotal.Value> 100)
				{
					numericDiscountTotal.Value = 100;
				}
				this.Dirty = true;
				// Wires all handlers again, including the base ones that UnwireEvents removed.
				this.WireEvents();
			}
		}
		
		#endregion Event Handlers
		#region Wire and Unwire Event Handlers

		/// <summary>
		/// The ValueChanged handlers are attached here rather than in the designer, so UnwireEvents
		/// can suspend them together with the base handlers.
		/// </summary>
		protected override void WireEvents()
		{
			numericDiscountTotalByTime.ValueChanged += new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByExpense.ValueChanged += new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByPhone.ValueChanged += new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByServiceRequest.ValueChanged += new EventHandler(numericDiscountTotal_ValueChanged);

			base.WireEvents();
		}

		/// <summary>
		/// Removing with a new delegate works because delegates compare equal when their target and
		/// method match, so these lines detach the handlers added in WireEvents.
		/// </summary>
		protected override void UnwireEvents()
		{
			numericDiscountTotalByTime.ValueChanged -= new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByExpense.ValueChanged -= new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByPhone.ValueChanged -= new EventHandler(numericDiscountTotal_ValueChanged);
			numericDiscountTotalByServiceRequest.ValueChanged -= new EventHandler(numericDiscountTotal_ValueChanged);

			base.UnwireEvents();
		}

		#endregion
		#region Designer Code

		private void checkBoxEx1_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Disposes the component container only when disposing is true, then passes the call to
		/// the base class for the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out every control in a grid of seven columns and twenty-one rows, loads texts and
		/// sizes from resources, and hooks up the click and combo handlers. Controls find their row
		/// by key, not by field name: rowDefinition1 has the key rowTot, which
		/// checkGroupCalculationLines and checkShowReportActivityTypes use. The numeric editors'
		/// ValueChanged events are not hooked here but in WireEvents, and the constructor overrides
		/// the margins set here for labelName and, at 120 DPI, for textComments.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Billing));
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition24 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition21 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionSettingsSeparator = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionVAT = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionCalculationSettings = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition26 = new Garrotro.Adf.UI.RowDefinition();
            this.rowExportCalculateSettings = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition25 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionShowRates = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition16 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition20 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDiscountSeparator = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDiscountByTime = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDiscountByExpense = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDiscountByPhone = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDiscountByServiceRequest = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition18 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition23 = new Garrotro.Adf.UI.RowDefinition();
			this.separator4 = new Garrotro.Adf.UI.Separator();
			this.checkApplyVAT = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkRatesWithVAT = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkGroupCalculationLines = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkShowRates = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.buttonCalculationRecurrence = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonStatementRecurrence = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonInvoiceRecurrence = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.textBoxCalculationRecurrence = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.textBoxStatementRecurrence = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.textBoxInvoiceRecurrence = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.calendarCalculationNextPaymentDate = new Garrotro.Adf.UI.CalendarCombo();
			this.calendarStatementNextPaymentDate = new Garrotro.Adf.UI.CalendarCombo();
			this.calendarInvoiceNextPaymentDate = new Garrotro.Adf.UI.CalendarCombo();
			this.buttonCalculationNextDate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonStatementNextDate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonInvoiceNextDate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.checkShowReportActivityTypes = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.comboBoxGroupAdvCalc = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this._labelGroupingAdvancedCalculations = new System.Windows.Forms.Label();
			this._labelNumericCode = new System.Windows.Forms.Label();
			this._textBoxExNumericCode = new Garrotro.Adf.UI.DocumentNumberBox();
			this.separator5 = new Garrotro.Adf.UI.Separator();
			this.labelByTime = new System.Windows.Forms.Label();
			this.comboDiscountTypeByTime = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelByExpense = new System.Windows.Forms.Label();
			this.comboDiscountTypeByExpense = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelByPhone = new System.Windows.Forms.Label();
			this.comboDiscountTypeByPhone = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelByServiceRequest = new System.Windows.Forms.Label();
			this.comboDiscountTypeByServiceRequest = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelDiscountView = new System.Windows.Forms.Label();
			this.comboDiscountViewByTime = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.comboDiscountViewByExpense = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.comboDiscountViewByPhone = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.comboDiscountViewByServiceRequest = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.numericDiscountTotalByTime = new Garrotro.Adf.UI.NumericEditEx();
			this.numericDiscountTotalByExpense = new Garrotro.Adf.UI.NumericEditEx();
			this.numericDiscountTotalByPhone = new Garrotro.Adf.UI.NumericEditEx();
			this.numericDiscountTotalByServiceRequest = new Garrotro.Adf.UI.NumericEditEx();
			this.labelCurByTime = new System.Windows.Forms.Label();
			this.labelCurByExpense = new System.Windows.Forms.Label();
			this.labelCurByPhone = new System.Windows.Forms.Label();
			this.labelCurByServiceRequest = new System.Windows.Forms.Label();
			this.separatorExportCalculateSettings = new Garrotro.Adf.UI.Separator();
			this.checkGroupByProjects = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorExportCalculateSettings)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
			resources.ApplyResources(this.labelName, "labelName");
			this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
			this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
			this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition24");
			this.gridLayoutManager1.SetStretch(this.labelName, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition18");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Full);
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 5);
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition24");
			this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
			resources.ApplyResources(this.listContacts, "listContacts");
			this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
			resources.ApplyResources(this.listCategories, "listCategories");
			this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Fill);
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
            this.rowDefinition24,
            this.rowDefinition21,
            this.rowDefinitionSettingsSeparator,
            this.rowDefinitionVAT,
            this.rowDefinitionCalculationSettings,
            this.rowDefinition26,
            this.rowExportCalculateSettings,
            this.rowDefinition25,
            this.rowDefinition1,
            this.rowDefinitionShowRates,
            this.rowDefinition10,
            this.rowDefinition16,
            this.rowDefinition20,
            this.rowDefinition13,
            this.rowDefinitionDiscountSeparator,
            this.rowDefinitionDiscountByTime,
            this.rowDefinitionDiscountByExpense,
            this.rowDefinitionDiscountByPhone,
            this.rowDefinitionDiscountByServiceRequest,
            this.rowDefinition18,
            this.rowDefinition23});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition5
			// 
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// rowDefinition24
			// 
			this.rowDefinition24.Key = "rowDefinition24";
			// 
			// rowDefinition21
			// 
			this.rowDefinition21.Key = "rowDefinition21";
			// 
			// rowDefinitionSettingsSeparator
			// 
			this.rowDefinitionSettingsSeparator.Key = "rowDefinitionSettingsSeparator";
			// 
			// rowDefinitionVAT
			// 
			this.rowDefinitionVAT.Key = "rowDefinitionVAT";
			// 
			// rowDefinitionCalculationSettings
			// 
			this.rowDefinitionCalculationSettings.Key = "rowDefinitionCalculationSettings";
			// 
			// rowDefinition26
			// 
			this.rowDefinition26.Key = "rowDefinition26";
			// 
			// rowExportCalculateSettings
			// 
			this.rowExportCalculateSettings.Key = "rowExportCalculateSettings";
			// 
			// rowDefinition25
			// 
			this.rowDefinition25.Key = "rowDefinition25";
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowTot";
			// 
			// rowDefinitionShowRates
			// 
			this.rowDefinitionShowRates.Key = "rowDefinitionShowRates";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// rowDefinition16
			// 
			this.rowDefinition16.Key = "rowDefinition16";
			// 
			// rowDefinition20
			// 
			this.rowDefinition20.Key = "rowDefinition20";
			// 
			// rowDefinition13
			// 
			this.rowDefinition13.Key = "rowDefinition13";
			// 
			// rowDefinitionDiscountSeparator
			// 
			this.rowDefinitionDiscountSeparator.Key = "rowDefinitionDiscountSeparator";
			// 
			// rowDefinitionDiscountByTime
			// 
			this.rowDefinitionDiscountByTime.Key = "rowDefinitionDiscountByTime";
			// 
			// rowDefinitionDiscountByExpense
			// 
			this.rowDefinitionDiscountByExpense.Key = "rowDefinitionDiscountByExpense";
			// 
			// rowDefinitionDiscountByPhone
			// 
			this.rowDefinitionDiscountByPhone.Key = "rowDefinitionDiscountByPhone";
			// 
			// rowDefinitionDiscountByServiceRequest
			// 
			this.rowDefinitionDiscountByServiceRequest.Key = "rowDefinitionDiscountByServiceRequest";
			// 
			// rowDefinition18
			// 
			this.rowDefinition18.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition18.Key = "rowDefinition18";
			// 
			// rowDefinition23
			// 
			this.rowDefinition23.Key = "rowDefinition23";
			// 
			// separator4
			// 
			this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator4, 7);
			resources.ApplyResources(this.separator4, "separator4");
			this.gridLayoutManager1.SetMargin(this.separator4, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.separator4.Name = "separator4";
			this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinitionSettingsSeparator");
			this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// checkApplyVAT
			// 
			this.gridLayoutManager1.SetAlignment(this.checkApplyVAT, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkApplyVAT, "checkApplyVAT");
			this.checkApplyVAT.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkApplyVAT, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.checkApplyVAT, 2);
			this.gridLayoutManager1.SetMargin(this.checkApplyVAT, new Garrotro.Adf.UI.Thickness(5, 4, 2, 2));
			this.checkApplyVAT.Name = "checkApplyVAT";
			this.gridLayoutManager1.SetRowKey(this.checkApplyVAT, "rowDefinitionVAT");
			// 
			// checkRatesWithVAT
			// 
			this.gridLayoutManager1.SetAlignment(this.checkRatesWithVAT, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkRatesWithVAT, "checkRatesWithVAT");
			this.checkRatesWithVAT.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkRatesWithVAT, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.checkRatesWithVAT, 3);
			this.gridLayoutManager1.SetMargin(this.checkRatesWithVAT, new Garrotro.Adf.UI.Thickness(5, 4, 2, 2));
			this.checkRatesWithVAT.Name = "checkRatesWithVAT";
			this.gridLayoutManager1.SetRowKey(this.checkRatesWithVAT, "rowDefinitionCalculationSettings");
			// 
			// checkGroupCalculationLines
			// 
			this.gridLayoutManager1.SetAlignment(this.checkGroupCalculationLines, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkGroupCalculationLines, "checkGroupCalculationLines");
			this.checkGroupCalculationLines.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkGroupCalculationLines, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.checkGroupCalculationLines, 3);
			this.gridLayoutManager1.SetMargin(this.checkGroupCalculationLines, new Garrotro.Adf.UI.Thickness(5, 4, 2, 2));
			this.checkGroupCalculationLines.Name = "checkGroupCalculationLines";
			this.gridLayoutManager1.SetRowKey(this.checkGroupCalculationLines, "rowTot");
			// 
			// checkShowRates
			// 
			this.gridLayoutManager1.SetAlignment(this.checkShowRates, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkShowRates, "checkShowRates");
			this.checkShowRates.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkShowRates, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.checkShowRates, 3);
			this.gridLayoutManager1.SetMargin(this.checkShowRates, new Garrotro.Adf.UI.Thickness(5, 4, 2, 2));
			this.checkShowRates.Name = "checkShowRates";
			this.gridLayoutManager1.SetRowKey(this.checkShowRates, "rowDefinitionShowRates");
			// 
			// separator2
			// 
			this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator2, 7);
			resources.ApplyResources(this.separator2, "separator2");
			this.gridLayoutManager1.SetMargin(this.separator2, new Garrotro.Adf.UI.Thickness(0, 4, 0, 2));
			this.separator2.Name = "separator2";
			this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// buttonCalculationRecurrence
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCalculationRecurrence, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCalculationRecurrence, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonCalculationRecurrence, 2);
			resources.ApplyResources(this.buttonCalculationRecurrence, "buttonCalculationRecurrence");
			this.buttonCalculationRecurrence.Name = "buttonCalculationRecurrence";
			this.gridLayoutManager1.SetRowKey(this.buttonCalculationRecurrence, "rowDefinition16");
			this.gridLayoutManager1.SetStretch(this.buttonCalculationRecurrence, Garrotro.Adf.UI.Stretch.Fill);
			this.buttonCalculationRecurrence.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.buttonCalculationRecurrence.Click += new System.EventHandler(this.DoRecurrenceCommand);
			this.buttonCalculationRecurrence.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.recurrenceImage;
			// 
			// buttonStatementRecurrence
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonStatementRecurrence, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonStatementRecurrence, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonStatementRecurrence, 2);
			resources.ApplyResources(this.buttonStatementRecurrence, "buttonStatementRecurrence");
			this.buttonStatementRecurrence.Name = "buttonStatementRecurrence";
			this.gridLayoutManager1.SetRowKey(this.buttonStatementRecurrence, "rowDefinition20");
			this.gridLayoutManager1.SetStretch(this.buttonStatementRecurrence, Garrotro.Adf.UI.Stretch.Fill);
			this.buttonStatementRecurrence.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.buttonStatementRecurrence.Click += new System.EventHandler(this.DoRecurrenceCommand);
			this.buttonStatementRecurrence.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.recurrenceImage;
			// 
			// buttonInvoiceRecurrence
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonInvoiceRecurrence, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonInvoiceRecurrence, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonInvoiceRecurrence, 2);
			resources.ApplyResources(this.buttonInvoiceRecurrence, "buttonInvoiceRecurrence");
			this.buttonInvoiceRecurrence.Name = "buttonInvoiceRecurrence";
			this.gridLayoutManager1.SetRowKey(this.buttonInvoiceRecurrence, "rowDefinition13");
			this.gridLayoutManager1.SetStretch(this.buttonInvoiceRecurrence, Garrotro.Adf.UI.Stretch.Fill);
			this.buttonInvoiceRecurrence.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.buttonInvoiceRecurrence.Click += new System.EventHandler(this.DoRecurrenceCommand);
			this.buttonInvoiceRecurrence.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.recurrenceImage;
			// 
			// textBoxCalculationRecurrence
			// 
			this.gridLayoutManager1.SetColumnSpan(this.textBoxCalculationRecurrence, 3);
			resources.ApplyResources(this.textBoxCalculationRecurrence, "textBoxCalculationRecurrence");
			this.textBoxCalculationRecurrence.Name = "textBoxCalculationRecurrence";
			this.textBoxCalculationRecurrence.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textBoxCalculationRecurrence, "rowDefinition16");
			this.textBoxCalculationRecurrence.MinimumSize = new System.Drawing.Size(0, 21);
			// 
			// textBoxStatementRecurrence
			// 
			this.gridLayoutManager1.SetColumnSpan(this.textBoxStatementRecurrence, 3);
			resources.ApplyResources(this.textBoxStatementRecurrence, "textBoxStatementRecurrence");
			this.textBoxStatementRecurrence.Name = "textBoxStatementRecurrence";
			this.textBoxStatementRecurrence.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textBoxStatementRecurrence, "rowDefinition20");
			this.textBoxStatementRecurrence.MinimumSize = new System.Drawing.Size(0, 21);
			// 
			// textBoxInvoiceRecurrence
			// 
			this.gridLayoutManager1.SetColumnSpan(this.textBoxInvoiceRecurrence, 3);
			resources.ApplyResources(this.textBoxInvoiceRecurrence, "textBoxInvoiceRecurrence");
			this.textBoxInvoiceRecurrence.Name = "textBoxInvoiceRecurrence";
			this.textBoxInvoiceRecurrence.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textBoxInvoiceRecurrence, "rowDefinition13");
			this.textBoxInvoiceRecurrence.MinimumSize = new System.Drawing.Size(0, 21);
			// 
			// calendarCalculationNextPaymentDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarCalculationNextPaymentDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarCalculationNextPaymentDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarCalculationNextPaymentDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarCalculationNextPaymentDate.DropDownCalendar.Font")));
			this.calendarCalculationNextPaymentDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarCalculationNextPaymentDate.DropDownCalendar.HeaderFont")));
			this.calendarCalculationNextPaymentDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
			this.calendarCalculationNextPaymentDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarCalculationNextPaymentDate, "calendarCalculationNextPaymentDate");
			this.gridLayoutManager1.SetMargin(this.calendarCalculationNextPaymentDate, new Garrotro.Adf.UI.Thickness(76, 2, 2, 2));
            this.calendarCalculationNextPaymentDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarCalculationNextPaymentDate.Name = "calendarCalculationNextPaymentDate";
			this.calendarCalculationNextPaymentDate.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarCalculationNextPaymentDate, "rowDefinition16");
			this.calendarCalculationNextPaymentDate.ShowNullButton = true;
			this.calendarCalculationNextPaymentDate.Value = new System.DateTime(2005, 2, 15, 0, 0, 0, 0);
			// 
			// calendarStatementNextPaymentDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarStatementNextPaymentDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarStatementNextPaymentDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStatementNextPaymentDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStatementNextPaymentDate.DropDownCalendar.Font")));
			this.calendarStatementNextPaymentDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStatementNextPaymentDate.DropDownCalendar.HeaderFont")));
			this.calendarStatementNextPaymentDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
			this.calendarStatementNextPaymentDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarStatementNextPaymentDate, "calendarStatementNextPaymentDate");
			this.gridLayoutManager1.SetMargin(this.calendarStatementNextPaymentDate, new Garrotro.Adf.UI.Thickness(76, 2, 2, 2));
            this.calendarStatementNextPaymentDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarStatementNextPaymentDate.Name = "calendarStatementNextPaymentDate";
			this.calendarStatementNextPaymentDate.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarStatementNextPaymentDate, "rowDefinition20");
			this.calendarStatementNextPaymentDate.ShowNullButton = true;
			this.calendarStatementNextPaymentDate.Value = new System.DateTime(2005, 2, 15, 0, 0, 0, 0);
			// 
			// calendarInvoiceNextPaymentDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarInvoiceNextPaymentDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarInvoiceNextPaymentDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarInvoiceNextPaymentDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarInvoiceNextPaymentDate.DropDownCalendar.Font")));
			this.calendarInvoiceNextPaymentDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarInvoiceNextPaymentDate.DropDownCalendar.HeaderFont")));
			this.calendarInvoiceNextPaymentDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
			this.calendarInvoiceNextPaymentDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarInvoiceNextPaymentDate, "calendarInvoiceNextPaymentDate");
			this.gridLayoutManager1.SetMargin(this.calendarInvoiceNextPaymentDate, new Garrotro.Adf.UI.Thickness(76, 2, 2, 2));
            this.calendarInvoiceNextPaymentDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarInvoiceNextPaymentDate.Name = "calendarInvoiceNextPaymentDate";
			this.calendarInvoiceNextPaymentDate.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarInvoiceNextPaymentDate, "rowDefinition13");
			this.calendarInvoiceNextPaymentDate.ShowNullButton = true;
			this.calendarInvoiceNextPaymentDate.Value = new System.DateTime(2005, 2, 15, 0, 0, 0, 0);
			// 
			// buttonCalculationNextDate
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCalculationNextDate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonCalculationNextDate, "buttonCalculationNextDate");
			this.gridLayoutManager1.SetMargin(this.buttonCalculationNextDate, new Garrotro.Adf.UI.Thickness(186, 2, 2, 2));
			this.buttonCalculationNextDate.Name = "buttonCalculationNextDate";
			this.gridLayoutManager1.SetRowKey(this.buttonCalculationNextDate, "rowDefinition16");
			this.buttonCalculationNextDate.Click += new System.EventHandler(this.NextPaymentDate);
			this.buttonCalculationNextDate.Image = global::Garrotro.ProjectMate.UI.Properties.Resources._00539;
			// 
			// buttonStatementNextDate
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonStatementNextDate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonStatementNextDate, "buttonStatementNextDate");
			this.gridLayoutManager1.SetMargin(this.buttonStatementNextDate, new Garrotro.Adf.UI.Thickness(186, 2, 2, 2));
			this.buttonStatementNextDate.Name = "buttonStatementNextDate";
			this.gridLayoutManager1.SetRowKey(this.buttonStatementNextDate, "rowDefinition20");
			this.buttonStatementNextDate.Click += new System.EventHandler(this.NextPaymentDate);
			this.buttonStatementNextDate.Image = global::Garrotro.ProjectMate.UI.Properties.Resources._00539;
			// 
			// buttonInvoiceNextDate
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonInvoiceNextDate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonInvoiceNextDate, "buttonInvoiceNextDate");
			this.gridLayoutManager1.SetMargin(this.buttonInvoiceNextDate, new Garrotro.Adf.UI.Thickness(186, 2, 2, 2));
			this.buttonInvoiceNextDate.Name = "buttonInvoiceNextDate";
			this.gridLayoutManager1.SetRowKey(this.buttonInvoiceNextDate, "rowDefinition13");
			this.buttonInvoiceNextDate.Click += new System.EventHandler(this.NextPaymentDate);
			this.buttonInvoiceNextDate.Image = global::Garrotro.ProjectMate.UI.Properties.Resources._00539;
			// 
			// checkShowReportActivityTypes
			// 
			this.gridLayoutManager1.SetAlignment(this.checkShowReportActivityTypes, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkShowReportActivityTypes, "checkShowReportActivityTypes");
			this.checkShowReportActivityTypes.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkShowReportActivityTypes, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.checkShowReportActivityTypes, 4);
			this.checkShowReportActivityTypes.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridLayoutManager1.SetMargin(this.checkShowReportActivityTypes, new Garrotro.Adf.UI.Thickness(198, 4, 2, 2));
			this.checkShowReportActivityTypes.Name = "checkShowReportActivityTypes";
			this.gridLayoutManager1.SetRowKey(this.checkShowReportActivityTypes, "rowTot");
			// 
			// comboBoxGroupAdvCalc
			// 
			this.gridLayoutManager1.SetAlignment(this.comboBoxGroupAdvCalc, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboBoxGroupAdvCalc, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.comboBoxGroupAdvCalc, 2);
			this.comboBoxGroupAdvCalc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGroupAdvCalc.DropDownWidth = 179;
			resources.ApplyResources(this.comboBoxGroupAdvCalc, "comboBoxGroupAdvCalc");
			this.gridLayoutManager1.SetMargin(this.comboBoxGroupAdvCalc, new Garrotro.Adf.UI.Thickness(129, 4, 2, 2));
			this.comboBoxGroupAdvCalc.Name = "comboBoxGroupAdvCalc";
			this.gridLayoutManager1.SetRowKey(this.comboBoxGroupAdvCalc, "rowDefinition25");
			this.comboBoxGroupAdvCalc.SelectedText = null;
			// 
			// _labelGroupingAdvancedCalculations
			// 
			this.gridLayoutManager1.SetAlignment(this._labelGroupingAdvancedCalculations, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this._labelGroupingAdvancedCalculations, "_labelGroupingAdvancedCalculations");
			this._labelGroupingAdvancedCalculations.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this._labelGroupingAdvancedCalculations, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this._labelGroupingAdvancedCalculations, 3);
			this._labelGroupingAdvancedCalculations.Name = "_labelGroupingAdvancedCalculations";
			this.gridLayoutManager1.SetRowKey(this._labelGroupingAdvancedCalculations, "rowDefinition25");
			// 
			// _labelNumericCode
			// 
			this.gridLayoutManager1.SetAlignment(this._labelNumericCode, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this._labelNumericCode, "_labelNumericCode");
			this.gridLayoutManager1.SetColumnKey(this._labelNumericCode, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this._labelNumericCode, 2);
			this._labelNumericCode.Name = "_labelNumericCode";
			this.gridLayoutManager1.SetRowKey(this._labelNumericCode, "rowDefinition26");
			// 
			// _textBoxExNumericCode
			// 
			this.gridLayoutManager1.SetAlignment(this._textBoxExNumericCode, System.Drawing.ContentAlignment.MiddleLeft);
			this._textBoxExNumericCode.BackColor = System.Drawing.Color.Transparent;
			this._textBoxExNumericCode.Clickable = true;
			this.gridLayoutManager1.SetColumnKey(this._textBoxExNumericCode, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this._textBoxExNumericCode, 2);
			resources.ApplyResources(this._textBoxExNumericCode, "_textBoxExNumericCode");
			this.gridLayoutManager1.SetMargin(this._textBoxExNumericCode, new Garrotro.Adf.UI.Thickness(129, 4, 2, 2));
			this._textBoxExNumericCode.Name = "_textBoxExNumericCode";
			this.gridLayoutManager1.SetRowKey(this._textBoxExNumericCode, "rowDefinition26");
			// 
			// separator5
			// 
			this.gridLayoutManager1.SetAlignment(this.separator5, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator5, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator5, 7);
			resources.ApplyResources(this.separator5, "separator5");
			this.gridLayoutManager1.SetMargin(this.separator5, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.separator5.Name = "separator5";
			this.gridLayoutManager1.SetRowKey(this.separator5, "rowDefinitionDiscountSeparator");
			this.gridLayoutManager1.SetStretch(this.separator5, Garrotro.Adf.UI.Stretch.Full);
			// 
			// labelByTime
			// 
			this.gridLayoutManager1.SetAlignment(this.labelByTime, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelByTime, "labelByTime");
			this.gridLayoutManager1.SetColumnKey(this.labelByTime, "columnDefinition1");
			this.labelByTime.Name = "labelByTime";
			this.gridLayoutManager1.SetRowKey(this.labelByTime, "rowDefinitionDiscountByTime");
			this.gridLayoutManager1.SetStretch(this.labelByTime, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// comboDiscountTypeByTime
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountTypeByTime, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboDiscountTypeByTime, "columnDefinition3");
			this.comboDiscountTypeByTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountTypeByTime.DropDownWidth = 137;
			resources.ApplyResources(this.comboDiscountTypeByTime, "comboDiscountTypeByTime");
			this.comboDiscountTypeByTime.Name = "comboDiscountTypeByTime";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountTypeByTime, "rowDefinitionDiscountByTime");
			this.comboDiscountTypeByTime.SelectedText = null;
			this.comboDiscountTypeByTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountType_SelectedIndexChanged);
			// 
			// labelByExpense
			// 
			this.gridLayoutManager1.SetAlignment(this.labelByExpense, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelByExpense, "labelByExpense");
			this.gridLayoutManager1.SetColumnKey(this.labelByExpense, "columnDefinition1");
			this.labelByExpense.Name = "labelByExpense";
			this.gridLayoutManager1.SetRowKey(this.labelByExpense, "rowDefinitionDiscountByExpense");
			this.gridLayoutManager1.SetStretch(this.labelByExpense, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// comboDiscountTypeByExpense
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountTypeByExpense, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboDiscountTypeByExpense, "columnDefinition3");
			this.comboDiscountTypeByExpense.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountTypeByExpense.DropDownWidth = 137;
			resources.ApplyResources(this.comboDiscountTypeByExpense, "comboDiscountTypeByExpense");
			this.comboDiscountTypeByExpense.Name = "comboDiscountTypeByExpense";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountTypeByExpense, "rowDefinitionDiscountByExpense");
			this.comboDiscountTypeByExpense.SelectedText = null;
			this.comboDiscountTypeByExpense.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountType_SelectedIndexChanged);
			// 
			// labelByPhone
			// 
			this.gridLayoutManager1.SetAlignment(this.labelByPhone, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelByPhone, "labelByPhone");
			this.gridLayoutManager1.SetColumnKey(this.labelByPhone, "columnDefinition1");
			this.labelByPhone.Name = "labelByPhone";
			this.gridLayoutManager1.SetRowKey(this.labelByPhone, "rowDefinitionDiscountByPhone");
			this.gridLayoutManager1.SetStretch(this.labelByPhone, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// comboDiscountTypeByPhone
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountTypeByPhone, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboDiscountTypeByPhone, "columnDefinition3");
			this.comboDiscountTypeByPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountTypeByPhone.DropDownWidth = 137;
			resources.ApplyResources(this.comboDiscountTypeByPhone, "comboDiscountTypeByPhone");
			this.comboDiscountTypeByPhone.Name = "comboDiscountTypeByPhone";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountTypeByPhone, "rowDefinitionDiscountByPhone");
			this.comboDiscountTypeByPhone.SelectedText = null;
			this.comboDiscountTypeByPhone.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountType_SelectedIndexChanged);
			// 
			// labelByServiceRequest
			// 
			this.gridLayoutManager1.SetAlignment(this.labelByServiceRequest, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelByServiceRequest, "labelByServiceRequest");
			this.gridLayoutManager1.SetColumnKey(this.labelByServiceRequest, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.labelByServiceRequest, 2);
			this.labelByServiceRequest.Name = "labelByServiceRequest";
			this.gridLayoutManager1.SetRowKey(this.labelByServiceRequest, "rowDefinitionDiscountByServiceRequest");
			this.gridLayoutManager1.SetStretch(this.labelByServiceRequest, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// comboDiscountTypeByServiceRequest
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountTypeByServiceRequest, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboDiscountTypeByServiceRequest, "columnDefinition3");
			this.comboDiscountTypeByServiceRequest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountTypeByServiceRequest.DropDownWidth = 137;
			resources.ApplyResources(this.comboDiscountTypeByServiceRequest, "comboDiscountTypeByServiceRequest");
			this.comboDiscountTypeByServiceRequest.Name = "comboDiscountTypeByServiceRequest";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountTypeByServiceRequest, "rowDefinitionDiscountByServiceRequest");
			this.comboDiscountTypeByServiceRequest.SelectedText = null;
			this.comboDiscountTypeByServiceRequest.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountType_SelectedIndexChanged);
			// 
			// labelDiscountView
			// 
			this.gridLayoutManager1.SetAlignment(this.labelDiscountView, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelDiscountView, "labelDiscountView");
			this.labelDiscountView.Name = "labelDiscountView";
			this.gridLayoutManager1.SetRowKey(this.labelDiscountView, "rowDefinitionDiscountByTime");
			this.gridLayoutManager1.SetStretch(this.labelDiscountView, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// comboDiscountViewByTime
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountViewByTime, System.Drawing.ContentAlignment.MiddleLeft);
			this.comboDiscountViewByTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountViewByTime.DropDownWidth = 92;
			resources.ApplyResources(this.comboDiscountViewByTime, "comboDiscountViewByTime");
			this.comboDiscountViewByTime.Name = "comboDiscountViewByTime";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountViewByTime, "rowDefinitionDiscountByTime");
			this.comboDiscountViewByTime.SelectedText = null;
			this.comboDiscountViewByTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountView_SelectedIndexChanged);
			// 
			// comboDiscountViewByExpense
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountViewByExpense, System.Drawing.ContentAlignment.MiddleLeft);
			this.comboDiscountViewByExpense.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountViewByExpense.DropDownWidth = 92;
			resources.ApplyResources(this.comboDiscountViewByExpense, "comboDiscountViewByExpense");
			this.comboDiscountViewByExpense.Name = "comboDiscountViewByExpense";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountViewByExpense, "rowDefinitionDiscountByExpense");
			this.comboDiscountViewByExpense.SelectedText = null;
			this.comboDiscountViewByExpense.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountView_SelectedIndexChanged);
			// 
			// comboDiscountViewByPhone
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountViewByPhone, System.Drawing.ContentAlignment.MiddleLeft);
			this.comboDiscountViewByPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountViewByPhone.DropDownWidth = 92;
			resources.ApplyResources(this.comboDiscountViewByPhone, "comboDiscountViewByPhone");
			this.comboDiscountViewByPhone.Name = "comboDiscountViewByPhone";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountViewByPhone, "rowDefinitionDiscountByPhone");
			this.comboDiscountViewByPhone.SelectedText = null;
			this.comboDiscountViewByPhone.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountView_SelectedIndexChanged);
			// 
			// comboDiscountViewByServiceRequest
			// 
			this.gridLayoutManager1.SetAlignment(this.comboDiscountViewByServiceRequest, System.Drawing.ContentAlignment.MiddleLeft);
			this.comboDiscountViewByServiceRequest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDiscountViewByServiceRequest.DropDownWidth = 92;
			resources.ApplyResources(this.comboDiscountViewByServiceRequest, "comboDiscountViewByServiceRequest");
			this.comboDiscountViewByServiceRequest.Name = "comboDiscountViewByServiceRequest";
			this.gridLayoutManager1.SetRowKey(this.comboDiscountViewByServiceRequest, "rowDefinitionDiscountByServiceRequest");
			this.comboDiscountViewByServiceRequest.SelectedText = null;
			this.comboDiscountViewByServiceRequest.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountView_SelectedIndexChanged);
			// 
			// numericDiscountTotalByTime
			// 
			this.gridLayoutManager1.SetAlignment(this.numericDiscountTotalByTime, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericDiscountTotalByTime.AllowNegative = true;
			this.numericDiscountTotalByTime.IsNull = false;
			resources.ApplyResources(this.numericDiscountTotalByTime, "numericDiscountTotalByTime");
			this.numericDiscountTotalByTime.Name = "numericDiscountTotalByTime";
			this.numericDiscountTotalByTime.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDefaultValue;
			this.gridLayoutManager1.SetRowKey(this.numericDiscountTotalByTime, "rowDefinitionDiscountByTime");
			// 
			// numericDiscountTotalByExpense
			// 
			this.gridLayoutManager1.SetAlignment(this.numericDiscountTotalByExpense, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericDiscountTotalByExpense.AllowNegative = true;
			this.numericDiscountTotalByExpense.IsNull = false;
			resources.ApplyResources(this.numericDiscountTotalByExpense, "numericDiscountTotalByExpense");
			this.numericDiscountTotalByExpense.Name = "numericDiscountTotalByExpense";
			this.numericDiscountTotalByExpense.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDefaultValue;
			this.gridLayoutManager1.SetRowKey(this.numericDiscountTotalByExpense, "rowDefinitionDiscountByExpense");
			// 
			// numericDiscountTotalByPhone
			// 
			this.gridLayoutManager1.SetAlignment(this.numericDiscountTotalByPhone, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericDiscountTotalByPhone.AllowNegative = true;
			this.numericDiscountTotalByPhone.IsNull = false;
			resources.ApplyResources(this.numericDiscountTotalByPhone, "numericDiscountTotalByPhone");
			this.numericDiscountTotalByPhone.Name = "numericDiscountTotalByPhone";
			this.numericDiscountTotalByPhone.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDefaultValue;
			this.gridLayoutManager1.SetRowKey(this.numericDiscountTotalByPhone, "rowDefinitionDiscountByPhone");
			// 
			// numericDiscountTotalByServiceRequest
			// 
			this.gridLayoutManager1.SetAlignment(this.numericDiscountTotalByServiceRequest, System.Drawing.ContentAlignment.MiddleLeft);
			this.numericDiscountTotalByServiceRequest.AllowNegative = true;
			this.numericDiscountTotalByServiceRequest.IsNull = false;
			resources.ApplyResources(this.numericDiscountTotalByServiceRequest, "numericDiscountTotalByServiceRequest");
			this.numericDiscountTotalByServiceRequest.Name = "numericDiscountTotalByServiceRequest";
			this.numericDiscountTotalByServiceRequest.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDefaultValue;
			this.gridLayoutManager1.SetRowKey(this.numericDiscountTotalByServiceRequest, "rowDefinitionDiscountByServiceRequest");
			// 
			// labelCurByTime
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCurByTime, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCurByTime, "labelCurByTime");
			this.gridLayoutManager1.SetMargin(this.labelCurByTime, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
			this.labelCurByTime.Name = "labelCurByTime";
			this.gridLayoutManager1.SetRowKey(this.labelCurByTime, "rowDefinitionDiscountByTime");
			// 
			// labelCurByExpense
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCurByExpense, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCurByExpense, "labelCurByExpense");
			this.gridLayoutManager1.SetMargin(this.labelCurByExpense, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
			this.labelCurByExpense.Name = "labelCurByExpense";
			this.gridLayoutManager1.SetRowKey(this.labelCurByExpense, "rowDefinitionDiscountByExpense");
			// 
			// labelCurByPhone
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCurByPhone, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCurByPhone, "labelCurByPhone");
			this.gridLayoutManager1.SetMargin(this.labelCurByPhone, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
			this.labelCurByPhone.Name = "labelCurByPhone";
			this.gridLayoutManager1.SetRowKey(this.labelCurByPhone, "rowDefinitionDiscountByPhone");
			// 
			// labelCurByServiceRequest
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCurByServiceRequest, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCurByServiceRequest, "labelCurByServiceRequest");
			this.gridLayoutManager1.SetMargin(this.labelCurByServiceRequest, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
			this.labelCurByServiceRequest.Name = "labelCurByServiceRequest";
			this.gridLayoutManager1.SetRowKey(this.labelCurByServiceRequest, "rowDefinitionDiscountByServiceRequest");
			// 
			// separatorExportCalculateSettings
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorExportCalculateSettings, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorExportCalculateSettings, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorExportCalculateSettings, 7);
			resources.ApplyResources(this.separatorExportCalculateSettings, "separatorExportCalculateSettings");
			this.gridLayoutManager1.SetMargin(this.separatorExportCalculateSettings, new Garrotro.Adf.UI.Thickness(0, 4, 0, 2));
			this.separatorExportCalculateSettings.Name = "separatorExportCalculateSettings";
			this.gridLayoutManager1.SetRowKey(this.separatorExportCalculateSettings, "rowExportCalculateSettings");
			this.gridLayoutManager1.SetStretch(this.separatorExportCalculateSettings, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// checkGroupByProjects
			// 
			this.gridLayoutManager1.SetAlignment(this.checkGroupByProjects, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkGroupByProjects, "checkGroupByProjects");
			this.checkGroupByProjects.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkGroupByProjects, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.checkGroupByProjects, 4);
			this.gridLayoutManager1.SetMargin(this.checkGroupByProjects, new Garrotro.Adf.UI.Thickness(198, 4, 2, 2));
			this.checkGroupByProjects.Name = "checkGroupByProjects";
			this.gridLayoutManager1.SetRowKey(this.checkGroupByProjects, "rowDefinitionShowRates");
			this.checkGroupByProjects.CheckedChanged += new System.EventHandler(this.checkBoxEx1_CheckedChanged);
			// 
			// Billing
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.checkGroupByProjects);
			this.Controls.Add(this.separatorExportCalculateSettings);
			this.Controls.Add(this.labelCurByServiceRequest);
			this.Controls.Add(this.labelCurByPhone);
			this.Controls.Add(this.labelCurByExpense);
			this.Controls.Add(this.labelCurByTime);
			this.Controls.Add(this.numericDiscountTotalByServiceRequest);
			this.Controls.Add(this.numericDiscountTotalByPhone);
			this.Controls.Add(this.numericDiscountTotalByExpense);
			this.Controls.Add(this.numericDiscountTotalByTime);
			this.Controls.Add(this.comboDiscountViewByServiceRequest);
			this.Controls.Add(this.comboDiscountViewByPhone);
			this.Controls.Add(this.comboDiscountViewByExpense);
			this.Controls.Add(this.comboDiscountViewByTime);
			this.Controls.Add(this.labelDiscountView);
			this.Controls.Add(this.comboDiscountTypeByServiceRequest);
			this.Controls.Add(this.labelByServiceRequest);
			this.Controls.Add(this.comboDiscountTypeByPhone);
			this.Controls.Add(this.labelByPhone);
			this.Controls.Add(this.comboDiscountTypeByExpense);
			this.Controls.Add(this.labelByExpense);
			this.Controls.Add(this.comboDiscountTypeByTime);
			this.Controls.Add(this.labelByTime);
			this.Controls.Add(this.separator5);
			this.Controls.Add(this._textBoxExNumericCode);
			this.Controls.Add(this.comboBoxGroupAdvCalc);
			this.Controls.Add(this._labelNumericCode);
			this.Controls.Add(this._labelGroupingAdvancedCalculations);
			this.Controls.Add(this.checkShowReportActivityTypes);
			this.Controls.Add(this.buttonInvoiceNextDate);
			this.Controls.Add(this.buttonStatementNextDate);
			this.Controls.Add(this.buttonCalculationNextDate);
			this.Controls.Add(this.calendarInvoiceNextPaymentDate);
			this.Controls.Add(this.calendarStatementNextPaymentDate);
			this.Controls.Add(this.calendarCalculationNextPaymentDate);
			this.Controls.Add(this.textBoxInvoiceRecurrence);
			this.Controls.Add(this.textBoxStatementRecurrence);
			this.Controls.Add(this.textBoxCalculationRecurrence);
			this.Controls.Add(this.buttonInvoiceRecurrence);
			this.Controls.Add(this.buttonStatementRecurrence);
			this.Controls.Add(this.buttonCalculationRecurrence);
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.checkGroupCalculationLines);
			this.Controls.Add(this.checkShowRates);
			this.Controls.Add(this.checkRatesWithVAT);
			this.Controls.Add(this.checkApplyVAT);
			this.Controls.Add(this.separator4);
			this.Name = "Billing";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.separator4, 0);
			this.Controls.SetChildIndex(this.checkApplyVAT, 0);
			this.Controls.SetChildIndex(this.checkRatesWithVAT, 0);
			this.Controls.SetChildIndex(this.checkShowRates, 0);
			this.Controls.SetChildIndex(this.checkGroupCalculationLines, 0);
			this.Controls.SetChildIndex(this.separator2, 0);
			this.Controls.SetChildIndex(this.buttonCalculationRecurrence, 0);
			this.Controls.SetChildIndex(this.buttonStatementRecurrence, 0);
			this.Controls.SetChildIndex(this.buttonInvoiceRecurrence, 0);
			this.Controls.SetChildIndex(this.textBoxCalculationRecurrence, 0);
			this.Controls.SetChildIndex(this.textBoxStatementRecurrence, 0);
			this.Controls.SetChildIndex(this.textBoxInvoiceRecurrence, 0);
			this.Controls.SetChildIndex(this.calendarCalculationNextPaymentDate, 0);
			this.Controls.SetChildIndex(this.calendarStatementNextPaymentDate, 0);
			this.Controls.SetChildIndex(this.calendarInvoiceNextPaymentDate, 0);
			this.Controls.SetChildIndex(this.buttonCalculationNextDate, 0);
			this.Controls.SetChildIndex(this.buttonStatementNextDate, 0);
			this.Controls.SetChildIndex(this.buttonInvoiceNextDate, 0);
			this.Controls.SetChildIndex(this.checkShowReportActivityTypes, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this._labelGroupingAdvancedCalculations, 0);
			this.Controls.SetChildIndex(this._labelNumericCode, 0);
			this.Controls.SetChildIndex(this.comboBoxGroupAdvCalc, 0);
			this.Controls.SetChildIndex(this._textBoxExNumericCode, 0);
			this.Controls.SetChildIndex(this.separator5, 0);
			this.Controls.SetChildIndex(this.labelByTime, 0);
			this.Controls.SetChildIndex(this.comboDiscountTypeByTime, 0);
			this.Controls.SetChildIndex(this.labelByExpense, 0);
			this.Controls.SetChildIndex(this.comboDiscountTypeByExpense, 0);
			this.Controls.SetChildIndex(this.labelByPhone, 0);
			this.Controls.SetChildIndex(this.comboDiscountTypeByPhone, 0);
			this.Controls.SetChildIndex(this.labelByServiceRequest, 0);
			this.Controls.SetChildIndex(this.comboDiscountTypeByServiceRequest, 0);
			this.Controls.SetChildIndex(this.labelDiscountView, 0);
			this.Controls.SetChildIndex(this.comboDiscountViewByTime, 0);
			this.Controls.SetChildIndex(this.comboDiscountViewByExpense, 0);
			this.Controls.SetChildIndex(this.comboDiscountViewByPhone, 0);
			this.Controls.SetChildIndex(this.comboDiscountViewByServiceRequest, 0);
			this.Controls.SetChildIndex(this.numericDiscountTotalByTime, 0);
			this.Controls.SetChildIndex(this.numericDiscountTotalByExpense, 0);
			this.Controls.SetChildIndex(this.numericDiscountTotalByPhone, 0);
			this.Controls.SetChildIndex(this.numericDiscountTotalByServiceRequest, 0);
			this.Controls.SetChildIndex(this.labelCurByTime, 0);
			this.Controls.SetChildIndex(this.labelCurByExpense, 0);
			this.Controls.SetChildIndex(this.labelCurByPhone, 0);
			this.Controls.SetChildIndex(this.labelCurByServiceRequest, 0);
			this.Controls.SetChildIndex(this.separatorExportCalculateSettings, 0);
			this.Controls.SetChildIndex(this.checkGroupByProjects, 0);
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorExportCalculateSettings)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion		
	}
}
