/*
 * Caches label texts per document class in a static dictionary shared by all callers. GetLabels
 * loads a class's labels from the database once with the adfLabelBrowse command and serves later
 * calls from memory. UpdateLabels drops that class's cache entry and writes each label with
 * adfLabelUpdate, so the next GetLabels reads the labels again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Stores labels for documents in database
    /// </summary>
    internal class LabelStore
    {
        /// <summary>
        /// Keyed by document class; each inner dictionary maps the integer in the first result
        /// column to the label text in the second.
        /// </summary>
        private static Dictionary<Int16, Dictionary<Int32, string>> store = new Dictionary<short, Dictionary<int, string>>();

        /// <summary>
        /// Retrieves labels from the database
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static Dictionary<Int32, string> GetLabels(Document document)
        {
            Dictionary<Int32, string> labels;
            // A cached class returns the same dictionary instance, so changes a caller makes to it
            // are seen by later callers.
            if(store.TryGetValue(document.Class, out labels))
                return labels;
            using(AdfCommand cmd = App.DataManager.GetCommand("adfLabelBrowse"))
            {
                using(AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    cmd.Connection = conn;
                    cmd.Parameters["@Class"].Value = document.Class;

                    labels = new Dictionary<Int32, string>();
                    using(Data.AdfDataReader reader = cmd.ExecuteReader())
                    {
                        // A repeated key in the result makes Add throw, and in that case the class
                        // is not cached.
                        while(reader.Read())
                            labels.Add(reader.GetInt32(0), reader.GetString(1));
                    }
                    store.Add(document.Class, labels);
                    return labels;
                }
            }

        }

        public static void UpdateLabels(Document document, Dictionary<Int32, string> labels)
        {
            // The entry is removed before any write, so even if a write fails the next GetLabels
            // reloads from the database.
            store.Remove(document.Class);
            using(AdfCommand cmd = App.DataManager.GetCommand("adfLabelUpdate"))
            {
                using(AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    cmd.Connection = conn;
                    // One update runs per entry; an empty dictionary only clears the cached entry.
                    foreach(KeyValuePair<Int32, string> kvp in labels)
                    {
                        cmd.Parameters["@Class"].Value = document.Class;
                        cmd.Parameters["@Color"].Value = kvp.Key;
                        cmd.Parameters["@Text"].Value = kvp.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
