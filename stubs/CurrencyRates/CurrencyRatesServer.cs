// Stand-in for the exchange-rates web service (SOAP 1.1, namespace urn:garrotro-ru:projectmate:currency:exchange-rates)
// on http://127.0.0.1:port/. GetCurrencyRates(key, date, nationalCurrency, usedCurrencies) and GetRates(key, date)
// answer a DataSet with the table ExchangeRates (Code, Name, Rate: roubles for one unit) of the latest day on or
// before the date that the rates file holds (lines "yyyy-MM-dd;code;name;units;roubles for the units") and the table
// Info (NationalCurrency, RequestDate, Date, NotSet, Text). Rates are in roubles: another national currency is
// refused with a fault naming InvalidNationalCurrency.
// Usage: CurrencyRates [port (8025)] [rates file (rates.csv beside the program)]
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace CurrencyRatesStandIn
{
	public static class CurrencyRatesServer
	{
		const string Ns = "urn:garrotro-ru:projectmate:currency:exchange-rates";

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8025;
			string rates = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rates.csv"));
			Start(port, rates);
			Console.WriteLine("Exchange-rates service stand-in on http://127.0.0.1:{0}/, rates from {1}", port, rates);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string ratesFile)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					Answer(context, ratesFile);
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(HttpListenerContext context, string ratesFile)
		{
			string result;
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
				DateTime date = XmlConvert.ToDateTime(Argument(call, "date"), XmlDateTimeSerializationMode.Unspecified).Date;
				string national = call.LocalName == "GetCurrencyRates" ? Argument(call, "nationalCurrency") : "RUB";
				if (national != "RUB")
					throw new ArgumentException("InvalidNationalCurrency: the service has rates in RUB only, not in " + national);
				result = Envelope(call.LocalName + "Response", call.LocalName + "Result", Rates(ratesFile, date, national));
				context.Response.StatusCode = 200;
			}
			catch (Exception ex)
			{
				result = Fault(ex);
				context.Response.StatusCode = 500;
			}
			byte[] body = Encoding.UTF8.GetBytes(result);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		static string Argument(XmlElement call, string name)
		{
			XmlNode node = call.GetElementsByTagName(name, Ns)[0];
			return node == null ? null : node.InnerText;
		}

		static DataSet Rates(string ratesFile, DateTime date, string national)
		{
			string[][] lines = File.ReadAllLines(ratesFile).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')).ToArray();
			DateTime day = lines.Select(l => DateTime.ParseExact(l[0], "yyyy-MM-dd", CultureInfo.InvariantCulture))
				.Where(d => d <= date).DefaultIfEmpty(DateTime.MinValue).Max();
			DataSet data = new DataSet("ExchangeRatesData");
			DataTable rates = data.Tables.Add("ExchangeRates");
			rates.Columns.Add("Code", typeof(string));
			rates.Columns.Add("Name", typeof(string));
			rates.Columns.Add("Rate", typeof(decimal));
			foreach (string[] l in lines.Where(l => l[0] == day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)))
				rates.Rows.Add(l[1], l[2], decimal.Round(decimal.Parse(l[4], CultureInfo.InvariantCulture) / decimal.Parse(l[3], CultureInfo.InvariantCulture), 4));
			DataTable info = data.Tables.Add("Info");
			info.Columns.Add("NationalCurrency", typeof(string));
			info.Columns.Add("RequestDate", typeof(DateTime));
			info.Columns.Add("Date", typeof(DateTime));
			info.Columns.Add("NotSet", typeof(bool));
			info.Columns.Add("Text", typeof(string));
			bool found = rates.Rows.Count > 0;
			info.Rows.Add(national, date, found ? day : date, found,
				found ? "Rates of " + day.ToString("d", CultureInfo.InvariantCulture) : "No rates on or before " + date.ToString("d", CultureInfo.InvariantCulture));
			return data;
		}

		static string Envelope(string response, string resultElement, DataSet data)
		{
			StringBuilder text = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
				w.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
				w.WriteStartElement(response, Ns);
				w.WriteStartElement(resultElement, Ns);
				data.WriteXmlSchema(w);
				data.WriteXml(w, XmlWriteMode.DiffGram);
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return text.ToString();
		}

		static string Fault(Exception ex)
		{
			return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
				+ System.Security.SecurityElement.Escape("System.Web.Services.Protocols.SoapException: Server was unable to process request. ---> " + ex.GetType().FullName + ": " + ex.Message)
				+ "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
		}
	}
}
