// Stand-in for the vendor's Janus.Windows.GridEX.EditControls.NumericEditBox, written from the
// project's callers (the numeric settings they give: NullBehavior, FormatMask, ValueType): a
// number box that takes the typed number as its value and shows it formatted without the focus.
using System;
using System.Globalization;

namespace Janus.Windows.GridEX.EditControls
{
	public class NumericEditBox : EditBase
	{
		object value = 0m;
		bool updating;

		public NumericEditBox()
		{
			TextAlignment = TextAlignment.Far;
			TextBox.Enter += (s, e) => Show(false);
			TextBox.Leave += (s, e) => Show(true);
			Show(true);
		}

		public event EventHandler ValueChanged;

		public NumericEditNullBehavior NullBehavior { get; set; }
		public NumericEditFormatMask FormatMask { get; set; }
		public NumericEditValueType ValueType { get; set; }
		public string FormatString { get; set; } = string.Empty;
		public int DecimalDigits { get; set; } = 2;
		public bool AllowNegative { get; set; } = true;
		/// <summary>True shows negative numbers in parentheses.</summary>
		public TriState AllowParentheses { get; set; }
		public bool ButtonEnabled { get; set; }

		/// <summary>The number (decimal, or int for ValueType Integer), or DBNull when empty and NullBehavior allows it.</summary>
		public object Value
		{
			get { return value; }
			set
			{
				object number = Normalize(value);
				// the text being typed stays as it is when the value set is the one it holds
				if (TextBox.Focused && Equals(number, this.value))
					return;
				SetValue(number);
				Show(!TextBox.Focused);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!updating)
				SetValue(Normalize(Parse()));
		}

		void SetValue(object newValue)
		{
			if (Equals(newValue, value))
				return;
			value = newValue;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		object Normalize(object number)
		{
			if (number == null || number is DBNull)
				return AllowsNull(NullBehavior) ? DBNull.Value : ValueType == NumericEditValueType.Integer ? (object)0 : 0m;
			decimal d = Convert.ToDecimal(number, CultureInfo.CurrentCulture);
			if (!AllowNegative)
				d = Math.Abs(d);
			return ValueType == NumericEditValueType.Integer ? (object)(int)Math.Round(d) : d;
		}

		static bool AllowsNull(NumericEditNullBehavior behavior)
		{
			switch (behavior)
			{
				case NumericEditNullBehavior.AllowDBNull:
				case NumericEditNullBehavior.DBNull:
				case NumericEditNullBehavior.Null:
				case NumericEditNullBehavior.NullValue:
				case NumericEditNullBehavior.IsNull:
				case NumericEditNullBehavior.Nothing:
				case NumericEditNullBehavior.ControlBlank:
				case NumericEditNullBehavior.EmptyString:
				case NumericEditNullBehavior.SetDisplayStringForNull:
				case NumericEditNullBehavior.NoDefaultValue:
					return true;
			}
			return false;
		}

		object Parse()
		{
			decimal number;
			string text = TextBox.Text.Replace(NumberFormatInfo.CurrentInfo.PercentSymbol, string.Empty).Trim();
			if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
				return IsPercent ? number / 100 : number;
			return text.Length == 0 ? DBNull.Value : value;
		}

		bool IsPercent
		{
			get { return FormatMask == NumericEditFormatMask.Percent || FormatMask == NumericEditFormatMask.Percentage || FormatMask == NumericEditFormatMask.AbsolutePercent; }
		}

		/// <summary>Writes the value into the box, formatted or plain for editing.</summary>
		void Show(bool formatted)
		{
			updating = true;
			if (value is DBNull)
				TextBox.Text = string.Empty;
			else
			{
				decimal number = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				string format = FormatString.Length > 0 ? FormatString : IsPercent ? "P" + DecimalDigits
					: ValueType == NumericEditValueType.Integer ? "N0" : "N" + DecimalDigits;
				bool parentheses = formatted && number < 0 && AllowParentheses == TriState.True;
				TextBox.Text = !formatted ? (IsPercent ? number * 100 : number).ToString(CultureInfo.CurrentCulture)
					: parentheses ? "(" + (-number).ToString(format, CultureInfo.CurrentCulture) + ")" : number.ToString(format, CultureInfo.CurrentCulture);
			}
			updating = false;
		}
	}
}
