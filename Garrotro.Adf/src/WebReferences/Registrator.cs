using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Garrotro.Adf.ru.seltatia.www
{
	/// <summary>
	/// Client of the product registration web service (its address is the configuration's
	/// registrator-service-url): sends a request for a product key.
	/// </summary>
	[WebServiceBinding(Name = "RegistratorSoap", Namespace = Ns)]
	public class Registrator : SoapHttpClientProtocol
	{
		private const string Ns = "http://www.seltatia.ru/";

		[SoapDocumentMethod(Ns + "QueryProductKey", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void QueryProductKey(string productName, string productVersion, string organization, string name, string address,
			string phone, string email, string instance, string machineData)
		{
			Invoke("QueryProductKey", new object[] { productName, productVersion, organization, name, address, phone, email, instance, machineData });
		}
	}
}
