// Stand-in for the vendor's Janus.Windows.GridEX.EditControls.IntegerUpDown, written from the
// project's callers: an integer edit box kept within Minimum and Maximum, stepped by the arrow keys
// and the mouse wheel.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
	public class IntegerUpDown : EditBase
	{
		int value;
		bool updating;

		public IntegerUpDown()
		{
			TextAlignment = TextAlignment.Far;
			TextBox.Text = "0";
			TextBox.Leave += (s, e) => Value = value;
		}

		public event EventHandler ValueChanged;

		public int Minimum { get; set; }
		public int Maximum { get; set; } = 100;
		public int Increment { get; set; } = 1;
		public NumericEditNullBehavior NullBehavior { get; set; }

		public int Value
		{
			get { return value; }
			set
			{
				int number = Math.Max(Minimum, Math.Min(Maximum, value));
				updating = true;
				TextBox.Text = number.ToString(CultureInfo.CurrentCulture);
				updating = false;
				SetValue(number);
			}
		}

		void SetValue(int number)
		{
			if (number == value)
				return;
			value = number;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Takes a typed number within the limits as the value.</summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			int number;
			if (!updating && int.TryParse(TextBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number) && number >= Minimum && number <= Maximum)
				SetValue(number);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down))
				return;
			Value += e.KeyCode == Keys.Up ? Increment : -Increment;
			e.Handled = true;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!ReadOnly)
				Value += Math.Sign(e.Delta) * Increment;
		}
	}
}
