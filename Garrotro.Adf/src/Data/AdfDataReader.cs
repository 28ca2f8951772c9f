/*
 * Wraps another IDataReader and forwards every reader and record member to it unchanged, so
 * callers get an AdfDataReader whichever source produced the rows. Only two members add behaviour.
 * GetData wraps nested readers in AdfDataReader as well. Dispose releases the wrapped reader and
 * drops the reference to it.
 */
using System.Data;

namespace Garrotro.Adf.Data
{
    public class AdfDataReader : IDataReader
    {
        /// <summary>
        /// The wrapped reader that every member delegates to. The constructor sets it once and
        /// Dispose clears it to null, after which no member may be used.
        /// </summary>
        private IDataReader nativeReader;

        /// <summary>
        /// Internal, so instances are created only inside this assembly, for example by
        /// AdfMasterCommand around a SqlDataReader or around a reader returned by the web service
        /// adapter.
        /// </summary>
        internal AdfDataReader(IDataReader nativeReader)
        {
            this.nativeReader = nativeReader;
        }

        /// <summary>
        /// Returns the nested reader for column i wrapped in a new AdfDataReader, or null when the
        /// wrapped reader returns null, so nested levels keep the same wrapper type.
        /// </summary>
        public AdfDataReader GetData(int i)
        {
            IDataReader nativeData = nativeReader.GetData(i);

            if (nativeData != null)
            {
                return new AdfDataReader(nativeData);
            }
            return null;
        }

        #region IDataReader Members
        public int RecordsAffected
        {
            get { return nativeReader.RecordsAffected; }
        }

        public bool IsClosed
        {
            get { return nativeReader.IsClosed; }
        }

        public bool NextResult()
        {
            return nativeReader.NextResult();
        }

        /// <summary>
        /// Close only closes the wrapped reader and keeps the reference, so IsClosed still answers
        /// afterwards, unlike after Dispose.
        /// </summary>
        public void Close()
        {
            nativeReader.Close();
        }

        public bool Read()
        {
            return nativeReader.Read();
        }

        public int Depth
        {
            get { return nativeReader.Depth; }
        }

        public DataTable GetSchemaTable()
        {
            return nativeReader.GetSchemaTable();
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Implemented explicitly, so it is reached through IDisposable, as the using block in
        /// AdfMasterCommand.ExecuteScalar does. The null check lets a second Dispose pass
        /// harmlessly, because the first one has already cleared the field.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            System.IDisposable disposable = nativeReader;

            if (disposable != null)
            {
                disposable.Dispose();
            }
            nativeReader = null;
        }
        #endregion

        #region IDataRecord Members
        public int GetInt32(int i)
        {
            return nativeReader.GetInt32(i);
        }

        public object this[string name]
        {
            get { return ((IDataRecord)nativeReader)[name]; }
        }

        public object this[int i]
        {
            get { return ((IDataRecord)nativeReader)[i]; }
        }

        public object GetValue(int i)
        {
            return nativeReader.GetValue(i);
        }

        public bool IsDBNull(int i)
        {
            return nativeReader.IsDBNull(i);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return nativeReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public byte GetByte(int i)
        {
            return nativeReader.GetByte(i);
        }

        public System.Type GetFieldType(int i)
        {
            return nativeReader.GetFieldType(i);
        }

        public decimal GetDecimal(int i)
        {
            return nativeReader.GetDecimal(i);
        }

        public int GetValues(object[] values)
        {
            return nativeReader.GetValues(values);
        }

        public string GetName(int i)
        {
            return nativeReader.GetName(i);
        }

        public int FieldCount
        {
            get { return nativeReader.FieldCount; }
        }

        public long GetInt64(int i)
        {
            return nativeReader.GetInt64(i);
        }

        public double GetDouble(int i)
        {
            return nativeReader.GetDouble(i);
        }

        public bool GetBoolean(int i)
        {
            return nativeReader.GetBoolean(i);
        }

        public System.Guid GetGuid(int i)
        {
            return nativeReader.GetGuid(i);
        }

        public System.DateTime GetDateTime(int i)
        {
            return nativeReader.GetDateTime(i);
        }

        public int GetOrdinal(string name)
        {
            return nativeReader.GetOrdinal(name);
        }

        public string GetDataTypeName(int i)
        {
            return nativeReader.GetDataTypeName(i);
        }

        public float GetFloat(int i)
        {
            return nativeReader.GetFloat(i);
        }

        /// <summary>
        /// This explicit IDataRecord form returns the wrapping overload's result, so callers
        /// holding only the interface also receive an AdfDataReader or null.
        /// </summary>
        IDataReader IDataRecord.GetData(int i)
        {
            return GetData(i);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return nativeReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public string GetString(int i)
        {
            return nativeReader.GetString(i);
        }

        public char GetChar(int i)
        {
            return nativeReader.GetChar(i);
        }

        public short GetInt16(int i)
        {
            return nativeReader.GetInt16(i);
        }
        #endregion
    }
}
