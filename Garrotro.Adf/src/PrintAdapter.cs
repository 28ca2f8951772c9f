using System;
using System.Data;
using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// How a printed form of a document gets made: the report file (the print-document's uri,
	/// relative to the document's XML), the data-manager command that gets its data (command)
	/// and the names of the tables it returns (table/@name, in order).
	/// </summary>
	public class PrintAdapter
	{
		private readonly string caption;
		private readonly Uri reportSource;
		private readonly string commandName;
		private readonly string[] tableNames;

		public PrintAdapter(XmlNode node)
		{
			caption = Common.GetNodeUIValue(node, "caption");
			reportSource = Resolver.ResolveUri(node.BaseURI, node.Attributes["uri"].Value);
			commandName = node.Attributes["command"].Value;
			XmlNodeList tables = node.SelectNodes("table");
			tableNames = new string[tables.Count];
			for (int i = 0; i < tableNames.Length; i++)
			{
				tableNames[i] = tables[i].Attributes["name"].Value;
			}
		}

		public string Caption
		{
			get { return caption; }
		}

		/// <summary>
		/// The report file (.rdlc, or .rpt for Crystal Reports).
		/// </summary>
		public Uri ReportSource
		{
			get { return reportSource; }
		}

		/// <summary>
		/// A new, empty data set with the report's tables.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				DataSet dataSet = new DataSet("Report");
				foreach (string name in tableNames)
				{
					dataSet.Tables.Add(name);
				}
				return dataSet;
			}
		}

		/// <summary>
		/// Fills the data set with the data of the item; the command's parameters are taken from
		/// the item's fields.
		/// </summary>
		public void RetrieveData(DataSet dataSet, IDataItem dataItem)
		{
			using (AdfCommand command = App.DataManager.GetCommand(commandName))
			{
				command.InitializeParameters(dataItem);
				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					for (int i = 0; i < dataSet.Tables.Count; i++)
					{
						adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, dataSet.Tables[i].TableName);
					}
					adapter.Fill(dataSet);
				}
			}
		}
	}
}
