using System.Collections.Generic;
using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// The printed forms of a document type.
	/// </summary>
	public class ReportCollection
	{
		private readonly List<Report> reports = new List<Report>();

		public ReportCollection(Document document, XmlNodeList nodes)
		{
			foreach (XmlNode node in nodes)
			{
				reports.Add(new Report(node));
			}
		}

		/// <summary>
		/// The reports the item can be printed with.
		/// </summary>
		public Report[] GetReports(IDataItem dataItem)
		{
			return reports.FindAll(delegate(Report report) { return report.Accepts(dataItem); }).ToArray();
		}

		public bool CanPrint(IDataItem dataItem)
		{
			return reports.Exists(delegate(Report report) { return report.Accepts(dataItem); });
		}
	}
}
