/*
 * Runs AdfCommand objects on a remote SQL data service over SOAP and turns each reply into a local
 * result: an integer, a DataSet, a data reader or an XmlDocument. Every execute call goes through
 * GetProxy, which installs a process-wide certificate callback, builds a new proxy (V2 or V3,
 * chosen by DropUserContext), applies a username-over-transport policy with the connection's
 * credentials, and calls SayHello on it. The command is serialized to an XML node and sent. Output
 * parameter values are then copied back into the command. Server-side exceptions come back as
 * base64 BinaryFormatter payloads, which are rebuilt through ExceptionBinder and thrown.
 * UseDatabaseAs must be called before a call for a V3 proxy to receive a database user name.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using System.IO;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using System.IO.Compression;

namespace Garrotro.Adf.Data
{
    public class MasterWebServiceAdapter
    {
        /// <summary>
        /// Holds the proxy most recently built by GetProxy; it is replaced on every call and set to
        /// null by UseDatabaseAsSqlLogin.
        /// </summary>
        private ISqlDataServiceProxy sqlDataServiceProxy = null;
        
        private object sync = new object();
        /// <summary>
        /// Passed to each V3 proxy when DropUserContext is false; set by UseDatabaseAs, then handed
        /// to the holder and reset to null by UseDatabaseAsSqlLogin.
        /// </summary>
        private string dataBaseUserName;

        public MasterWebServiceAdapter(bool dropUserContext)
        {
            DropUserContext = dropUserContext;
        }

        /// <summary>
        /// True builds a V2 proxy from the connection alone; false builds a V3 proxy that also
        /// receives dataBaseUserName.
        /// </summary>
        private bool DropUserContext { get; set; }

        /// <summary>
        /// Only a WebException is caught and logged, so a failed greeting does not stop proxy
        /// creation; any other exception type propagates to the caller.
        /// </summary>
        private void TrySayHello(ISqlDataServiceProxy proxy)
        {
            try
            {
                proxy.SayHello();
            }
            catch (WebException web)
            {
                TextLog.LogError(web);
            }
        }

        private ISqlDataServiceProxy GetProxy(AdfConnection connection)
        {  
            // The callback is static on ServicePointManager, so it applies to every HTTPS
            // connection in the AppDomain; it is set before the proxy is built because
            // CreateSqlDataServiceProxy already contacts the server through SayHello.
            ServicePointManager.ServerCertificateValidationCallback = OnValidateRemoteServerCertificate;

            sqlDataServiceProxy = CreateSqlDataServiceProxy(connection);
            sqlDataServiceProxy.SetClientCredential(new UsernameToken(connection.UserName, connection.Password, PasswordOption.SendPlainText));
            
            sqlDataServiceProxy.OutputParametersValue = null;

            return sqlDataServiceProxy;
        }

        private ISqlDataServiceProxy CreateSqlDataServiceProxy(AdfConnection connection)
        {
            ISqlDataServiceProxy proxy;

            if (DropUserContext)
                proxy = new SqlDataServiceProxyV2(connection);
            else
                proxy = new SqlDataServiceProxyV3(connection, dataBaseUserName);

            // Configuration runs before SayHello, so the first request already carries the policy
            // and credentials.
            ConfigWebServicesClientProtocol(connection, proxy);
            TrySayHello(proxy);

            return proxy;
        }

        private static void ConfigWebServicesClientProtocol(AdfConnection connection, ISqlDataServiceProxy proxy)
        {
            // Connection sharing is grouped by user name, so requests from the same user can reuse
            // one authenticated connection while different users stay in separate groups.
            proxy.UnsafeAuthenticatedConnectionSharing = true;
            proxy.ConnectionGroupName = connection.UserName;
            
            // The policy holds a single assertion: a user name token over transport, with the
            // password sent as plain text inside the TLS channel checked by
            // OnValidateRemoteServerCertificate.
            var username = new UsernameOverTransportAssertion();
            var policy = new Policy(new PolicyAssertion[0]);
            policy.Assertions.Add(username);

            proxy.SetPolicy(policy);
            proxy.SetClientCredential(new UsernameToken(connection.UserName, connection.Password, PasswordOption.SendPlainText));
            proxy.OutputParametersValue = null;
        }

        public void ChangePassword(AdfConnection connection, string newPassword)
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = OnValidateRemoteServerCertificate;

                // This proxy is built directly rather than through GetProxy, so the
                // sqlDataServiceProxy field is left unchanged; the connection's current password
                // authenticates the request.
                ISqlDataServiceProxy proxy = CreateSqlDataServiceProxy(connection);
                ConfigWebServicesClientProtocol(connection, proxy);
                proxy.ChangePassword(newPassword);
            }
            catch (SoapException ex)
            {
                // The caller receives the exception rebuilt from the fault detail, or the
                // SoapException itself when there is none.
                throw SoapExceptionHelper(ex);
            }
        }

        /// <summary>
        /// Clears the cached proxy and the database user name, so later V3 proxies get null; the
        /// previous name goes to the returned DatabaseUserContextHolder.
        /// </summary>
        public IDisposable UseDatabaseAsSqlLogin()
        {
            sqlDataServiceProxy = null;

            var result = new DatabaseUserContextHolder(dataBaseUserName);
            dataBaseUserName = null;
            return result;
        }

        public void UseDatabaseAs(string dataBaseUserName)
        {
            this.dataBaseUserName = dataBaseUserName;
        }

        /// <summary>
        /// Static, so one accepted certificate is remembered across all adapter instances for the
        /// life of the process; only its hash string is kept.
        /// </summary>
        private static bool _validated = false;
        private static string _validatedCertificate = null;

        private bool OnValidateRemoteServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Only a result of exactly RemoteCertificateChainErrors is offered to the user;
            // combined flags, such as a name mismatch plus chain errors, do not equal it and reach
            // the final false.
            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                // A certificate the user already accepted is matched by hash and passes without a
                // second prompt.
                if (_validated && certificate != null && certificate.GetCertHashString() == _validatedCertificate)
                {
                    return true;
                }

                string message;
                // ChainStatus can be empty; in that case the message leaves out the status line,
                // and otherwise only the first status is shown.
                if (chain.ChainStatus.Length > 0)
                {
                    message = string.Format("Неизвестный издатель сертификата. Продолжить?\r\n\r\n" +
                        "Status: {0}\r\n" +
                        "Issuer: {1}\r\n" +
                        "Subject: {2}\r\n\r\n" +
                        "Нажмите 'Да' если вы доверяете издателю сертификата.", chain.ChainStatus[0].Status, certificate.Issuer, certificate.Subject);
                }
                else
                {
                    message = string.Format("Неизвестный издатель сертификата. Продолжить?\r\n\r\n" +
                        "Issuer: {0}\r\n" +
                        "Subject: {1}\r\n\r\n" +
                        "Нажмите 'Да' если вы доверяете издателю сертификата.", certificate.Issuer, certificate.Subject);                    
                }

                // Yes stores this certificate's hash, replacing any earlier one, so later
                // handshakes with it skip the dialog; any other answer refuses the connection.
                if (Garrotro.Adf.UI.UIService.Instance.Question(message) == DialogResult.Yes)
                {
                    _validated = true;
                    _validatedCertificate = certificate.GetCertHashString();
                    return true;
                }

                return false;
            }
            else if (sslPolicyErrors == SslPolicyErrors.None)
            {
                // A certificate with no policy errors is accepted without asking.
                return true;
            }
            
            return false;
        }

        public int ExecuteNonQuery(AdfCommand command)
        {
            try
            {
                var proxy = GetProxy(command.Connection);

                var result = proxy.ExecuteNonQuery(ConvertToNode(command));

                // This can throw a SQL exception carried in the reply, in which case the result is
                // never returned.
                UpdateOutputParameters(command, proxy.OutputParametersValue);

                return result;
            }
            catch (SoapException ex)
            {
                throw SoapExceptionHelper(ex);
            }
        }

        private DataSet ExecuteDataSetInternal(AdfCommand command)
        {
            var proxy = GetProxy(command.Connection);


            // The service replies with a byte array of GZip-compressed XML that includes its
            // schema.
            var result = proxy.ExecuteDataSet(ConvertToNode(command));

            // Output parameters are handled before decompression, so a carried SQL exception is
            // thrown before any data is parsed.
            UpdateOutputParameters(command, proxy.OutputParametersValue);
            
            // GZipStream is told to leave the MemoryStream open; the outer using then disposes it.
            using (MemoryStream stream = new MemoryStream(result, 0, result.Length, false, false))
            {
                using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress, true))
                {
                    var ds = new DataSet();
                    ds.ReadXml(zip, XmlReadMode.ReadSchema);
                    return ds;
                }
            }
        }


        public IDataReader ExecuteReader(AdfCommand command)
        {
            try
            {
                var dataSet = ExecuteDataSetInternal(command);
                // CreateDataReader rejects a DataSet with no tables, so an empty table is added
                // and the caller gets a reader with no rows instead of an error.
                if (dataSet.Tables.Count == 0)
                    dataSet.Tables.Add(new DataTable());
                // The reader runs over data already held in memory; nothing more is fetched from
                // the service while it is read.
                return dataSet.CreateDataReader();
            }
            catch (SoapException ex)
            {
                throw SoapExceptionHelper(ex);
            }
        }

        public DataSet ExecuteDataSet(AdfCommand command)
        {
            try
            {
                return ExecuteDataSetInternal(command);
            }
            catch (SoapException ex)
            {
                throw SoapExceptionHelper(ex);
            }
        }

        private Exception SoapExceptionHelper(SoapException ex)
        {
            // Only a fault whose first detail child is named adf-details carries a serialized
            // exception; its inner text is base64-encoded BinaryFormatter output.
            if ((ex.Detail != null) && (ex.Detail.FirstChild != null) && (ex.Detail.FirstChild.Name == "adf-details"))
            {
                string serializedException = ex.Detail.FirstChild.InnerText;
                if (!string.IsNullOrEmpty(serializedException))
                {
                    byte[] buffer = Convert.FromBase64String(serializedException);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new ExceptionBinder();
                    MemoryStream readMs = new MemoryStream(buffer);
                    // The exception is returned rather than thrown, so each catch block rethrows
                    // it in place of the SoapException.
                    return (Exception)formatter.Deserialize(readMs);
                }
            }
            // Faults without an adf-details payload, or with an empty one, reach the caller
            // unchanged.
            return ex;
        }

        private void UpdateOutputParameters(AdfCommand command, OutputParameters ops)
        {
            if (ops != null)
            {
                if (ops.Values != null)
                {
                    // Each returned value is written to the command parameter with the same name;
                    // a value flagged IsDbNull becomes DBNull.Value.
                    foreach (OutputParameter op in ops.Values)
                    {
                        if (op.IsDbNull)
                        {
                            command.Parameters[op.Name].Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters[op.Name].Value = op.Value;
                        }
                    }
                }
                // Runs after the output values are copied, so the command keeps them even though
                // the rebuilt exception is thrown.
                if (ops.SqlExceptionInfo != null)
                {
                    byte[] buffer = Convert.FromBase64String(ops.SqlExceptionInfo.FirstChild.InnerText);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new ExceptionBinder();
                    MemoryStream readMs = new MemoryStream(buffer);
                    throw (Exception)formatter.Deserialize(readMs);
                }
            }
        }

        /// <summary>
        /// Admits in the service's serialized exceptions only exception types and what they carry (their Data, a
        /// SqlException's connection id and errors): any other type is refused before an object of it is made.
        /// </summary>
        private class ExceptionBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// The last two types are looked up by name from the core library; these are the
            /// dictionary behind Exception.Data and its nodes.
            /// </summary>
            private static readonly Type[] carried = { typeof(Guid), typeof(System.Collections.ArrayList), typeof(SqlErrorCollection), typeof(SqlError),
                typeof(object).Assembly.GetType("System.Collections.ListDictionaryInternal"), typeof(object).Assembly.GetType("System.Collections.ListDictionaryInternal+DictionaryNode") };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type name that does not resolve gives null and is refused just like a type
                // that is not on the list.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if ((type != null) && (typeof(Exception).IsAssignableFrom(type) || (Array.IndexOf(carried, type) >= 0)))
                {
                    return type;
                }
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }

        private XmlNode ConvertToNode(AdfCommand command)
        {
            // The command is written to a string and parsed again because the proxy methods take
            // an XmlNode; the root element is what gets sent.
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Encoding = Encoding.UTF8;
            using (XmlWriter xw = XmlWriter.Create(sb, xws))
            {
                CommandBuilder.SerializeCommand(xw, command.NativeCommand);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sb.ToString());
            return doc.DocumentElement;
        }

        public XmlDocument ExecuteXmlReader(AdfCommand command)
        {
            try
            {
                var proxy = GetProxy(command.Connection);

                // The XmlDocument comes back from the proxy as is; only the output parameters are
                // processed afterwards.
                var result = proxy.ExecuteXmlReader(ConvertToNode(command));

                UpdateOutputParameters(command, proxy.OutputParametersValue);

                return result;
            }
            catch (SoapException ex)
            {
                throw SoapExceptionHelper(ex);
            }
        }        
    }
}
