using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI;
using Xunit;

namespace Garrotro.Tests.Finance
{
	public partial class FinanceTests
	{
		// ---- a finance line takes a service of the project through the service selector

		/// <summary>Opens the line dialog's service selector (line type 3), finds, picks the first row and reports the line's source.</summary>
		static void PickService<T>(List<string> r, string name) where T : Form
		{
			Answer<T>(f =>
			{
				Get<ButtonMenu>(f, "buttonLineType").Value = 3;
				Answer<SelectorDialog>(d =>
				{
					((IButtonControl)Get<Control>(d, "buttonFind")).PerformClick();
					r.Add(name + " rows " + d.RowCount);
					Ok(d);
				});
				Call(f, "OpenSelectDialog");
				r.Add(name + " picked " + string.Join(",", Get<TextListBox>(f, "listDocument").Items.Cast<DocumentRecord>().Select(x => x.FileAs)));
				f.Close();
			});
		}

		static string[] ServiceSelect(string[] values)
		{
			List<string> r = new List<string>();
			return Started(main => Opened("Pjm5.Facture", int.Parse(values[0]), w =>
			{
				PickService<FactureLine>(r, "facture");
				Call(w.PresentationControl, "AppendRow");
				return r;
			}).Concat(Opened("Pjm5.Invoice", int.Parse(values[1]), w =>
			{
				PickService<DocumentLineForm>(r, "invoice");
				Call(w.PresentationControl, "AppendRow");
				return r;
			})).Distinct());
		}

		[Fact]
		public void LineDialogsPickServiceOfProject()
		{
			int project = Project();
			int[] c = Companies(project);
			int service = Int(Sql("INSERT INTO Service (Code, FileAs) VALUES ('S1', 'Consulting'); SELECT LAST_INSERT_ID()"));
			Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, ServiceID, Price) VALUES ('Consulting of the project', @p0, @p1, 100)", project, service);
			int facture = Int(Sql("CALL pjm5FactureCreate(@p0, '2024-03-31', 'Facture', NULL, @p1, @p2, @p3, 'RUB', 1, 1, 0)", "F-" + project, project, c[0], c[1]));
			int invoice = Invoice(project, "INV-" + project, false);
			string[] seen = Run("ServiceSelect", facture.ToString(Inv), invoice.ToString(Inv));
			Has(seen, "facture rows 1");
			Has(seen, "facture picked Consulting of the project");
			Has(seen, "invoice rows 1");
			Has(seen, "invoice picked Consulting of the project");
		}
	}
}
