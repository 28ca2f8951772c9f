/*
 * Minimal IDataParameter carrying only a fixed name and a changeable value. Every other interface
 * member is implemented explicitly and throws NotSupportedException, so it suits only code that
 * reads ParameterName and Value.
 */
using System;
using System.Data;

namespace Garrotro.Adf.Data
{
    public class DataParameter : IDataParameter
    {
        private readonly string name;
        private object parameterValue;
		
        public DataParameter(string name)
            : this(name, DBNull.Value)
        {
        }

        /// <summary>
        /// An empty name is rejected with ArgumentNullException just like a null one. A null value
        /// is rejected too, so database null must be passed as DBNull.Value, which the one-argument
        /// constructor uses by default.
        /// </summary>
        public DataParameter(string name, object value)
        {
            if (name == null || name.Length == 0)
                throw new ArgumentNullException("name");
            if (value == null)
                throw new ArgumentNullException("value");
            
            this.name = name;
            this.parameterValue = value;
        }

        public object Value
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }

        #region IDataParameter Members

        public string ParameterName
        {
            get { return name; }
            // The name is fixed at construction; assigning it throws.
            set { throw new NotSupportedException(); }
        }

        ParameterDirection IDataParameter.Direction
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        DbType IDataParameter.DbType
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        bool IDataParameter.IsNullable
        {
            get { throw new NotSupportedException(); }
        }

        DataRowVersion IDataParameter.SourceVersion
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        string IDataParameter.SourceColumn
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion
    }
}
