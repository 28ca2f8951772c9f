using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of a person of a company (Adf.Contact): the framework's document editor (comments, contacts, categories)
	/// with the first and last name in place of its subject, the company, job title, e-mail and phone.
	/// </summary>
	public class ContactControl : DocumentBaseControl
	{
		private TextBoxEx textFirstName;
		private TextBoxEx textLastName;
		private DropDownList comboCompany;
		private TextBoxEx textJobTitle;
		private TextBoxEx textEmail;
		private TextBoxEx textPhone;

		public ContactControl()
		{
			SuspendLayout();
			labelName.Visible = textFileAs.Visible = false;
			textFirstName = new TextBoxEx { Name = "textFirstName", Location = new Point(72, 0), Size = new Size(200, 21) };
			textLastName = new TextBoxEx { Name = "textLastName", Location = new Point(372, 0), Size = new Size(200, 21) };
			comboCompany = new DropDownList { Name = "comboCompany", DisplayMember = "Name", ValueMember = "ID", ItemSource = "Company",
				Location = new Point(72, 26), Size = new Size(200, 21) };
			textJobTitle = new TextBoxEx { Name = "textJobTitle", Location = new Point(372, 26), Size = new Size(200, 21) };
			textEmail = new TextBoxEx { Name = "textEmail", Location = new Point(72, 52), Size = new Size(200, 21) };
			textPhone = new TextBoxEx { Name = "textPhone", Location = new Point(372, 52), Size = new Size(200, 21) };
			Controls.AddRange(new Control[] { Caption("First name:", 0, 4), textFirstName, Caption("Last name:", 300, 4), textLastName,
				Caption("Company:", 0, 30), comboCompany, Caption("Job title:", 300, 30), textJobTitle,
				Caption("E-mail:", 0, 56), textEmail, Caption("Phone:", 300, 56), textPhone });
			Name = "ContactControl";
			ResumeLayout(false);
		}

		private static Label Caption(string text, int x, int y)
		{
			return new Label { Text = text, Location = new Point(x, y), Size = new Size(68, 16) };
		}
	}
}
