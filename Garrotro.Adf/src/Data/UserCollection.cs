/*
 * Caches all users, including inactive ones, by ID after loading them with adfUserBrowse. GetUser
 * serves from the cache and reloads the whole list on a miss, and Refresh reloads on demand. A
 * reload updates existing UserDocument objects in place, so references handed out earlier see the
 * new values. New users are added, and users no longer returned stay cached.
 */
using System;
using Garrotro.Adf.Data;
using System.Collections.Generic;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.Data {

    public class UserCollection {
        /// <summary>
        /// Null until the first load; keyed by user ID.
        /// </summary>
        Dictionary<int, UserDocument> _itemsFromId;

        internal UserCollection() {
        }

        internal UserDocument GetUser(int id) {
            if ((this._itemsFromId != null) && this._itemsFromId.TryGetValue(id, out UserDocument document)) {
                return document;
            }
            // A miss reloads every user. If the ID is still absent, the dictionary indexer throws
            // KeyNotFoundException.
            Initialize();
            return _itemsFromId[id];
        }

        public void Refresh() {
            Initialize();
        }

        private void Initialize() {
            if (_itemsFromId == null) {
                this._itemsFromId = new Dictionary<int, UserDocument>();
            }
            using (AdfConnection connection = App.Session.CreateConnection()) {
                connection.Open();
                using (AdfCommand command = App.DataManager.GetCommand("adfUserBrowse")) {
                    command.Connection = connection;
                    // false asks the procedure for inactive users as well.
                    command.Parameters["@OnlyActive"].Value = false;
                    using (AdfDataReader reader = command.ExecuteReader()) {
                        // Ordinals are resolved once before the loop, and every listed column must
                        // exist.
                        int idIndex = reader.GetOrdinal("ID");
                        int classIndex = reader.GetOrdinal("Class");
                        int nameIndex = reader.GetOrdinal("Name");
                        int displayNameIndex = reader.GetOrdinal("DisplayName");
                        int createdIndex = reader.GetOrdinal("Created");
                        int createdByIndex = reader.GetOrdinal("CreatedBy");
                        int modifiedIndex = reader.GetOrdinal("Modified");
                        int modifiedByIndex = reader.GetOrdinal("ModifiedBy");
                        int descriptionIndex = reader.GetOrdinal("Comments");
                        int sqlLoginIndex = reader.GetOrdinal("SQLLogin");
                        int ntLoginIndex = reader.GetOrdinal("NTLogin");
                        int lockedIndex = reader.GetOrdinal("Locked");

                        while (reader.Read()) {
                            int id = reader.GetInt32(idIndex);
                            // Only SQLLogin, NTLogin and Comments may be NULL, and each becomes an
                            // empty string. Every other column is read directly and must hold a
                            // value.
                            string sqlLogin = reader.IsDBNull(sqlLoginIndex) ? String.Empty : reader.GetString(sqlLoginIndex);
                            string ntLogin = reader.IsDBNull(ntLoginIndex) ? String.Empty : reader.GetString(ntLoginIndex);
                            string comments = reader.IsDBNull(descriptionIndex) ? String.Empty : reader.GetString(descriptionIndex);

                            if ((this._itemsFromId != null) && this._itemsFromId.TryGetValue(id, out UserDocument value)) {
                                // The existing object is refreshed in place. Class, Created and
                                // CreatedBy are not passed, so they keep their first-loaded
                                // values.
                                value.Initialize(reader.GetString(nameIndex), reader.GetString(displayNameIndex), reader.GetDateTime(modifiedIndex), reader.GetInt32(modifiedByIndex), comments, sqlLogin, ntLogin, reader.GetBoolean(lockedIndex));
                            } else {
                                value = new UserDocument(reader.GetInt32(idIndex), reader.GetInt16(classIndex), reader.GetString(nameIndex), reader.GetString(displayNameIndex), reader.GetDateTime(createdIndex), reader.GetInt32(createdByIndex), reader.GetDateTime(modifiedIndex), reader.GetInt32(modifiedByIndex), comments, sqlLogin, ntLogin, reader.GetBoolean(lockedIndex));
                                // Keyed by value.Id, which comes from the same ID column that was
                                // checked above.
                                this._itemsFromId.Add(value.Id, value);
                            }
                        }
                    }
                }
            }
        }

    }
}
