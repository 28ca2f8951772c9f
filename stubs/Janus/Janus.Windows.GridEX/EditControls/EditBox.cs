// Stand-in for the vendor's Janus.Windows.GridEX.EditControls.EditBox, written from the project's
// callers: a text edit box.
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
	public class EditBox : EditBase
	{
		public bool Multiline
		{
			get { return TextBox.Multiline; }
			set { TextBox.Multiline = value; OnSizeChanged(System.EventArgs.Empty); }
		}

		public System.Windows.Forms.ScrollBars ScrollBars
		{
			get { return TextBox.ScrollBars; }
			set { TextBox.ScrollBars = value; }
		}

		public bool AcceptsReturn
		{
			get { return TextBox.AcceptsReturn; }
			set { TextBox.AcceptsReturn = value; }
		}

		public AutoCompleteMode AutoCompleteMode
		{
			get { return TextBox.AutoCompleteMode; }
			set { TextBox.AutoCompleteMode = value; }
		}

		public AutoCompleteSource AutoCompleteSource
		{
			get { return TextBox.AutoCompleteSource; }
			set { TextBox.AutoCompleteSource = value; }
		}

		public AutoCompleteStringCollection AutoCompleteCustomSource
		{
			get { return TextBox.AutoCompleteCustomSource; }
			set { TextBox.AutoCompleteCustomSource = value; }
		}
	}
}
