using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// What a message box shows: text, caption, buttons, icon, default button and an optional
	/// check box (OptionText) whose state is returned in Checked.
	/// </summary>
	public class MessageBoxParameters
	{
		private string text = string.Empty;
		private string caption = string.Empty;
		private MessageBoxButtons buttons = MessageBoxButtons.OK;
		private MessageBoxIcon icon = MessageBoxIcon.None;
		private MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;
		private string optionText;
		private bool isChecked;

		public MessageBoxParameters()
		{
		}

		public MessageBoxParameters(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
			: this(text, caption, buttons, icon, MessageBoxDefaultButton.Button1)
		{
		}

		public MessageBoxParameters(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			this.text = text;
			this.caption = caption;
			this.buttons = buttons;
			this.icon = icon;
			this.defaultButton = defaultButton;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public MessageBoxButtons Buttons
		{
			get { return buttons; }
			set { buttons = value; }
		}

		public MessageBoxIcon Icon
		{
			get { return icon; }
			set { icon = value; }
		}

		public MessageBoxDefaultButton DefaultButton
		{
			get { return defaultButton; }
			set { defaultButton = value; }
		}

		/// <summary>
		/// Text of the check box; without it no check box is shown.
		/// </summary>
		public string OptionText
		{
			get { return optionText; }
			set { optionText = value; }
		}

		/// <summary>
		/// State of the check box, set before showing and read back afterwards.
		/// </summary>
		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}
	}
}
