using System;
using System.Xml;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// An option with a number box; its value is the number converted to the group's value type
	/// (DBNull when empty), starting from the first configured &lt;value&gt;.
	/// </summary>
	public class OptionNumeric : OptionControlBase
	{
		private NumericEditEx numericValue;

		public OptionNumeric(XmlNode root) : this(root, typeof(int))
		{
		}

		public OptionNumeric(XmlNode root, Type valueType) : base(root, valueType)
		{
			numericValue = new NumericEditEx();
			numericValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			if (valueType == typeof(int) || valueType == typeof(short) || valueType == typeof(long) || valueType == typeof(byte))
				numericValue.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
			numericValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			numericValue.Location = new System.Drawing.Point(16, 20);
			numericValue.Size = new System.Drawing.Size(Width - 16, 21);
			numericValue.TabStop = false;
			numericValue.Enter += new EventHandler(numericValue_Enter);
			numericValue.ValueChanged += new EventHandler(numericValue_ValueChanged);
			Controls.Add(numericValue);
		}

		public override void PostInitialize(XmlNode root)
		{
			base.PostInitialize(root);
			SetValue(0, GetDefaultValue(0));
		}

		public override object GetValue(int index)
		{
			if (index != 0 || numericValue.Value is DBNull)
				return DBNull.Value;
			return Convert.ChangeType(numericValue.Value, ValueType);
		}

		public override void SetValue(int index, object value)
		{
			if (index == 0)
				numericValue.Value = value;
		}

		protected override void OnSelectedChanged(EventArgs e)
		{
			numericValue.TabStop = radioButton.Checked;
			base.OnSelectedChanged(e);
		}

		private void numericValue_Enter(object sender, EventArgs e)
		{
			Selected = true;
		}

		private void numericValue_ValueChanged(object sender, EventArgs e)
		{
			OnValueChanged(e);
		}
	}
}
