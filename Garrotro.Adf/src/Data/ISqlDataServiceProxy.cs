/*
 * Declares a client for a SQL data service: commands go in as XmlNode values, and results come
 * back as an int, a byte array or an XmlDocument, with WSE policy and security-token credentials
 * set through the interface.
 */
using System.Xml;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace Garrotro.Adf.Data
{
	public interface ISqlDataServiceProxy
	{
		string SayHello();
		int ExecuteNonQuery(XmlNode commandNode);
		OutputParameters OutputParametersValue { get; set; }
		bool UnsafeAuthenticatedConnectionSharing{ get; set; }
		string ConnectionGroupName { get; set; }

		void SetPolicy(Policy policy);
		void SetClientCredential<T>(T usernameToken) where T : SecurityToken;

		byte[] ExecuteDataSet(XmlNode convertToNode);
		XmlDocument ExecuteXmlReader(XmlNode convertToNode);
		void ChangePassword(string newPassword);
	}
}
