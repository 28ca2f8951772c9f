using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Edits a duration in minutes as text such as "30 minutes", "1.5 hours" or "2 days", with a
	/// drop-down of usual values chosen by <see cref="ValueListType"/>. <see cref="Value"/> is the
	/// number of minutes, or DBNull when the box is empty.
	/// </summary>
	public class DurationControl : ComboBox {
		private const int Hour = 60;
		private const int Day = 24 * Hour;
		private const int Week = 7 * Day;
		private static readonly int[] reminderValues = { 0, 5, 10, 15, 30, Hour, 2 * Hour, 3 * Hour, 4 * Hour, 5 * Hour, 6 * Hour,
			7 * Hour, 8 * Hour, 9 * Hour, 10 * Hour, 11 * Hour, Day / 2, 18 * Hour, Day, 2 * Day, 3 * Day, 4 * Day, 5 * Day, Week,
			8 * Day, 9 * Day, 10 * Day, 2 * Week };
		private static readonly int[] periodValues = { 15, 30, Hour, 90, 2 * Hour, 3 * Hour, 4 * Hour, 8 * Hour, Day, 2 * Day, Week, 2 * Week };
		private static readonly int[] hourValues = { 0, 15, 30, Hour, 2 * Hour, 3 * Hour, 4 * Hour, 5 * Hour, 6 * Hour, 7 * Hour, 8 * Hour };
		private static readonly object ValueChangedEvent = new object();
		private ValueListType valueListType;
		private object value = DBNull.Value;
		private bool readOnly;
		private bool showing;

		public DurationControl() {
			DropDownStyle = ComboBoxStyle.DropDown;
			FillList();
		}

		[DefaultValue(ValueListType.Period)]
		public ValueListType ValueListType {
			get { return valueListType; }
			set {
				valueListType = value;
				FillList();
			}
		}

		[DefaultValue(false)]
		public bool ReadOnly {
			get { return readOnly; }
			set { readOnly = value; }
		}

		/// <summary>
		/// The duration in minutes (int), or DBNull when empty.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value {
			get { return value; }
			set {
				object minutes = value == null || value is DBNull ? (object)DBNull.Value : Convert.ToInt32(value, CultureInfo.InvariantCulture);
				bool changed = !object.Equals(minutes, this.value);
				this.value = minutes;
				Show(minutes);
				if (changed)
					OnValueChanged(EventArgs.Empty);
			}
		}

		public event EventHandler ValueChanged {
			add { Events.AddHandler(ValueChangedEvent, value); }
			remove { Events.RemoveHandler(ValueChangedEvent, value); }
		}

		protected virtual void OnValueChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[ValueChangedEvent];
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// True when the text is empty or reads as a duration.
		/// </summary>
		public bool IsValid() {
			int minutes;
			return Text.Trim().Length == 0 || TryParse(Text, out minutes);
		}

		private int[] ListValues {
			get {
				switch (valueListType) {
					case ValueListType.Reminder:
						return reminderValues;
					case ValueListType.UnitsWithOutSingleDay:
						return hourValues;
					default:
						return periodValues;
				}
			}
		}

		private void FillList() {
			showing = true;
			Items.Clear();
			foreach (int minutes in ListValues)
				Items.Add(Format(minutes));
			showing = false;
			Show(value);
		}

		/// <summary>
		/// The duration as the box shows it, e.g. "1.5 hours"; empty when there is none.
		/// </summary>
		public override string ToString() {
			return value is DBNull ? string.Empty : Format((int)value);
		}

		private void Show(object minutes) {
			showing = true;
			string text = minutes is DBNull ? string.Empty : Format((int)minutes);
			int index = Items.IndexOf(text);
			if (index >= 0)
				SelectedIndex = index;
			else {
				SelectedIndex = -1;
				Text = text;
			}
			showing = false;
		}

		protected override void OnSelectedIndexChanged(EventArgs e) {
			base.OnSelectedIndexChanged(e);
			if (showing || SelectedIndex < 0)
				return;
			if (readOnly)
				Show(value);
			else
				Value = ListValues[SelectedIndex];
		}

		protected override void OnKeyPress(KeyPressEventArgs e) {
			if (readOnly)
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			if (readOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
				e.Handled = true;
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Reads what was typed when the box is left; text that is no duration is put back.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e) {
			int minutes;
			if (Text.Trim().Length == 0)
				Value = DBNull.Value;
			else if (TryParse(Text, out minutes))
				Value = minutes;
			else
				Show(value);
			base.OnValidating(e);
		}

		/// <summary>
		/// Whole weeks and days (in halves) are shown as such, except in the hours-only list;
		/// other durations in hours (in halves) or minutes.
		/// </summary>
		private string Format(int minutes) {
			bool days = valueListType != ValueListType.UnitsWithOutSingleDay;
			if (days && minutes >= Week && minutes % Week == 0)
				return Unit(minutes / Week, Resources.Week1, Resources.Weeks);
			if (days && minutes >= Day / 2 && minutes % (Day / 2) == 0)
				return Unit(minutes / (double)Day, Resources.Day1, Resources.Days);
			if (minutes >= Hour && minutes % (Hour / 2) == 0)
				return Unit(minutes / (double)Hour, Resources.Hour, Resources.Hours);
			return Unit(minutes, Resources.Minutes, Resources.Minutes);
		}

		private static string Unit(double count, string one, string many) {
			return count.ToString("0.##", CultureInfo.CurrentCulture) + " " + (count == 1 ? one : many);
		}

		/// <summary>
		/// Reads "number [unit]"; a unit is recognised by its first letters, and a number alone
		/// counts minutes in the reminder list and hours otherwise.
		/// </summary>
		private bool TryParse(string text, out int minutes) {
			minutes = 0;
			Match match = Regex.Match(text.Trim(), @"^(\d+(?:[.,]\d+)?)\s*(\S*)");
			if (!match.Success)
				return false;
			double count = double.Parse(match.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
			string unit = match.Groups[2].Value;
			int factor = valueListType == ValueListType.Reminder ? 1 : Hour;
			if (unit.Length > 0) {
				factor = 0;
				string[] names = { Resources.Minutes, Resources.Hour, Resources.Hours, Resources.Day1, Resources.Days, Resources.Week1, Resources.Weeks };
				int[] factors = { 1, Hour, Hour, Day, Day, Week, Week };
				for (int i = 0; i < names.Length && factor == 0; i++) {
					if (names[i].StartsWith(unit, StringComparison.CurrentCultureIgnoreCase) || unit.StartsWith(names[i], StringComparison.CurrentCultureIgnoreCase))
						factor = factors[i];
				}
				if (factor == 0)
					return false;
			}
			minutes = (int)Math.Round(count * factor);
			return true;
		}
	}
}
