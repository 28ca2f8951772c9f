using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The number of a document: a text box with a button beside it that asks for a new number
	/// (ButtonClick). The button shows while ShowButton is set and answers while Clickable is.
	/// </summary>
	public class DocumentNumberBox : UserControl
	{
		private TextBoxEx textBox;
		private ButtonEx button;
		private bool clickable = true;

		public event EventHandler ButtonClick;

		public DocumentNumberBox()
		{
			textBox = new TextBoxEx();
			button = new ButtonEx();
			SuspendLayout();
			textBox.Name = "textBox";
			textBox.Dock = DockStyle.Fill;
			textBox.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
			button.Name = "button";
			button.Text = "...";
			button.Dock = DockStyle.Right;
			button.Width = 22;
			button.Click += delegate(object sender, EventArgs e)
			{
				if (clickable && ButtonClick != null)
					ButtonClick(this, e);
			};
			Controls.Add(textBox);
			Controls.Add(button);
			Size = new Size(150, 21);
			ResumeLayout(false);
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return textBox.ReadOnly; }
			set { textBox.ReadOnly = value; }
		}

		public int MaxLength
		{
			get { return textBox.MaxLength; }
			set { textBox.MaxLength = value; }
		}

		[DefaultValue(true)]
		public bool ShowButton
		{
			get { return button.Visible; }
			set { button.Visible = value; }
		}

		[DefaultValue(true)]
		public bool Clickable
		{
			get { return clickable; }
			set
			{
				clickable = value;
				button.Enabled = value;
			}
		}
	}
}
