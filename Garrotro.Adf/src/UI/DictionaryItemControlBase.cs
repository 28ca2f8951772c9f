using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The editor of a dictionary item: a document with a code beside its name, comments,
	/// contacts and categories.
	/// </summary>
	public class DictionaryItemControlBase : DocumentBaseControl
	{
		protected Label labelCode;
		protected TextBoxEx textCode;

		public DictionaryItemControlBase()
		{
			labelCode = new Label();
			textCode = new TextBoxEx();
			SuspendLayout();
			labelName.Text = "Name:";
			labelCode.Name = "labelCode";
			labelCode.Text = "Code:";
			labelCode.Location = new Point(0, 30);
			labelCode.Size = new Size(68, 16);
			textCode.Name = "textCode";
			textCode.Location = new Point(72, 26);
			textCode.Size = new Size(150, 21);
			Controls.Add(labelCode);
			Controls.Add(textCode);
			Name = "DictionaryItemControlBase";
			ResumeLayout(false);
		}
	}
}
