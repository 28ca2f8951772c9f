/*
 * Provides the dialog that creates or edits a reminder attached to a data item. On load it limits
 * the reminder types to those whose date column in DataSource holds a value. It then fills the
 * controls from the existing reminder or from the type's defaults, and only afterwards attaches
 * the change handlers. Each type shows one of two layouts: an absolute reminder time picker, or a
 * duration next to the read-only event date. Flags record whether the user has changed the date or
 * description, so a later type switch keeps those edits instead of overwriting them. OK derives
 * EventTime and NextInterval for the chosen type and passes the reminder to ReminderManager to add
 * or edit it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Garrotro.Adf.Data;
using System.Globalization;
using System.ComponentModel;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.UI.Reminder.Controls
{
    /// <summary>
    /// Represents a form that can be used to add/modify a reminder.
    /// </summary>
    public class ReminderWindow : DialogBase
    {
        /// <summary>
        /// Gets or sets a reference to a reminder.
        /// </summary>
        public Garrotro.Adf.UI.Reminder.Reminder Reminder
        {
            // Must be assigned before the form loads: ReminderWindowLoad reads its ID,
            // DocumentClass and Type, and OnOK writes the edited values back into it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a reference to a data source.
        /// </summary>
        public Adf.Data.IDataItem DataSource
        {
            // Read by column name (StartTime, DueDate, BirthDate, Class and others) to decide
            // which reminder types are offered and to supply event dates, so it must also be set
            // before load.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a user ID.
        /// </summary>
        public int UserID
        {
            get;
            set;
        }

        // Action changes by user if describes true
        private bool _changeDateByUser;
        /// <summary>
        /// When true, a change of reminder type keeps the current description text as the first
        /// entry instead of dropping it.
        /// </summary>
        private bool _changeDescriptionByUser;

        /// <summary>
        /// True when the selected type uses the absolute reminder time picker, false when it uses
        /// the duration control; taken from the IsTimeFormat column of the ReminderType combo
        /// source.
        /// </summary>
        private bool _currentIsTimeFormat;

        /// <summary>
        /// Creates an instance of the ReminderWindow class.
        /// </summary>
        public ReminderWindow()
        {
            // Must run first, because AdjustControlsPosition sets the height of rowButtons, which
            // is created here.
            InitializeComponent();
            AdjustControlsPosition();
        }

        /// <summary>
        /// Event handlers are attached only at the end, so the values set here by code do not mark
        /// the date or description as changed by the user.
        /// </summary>
        private void ReminderWindowLoad(object sender, EventArgs e)
        {
            // Init reminder types.
            dropReminderType.RowFilter = GetReminderTypeRowFilter(Reminder.DocumentClass);

            // Init current reminder's type.
            if (Reminder.ID != 0)
            {
                // The buttonDelete is visible.
                buttonDelete.Visible = true;

                // The combobox will be disabled after you select a reminder's value.
                dropReminderType.Value = Reminder.Type;
                // ValueChanged is not yet subscribed, so assigning the type here does not run
                // DropReminderTypeValueChanged.
                dropReminderType.ReadOnly = true;

                // Fill the current description.
                _changeDateByUser = true;
                // Both flags start true for an existing reminder, marking its stored date and
                // description as chosen by the user.
                _changeDescriptionByUser = true;

                _currentIsTimeFormat = Reminder.IsTimeFormat;

                if (_currentIsTimeFormat)
                    calendarReminderTime.Value = Reminder.ReminderTime;
                else
                {
                    // In interval layout the duration shows the stored interval, and the read-only
                    // calendar shows the event date taken from the data source.
                    durationReminderTime.Value = Reminder.OriginalInterval;
                    calendarDocumentEventTime.Value = GetEventTimeFromDataSource(Reminder.Type);
                }
            }
            else // Add a new reminder.
            {
                // The buttonDelete is not visible.
                buttonDelete.Visible = false;

                // Default reminder type 'Custom reminder'.
                _changeDateByUser = false;
                // With both flags false, a later change of type replaces the date and the
                // descriptions with that type's defaults.
                _changeDescriptionByUser = false;

                // Init default reminder type.
                dropReminderType.Value = "UR";

                var resReminder = App.ComboDataSources["ReminderType"];
                var viewReminder = resReminder.GetDataView(string.Format("[Subtype]='{0}'", dropReminderType.Value), string.Empty);
                // Indexes the first matching row, so the ReminderType source is expected to hold a
                // row whose Subtype is UR.
                _currentIsTimeFormat = (bool)viewReminder[0]["IsTimeFormat"];

                // Must follow the assignment of _currentIsTimeFormat, because
                // InitializeDefaultEventTime branches on it.
                InitializeDefaultEventTime(dropReminderType.Value);
            }

            // Init all descriptions.
            InitializeDescriptions(dropReminderType.Value);

            // Format of event time (duration interval or reminder time) and init the current event time.
            InitializeEventTime();

            // Init the current description.
            if (Reminder.ID != 0)
            {
                // A negative index means the stored text is not among the type's preset
                // descriptions, so it is appended and selected.
                int desctiptionIndex = comboDescription.Items.Find(Reminder.Description);
                if (desctiptionIndex < 0)
                {
                    comboDescription.Items.Add(Reminder.Description);
                    comboDescription.SelectedIndex = comboDescription.Items.Count - 1;
                }
                else
                {
                    comboDescription.SelectedIndex = desctiptionIndex;
                }
            }

            // Add event handlers after form initialization.
            dropReminderType.ValueChanged += DropReminderTypeValueChanged;
            // Subscribing after the selection above keeps the initial description from setting
            // _changeDescriptionByUser.
            comboDescription.TextChanged += ComboDescriptionTextChanged;
        }

        /// <summary>
        /// Detaches the change handlers while it repopulates the controls, so these programmatic
        /// updates do not set the user-change flags. It reattaches them at the end; because they
        /// are removed first, nothing is subscribed twice.
        /// </summary>
        private void DropReminderTypeValueChanged(object sender, EventArgs e)
        {
            // Unsubscribe from handlers.
            calendarReminderTime.ValueChanged -= CalendarReminderTimeValueChanged;
            durationReminderTime.ValueChanged -= DurationReminderTimeValueChanged;
            comboDescription.TextChanged -= ComboDescriptionTextChanged;

            // Get reminder type.
            string subtype = dropReminderType.Value.ToString();
            // Captured before Items.Clear, because clearing the list can also reset the text.
            string oldCurrentDescription = comboDescription.Text;

            // Clear descriptions for a new reminder type.
            comboDescription.Items.Clear();
            // The kept text becomes index 0, so InitializeDescriptions later selects it rather
            // than the first preset.
            if (_changeDescriptionByUser) comboDescription.Items.Add(oldCurrentDescription);

            // Format and init event time for current reminder type.
            var resReminder = App.ComboDataSources["ReminderType"];
            var viewReminder = resReminder.GetDataView(string.Format("[Subtype]='{0}'", subtype), string.Empty);
            // Expects a ReminderType row for every subtype offered in the drop-down.
            _currentIsTimeFormat = (bool)viewReminder[0]["IsTimeFormat"];
            // Shows the layout for the new format before any default value is written into it.
            InitializeEventTime();

            // Init default event time if the user didn't change it.
            if (!_changeDateByUser) 
                InitializeDefaultEventTime(subtype);

            // Init descriptions for a new reminder type.
            InitializeDescriptions(subtype);

            // Subscribe to handlers.
            calendarReminderTime.ValueChanged += CalendarReminderTimeValueChanged;
            durationReminderTime.ValueChanged += DurationReminderTimeValueChanged;
            comboDescription.TextChanged += ComboDescriptionTextChanged;
        }

        /// <summary>
        /// Fires when the OK button is clicked.
        /// </summary>
        protected override void OnOK()
        {
            // Setting the selected type.
            Reminder.Type = dropReminderType.Value.ToString();
            
            // Setting the description.
            Reminder.Description = comboDescription.Text;
            
            //Get Notification time.
            if (_currentIsTimeFormat)
            {
                // Chooses how the event time and interval are derived for the time-format layout.
                switch (Reminder.Type)
                {
                    case "UR":
                        // For UR the picked time is the event itself, and GetEventInterval returns
                        // 0 for this type.
                        Reminder.EventTime = (DateTime)calendarReminderTime.Value;
                        Reminder.NextInterval = GetEventInterval(Reminder.Type, (DateTime)calendarReminderTime.Value);
                        break;
                    case "CB":
                        Reminder.EventTime = (DateTime)DataSource["BirthDate"];
                        // OriginalInterval is the number of minutes from the picked time to the
                        // raw BirthDate value; the subtraction does not use the next birthday.
                        Reminder.OriginalInterval = (int)(Reminder.EventTime - (DateTime)calendarReminderTime.Value).TotalMinutes;
                        Reminder.NextInterval = Reminder.OriginalInterval;
                        break;
                    default:
                        Reminder.EventTime = GetEventTimeFromDataSource(Reminder.Type);
                        // NextInterval is the number of minutes from the picked time to midnight
                        // of the event day in the data source.
                        Reminder.NextInterval = GetEventInterval(Reminder.Type, (DateTime)calendarReminderTime.Value);
                        break;
               }
            }
            else
            {
                Reminder.EventTime = GetEventTimeFromDataSource(dropReminderType.Value.ToString());
                // The cast expects the duration control to hold an int number of minutes.
                Reminder.NextInterval = (int)durationReminderTime.Value;
            }
            
            // If Reminder with ID exists, this Edit otherwise Add.
            if (Reminder.ID != 0)
            {
                // A nonzero ID means the reminder already exists, so it is edited; otherwise it is
                // added.
                ReminderManager.ReminderEdit(Reminder);
            }
            else
            {
                ReminderManager.ReminderAdd(Reminder);
            }
        }

        private void CalendarReminderTimeValueChanged(object sender, EventArgs e)
        {
            // Reached only through user edits, because DropReminderTypeValueChanged detaches this
            // handler while it sets values itself.
            _changeDateByUser = true;
        }

        private void DurationReminderTimeValueChanged(object sender, EventArgs e)
        {
            _changeDateByUser = true;
        }

        private void ComboDescriptionTextChanged(object sender, EventArgs e)
        {
            _changeDescriptionByUser = true;
        }

        #region Init Event Time

        // Get RowFilter for the reminder combobox.
        private string GetReminderTypeRowFilter(short documentClass)
        {
            // Get Row Filter for a document class.
            dropReminderType.RowFilter = String.Format("[Class] is null OR [Class]={0}", documentClass);
            
            // The RowFilter above is applied first so that dropReminderType.Items lists only the
            // types for this class, and those are the types checked below. The caller assigns the
            // returned string to RowFilter again.
            string subtype = string.Empty;
            bool flag = true;
            
            // Checks if there is date/time need for type of notification.
            foreach (NamedObject dropdown in dropReminderType.Items)
            {
                bool flagType = GetReminderStateForDocument(dropdown.Value.ToString());
                if (!flagType)
                {
                    // Each excluded type adds a clause. For example, with class 5 and no values
                    // for TD and VA, the result is "([Class] is null OR [Class]=5) AND [Subtype]
                    // <> 'TD' AND [Subtype] <> 'VA'", with the trailing AND removed below.
                    subtype += String.Format("[Subtype] <> '{0}' AND ", dropdown.Value);
                    flag = false;
                }
            }

            // Remove the logical 'and'.
            if(!flag)
                subtype = subtype.Remove(subtype.LastIndexOf("AND"), 3);
            
            // Apply filter
            if (flag)
            {
                return String.Format("[Class] is null OR [Class]={0}", documentClass);
            }
            else
            {
                return String.Format("([Class] is null OR [Class]={0}) AND {1}", documentClass, subtype);
            }
        }

        // Get bool value about a date/time need for type of notification.
        private bool GetReminderStateForDocument(string subtype)
        {
            // Returns true when the data source column that supplies this type's event date holds
            // a value. UR needs no date and is always offered; unknown subtypes are hidden.
            switch (subtype)
            {
                case "ES":
                    return (DataSource["StartTime"] != DBNull.Value);
                case "TD":
                    return (DataSource["DueDate"] != DBNull.Value);
                case "VA":
                    return (DataSource["Date"] != DBNull.Value);
                case "VP":
                    return (DataSource["DueDate"] != DBNull.Value);
                case "MD":
                    return (DataSource["ReturnDate"] != DBNull.Value);
                case "ID":
                    return (DataSource["DueDate"] != DBNull.Value);
                case "SD":
                    return (DataSource["DueDate"] != DBNull.Value);
                case "RD":
                    return (DataSource["DueTime"] != DBNull.Value);
                case "MS":
                    return (DataSource["StartTime"] != DBNull.Value);
                case "BC":
                    return (DataSource["NextCalculationDate"] != DBNull.Value);
                case "CB":
                    return (DataSource["BirthDate"] != DBNull.Value);
                case "UR":
                    return true;
                default:
                    return false;
            }
        }

        // Get value of event date/time from data source.
        private DateTime GetEventTimeFromDataSource(string subtype)
        {
            // Each case casts the column straight to DateTime, which throws for DBNull.
            // GetReminderTypeRowFilter hides the types whose column is empty. UR and unknown
            // subtypes get midnight of tomorrow.
            switch (subtype)
            {
                case "ES":
                    return (DateTime)DataSource["StartTime"];
                case "TD":
                    return (DateTime)DataSource["DueDate"];
                case "VA":
                    return (DateTime)DataSource["Date"];
                case "VP":
                    return (DateTime)DataSource["DueDate"];
                case "MD":
                    return (DateTime)DataSource["ReturnDate"];
                case "ID":
                    return (DateTime)DataSource["DueDate"];
                case "SD":
                    return (DateTime)DataSource["DueDate"];
                case "RD":
                    return (DateTime)DataSource["DueTime"];
                case "MS":
                    return (DateTime)DataSource["StartTime"];
                case "BC":
                    return (DateTime)DataSource["NextCalculationDate"];
                case "UR":
                    return DateTime.Today.AddDays(1);
                case "CB":
                    DateTime birthDay = (DateTime)DataSource["BirthDate"];
                    // The next birthday is this year's date, or next year's once it has passed.
                    // For example, if the birth date is in March and today is in May, next year's
                    // March date is returned. A birthday on 29 February falls on the 28th in a year without it.
                    DateTime recentBirthDay = birthDay.Date.AddYears(DateTime.Now.Year - birthDay.Year);
                    // DateTime.Now carries the time of day, so once midnight of the birthday
                    // itself has passed, next year's date is returned.
                    if (DateTime.Now > recentBirthDay)
                    {
                        return birthDay.Date.AddYears(DateTime.Now.Year + 1 - birthDay.Year);
                    }
                    return recentBirthDay;
                default: // NB
                    return DateTime.Today.AddDays(1);
            }
        }

        // Get Time Interval of notification.
        private int GetEventInterval(string subtype, DateTime reminderTime)
        {
            // Returns the minutes from reminderTime to midnight of the event day. For example, an
            // event due at 14:30 with a reminder at 18:00 the day before gives 360. The types in
            // the default branch take the InitialInterval setting instead.
            DateTime EventTime;
            switch (subtype)
            {
                case "TD":
                    EventTime = (DateTime)DataSource["DueDate"];
                    break;
                case "VA":
                    EventTime = (DateTime)DataSource["Date"];
                    break;
                case "VP":
                    EventTime = (DateTime)DataSource["DueDate"];
                    break;
                case "MD":
                    EventTime = (DateTime)DataSource["ReturnDate"];
                    break;
                case "BC":
                    EventTime = (DateTime)DataSource["NextCalculationDate"];
                    break;
                case "UR":
                    return 0;
                default: // ES, ID, MS, RD, SD, NB
                    var reminder = new ReminderSettingService();

                    // Filter for reminder type.
                    reminder.RowFilter = String.Format("[Subtype]='{0}'", subtype);
                    // Reads the configured InitialInterval for the subtype rather than computing
                    // it from a date.
                    return reminder["InitialInterval"];
            }
            
            // Remove time from event time.
            EventTime = new DateTime(EventTime.Year, EventTime.Month, EventTime.Day);

            // Get minutes for notification interval.
            TimeSpan duration = EventTime - reminderTime;

            // The cast truncates toward zero, and the result is negative when the reminder time
            // falls after the event day's midnight.
            return (int)duration.TotalMinutes;
        }

        // Init all descriptions.
        private void InitializeDescriptions(object subtype)
        {
            // Init description of notification for a new type of notofication.
            var resDescription = App.ComboDataSources["ReminderDescription"];
            // Keeps only the descriptions for this subtype and for either no class or the data
            // item's class. They are appended without clearing the list, so the caller decides
            // what stays.
            var viewDescription = resDescription.GetDataView(string.Format("[Subtype]='{0}' AND ([Class] is NULL OR [Class]={1})",
                                                                          subtype, DataSource["Class"]), "");
            foreach (DataRowView row in viewDescription)
            {
                comboDescription.Items.Add(row["Description"]);
            }
            // Selects the first entry, which is the user's kept text when
            // DropReminderTypeValueChanged added it.
            if (comboDescription.Items.Count > 0) comboDescription.SelectedIndex = 0;
        }

        // Format and init event time for current reminder type.
        private void InitializeEventTime()
        {
            // Format event time for current reminder type (interval or date-/timepicker).
            labelDateTime2.Visible = durationReminderTime.Visible = calendarDocumentEventTime.Visible = label1.Visible = !_currentIsTimeFormat;
            // The two layouts are shown mutually exclusively according to _currentIsTimeFormat.
            labelDateTime.Visible = calendarReminderTime.Visible = _currentIsTimeFormat;
        }

        // Init default event time for the reminder type.
        private void InitializeDefaultEventTime(object subtype)
        {
            var reminder = new ReminderSettingService();
            // Filter for reminder type.
            reminder.RowFilter = String.Format("[Subtype]='{0}'", subtype);
            // Sets the picker to the event date's midnight minus InitialInterval minutes; for
            // example, 1440 gives midnight of the day before. The picker is filled only when it
            // already holds a value.
            if (_currentIsTimeFormat)
            {
                // Init date time picker value.
                if (calendarReminderTime.Value != null && calendarReminderTime.Value != DBNull.Value)
                {
                    DateTime eventDate = GetEventTimeFromDataSource(subtype.ToString());
                    calendarReminderTime.Value = eventDate.Date.AddMinutes(-reminder["InitialInterval"]);
                }
            }
            else // Init duration event control.
            {
                // In interval layout the duration takes the default interval, and the read-only
                // calendar shows the event date.
                durationReminderTime.Value = reminder["InitialInterval"];
                calendarDocumentEventTime.Value = GetEventTimeFromDataSource(subtype.ToString());
            }
        }

        #endregion

        private void ButtonDeleteClick(object sender, EventArgs e)
        {
            try
            {
                // After deletion the result is set to None and the form closes. Critical
                // exceptions are rethrown, and others are shown while the form stays open.
                ReminderManager.ReminderDelete(this.Reminder, null);
                DialogResult = DialogResult.None;
                Close();
            }
            catch (Exception ex)
            {
                if (Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }

        private void AdjustControlsPosition()
        {
            // Sets the button row height for 96 and 120 DPI; at any other DPI the designer height
            // stays.
            if (Adf.SystemParameters.DpiX == 96)
                rowButtons.Height = new GridLength(26);
            if (Adf.SystemParameters.DpiX == 120)
                rowButtons.Height = new GridLength(29);
        }

        /// <summary>
        /// Holds the components created in InitializeComponent, including the layout manager, so
        /// Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderWindow));
            this.calendarDocumentEventTime = new Garrotro.Adf.UI.Calendar();
            this.labelType = new System.Windows.Forms.Label();
            this.labelDateTime = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.comboDescription = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.dropReminderType = new Garrotro.Adf.UI.DropDownList();
            this.calendarReminderTime = new Garrotro.Adf.UI.Calendar();
            this.labelDateTime2 = new System.Windows.Forms.Label();
            this.durationReminderTime = new Garrotro.Adf.UI.DurationControl();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowType = new Garrotro.Adf.UI.RowDefinition();
            this.rowDate = new Garrotro.Adf.UI.RowDefinition();
            this.rowInterval = new Garrotro.Adf.UI.RowDefinition();
            this.rowDescription = new Garrotro.Adf.UI.RowDefinition();
            this.rowButtons = new Garrotro.Adf.UI.RowDefinition();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonOK, "columnDefinition6");
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.gridLayoutManager1.SetMargin(this.buttonOK, new Garrotro.Adf.UI.Thickness(2, 5, 0D, 1D));
            this.gridLayoutManager1.SetRowKey(this.buttonOK, "rowButtons");
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition7");
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.gridLayoutManager1.SetMargin(this.buttonCancel, new Garrotro.Adf.UI.Thickness(2, 5, 0D, 1D));
            this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowButtons");
            // 
            // calendarDocumentEventTime
            // 
            this.calendarDocumentEventTime.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.gridLayoutManager1.SetAlignment(this.calendarDocumentEventTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarDocumentEventTime, "columnDefinition5");
            this.gridLayoutManager1.SetColumnSpan(this.calendarDocumentEventTime, 3);
            this.calendarDocumentEventTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarDocumentEventTime, "calendarDocumentEventTime");
            this.calendarDocumentEventTime.Interval = 15;
            this.calendarDocumentEventTime.Name = "calendarDocumentEventTime";
            this.calendarDocumentEventTime.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.calendarDocumentEventTime, "rowInterval");
            this.gridLayoutManager1.SetStretch(this.calendarDocumentEventTime, Garrotro.Adf.UI.Stretch.Horizontally);
            // 
            // labelType
            // 
            this.gridLayoutManager1.SetAlignment(this.labelType, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelType, "labelType");
            this.gridLayoutManager1.SetColumnKey(this.labelType, "columnDefinition2");
            this.labelType.Name = "labelType";
            this.gridLayoutManager1.SetRowKey(this.labelType, "rowType");
            // 
            // labelDateTime
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDateTime, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDateTime, "labelDateTime");
            this.gridLayoutManager1.SetColumnKey(this.labelDateTime, "columnDefinition2");
            this.labelDateTime.Name = "labelDateTime";
            this.gridLayoutManager1.SetRowKey(this.labelDateTime, "rowDate");
            // 
            // labelDescription
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDescription, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.gridLayoutManager1.SetColumnKey(this.labelDescription, "columnDefinition2");
            this.labelDescription.Name = "labelDescription";
            this.gridLayoutManager1.SetRowKey(this.labelDescription, "rowDescription");
            // 
            // comboDescription
            // 
            this.gridLayoutManager1.SetColumnKey(this.comboDescription, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.comboDescription, 5);
            this.comboDescription.DropDownWidth = 260;
            resources.ApplyResources(this.comboDescription, "comboDescription");
            this.comboDescription.MaxLength = 32767;
            this.comboDescription.Name = "comboDescription";
            this.gridLayoutManager1.SetRowKey(this.comboDescription, "rowDescription");
            this.gridLayoutManager1.SetStretch(this.comboDescription, Garrotro.Adf.UI.Stretch.Horizontally);
            // 
            // dropReminderType
            // 
            this.gridLayoutManager1.SetColumnKey(this.dropReminderType, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.dropReminderType, 5);
            this.dropReminderType.DisplayMember = "Name";
            resources.ApplyResources(this.dropReminderType, "dropReminderType");
            this.dropReminderType.ItemSource = "ReminderType";
            this.dropReminderType.Name = "dropReminderType";
            this.gridLayoutManager1.SetRowKey(this.dropReminderType, "rowType");
            this.dropReminderType.SelectedIndex = -1;
            this.dropReminderType.ShowOpenButton = false;
            this.dropReminderType.Sort = "[Class] DESC, [Name] ASC";
            this.gridLayoutManager1.SetStretch(this.dropReminderType, Garrotro.Adf.UI.Stretch.Horizontally);
            this.dropReminderType.ValueMember = "Subtype";
            // 
            // calendarReminderTime
            // 
            this.calendarReminderTime.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.gridLayoutManager1.SetColumnKey(this.calendarReminderTime, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.calendarReminderTime, 5);
            this.calendarReminderTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarReminderTime, "calendarReminderTime");
            this.calendarReminderTime.Interval = 15;
            this.calendarReminderTime.Name = "calendarReminderTime";
            this.gridLayoutManager1.SetRowKey(this.calendarReminderTime, "rowDate");
            this.gridLayoutManager1.SetStretch(this.calendarReminderTime, Garrotro.Adf.UI.Stretch.Horizontally);
            // 
            // labelDateTime2
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDateTime2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDateTime2, "labelDateTime2");
            this.gridLayoutManager1.SetColumnKey(this.labelDateTime2, "columnDefinition2");
            this.labelDateTime2.Name = "labelDateTime2";
            this.gridLayoutManager1.SetRowKey(this.labelDateTime2, "rowInterval");
            // 
            // durationReminderTime
            // 
            this.gridLayoutManager1.SetAlignment(this.durationReminderTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.durationReminderTime, "columnDefinition3");
            resources.ApplyResources(this.durationReminderTime, "durationReminderTime");
            this.durationReminderTime.Name = "durationReminderTime";
            this.gridLayoutManager1.SetRowKey(this.durationReminderTime, "rowInterval");
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.gridLayoutManager1.SetColumnKey(this.buttonDelete, "columnDefinition1");
            this.gridLayoutManager1.SetMargin(this.buttonDelete, new Garrotro.Adf.UI.Thickness(2, 5, 0D, 1D));
            this.buttonDelete.Name = "buttonDelete";
            this.gridLayoutManager1.SetRowKey(this.buttonDelete, "rowButtons");
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // pictureBox1
            // 
            this.gridLayoutManager1.SetColumnKey(this.pictureBox1, "columnDefinition1");
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.gridLayoutManager1.SetRowKey(this.pictureBox1, "rowType");
            this.gridLayoutManager1.SetRowSpan(this.pictureBox1, 4);
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition4");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowInterval");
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
            this.gridLayoutManager1.Margin = new Garrotro.Adf.UI.Thickness(12D);
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowType,
            this.rowDate,
            this.rowInterval,
            this.rowDescription,
            this.rowButtons});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            // 
            // columnDefinition2
            //
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(83D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            //
            this.columnDefinition3.Key = "columnDefinition3";
            // 
            // columnDefinition4
            //
            this.columnDefinition4.Key = "columnDefinition4";
            // 
            // columnDefinition5
            //
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition6
            //
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(81D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            //
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(81D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowType
            //
            this.rowType.Key = "rowType";
            // 
            // rowDate
            //
            this.rowDate.Key = "rowDate";
            // 
            // rowInterval
            //
            this.rowInterval.Key = "rowInterval";
            // 
            // rowDescription
            //
            this.rowDescription.Key = "rowDescription";
            // 
            // rowButtons
            //
            this.rowButtons.Key = "rowButtons";
            // 
            // ReminderWindow
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.calendarDocumentEventTime);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelDateTime);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.comboDescription);
            this.Controls.Add(this.dropReminderType);
            this.Controls.Add(this.calendarReminderTime);
            this.Controls.Add(this.labelDateTime2);
            this.Controls.Add(this.durationReminderTime);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ReminderWindow";
            this.Load += new System.EventHandler(this.ReminderWindowLoad);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.buttonDelete, 0);
            this.Controls.SetChildIndex(this.durationReminderTime, 0);
            this.Controls.SetChildIndex(this.labelDateTime2, 0);
            this.Controls.SetChildIndex(this.calendarReminderTime, 0);
            this.Controls.SetChildIndex(this.dropReminderType, 0);
            this.Controls.SetChildIndex(this.comboDescription, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.labelDateTime, 0);
            this.Controls.SetChildIndex(this.labelType, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.calendarDocumentEventTime, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelDateTime;
        private System.Windows.Forms.Label labelDescription;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboDescription;
        /// <summary>
        /// Its ValueMember is Subtype, so Value holds the subtype code that the switches in this
        /// class branch on.
        /// </summary>
        private DropDownList dropReminderType;
        private Calendar calendarReminderTime;
        private System.Windows.Forms.Label labelDateTime2;
        private DurationControl durationReminderTime;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDelete;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Read-only calendar that shows the document's event date next to the duration in interval
        /// layout.
        /// </summary>
        private Garrotro.Adf.UI.Calendar calendarDocumentEventTime;
        private System.Windows.Forms.Label label1;

        #region GridLayoutManager Classes
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition3;
        private ColumnDefinition columnDefinition4;
        private ColumnDefinition columnDefinition5;
        private ColumnDefinition columnDefinition6;
        private ColumnDefinition columnDefinition7;
        private RowDefinition rowType;
        private RowDefinition rowDate;
        private RowDefinition rowInterval;
        private RowDefinition rowDescription;
        private RowDefinition rowButtons;
        #endregion
    }
}
