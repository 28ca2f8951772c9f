/*
 * Keeps, for each document class, a newest-first list of recently used documents and persists it
 * through stored procedures. LoadDocumentsFromDB fills Lists from the database, and
 * AddDocumentToMemory moves or inserts an entry at the front and flags its class as changed.
 * SaveDocumentsToDB writes changed classes back, and Start runs it every 30 seconds on a timer.
 * When the main form closes, a full save runs and the timer stops. Load, add and save lock the
 * sync object because the timer calls back on a thread-pool thread. A SqlException during saving
 * may set App.Offline, and the timer is then restarted.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Garrotro.Adf.Properties;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using System.Data;

#endregion

namespace Garrotro.Adf.Data
{
    public class LastDocumentManager : IDisposable
    {
        /// <summary>
        /// Connection most recently opened by a load, remove or save method. SaveDocumentToDB runs
        /// its command on it, so it must be set and open whenever that method is called.
        /// </summary>
        private AdfConnection Connection;  
        #region Structs
        /// <summary>
        /// One remembered document. DocumentRecord is null when its lookup failed, and ProjectID is
        /// -1 when there is no project.
        /// </summary>
        public struct LastRecord
        {
            public int DocumentID;
            public int ProjectID;
            public DocumentRecord DocumentRecord;

            public LastRecord(int documentID, int projectID, DocumentRecord documentRecord)
            {
                DocumentID = documentID;
                ProjectID = projectID;
                DocumentRecord = documentRecord;
            }
        }
        #endregion

        #region Classes
        /// <summary>
        /// All remembered documents of one class, newest first. IsChanged is set by
        /// AddDocumentToMemory and cleared once SaveClassToDB has written the class.
        /// </summary>
        public class LastRecordClass
        {
            public bool IsChanged;
            public List<LastRecord> Items;
            public int DocumentClassID;
            public string DocumentClassName;
            public LastRecordClass(int classID, string className)
            {
                DocumentClassID = classID;
                DocumentClassName = className;
                Items = new List<LastRecord>();
            }
        }
        #endregion

        #region Members
        public Dictionary<int, LastRecordClass> Lists;
        /// <summary>
        /// Per-class cap on entries, enforced by AddDocumentToMemory.
        /// </summary>
        private int _maxLastDocumentEntries = 9;
        private System.Threading.Timer timer;
        /// <summary>
        /// Lock shared by load, add and save so that the timer thread and callers do not change
        /// Lists at the same time.
        /// </summary>
        object sync = new object();
        #endregion

        #region Constructors
        public LastDocumentManager()
        {
            Lists = new Dictionary<int,LastRecordClass>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends the returned rows to Lists in procedure order, creating a class entry the first
        /// time a class number appears. Items already in Lists are kept, and new rows go after
        /// them.
        /// </summary>
        public void LoadDocumentsFromDB(int DocumentClass)
        {
            using (AdfConnection Connection = App.Session.CreateConnection())
            {
                Connection.Open();
                this.Connection = Connection;
                using (AdfCommand com = Connection.CreateCommand("pjm6LastDocumentGet"))
                {
                    com.CommandType = CommandType.StoredProcedure;
                    com.Parameters.AddWithValue("@DocumentClass", DocumentClass);
                    using (AdfDataReader reader = com.ExecuteReader())
                    {
                        lock (sync)
                        {
                            while (reader.Read())
                            {
                                //class as numeric value
                                int classAsNumber = (short)reader["DocumentClass"];
                                // The class number above is unboxed as short, so that column must
                                // be a smallint. A NULL class name becomes an empty string.
                                string className = reader["DocumentClassName"] is DBNull? string.Empty : (string)reader["DocumentClassName"];
                                int documentNo = (int)reader["DocumentID"];

                                DocumentRecord dr = null;
                                try
                                {
                                    // A failed lookup is logged, and the entry is still added with
                                    // a null DocumentRecord, so its ID stays in the list.
                                    dr = App.DataManager.GetDocumentRecord(Convert.ToInt16(classAsNumber), documentNo);
                                }
                                catch (Exception ex)
                                {
                                    //document trough DB Error may not be existing anymore.
                                    App.LogError(ex);
                                }
                                if (!Lists.ContainsKey(classAsNumber))
                                {

                                    this.Lists.Add(classAsNumber, new LastRecordClass(classAsNumber, className));
                                }
                                // A NULL ProjectID maps to -1, the same value AddDocumentToMemory
                                // uses when no project is given.
                                int projectID = reader["ProjectID"] is DBNull ? -1 : (int)reader["ProjectID"];
                                Lists[classAsNumber].Items.Add(new LastRecord(documentNo, projectID, dr));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one entry with pjm6LastDocumentAdd over the Connection field. SaveDocumentsToDB
        /// sets that field to its open connection before calling in here.
        /// </summary>
        private void SaveDocumentToDB(int DocumentClass, int DocumentID, int ProjectID)
        {
            using (AdfCommand com = Connection.CreateCommand("pjm6LastDocumentAdd"))
            {
                    com.CommandType = CommandType.StoredProcedure;
                    com.Parameters.AddWithValue("@DocumentClass", DocumentClass);
                    com.Parameters.AddWithValue("@DocumentID", DocumentID);
                    com.Parameters.AddWithValue("@ProjectID", ProjectID);
                    com.ExecuteNonQuery();
            }
            
        }

        /// <summary>
        /// Deletes the row only in the database; the in-memory entry in Lists is left in place.
        /// </summary>
        public void RemoveDocumentFromDB(int DocumentClass, int DocumentID)
        {
            
            using (AdfConnection Connection = App.Session.CreateConnection())
            {
                Connection.Open();
                this.Connection = Connection;
                using (AdfCommand com = Connection.CreateCommand("pjm6LastDocumentRemove"))
                {
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.AddWithValue("@DocumentClass", DocumentClass);
                        com.Parameters.AddWithValue("@DocumentID", DocumentID);
                        com.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes every item of the class, one call per item in list order, but only when IsChanged
        /// is set, and then clears the flag. A classID missing from Lists throws
        /// KeyNotFoundException.
        /// </summary>
        public void SaveClassToDB(int classID)
        {
            if (Lists[classID].IsChanged)
            {
                foreach (LastRecord record in Lists[classID].Items)
                    SaveDocumentToDB(classID, record.DocumentID, record.ProjectID);
                Lists[classID].IsChanged = false;
            }
        }

        /// <summary>
        /// When StrongUpdate is true, the class is written even if IsChanged is false.
        /// </summary>
        public void SaveClassToDB(int classID, bool StrongUpdate)
        {
            if (StrongUpdate || Lists[classID].IsChanged)
            {
                foreach (LastRecord record in Lists[classID].Items)
                    SaveDocumentToDB(classID, record.DocumentID, record.ProjectID);
                Lists[classID].IsChanged = false;
            }
        }

        /// <summary>
        /// Opens one connection for the whole save and exposes it through the Connection field so
        /// that SaveDocumentToDB can use it.
        /// </summary>
        public void SaveDocumentsToDB()
        {
            try
            {
                using (AdfConnection Connection = App.Session.CreateConnection())
                {
                    Connection.Open();
                    this.Connection = Connection;
                    lock (sync)
                    {
                        foreach (LastRecordClass lrc in Lists.Values)
                        {
                            SaveClassToDB(lrc.DocumentClassID);
                        }
                    }
                    // Reaching this line means every write succeeded, so the application is marked
                    // online.
                    App.Offline = false;
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                StopTimer();//important, in case offline may cause blocking for a long time, 
                //this is enough, otherwise timers are created againg and again
                if (!App.Offline)
                    if (!App.TrySetOnline())
                        App.Offline = true;
                // StartTimer throws if a timer already exists, which is why StopTimer runs first
                // in this handler.
                StartTimer();
            }
        }

        /// <summary>
        /// Same as the parameterless overload, except that StrongUpdate is passed to each class so
        /// unchanged classes are rewritten too.
        /// </summary>
        public void SaveDocumentsToDB(bool StrongUpdate)
        {
            try
            {
                using (AdfConnection Connection = App.Session.CreateConnection())
                {
                    Connection.Open();
                    this.Connection = Connection;
                    lock (sync)
                    {
                        foreach (LastRecordClass lrc in Lists.Values)
                        {
                            SaveClassToDB(lrc.DocumentClassID, StrongUpdate);
                        }
                    }
                    App.Offline = false;
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                StopTimer();//important, in case offline may cause blocking for a long time, 
                            //this is enough, otherwise timers are created againg and again
                if (!App.Offline)
                    if (!App.TrySetOnline())
                        App.Offline = true;
                StartTimer();
            }
        }

        /// <summary>
        /// Adds new document to memory.
        /// </summary>
        public void AddDocumentToMemory(int DocumentClass, int DocumentID)
        {
            // -1 marks that no project is linked.
            AddDocumentToMemory(DocumentClass, DocumentID, -1);
        }

        /// <summary>
        /// Adds new document to memory.
        /// </summary>
        public void AddDocumentToMemory(int DocumentClass, int DocumentID, int ProjectID)
        {
            // lockTaken lets the finally block release the monitor only if Enter actually acquired
            // it.
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(sync, ref lockTaken);
                if (!Lists.ContainsKey(DocumentClass))
                {
                    string className = App.DocumentManager.GetClassName(Convert.ToInt16(DocumentClass));
                    this.Lists.Add(DocumentClass, new LastRecordClass(DocumentClass, String.IsNullOrEmpty(className) ? string.Empty : className));
                }
                // Items are kept newest first. Reversing moves the newest entry to the end so the
                // new one can be appended, and the second Reverse restores the order. Example:
                // [A,B,C] with B added becomes [C,B,A], then [C,A], then [C,A,B], and finally
                // [B,A,C].
                Lists[DocumentClass].Items.Reverse();

                //Add to begin
                DocumentRecord dr = null;
                try
                {
                    dr = App.DataManager.GetDocumentRecord(Convert.ToInt16(DocumentClass), DocumentID);
                }
                catch (Exception ex)
                {
                    //Unhandled sometimes.
                    App.LogError(ex);
                }
                LastRecord addNode = new LastRecord(DocumentID, ProjectID, dr);
                //remove the existing instance of this entry
                foreach (LastRecord item in Lists[DocumentClass].Items)
                    if (item.DocumentID == DocumentID)
                    {
                        Lists[DocumentClass].Items.Remove(item);
                        // Breaking right after Remove ends the foreach before it steps over the
                        // changed list, which would throw. Only the first item with a matching
                        // DocumentID is removed.
                        break;
                    }
                // Flags the class so that the next timed save writes it.
                Lists[DocumentClass].IsChanged = true;
                Lists[DocumentClass].Items.Add(addNode);
                Lists[DocumentClass].Items.Reverse();

                // After the second Reverse the oldest entry is last. With the cap of 9, a tenth
                // entry at index 9 is dropped, and only one item is removed per call.
                if (Lists[DocumentClass].Items.Count > this._maxLastDocumentEntries)
                    Lists[DocumentClass].Items.RemoveAt(_maxLastDocumentEntries);
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(sync);
            }
        }
        #endregion

        #region Start/Stop Methods
        /// <summary>
        /// Call only while no timer exists, because StartTimer throws otherwise. The first timed
        /// save happens 30 seconds later.
        /// </summary>
        internal void Start()
        {
            StartTimer();
            App.Context.MainForm.Closed += new EventHandler(MainForm_Closed);
        }

        private void Stop()
        {
            // The final save is skipped when the application is offline.
            if (!App.Offline) 
                SaveDocumentsToDB(true); // save regardless of the IsChanged flag
            StopTimer();
        }

        private void StopTimer()
        {
            if (timer != null) {
                timer.Dispose();
                timer = null;
            }
        }

        private void StartTimer()
        {
            if (timer != null) 
                throw new InvalidOperationException();
            // Due time and period are both 30,000 ms, so the first callback comes after 30 seconds
            // and then every 30 seconds on a thread-pool thread.
            timer = new System.Threading.Timer(new TimerCallback(OnTimerCallback), null, 30 * 1000, 30 * 1000);
        }

        private void MainForm_Closed(object sender, EventArgs e)
        {
            try {
                Stop();
            }
            catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        private void OnTimerCallback(object state)
        {
            try
            {
                // No save runs while the operating system manager reports a suspended state.
                if (!App.OperatingSystemManager.isSuspended)
                    SaveDocumentsToDB();
            }
            catch (Exception ex)
            {
                // Stopping first keeps StartTimer from throwing on the existing timer and prevents
                // further callbacks while the error is shown.
                StopTimer();
                App.ShowError(ex);
                StartTimer();
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only stops the timer; nothing is saved, and the Closed handler stays attached.
            StopTimer();
        }

        #endregion
    }
}
