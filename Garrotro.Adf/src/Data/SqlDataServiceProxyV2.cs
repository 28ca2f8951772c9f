using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Web.Services3;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Client of the SQL data web service (the data source address of a web-service connection);
	/// commands go to its V2 methods, which run them for the user of the username token.
	/// </summary>
	[WebServiceBinding(Name = "SqlDataServiceSoap", Namespace = Ns)]
	public class SqlDataServiceProxyV2 : WebServicesClientProtocol, ISqlDataServiceProxy
	{
		protected const string Ns = "urn:seltatia-ru:adf:sqldataservice";

		public SqlDataServiceProxyV2(AdfConnection connection)
		{
			Url = connection.Url;
		}

		public OutputParameters OutputParametersValue { get; set; }

		[SoapDocumentMethod(Ns + "/SayHello", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string SayHello()
		{
			return (string)Invoke("SayHello", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "/ChangePassword", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void ChangePassword(string newPassword)
		{
			Invoke("ChangePassword", new object[] { newPassword });
		}

		[SoapHeader("OutputParametersValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/ExecuteNonQueryV2", RequestElementName = "ExecuteNonQueryV2", ResponseElementName = "ExecuteNonQueryV2Response", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ExecuteNonQueryV2Result")]
		public int ExecuteNonQuery(XmlNode commandNode)
		{
			return (int)Invoke("ExecuteNonQuery", new object[] { commandNode })[0];
		}

		[SoapHeader("OutputParametersValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/ExecuteDataSetV2", RequestElementName = "ExecuteDataSetV2", ResponseElementName = "ExecuteDataSetV2Response", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ExecuteDataSetV2Result", DataType = "base64Binary")]
		public byte[] ExecuteDataSet(XmlNode commandNode)
		{
			return (byte[])Invoke("ExecuteDataSet", new object[] { commandNode })[0];
		}

		[SoapHeader("OutputParametersValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/ExecuteXmlReader", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public XmlDocument ExecuteXmlReader(XmlNode commandNode)
		{
			return (XmlDocument)Invoke("ExecuteXmlReader", new object[] { commandNode })[0];
		}
	}
}
