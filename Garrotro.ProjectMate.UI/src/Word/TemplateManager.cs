using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using MsWord = Microsoft.Office.Interop.Word;

namespace Garrotro.ProjectMate.UI.Word
{
	/// <summary>
	/// Makes Word documents from templates the user picks: each {Field} of the template is
	/// replaced by the document's value, and {Lines} by its lines, one a row.
	/// </summary>
	public class TemplateManager
	{
		private static readonly TemplateManager instance = new TemplateManager();

		public static TemplateManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The Word document of a calculation (pjm5CalculationGet) and its lines (pjm5CalculationLinesGet).
		/// </summary>
		public void ExecuteTemplateFromCalculationGridLines(int calculationId, CommandEventArgs e)
		{
			if (calculationId < 0)
				return;
			string template, target;
			using (OpenFileDialog open = new OpenFileDialog())
			{
				open.Filter = "Word templates (*.dot;*.dotx;*.txt)|*.dot;*.dotx;*.txt|All files (*.*)|*.*";
				if (open.ShowDialog() != DialogResult.OK)
					return;
				template = open.FileName;
			}
			using (SaveFileDialog save = new SaveFileDialog())
			{
				save.Filter = "Word documents (*.doc)|*.doc|All files (*.*)|*.*";
				if (save.ShowDialog() != DialogResult.OK)
					return;
				target = save.FileName;
			}
			DataSet calculation = App.DataManager.ExecuteDataSet("pjm5CalculationGet", calculationId);
			DataSet lines = App.DataManager.ExecuteDataSet("pjm5CalculationLinesGet", calculationId);
			Fill(template, target, calculation.Tables[0].Rows[0], lines.Tables[0]);
		}

		internal static void Fill(string template, string target, DataRow header, DataTable lines)
		{
			MsWord.Application word = new MsWord.Application();
			try
			{
				MsWord.Document document = word.Documents.Add(template);
				StringBuilder text = new StringBuilder(document.Content.Text);
				foreach (DataColumn column in header.Table.Columns)
					text.Replace("{" + column.ColumnName + "}", Convert.ToString(header[column]));
				StringBuilder rows = new StringBuilder();
				foreach (DataRow line in lines.Rows)
				{
					string[] cells = new string[lines.Columns.Count];
					for (int i = 0; i < cells.Length; i++)
						cells[i] = Convert.ToString(line[i]);
					rows.AppendLine(string.Join("\t", cells));
				}
				text.Replace("{Lines}", rows.ToString());
				document.Content.Text = text.ToString();
				document.SaveAs2(target);
				document.Close(false);
			}
			finally
			{
				word.Quit();
			}
		}
	}
}
