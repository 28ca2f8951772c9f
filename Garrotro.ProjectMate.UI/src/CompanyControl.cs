using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of a company (Adf.Company): the framework's dictionary item editor (name, code, comments, contacts,
	/// categories), its code being the tax code (INN), with the legal name, the KPP and the own-company flag in the rows
	/// it leaves free.
	/// </summary>
	public class CompanyControl : DictionaryItemControlBase
	{
		private Label labelKPP;
		private TextBoxEx textKPP;
		private CheckBox checkOwn;
		private Label labelLegalName;
		private TextBoxEx textLegalName;

		public CompanyControl()
		{
			SuspendLayout();
			labelCode.Text = "INN:";
			labelKPP = new Label { Name = "labelKPP", Text = "KPP:", Location = new Point(240, 30), Size = new Size(40, 16) };
			textKPP = new TextBoxEx { Name = "textKPP", Location = new Point(284, 26), Size = new Size(150, 21) };
			checkOwn = new CheckBox { Name = "checkOwn", Text = "Own company", Location = new Point(450, 26), Size = new Size(122, 21) };
			labelLegalName = new Label { Name = "labelLegalName", Text = "Legal name:", Location = new Point(0, 56), AutoSize = true };
			textLegalName = new TextBoxEx { Name = "textLegalName", Location = new Point(72, 52), Size = new Size(500, 21) };
			Controls.AddRange(new Control[] { labelKPP, textKPP, checkOwn, labelLegalName, textLegalName });
			Name = "CompanyControl";
			ResumeLayout(false);
		}
	}
}
