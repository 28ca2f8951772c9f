// Stand-in for Janus.Windows.CalendarCombo.CalendarCombo (Janus.Windows.CalendarCombo assembly), written from the project's callers.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
	/// <summary>
	/// The WinForms date picker with an empty (null) state: a null date shows blank and reads DBNull through
	/// BindableValue. Picking a date ends the null state; the Delete key starts it when the combo is Nullable.
	/// A value the WinForms picker cannot hold (before 1753) is kept as given and shown with its time of day.
	/// </summary>
	public class CalendarCombo : DateTimePicker
	{
		private DateFormat dateFormat = DateFormat.ShortDate;
		private string customFormat;
		private bool isNullDate;
		private bool restoring;
		private DateTime shown;
		private DateTime? outside;

		public CalendarCombo()
		{
			// Starts at today's date with no time of day (the designer code keeps such values), not at the picker's
			// clock time, so a date picked while the combo is null carries no time of its own.
			restoring = true;
			base.Value = DateTime.Today;
			restoring = false;
			shown = base.Value;
			ApplyFormat();
		}

		public event EventHandler BindableValueChanged;
		public event EventHandler NoneButtonClick;
		public event EventHandler TodayButtonClick;

		public DropDownCalendar DropDownCalendar { get; } = new DropDownCalendar();
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public bool Nullable { get; set; }
		public bool ShowNullButton { get; set; }
		public bool ShowDropDown { get; set; } = true;
		public bool ShowTodayButton { get; set; } = true;
		public int MinuteIncrement { get; set; } = 1;
		public bool ReadOnly { get; set; }
		public string NullButtonText { get; set; }
		public string TodayButtonText { get; set; }

		public new DateTime Value
		{
			get { return outside ?? base.Value; }
			set
			{
				bool changed = isNullDate || value != Value;
				DateTime v = value < MinDate ? MinDate.Date + value.TimeOfDay : value > MaxDate ? MaxDate : value;
				if (v < MinDate) v = MinDate;
				restoring = true;
				base.Value = v;
				restoring = false;
				outside = v == value ? (DateTime?)null : value;
				if (changed) Changed(EventArgs.Empty);
			}
		}

		public bool IsNullDate
		{
			get { return isNullDate; }
			set
			{
				if (isNullDate == value) return;
				isNullDate = value;
				ApplyFormat();
				BindableValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>The date, or DBNull when the date is null.</summary>
		public object BindableValue
		{
			get { return isNullDate ? DBNull.Value : (object)Value; }
			set
			{
				if (value == null || value is DBNull) IsNullDate = true;
				else Value = Convert.ToDateTime(value);
			}
		}

		public DateFormat DateFormat
		{
			get { return dateFormat; }
			set { dateFormat = value; ApplyFormat(); }
		}

		public new string CustomFormat
		{
			get { return customFormat; }
			set { customFormat = value; ApplyFormat(); }
		}

		private void ApplyFormat()
		{
			DateTimeFormatInfo f = CultureInfo.CurrentCulture.DateTimeFormat;
			Format = DateTimePickerFormat.Custom;
			base.CustomFormat = isNullDate ? " "
				: dateFormat == DateFormat.LongDateTime ? f.LongDatePattern + " " + f.LongTimePattern
				: dateFormat == DateFormat.LongTime ? f.LongTimePattern
				: dateFormat == DateFormat.MonthDay ? f.MonthDayPattern
				: dateFormat == DateFormat.Custom ? customFormat
				: f.ShortDatePattern;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			if (restoring) return;
			if (ReadOnly)
			{
				restoring = true;
				base.Value = shown;
				restoring = false;
				return;
			}
			outside = null;
			Changed(e);
		}

		/// <summary>Takes a new value as the one shown: it ends the null state and is reported.</summary>
		private void Changed(EventArgs e)
		{
			shown = base.Value;
			if (isNullDate)
			{
				isNullDate = false;
				ApplyFormat();
			}
			base.OnValueChanged(e);
			BindableValueChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && Nullable && !ReadOnly)
			{
				IsNullDate = true;
				NoneButtonClick?.Invoke(this, EventArgs.Empty);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
	}
}
