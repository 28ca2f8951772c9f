/*
 * Runs SQL commands that clients send as XML over SOAP, opening a new SQL Server connection for
 * each call and using the caller's WS-Security user name and password as the SQL login. Each
 * Execute* method rebuilds the command through CommandBuilder, binds it to the connection and runs
 * it. It then copies every non-input parameter into the _outputParameters SOAP header before
 * returning. DataSet results go back as gzip-compressed XML with schema, tagged with the server's
 * UTC offset. Errors become SoapExceptions whose detail carries the exception, binary-serialized
 * and Base64-encoded. The V2 methods instead report a SqlException through the output header and
 * return a default value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security.Tokens;
using Garrotro.ProjectMate.WebAccess;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using System.Threading;

[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[WebService(Namespace = "urn:seltatia-ru:adf:sqldataservice")]
[Policy("ServicePolicy")]
public class SqlDataService : System.Web.Services.WebService
{
    /// <summary>
    /// Out-direction header shared by all Execute* methods and replaced on every call by
    /// CopyOutputParameters; the SoapHeader attributes refer to it by this exact field name, so
    /// renaming it breaks them.
    /// </summary>
    public OutputParameters _outputParameters;

    public SqlDataService()
    {
    }

    /// <summary>
    /// A fresh connection per call; identical connection strings for the same user let ADO.NET
    /// pooling reuse the physical connections.
    /// </summary>
    private SqlConnection CreateConnection()
    {
        return new SqlConnection( ConnectionString );
    }

    /// <summary>
    /// Built anew per request from the current UsernameToken, the Database, Server and PoolMaxSize
    /// app settings, and the client headers, so it only works inside a SOAP request that carries a
    /// UsernameToken.
    /// </summary>
    private string ConnectionString
    {
        get
        {
            UsernameToken token = (UsernameToken)RequestSoapContext.Current.IdentityToken;
            string userName = token.Username;
            string password = token.Password;

            string database = ConfigurationManager.AppSettings["Database"];

            string server = ConfigurationManager.AppSettings["Server"];

            int poolMaxSize = 100;
            // A missing or non-numeric PoolMaxSize falls back to 100; TryParse sets the out value
            // to 0 on failure, which is why it is reassigned here.
            if (!int.TryParse( ConfigurationManager.AppSettings["PoolMaxSize"], out poolMaxSize )) { poolMaxSize = 100; }

            string mateLang = Context.Request.Headers["ClientLanguage"];
            // Without a ClientLanguage header, the server thread's UI culture is used instead, for
            // example en-US.
            if (string.IsNullOrEmpty( mateLang )) { mateLang = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag; }

            string mateVersion = Context.Request.Headers["ClientVersion"];

            // Example: ClientVersion 5.2 and ClientLanguage ru-RU give "Garrotro ProjectMate 5
            // (5.2;ru-RU)"; a missing version leaves that slot empty.
            string applicationName = string.Format( "Garrotro ProjectMate 5 ({0};{1})", mateVersion, mateLang );

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? string.Empty;
            builder.InitialCatalog = database ?? string.Empty;
            builder.UserID = userName ?? string.Empty;
            builder.Password = password ?? string.Empty;
            builder.ApplicationName = applicationName;
            builder.MaxPoolSize = poolMaxSize;

            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// Wraps the exception for a SOAP fault. It is binary-serialized, Base64-encoded and stored as
    /// the text of an adf-details element inside the standard detail element, so reversing these
    /// steps yields the exception object again.
    /// </summary>
    private static XmlNode ConvertToNode(Exception ex)
    {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, ex);
        ms.Position = 0;
        String b64 = Convert.ToBase64String(ms.ToArray());

        XmlDocument doc = new XmlDocument();
        XmlNode detail = doc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
        XmlNode detailChild = doc.CreateNode( XmlNodeType.Element, "adf-details", "urn:seltatia-ru:adf:sqldataservice" );
        detailChild.InnerText = b64;
        detail.AppendChild(detailChild);
        // Appending the node makes it the DocumentElement that is returned.
        doc.AppendChild(detail);

        return doc.DocumentElement;
    }

    /// <summary>
    /// Verifies the credentials by opening a connection; the greeting comes back only when SQL
    /// Server accepts the login.
    /// </summary>
    [WebMethod]
    public string SayHello()
    {
        try
        {
            UsernameToken token = (UsernameToken)RequestSoapContext.Current.IdentityToken;
            string userName = token.Username;

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                return "Hello: " + userName;
            }
        }
        catch (Exception ex)
        {
            // The fault code is the method name and the actor is the request URL; every web method
            // here uses the same pattern.
            throw new SoapException(ex.Message, new XmlQualifiedName("SayHello"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    [WebMethod]
    public void ChangePassword(string newPassword)
    {
        try
        {
            // Connects with the current credentials to change the SQL login's password; because
            // each call connects anew, later requests must send the new password in their token.
            SqlConnection.ChangePassword(ConnectionString, newPassword);
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ChangePassword"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// Returns the first column of the first row, or null when there are no rows.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public object ExecuteScalar(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    object ret = command.ExecuteScalar();
                    // This must follow execution, because output and return values are filled only
                    // after the command has run.
                    CopyOutputParameters(command);
                    return ret;
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteScalar"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// Returns the row count from ExecuteNonQuery, with the output parameters in the header.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public Int32 ExecuteNonQuery(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    Int32 ret = command.ExecuteNonQuery();
                    CopyOutputParameters(command);
                    return ret;
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteNonQuery"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// Fills a DataSet with every result set, then writes it as XML with its schema through gzip
    /// into a byte array.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public byte[] ExecuteDataSet(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    DataSet ds = new DataSet();

                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(ds);
                    }

                    // Fill has already read all results by this point, so the output parameters
                    // are available.
                    CopyOutputParameters(command);

                    using (MemoryStream ret = new MemoryStream())
                    {
                        // leaveOpen true keeps the MemoryStream usable after the gzip stream is
                        // disposed; disposal must come before ToArray so the compressed trailer is
                        // written.
                        using (GZipStream gz = new GZipStream(ret, CompressionMode.Compress, true))
                        {
                            // The offset goes into the DataSet's extended properties, which
                            // WriteXml stores in the written schema.
                            SetTimeOffset(ds);
                            ds.WriteXml(gz, XmlWriteMode.WriteSchema);
                        }

                        ret.Position = 0;
                        return ret.ToArray();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteDataSet"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// Unlike ExecuteScalar, a SqlException during execution is not thrown: the output parameters
    /// and the serialized exception go into the header and null is returned. Connection and
    /// deserialization errors still become SoapExceptions.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public object ExecuteScalarV2(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    try
                    {
                        object ret = command.ExecuteScalar();
                        CopyOutputParameters(command);
                        return ret;
                    }
                    catch (SqlException ex)
                    {
                        CopyOutputParameters(command, ex);

                    }

                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            // The fault code reuses the ExecuteScalar name, so both versions report the same code.
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteScalar"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// On a SqlException this returns 0, so callers must check SqlExceptionInfo in the header to
    /// tell a failure from zero affected rows.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public Int32 ExecuteNonQueryV2(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    try
                    {
                        Int32 ret = command.ExecuteNonQuery();
                        CopyOutputParameters(command);
                        return ret;
                    }
                    catch (SqlException ex)
                    {
                        CopyOutputParameters(command, ex);
                    }

                    return 0;
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteNonQuery"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// Works like ExecuteDataSet, but a SqlException during Fill yields a null array with the error
    /// in the header, and DateTime columns are written without a time zone.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public byte[] ExecuteDataSetV2(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    DataSet ds = new DataSet();

                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        try
                        {
                            adapter.Fill(ds);
                        }
                        catch (SqlException ex)
                        {
                            CopyOutputParameters(command, ex);

                            return null;
                        }
                    }

                    CopyOutputParameters(command);

                    using (MemoryStream ret = new MemoryStream())
                    {
                        using (GZipStream gz = new GZipStream(ret, CompressionMode.Compress, true))
                        {
                            SetTimeOffset(ds);
                            // With DateTime columns marked Unspecified, WriteXml adds no offset to
                            // their values, so readers get the same wall-clock values as stored.
                            RemoveTimezoneForDataSet(ds);
                            ds.WriteXml(gz, XmlWriteMode.WriteSchema);
                        }

                        ret.Position = 0;
                        return ret.ToArray();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteDataSet"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    /// <summary>
    /// The header is rebuilt first and the exception attached afterwards, because
    /// CopyOutputParameters replaces the whole header object.
    /// </summary>
    private void CopyOutputParameters(SqlCommand command, SqlException ex)
    {
        CopyOutputParameters(command);

        _outputParameters.SqlExceptionInfo = ConvertToNode(ex);
    }

    /// <summary>
    /// Collects every parameter whose direction is not Input (Output, InputOutput and ReturnValue)
    /// in command order, and replaces the header, dropping any earlier SqlExceptionInfo.
    /// </summary>
    private void CopyOutputParameters(SqlCommand command)
    {
        List<OutputParameter> parameters = new List<OutputParameter>();
        foreach (SqlParameter param in command.Parameters)
        {
            if (param.Direction != ParameterDirection.Input)
            {
                parameters.Add(new OutputParameter(param.ParameterName, param.Value));
            }
        }

        _outputParameters = new OutputParameters(parameters.ToArray());
    }

    /// <summary>
    /// Loads the XML stream returned by the command into an XmlDocument; the reader is closed
    /// before the output parameters are copied, because they are set only once it is closed.
    /// </summary>
    [WebMethod]
    [SoapHeader("_outputParameters", Direction = SoapHeaderDirection.Out)]
    public XmlDocument ExecuteXmlReader(XmlNode commandNode)
    {
        try
        {
            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlCommand command = CommandBuilder.DeserializeCommand(commandNode))
                {
                    command.Connection = connection;
                    XmlReader reader = command.ExecuteXmlReader();
                    XmlDocument doc = new XmlDocument();
                    doc.Load(reader);
                    reader.Close();
                    CopyOutputParameters(command);
                    return doc;
                }
            }
        }
        catch (Exception ex)
        {
            throw new SoapException(ex.Message, new XmlQualifiedName("ExecuteXmlReader"), Context.Request.Url.ToString(), ConvertToNode(ex));
        }
    }

    static void SetTimeOffset(DataSet dataset)
    {
        // The offset is stored as a tick string; for example, UTC+3 gives 108000000000 (3 ×
        // 36,000,000,000 ticks per hour). DateTime.Now means daylight saving is taken as of the
        // call.
        dataset.ExtendedProperties["UTCDifference"] = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Ticks.ToString();
    }

    /// <summary>
    /// Only DateTime columns are changed, and the change applies to the passed DataSet itself, not
    /// to a copy.
    /// </summary>
    public static void RemoveTimezoneForDataSet(DataSet ds)
    {
        foreach (DataTable table in ds.Tables)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (column.DataType == typeof(DateTime))
                    column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            }
        }
    }
}

/// <summary>
/// Values holds the non-input parameters of the last command; SqlExceptionInfo is set only by the
/// V2 methods when SQL execution fails.
/// </summary>
public class OutputParameters : SoapHeader
{
    public OutputParameter[] Values;
    public XmlNode SqlExceptionInfo;

    /// <summary>
    /// XML serialization needs a public parameterless constructor to rebuild the header.
    /// </summary>
    public OutputParameters() { }

    public OutputParameters(OutputParameter[] values)
    {
        this.Values = values;
    }
}

/// <summary>
/// A database NULL becomes a null Value with IsDbNull true, so a client can tell it apart from a
/// plain null.
/// </summary>
public struct OutputParameter
{
    public string Name;
    public object Value;
    public bool IsDbNull;

    public OutputParameter(string name, object value)
    {
        Name = name;
        if (value == DBNull.Value)
        {
            Value = null;
            IsDbNull = true;
        }
        else
        {
            Value = value;
            IsDbNull = false;
        }
    }
}
