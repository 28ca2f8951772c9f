/*
 * Models one work timer: its state, its text, its linked document and contact, and the time spans
 * it has run. Start, Pause and Stop append TimeEntry spans measured from the start field, then
 * change State. Each state change calls Save, and so does each raised property change once the
 * state is no longer New. Save serializes the timer through WriteXml, passes the XML and ID to a
 * stored command, turns the returned rows into document records and takes the command's @ID as the
 * timer's id. On Stopped those records may be opened, then the entries are cleared and saved
 * again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Defines supertimer.
	/// </summary>
	public class SuperTimer : IXmlSerializable
	{
		private int id;
		private string fileAs = string.Empty;
		private string comments = string.Empty;
		/// <summary>
		/// MaxValue marks that no run is open. StartTime treats it as absent, and the Stopped
		/// handling resets it to this after clearing the entries.
		/// </summary>
		private DateTime start = DateTime.MaxValue;
		private bool persistent;
		private DocumentRecord documentRecord, contact;
		private SuperTimerState state;
		private EventHandler stateChanged;
		private PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// DBNull.Value stands for no activity type. WriteXml skips it in that case and otherwise
		/// casts the value to int, so it must hold a boxed int.
		/// </summary>
		private object activityTypeId;
		private TimeEntryCollection entries;


        /// <summary>
        /// Initializes a new instance of the <see cref="SuperTimer"/> class.
        /// </summary>
		public SuperTimer() : this(0, SuperTimerState.New, string.Empty, string.Empty,
                                   null, null, false, DBNull.Value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperTimer"/> class.
        /// </summary>
        /// <param name="documentRecord">Document associated with this timer.</param>
        public SuperTimer(DocumentRecord documentRecord)
            : this(0, SuperTimerState.New, string.Empty, string.Empty,
                   documentRecord, null, false, DBNull.Value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperTimer"/> class.
        /// </summary>
        /// <param name="id">The timer id.</param>
        /// <param name="state">The timer state.</param>
        /// <param name="fileAs">File string for this timer.</param>
        /// <param name="comments">Comments.</param>
        /// <param name="documentRecord">Document record.</param>
        /// <param name="contact">Contact.</param>
        /// <param name="persistent"><b>true</b> if the timer is not saved as temporary; <b>false</b> otherwise.</param>
        /// <param name="activityTypeId">Activity type ID.</param>
        internal SuperTimer(int id, SuperTimerState state, string fileAs, string comments,
            DocumentRecord documentRecord, DocumentRecord contact, bool persistent, object activityTypeId)
		{
			// Fields are assigned directly, so constructing a timer neither saves it nor raises
			// PropertyChanged or StateChanged.
			this.fileAs = fileAs;
			this.comments = comments;
			this.id = id;
			this.state = state;
			this.documentRecord = documentRecord;
			this.contact = contact;
			this.persistent = persistent;
            this.activityTypeId = activityTypeId;
		}

        /// <summary>
        /// Gets or sets whether the timer saved as temporary.
        /// </summary>
        public bool Persistent
        {
            get { return persistent; }
            set 
            {
                // Only a real change is saved and reported; setting the same value again does
                // nothing.
                if (persistent != value)
                {
                    persistent = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Persistent"));
                }
            }
        }

        /// <summary>
        /// Gets or sets timer's activity type ID.
        /// </summary>
        public object ActivityTypeID
        {
            get { return activityTypeId; }
            set 
            {
                // Null is rejected, but DBNull.Value is accepted and restores the no-type value.
                // Equals compares boxed values, so setting the same int again raises nothing.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (!value.Equals(activityTypeId))
                {
                    activityTypeId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ActivityTypeID"));
                }
            }
        }

		/// <summary>
		/// Gets or sets evaluated value of this topic.
		/// </summary>
		public string FileAs 
		{
			get { return fileAs; }
			set
			{
				// Null is stored as the empty string, so the Length checks in Text and WriteXml
				// meet no null from this setter.
				if (value == null)
				{
					value = string.Empty;
				}

				if (fileAs != value) 
				{
					fileAs = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("FileAs"));
				}
			}
		}

		/// <summary>
		/// Gets evaluated value of this topic.
		/// </summary>
		public string Text
		{
			get
			{
				// The fallback order is the timer's own FileAs, then the linked document's FileAs,
				// then the NoSubject resource string when no document is linked.
				if (FileAs.Length == 0)
				{
					return DocumentRecord == null ? Garrotro.Adf.UI.Properties.Resources.NoSubject : 
					  DocumentRecord.FileAs;
				}
				return FileAs;
			}
		}

		/// <summary>
		/// Gets or sets topics comments.
		/// </summary>
		public string Comments 
		{
			get { return comments; }
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}

				if (comments != value) 
				{
					comments = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Comments"));
				}
			}
		}

		public int ID
		{
			get { return id; }
		}

		internal DateTime StartTime
		{
			get
			{
                // The earliest of the entry starts and the current run's start is returned. With
                // neither, the current time is returned, so each read differs.
                DateTime earliest = start;
                foreach (TimeEntry e in Entries)
                {
                    if (e.Start < earliest)
                    {
                        earliest = e.Start;
                    }
                }
                if (earliest == DateTime.MaxValue)
                {
                    return DateTime.Now;
                }
				return earliest;
			}
            // The setter only stores the field; it neither saves nor notifies.
            set { start = value; }
		}

		public DateTime EndTime
		{
			// Pauses are not counted. Entries 9:00–9:30 and 10:00–10:15 give StartTime 9:00 and
			// Duration 45 minutes, so EndTime is 9:45, not 10:15.
			get { return StartTime + Duration; }
		}

		public TimeEntryCollection Entries
		{
			get 
			{ 
				// Created on first access, so callers never receive null.
				if (entries == null)
				{
					entries = new TimeEntryCollection();
				}
				return entries; 
			}
		}

		public DocumentRecord Contact
		{
			get { return contact; }
			// There is no equality check here, so assigning the same contact still saves (outside
			// New) and raises PropertyChanged.
			set 
			{
				contact = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Contact"));
			}
		}


        public DocumentRecord DocumentRecord
		{
			get { return documentRecord; }
			// Each assignment, even of the same record, is saved and reported.
			set 
			{
				documentRecord = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DocumentRecord"));
			}
		}

        /// <summary>
        /// Asks the database function about the document's assignment, passing a null employee. The
        /// result is true only when the scalar comes back as a bool true; DBNull or any other type
        /// yields false.
        /// </summary>
        private bool ValidateDocument(DocumentRecord document)
        {
            using (AdfCommand c = new AdfCommand(
              "SELECT dbo.fnPjm5IsDocumentAssignedTo(@DocumentClass, @DocumentID, @EmployeeID)", null))
            {
                c.CommandType = CommandType.Text;
                c.Parameters.AddWithValue("@DocumentClass", document.Class);
                c.Parameters.AddWithValue("@DocumentID", document.ID);
                c.Parameters.AddWithValue("@EmployeeID", DBNull.Value);
                using (AdfConnection cn = App.Session.CreateConnection())
                {
                    c.Connection = cn;
                    cn.Open();
                    object res = c.ExecuteScalar();
                    if (res is bool)
                    {
                        return (bool)res;
                    }
                }
            }
            return false;
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Property edits on a timer in the New state are not written to the database. From any
            // other state, the save runs before subscribers are notified.
            if (State != SuperTimerState.New)
            {
                Save();
            }
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

		public SuperTimerState State
		{
			get { return state; }
			set
			{
                // Assigning the current state again runs no save and raises no event.
                if (state != value)
                {
                    state = value;
                    OnStateChanged(EventArgs.Empty);
                }
			}
		}

		public bool IsStarted
		{
			get { return State == SuperTimerState.Started; }
		}

		public bool IsPaused
		{
			get { return State == SuperTimerState.Paused; }
		}

		public bool IsStopped
		{
			get { return State == SuperTimerState.Stopped; }
		}

        public bool IsDeleted
        {
            get { return State == SuperTimerState.Deleted; }
        }

		protected virtual void OnStateChanged(EventArgs e)
		{
            // Save runs first on every state change. The records it returns are what the Stopped
            // branch counts and may open.
            DocumentRecord[] records = Save();
            if (State == SuperTimerState.Stopped)
            {
                int count = records.Length;
                if (count > 0)
                {
                    DialogResult res;
                    // A setting of 0 asks the user, 1 opens the records without asking, and any
                    // other value skips them. If the user ticks the dialog's option, the answer is
                    // stored: Yes becomes 1, No becomes 2.
                    int operation = App.Settings.SuperTimerTimeEntryOperation;
                    if (operation == 0)
                    {
                        string text;
                        // The text depends on the count: 1 uses TimeEntryCreated, 2 to 4 format
                        // TimeEntriesCreated1, and 5 or more format TimeEntriesCreated2. For
                        // example, 3 records give TimeEntriesCreated1 formatted with 3.
                        if (count == 1)
                        {
                            text = Garrotro.Adf.UI.Properties.Resources.TimeEntryCreated;
                        }
                        else if (count < 5)
                        {
                            text = string.Format(Garrotro.Adf.UI.Properties.Resources.TimeEntriesCreated1, count);
                        }
                        else
                        {
                            text = string.Format(Garrotro.Adf.UI.Properties.Resources.TimeEntriesCreated2, count);
                        }
                        MessageBoxParameters p = new MessageBoxParameters();
                        p.OptionText = Garrotro.Adf.UI.Properties.Resources.DoNotShow;
                        p.Text = text;
                        p.Buttons = MessageBoxButtons.YesNo;

                        p.Icon = MessageBoxIcon.Information;

                        res = App.ShowMessage(p);
                        if (p.Checked)
                        {
                            if (res == DialogResult.Yes)
                            {
                                App.Settings.SuperTimerTimeEntryOperation = 1;
                            }
                            else
                            {
                                App.Settings.SuperTimerTimeEntryOperation = 2;
                            }
                        }
                    }
                    else if (operation == 1)
                    {
                        res = DialogResult.Yes;
                    }
                    else
                    {
                        res = DialogResult.No;
                    }
                    if (res == DialogResult.Yes)
                    {
                        OpenTimeEntries(records);
                    }
                }
                // Whether or not records were opened, the entries and the open run are discarded
                // and saved again, so the stored timer keeps no time once stopped.
                Entries.Clear();
                start = DateTime.MaxValue;
                Save();
            }
            else if (State == SuperTimerState.Deleted)
            {
                // Persistent goes through its setter, which saves on a change because the state is
                // already Deleted. The entries are then cleared and saved once more.
                Persistent = false;
                Entries.Clear();
                Save();
            }
            // Subscribers hear of the change only after all saves. The Pjm5.TimeEntry completion
            // notice is sent for every state change, not just Stopped.
            if (stateChanged != null)
            {
                stateChanged(this, e);
            }
            App.OnDocumentOperationCompleted(null, "Pjm5.TimeEntry", Operation.New);
		}

        public event EventHandler StateChanged
        {
            add { stateChanged += value; }
            remove { stateChanged -= value; }
        }

        public void Delete()
        {
            State = SuperTimerState.Deleted;
        }

        public void Start()
        {
            // The run's start is set before State changes, because the save in OnStateChanged
            // writes that start as the open entry.
            if (state == SuperTimerState.Started)
            {
                throw new InvalidOperationException();
            }
            start = DateTime.Now;
            State = SuperTimerState.Started;
        }

        public void Pause()
        {
            // Only a running timer can pause. The run is closed into a TimeEntry before the state
            // change, so the save includes it.
            if (state != SuperTimerState.Started)
            {
                throw new InvalidOperationException();
            }
            Entries.Add(new TimeEntry(start, DateTime.Now));
            State = SuperTimerState.Paused;
        }

        public void Stop()
        {
            try
            {
                // Any exception here is shown through App.ShowError and not passed to the caller.
                // That includes the one for stopping twice and failures while saving or showing
                // messages.
                if (state == SuperTimerState.Stopped)
                {
                    throw new InvalidOperationException();
                }
                // Only a running timer adds its open run as an entry.
                if (state == SuperTimerState.Started)
                {
                    Entries.Add(new TimeEntry(start, DateTime.Now));
                }
                State = SuperTimerState.Stopped;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        public TimeSpan CurrentDuration
        {
            get
            {
                // Returns zero for a new timer and the time since the run's start while running;
                // any other state throws.
                if (state == SuperTimerState.New)
                {
                    return new TimeSpan(0);
                }
                if (state == SuperTimerState.Started)
                {
                    return DateTime.Now - start;
                }
                throw new InvalidOperationException();
            }
        }

        public TimeSpan Duration
        {
            get
            {
                // Sums the closed entries and adds the open run when started. For example, entries
                // of 30 and 15 minutes plus a run started 5 minutes ago give 50 minutes. New
                // returns zero without looking at entries.
                TimeSpan res = new TimeSpan(0);
                if (state == SuperTimerState.New)
                {
                    return res;
                }
                foreach (TimeEntry e in Entries)
                {
                    res = res + e.Duration;
                }
                if (state == SuperTimerState.Started)
                {
                    res = res + CurrentDuration;
                }
                return res;
            }
        }

        internal DocumentRecord[] Save()
        {
            // The command gets this timer's ID and its XML; each returned row becomes a
            // DocumentRecord.
            using (AdfCommand c = App.DataManager.GetCommand("adfSuperTimerSave"))
            {
                c.Parameters["@ID"].Value = ID;
                c.Parameters["@Xml"].Value = GetXml();
                using (AdfConnection cn = App.Session.CreateConnection())
                {
                    c.Connection = cn;
                    cn.Open();
                    System.Collections.ArrayList list = new System.Collections.ArrayList();
                    using (AdfDataReader r = c.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            list.Add(new DocumentRecord(r));
                        }
                    }
                    // @ID is read after the reader is disposed and then stored, so later saves and
                    // WriteXml use the id the command returned.
                    id = (int)c.Parameters["@ID"].Value;
                    DocumentRecord[] records = new DocumentRecord[list.Count];
                    list.CopyTo(records);
                    return records;
                }
            }
        }

        private string GetXml()
        {
            StringBuilder sb = new StringBuilder();
            StringWriterWithEncoding sw = new StringWriterWithEncoding(sb, Encoding.UTF8);
            XmlTextWriter xtw = new XmlTextWriter(sw);
            WriteXml(xtw);
            // Closing flushes the writers, so the builder holds the whole document before it is
            // read.
            xtw.Close();
            sw.Close();
            return sb.ToString();
        }

        private void OpenTimeEntries(DocumentRecord[] records)
        {
            foreach (DocumentRecord r in records)
            {
                App.WindowManager.Open(r, null);
            }
        }

		#region IXmlSerializable Members

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("SuperTimer");
			writer.WriteElementString("ID", XmlConvert.ToString(ID));
			writer.WriteElementString("State", XmlConvert.ToString((int)State));
			writer.WriteElementString("Persistent", XmlConvert.ToString(Persistent));
			if (FileAs.Length > 0)
			{
				writer.WriteElementString("FileAs", FileAs);
			}
            // Compared by reference with DBNull.Value; any other value is cast to int.
            if (ActivityTypeID != DBNull.Value)
            {
                writer.WriteElementString("ActivityTypeID", XmlConvert.ToString((int)ActivityTypeID));
            }
			if (Comments.Length > 0)
			{
				writer.WriteElementString("Comments", Comments);
			}
			if (DocumentRecord != null)
			{
				writer.WriteElementString("DocumentClass", XmlConvert.ToString(DocumentRecord.Class));
				writer.WriteElementString("DocumentID", XmlConvert.ToString(DocumentRecord.ID));
			}
			if (Contact != null)
			{
				writer.WriteElementString("BusinessCardClass", XmlConvert.ToString(Contact.Class));
				writer.WriteElementString("BusinessCardID", XmlConvert.ToString(Contact.ID));
			}
            // The Entries element appears when there are closed entries or a run is open.
            if (Entries.Count > 0 || State == SuperTimerState.Started)
            {
                writer.WriteStartElement("Entries");
                foreach (TimeEntry e in Entries)
                {
                    // Each entry is split at day boundaries, each part ending at 23:59:59 and the
                    // next starting at midnight. For example, 22:00 to 01:30 the next day writes
                    // 22:00–23:59:59 and 00:00–01:30. The Entry element opened before the break is
                    // closed after the loop by the final Start and End.
                    DateTime start = e.Start;
                    while (true)
                    {
                        // end is the last second of the day that start falls in.
                        DateTime end = new DateTime(start.Year, start.Month, start.Day);
                        end = end.AddDays(1).AddSeconds(-1);
                        writer.WriteStartElement("Entry");
                        if (e.End <= end)
                        {
                            break;
                        }
                        writer.WriteElementString("Start", XmlConvert.ToString(start, XmlDateTimeSerializationMode.Local));
                        writer.WriteElementString("End", XmlConvert.ToString(end, XmlDateTimeSerializationMode.Local));
                        start = end.AddSeconds(1);
                        writer.WriteEndElement();
                    }
                    writer.WriteElementString("Start", XmlConvert.ToString(start, XmlDateTimeSerializationMode.Local));
                    writer.WriteElementString("End", XmlConvert.ToString(e.End, XmlDateTimeSerializationMode.Local));
                    writer.WriteEndElement();
                }
                // Here start is the field again, since the loop's local is out of scope. The open
                // run is written with a Start and no End.
                if (State == SuperTimerState.Started)
                {
                    writer.WriteStartElement("Entry");
                    writer.WriteElementString("Start", XmlConvert.ToString(start, XmlDateTimeSerializationMode.Local));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only writing is supported; the schema and reading members throw NotSupportedException.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }

        #endregion
}
}
