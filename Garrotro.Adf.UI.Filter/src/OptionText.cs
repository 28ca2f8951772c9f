using System;
using System.Xml;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// An option with a text box; its value is the text typed (DBNull when empty), starting from
	/// the first configured &lt;value&gt;.
	/// </summary>
	public class OptionText : OptionControlBase
	{
		private TextBoxEx textValue;

		public OptionText(XmlNode root) : this(root, typeof(string))
		{
		}

		public OptionText(XmlNode root, Type valueType) : base(root, valueType)
		{
			textValue = new TextBoxEx();
			textValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textValue.Location = new System.Drawing.Point(16, 20);
			textValue.Size = new System.Drawing.Size(Width - 16, 21);
			textValue.TabStop = false;
			textValue.Enter += new EventHandler(textValue_Enter);
			textValue.TextChanged += new EventHandler(textValue_TextChanged);
			Controls.Add(textValue);
		}

		public override void PostInitialize(XmlNode root)
		{
			base.PostInitialize(root);
			SetValue(0, GetDefaultValue(0));
		}

		public override object GetValue(int index)
		{
			if (index == 0 && textValue.Text.Length > 0)
				return textValue.Text;
			return DBNull.Value;
		}

		public override void SetValue(int index, object value)
		{
			if (index == 0)
				textValue.Text = value == null || value is DBNull ? string.Empty : Convert.ToString(value);
		}

		protected override void OnSelectedChanged(EventArgs e)
		{
			textValue.TabStop = radioButton.Checked;
			base.OnSelectedChanged(e);
		}

		private void textValue_Enter(object sender, EventArgs e)
		{
			Selected = true;
		}

		private void textValue_TextChanged(object sender, EventArgs e)
		{
			OnValueChanged(e);
		}
	}
}
