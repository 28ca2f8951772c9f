using System;
using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate
{
	/// <summary>
	/// The numbering template a company (or one of its projects) sets for a document class: how a
	/// document's name is made from its number and date.
	/// </summary>
	public class DocumentNumber
	{
		private string nameFormat;
		private string numberFormat;
		private int number;
		private DateTime date;

		private DocumentNumber(string nameFormat)
		{
			this.nameFormat = nameFormat;
		}

		private DocumentNumber(string numberFormat, int number, DateTime date)
		{
			this.numberFormat = numberFormat;
			this.number = number;
			this.date = date;
		}

		/// <summary>
		/// The next number of the company's (or project's) series of the class in the year of the
		/// date; with take the number is used up, so the next call gives the one after it.
		/// </summary>
		public static DocumentNumber GetDocumentNumber(int companyId, object projectId, Guid classGuid, DateTime date, bool take)
		{
			DataSet ds = App.DataManager.ExecuteDataSet("pjm6DocumentNumberGet", companyId, projectId ?? DBNull.Value, classGuid, date, take);
			DataRow row = ds.Tables[0].Rows[0];
			DocumentNumber result = new DocumentNumber(row["NumberFormat"] == DBNull.Value ? "{0}" : (string)row["NumberFormat"], Convert.ToInt32(row["Number"]), date);
			result.nameFormat = row.Table.Columns.Contains("NameFormat") && row["NameFormat"] != DBNull.Value ? (string)row["NameFormat"] : "{0}";
			return result;
		}

		/// <summary>
		/// The number as the series writes it: its format with {0} the number and {1} the date.
		/// </summary>
		public string FormatNumber()
		{
			return string.Format(numberFormat, number, date);
		}

		/// <summary>
		/// The template of the project (when given) or else of the company for the class; null
		/// when there is none.
		/// </summary>
		public static DocumentNumber GetDocumentNumberTemplate(int companyId, object projectId, Guid classGuid)
		{
			DataSet ds = App.DataManager.ExecuteDataSet("pjm6DocumentNumberTemplateGet", companyId, projectId ?? DBNull.Value, classGuid);
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return null;
			return new DocumentNumber((string)ds.Tables[0].Rows[0]["NameFormat"]);
		}

		/// <summary>
		/// The name of a document: the template with {0} the number and {1} the date.
		/// </summary>
		/// <summary>
		/// The name of the document that gets this number.
		/// </summary>
		public string FormatName()
		{
			return FormatName(FormatNumber(), date);
		}

		public string FormatName(string number, DateTime date)
		{
			return string.Format(nameFormat, number, date);
		}
	}
}
