/*
 * Runs a command either through a web service adapter or through the underlying SqlCommand. Each
 * call runs EnsureConnection and then picks the path from the connection's WebServiceConnection
 * flag. Readers from both paths are wrapped in AdfDataReader. ExecuteScalar is built on
 * ExecuteReader, so it follows the same routing.
 */
using System.Xml;
using System.Data;

using Sql = System.Data.SqlClient;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data
{
    /// <summary>
    /// Command Is Builder
    /// </summary>
    public class AdfMasterCommand : AdfCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor for AdfMasterCommand.  It should probably include stuff like adoptObject logic, but we want to 
        /// keep the sql to a minimum for the web service implementation of this class.
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="connection"></param>
        /// <param name="masterWebServiceAdapter"></param>
        public AdfMasterCommand(string commandText, AdfConnection connection, MasterWebServiceAdapter masterWebServiceAdapter)
            : base(commandText, connection)
        {
            WebServiceAdapter = masterWebServiceAdapter;
        }

        internal AdfMasterCommand(System.Data.SqlClient.SqlCommand command, MasterWebServiceAdapter masterWebServiceAdapter)
            : base(command)
        {
            WebServiceAdapter = masterWebServiceAdapter;
        }

        public AdfMasterCommand(XmlNode node, MasterWebServiceAdapter masterWebServiceAdapter)
            : base(node)
        {
            WebServiceAdapter = masterWebServiceAdapter;
        }
        #endregion

        /// <summary>
        /// Adapter used for every call while the connection is in web service mode; each
        /// constructor stores the one passed to it.
        /// </summary>
        MasterWebServiceAdapter WebServiceAdapter { get; set; }

        public XmlReader ExecuteXmlReader()
        {
            EnsureConnection();
            if (Connection.WebServiceConnection)
            {
                XmlDocument doc = WebServiceAdapter.ExecuteXmlReader(this);
                // A null document from the adapter becomes an empty XmlDocument, so callers always
                // receive a reader rather than null.
                if (doc == null) doc = new XmlDocument();
                return new XmlNodeReader(doc);
            }
            return nativeCommand.ExecuteXmlReader();
        }

        /// <summary>
        /// The behavior argument reaches only the SqlCommand path, and the web service path ignores
        /// it. Either path returns null when its source yields no reader.
        /// </summary>
        public AdfDataReader ExecuteReader(CommandBehavior behavior)
        {
            try
            {
                EnsureConnection();
                if (Connection.WebServiceConnection)
                {
                    IDataReader dataReader = WebServiceAdapter.ExecuteReader(this);
                    if (dataReader != null) return new AdfDataReader(dataReader);

                }
                else
                {
                    System.Data.SqlClient.SqlDataReader reader = nativeCommand.ExecuteReader(behavior);
                    if (reader != null) return new AdfDataReader(reader);
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        public int ExecuteNonQuery()
        {
            EnsureConnection();
            if (Connection.WebServiceConnection)
            {
                return WebServiceAdapter.ExecuteNonQuery(this);
                
            }

            return nativeCommand.ExecuteNonQuery();
        }

        public AdfDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when no reader comes back, there are
        /// no rows, or the row has no fields. For example, a result whose first row is (42, "a")
        /// yields 42.
        /// </summary>
        public object ExecuteScalar()
        {
            object value = null;
            try
            {
                EnsureConnection();
                // The using block disposes the wrapper, which in turn disposes the wrapped reader,
                // before the value is returned.
                using (AdfDataReader reader = ExecuteReader())
                {
                    if (reader != null && reader.Read() && reader.FieldCount > 0)
                    {
                        value = reader.GetValue(0);
                    }
                }
            }
            catch
            {
                throw;
            }
            return value;
        }
    }  
}
