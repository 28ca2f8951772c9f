/*
 * Holds a small document reference (ID, Class, State, FileAs). It can be built from explicit
 * values, an IDataReader row, a DataRow or DataRowView, or serialization data. The static Suggest
 * and Load lookups each open a session connection, run a named command from App.DataManager, and
 * build the record from the first row only. Suggest returns null when no row comes back, while
 * Load throws. Identity is ID plus Class, so records that differ only in State or FileAs compare
 * equal and share a hash code.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Garrotro.Adf.Data {
    /// <summary>
    /// Class stores Id, Class, State and FileAs values.
    /// Usefull for lists.
    /// </summary>
    [Serializable]
    public class DocumentRecord : ISerializable, IDocumentRecord { // do not modify, otherwise clipboard functionality will not work
        private int id;
        private short @class;
        private int state;
        private string fileAs;

        /// <summary>
        /// Deserialization constructor: it reads the same four keys that GetObjectData writes. If a
        /// key is renamed on one side only, the matching Get call fails because the entry is
        /// missing.
        /// </summary>
        public DocumentRecord(SerializationInfo info, StreamingContext context) {
            this.id = info.GetInt32("id");
            this.@class = info.GetInt16("class");
            this.state = info.GetInt32("state");
            this.fileAs = info.GetString("fileAs");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="class"></param>
        /// <param name="state"></param>
        /// <param name="fileAs"></param>
        public DocumentRecord(int id, short @class, int state, string fileAs) {
            this.id = id;
            this.@class = @class;
            this.state = state;
            this.fileAs = fileAs;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader"></param>
        public DocumentRecord(IDataReader reader) {
            // Column positions are looked up by name once, so the columns may come back in any
            // order. All four names must exist, or GetOrdinal throws.
            int idIndex = reader.GetOrdinal("ID");
            int classIndex = reader.GetOrdinal("Class");
            int stateIndex = reader.GetOrdinal("State");
            int fileAsIndex = reader.GetOrdinal("FileAs");


            // Reads only the current row, so the caller must already have called Read
            // successfully. ID, Class and State are read as non-null Int32, Int16 and Int32, while
            // a NULL FileAs becomes an empty string.
            id = reader.GetInt32(idIndex);
            @class = reader.GetInt16(classIndex);
            state = reader.GetInt32(stateIndex);
            if(reader.IsDBNull(fileAsIndex))
                fileAs = string.Empty; 
            else
                fileAs = reader.GetString(fileAsIndex);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataRow"></param>
        public DocumentRecord(System.Data.DataRowView dataRow) {
            // Each value is unboxed directly, so each column must hold exactly int, short or
            // string. A DBNull FileAs is not mapped to an empty string here as it is in the reader
            // constructor.
            id = (int)dataRow["ID"];
            @class = (short)dataRow["Class"];
            fileAs = (string)dataRow["FileAs"];
            state = (int)dataRow["State"];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataRow"></param>
        public DocumentRecord(System.Data.DataRow dataRow) {
            // Same mapping and type rules as the DataRowView constructor, applied to a DataRow.
            id = (int)dataRow["ID"];
            @class = (short)dataRow["Class"];
            fileAs = (string)dataRow["FileAs"];
            state = (int)dataRow["State"];
        }

        public int ID { get { return id; } }
        public short Class { get { return @class; } }
        public int State { get { return state; } }
        public string FileAs { get { return fileAs; } }

        ///<summary>
        ///Convert document to string
        ///</summary>
        public override string ToString() {
            // Anything that formats the record as text, such as a list, shows its FileAs value.
            return this.FileAs;
        }

        /// <summary>
        /// Find document with fileas which is same or starts with passed text
        /// </summary>
        /// <param name="class"></param>
        /// <param name="fileAs"></param>
        /// <returns></returns>
        public static DocumentRecord Suggest(short @class, string fileAs) {
            // Opens a new connection per call. The command must already define @Class and @FileAs,
            // and only the first row returned is used.
            using (AdfConnection connection = App.Session.CreateConnection()) {
                connection.Open();
                using (AdfCommand command = App.DataManager.GetCommand("adfDocumentGetByName")) {
                    command.Parameters["@Class"].Value = @class;
                    command.Parameters["@FileAs"].Value = fileAs;
                    command.Connection = connection;
                    using (AdfDataReader reader = command.ExecuteReader()) {
                        if(reader.Read())
                            return new DocumentRecord(reader);
                    }
                }
            }
            // Reached when the command returns no rows, so callers must handle null.
            return null;
        }

        public static DocumentRecord Load(short @class, int id) {
            using(AdfConnection connection = App.Session.CreateConnection()) {
                connection.Open();
                using(AdfCommand command = App.DataManager.GetCommand("adfDocumentGet")) {
                    command.Parameters["@Class"].Value = @class;
                    command.Parameters["@ID"].Value = id;
                    command.Connection = connection;
                    using(AdfDataReader reader = command.ExecuteReader()) {
                        if(reader.Read()) {
                            return new DocumentRecord(reader);
                        }
                    }
                }
            }
            // A missing class/ID pair is reported as an ArgumentException instead of a null
            // result, unlike Suggest.
            throw new ArgumentException(Garrotro.Adf.Properties.Resources.CannotRetrieveDocument);
        }


        #region Equality Members

        public override bool Equals(object obj) {
            DocumentRecord toBeCompared = obj as DocumentRecord;
            if (toBeCompared == null) return false;

            // Only ID and Class take part in equality; State and FileAs are ignored.
            return (this.id == toBeCompared.id && this.@class == toBeCompared.@class);
        }

        public override int GetHashCode() {
            // Combines the same two fields that Equals compares, so equal records always get equal
            // hash codes.
            return this.id.GetHashCode() ^ this.@class.GetHashCode();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// These key names must match the ones the serialization constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("id", this.id);
            info.AddValue("class", this.@class);
            info.AddValue("state", this.state);
            info.AddValue("fileAs", this.fileAs);
        }

        #endregion

    }
}
