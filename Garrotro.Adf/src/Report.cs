using System;
using System.Collections.Generic;
using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// A printed form of a document type (a print-document node): who may print it (@right) and
	/// in which states of the document (@state, a comma separated list).
	/// </summary>
	public class Report
	{
		private readonly PrintAdapter printAdapter;
		private readonly string right;
		private readonly List<int> states = new List<int>();

		public Report(XmlNode node)
		{
			printAdapter = new PrintAdapter(node);
			right = Utils.XmlAttributeValue(node, "right", string.Empty);
			foreach (string state in Utils.XmlAttributeValue(node, "state", string.Empty).Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				states.Add(int.Parse(state));
			}
		}

		public string Caption
		{
			get { return printAdapter.Caption; }
		}

		public PrintAdapter PrintAdapter
		{
			get { return printAdapter; }
		}

		/// <summary>
		/// Whether the user may print the item with this report.
		/// </summary>
		public bool Accepts(IDataItem dataItem)
		{
			if (right.Length > 0 && !App.Session.User.HasAccess(right))
			{
				return false;
			}
			return states.Count == 0 || (dataItem != null && states.Contains(dataItem.State));
		}

		public override string ToString()
		{
			return Caption;
		}
	}
}
