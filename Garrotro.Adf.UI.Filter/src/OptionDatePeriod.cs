using System;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Janus.Windows.CalendarCombo;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents an option control whose value is a datetime range.
	/// </summary>
	public class OptionDatePeriod : OptionControlBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private CalendarCombo calendarComboStart;
		private CalendarCombo calendarComboFinish;

		private bool isfixed;
		private bool showTime;
		private PeriodUnit periodUnit;
		private int span;

		/// <summary>
		/// Component designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string onValidatePeriod = string.Empty;

		private bool recursive;

		private enum PeriodUnit
		{
			None,
			Second,
			Minute,
			Hour,
			Day,
			Month,
			Year,
		}

		private string format = string.Empty;

		/// <summary>
		/// Initializes the control.
		/// </summary>
		/// <param name="root">An XML element that represents the option control.</param>
		public OptionDatePeriod(XmlNode root) : base(root, typeof(DateTime))
		{			
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// Limit the earliest selectable date to the earliest date SQL Server accepts,
			// so that a too early date does not cause SQL Server to generate an error.
			calendarComboStart.MinDate  = new System.DateTime (1753, 1, 1);
			calendarComboFinish.MinDate = new System.DateTime (1753, 1, 1);
		}

		/// <summary>
		/// Called after controls has been created.
		/// </summary>
		/// <param name="root"></param>
		public override void PostInitialize(System.Xml.XmlNode root)
		{
			SetConditionOperator(ConditionOperator.Between);

			XmlAttribute attribute;
			attribute = root.Attributes["show-time"];
			if(attribute != null)
				showTime = bool.Parse(attribute.Value);

			attribute = root.Attributes["fixed"];
			if(attribute != null)
				isfixed = bool.Parse(attribute.Value);

			// The unit and span are read only for fixed periods. Otherwise periodUnit stays None
			// and no end date is derived from a span.
			if(isfixed)
			{
				attribute = root.Attributes["unit"];
				if(attribute != null)
				{
					// The unit name is matched ignoring case, and an unknown name throws. A
					// missing span stays 0, so the end equals the start.
					periodUnit = (PeriodUnit)Enum.Parse(typeof(PeriodUnit), attribute.Value, true);
				}

				attribute = root.Attributes["span"];
				if(attribute != null)
				{
					span = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
				}
			}

			attribute = root.Attributes["onvalidate"];
			if(attribute != null)
			{
				onValidatePeriod = attribute.Value;
			}

			attribute = root.Attributes["format"];
			if(attribute != null)
			{
				format = attribute.Value;
			}

			if(showTime)
			{
				calendarComboFinish.Width = 180;
				calendarComboStart.Width = 180;

				if(format.Length == 0)
				{
					calendarComboFinish.DateFormat = DateFormat.LongDateTime;
					calendarComboStart.DateFormat = DateFormat.LongDateTime;
				}
				else
				{
					calendarComboFinish.DateFormat = DateFormat.Custom;
					calendarComboFinish.CustomFormat = format;

					calendarComboStart.DateFormat = DateFormat.Custom;
					calendarComboStart.CustomFormat = format;
				}
			}

			if(isfixed)
			{
				// Only the start gets a default here. The finish is disabled and ValidatePeriod
				// derives it.
				calendarComboStart.BindableValue = this.GetDefaultValue(0);

				calendarComboFinish.Enabled = false;

				// Apply the validation global method
				ValidatePeriod();
			}
			else
			{
				calendarComboStart.BindableValue = this.GetDefaultValue(0);
				calendarComboFinish.BindableValue = this.GetDefaultValue(1);
			}

			base.PostInitialize(root);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionDatePeriod));
			this.calendarComboStart = new CalendarCombo();
			this.calendarComboFinish = new CalendarCombo();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// radioButton
			// 
			resources.ApplyResources(this.radioButton, "radioButton");
			// 
			// calendarComboStart
			// 
			this.calendarComboStart.BindableValue = ((object)(resources.GetObject("calendarComboStart.BindableValue")));
			// 
			// 
			// 
			this.calendarComboStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboStart.DropDownCalendar.Font")));
			this.calendarComboStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboStart.DropDownCalendar.HeaderFont")));
			this.calendarComboStart.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("calendarComboStart.DropDownCalendar.Location")));
			this.calendarComboStart.DropDownCalendar.Name = "";
			this.calendarComboStart.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("calendarComboStart.DropDownCalendar.Size")));
			this.calendarComboStart.DropDownCalendar.TabIndex = ((int)(resources.GetObject("calendarComboStart.DropDownCalendar.TabIndex")));
			this.calendarComboStart.IsNullDate = true;
			resources.ApplyResources(this.calendarComboStart, "calendarComboStart");
			this.calendarComboStart.Name = "calendarComboStart";
			this.calendarComboStart.TabStop = false;
			this.calendarComboStart.Enter += new System.EventHandler(this.calendarCombo_Enter);
			this.calendarComboStart.BindableValueChanged += new System.EventHandler(this.calendarCombo_BindableValueChanged);
			// 
			// calendarComboFinish
			// 
			this.calendarComboFinish.BindableValue = ((object)(resources.GetObject("calendarComboFinish.BindableValue")));
			// 
			// 
			// 
			this.calendarComboFinish.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboFinish.DropDownCalendar.Font")));
			this.calendarComboFinish.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboFinish.DropDownCalendar.HeaderFont")));
			this.calendarComboFinish.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("calendarComboFinish.DropDownCalendar.Location")));
			this.calendarComboFinish.DropDownCalendar.Name = "";
			this.calendarComboFinish.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("calendarComboFinish.DropDownCalendar.Size")));
			this.calendarComboFinish.DropDownCalendar.TabIndex = ((int)(resources.GetObject("calendarComboFinish.DropDownCalendar.TabIndex")));
			this.calendarComboFinish.IsNullDate = true;
			resources.ApplyResources(this.calendarComboFinish, "calendarComboFinish");
			this.calendarComboFinish.Name = "calendarComboFinish";
			this.calendarComboFinish.TabStop = false;
			this.calendarComboFinish.Enter += new System.EventHandler(this.calendarCombo_Enter);
			this.calendarComboFinish.BindableValueChanged += new System.EventHandler(this.calendarCombo_BindableValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// OptionDatePeriod
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.calendarComboFinish);
			this.Controls.Add(this.calendarComboStart);
			this.Name = "OptionDatePeriod";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.calendarComboStart, 0);
			this.Controls.SetChildIndex(this.radioButton, 0);
			this.Controls.SetChildIndex(this.calendarComboFinish, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Retrieves the size that this option control uses.
		/// </summary>
		/// <param name="proposedSize">The proposed size of this control.</param>
		/// <returns>The size of this control.</returns>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(200, 69);
		}
		
		/// <summary>
		/// Retrieves the specified value from this control.
		/// </summary>
		/// <param name="index">Specify which value to return, start at zero.</param>
		/// <returns>The value of this control. If this control dose not have any value, returns a DBNull value.</returns>
		public override object GetValue(int index)
		{
			switch(index)
			{
				case 0:
					return Start;
				case 1:
					return End;
				default:
					// Only indexes 0 and 1 carry values. Any other index yields DBNull.
					return System.DBNull.Value;
			}
		}
		
		/// <summary>
		/// Sets the specified value to this control.
		/// </summary>
		/// <param name="index">Specify which value to return, start at zero.</param>
		/// <param name="value">The value to apply to this control. </param>
		public override void SetValue(int index, object value)
		{
			switch(index)
			{
				case 0:
					this.Start = value;
					break;
				case 1:
					this.End = value;
					break;
			}
		}
		
		/// <summary>
		/// Gets or sets the start date of the period.
		/// </summary>
		[Bindable(true)]
		[Browsable(true)]
		public object Start
		{
			get
			{
				return calendarComboStart.BindableValue;
			}
			set
			{
				// DBNull resets the start to its configured default instead of clearing it.
				if(value == DBNull.Value)
				{
					value = this.GetDefaultValue(0);
				}

				calendarComboStart.BindableValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the end date of the period.
		/// </summary>
		[Browsable(true)]
		[Bindable(true)]
		public object End
		{
			get
			{
				return calendarComboFinish.BindableValue;
			}
			set
			{
				// Assignments are ignored in fixed mode because the end always follows from the
				// start.
				if(!isfixed)
				{
					if(value == DBNull.Value)
						value = this.GetDefaultValue(1);

					calendarComboFinish.BindableValue = value;
				}
			}
		}
		
		/// <summary>
		/// Raises the SelectedChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedChanged(System.EventArgs e)
		{
			// The combos join the tab order only while this option is checked.
			calendarComboFinish.TabStop = radioButton.Checked;
			calendarComboStart.TabStop = radioButton.Checked;

			base.OnSelectedChanged(e);
		}

		private void calendarCombo_Enter(object sender, System.EventArgs e)
		{
			Selected = true;
		}

		private void ValidatePeriod()
		{
			// Prevent recursive call of this method
			// if onValidatePeriod function modified the calendarComboStart's value,
			// then calendarCombo_BindableValueChanged.
			if(recursive)
				return;
			
			// Validators assign Start, and both calendar combos re-enter this method through
			// calendarCombo_BindableValueChanged. The flag makes those nested calls return at
			// once, so each user change runs the span and validator logic only once.
			recursive = true;

			// Calculate the end date when start date and span is known
			if(periodUnit != PeriodUnit.None)
			{
				// A start with no date, such as a null date, clears the finish date instead of
				// computing one.
				if(this.Start is DateTime)
				{
					DateTime dt = (DateTime)this.Start;
					switch(periodUnit)
					{
						case PeriodUnit.Second:
							dt = dt.AddSeconds(span);
							break;
						case PeriodUnit.Minute:
							dt = dt.AddMinutes(span);
							break;
						case PeriodUnit.Hour:
							dt = dt.AddHours(span);
							break;
						case PeriodUnit.Day:
							dt = dt.AddDays(span);
							break;
						case PeriodUnit.Month:
							dt = dt.AddMonths(span);
							break;
						case PeriodUnit.Year:
							dt = dt.AddYears(span);
							break;
					}

					calendarComboFinish.BindableValue = dt;
				}
				else
				{
					calendarComboFinish.BindableValue = DBNull.Value;
				}
			}
			
			if(onValidatePeriod.Length > 0)
			{
				if(isfixed)
				{
					// In fixed mode the named public static PeriodValidator method is looked up by
					// name and given this control. Its return value becomes the end date,
					// replacing the one computed from the span.
					calendarComboFinish.BindableValue = typeof(PeriodValidator).InvokeMember(
						onValidatePeriod, System.Reflection.BindingFlags.InvokeMethod 
						| System.Reflection.BindingFlags.Static
						| System.Reflection.BindingFlags.Public,
						null, null,
						new object[]{this});
				}
				else
				{
					// When not fixed, the validator's return value is discarded. It can only act
					// by assigning Start or End itself.
					typeof(PeriodValidator).InvokeMember(
						onValidatePeriod, System.Reflection.BindingFlags.InvokeMethod 
						| System.Reflection.BindingFlags.Static
						| System.Reflection.BindingFlags.Public,
						null, null,
						new object[]{this});
				}
			}

			recursive = false;
		}

		private void calendarCombo_BindableValueChanged(object sender, System.EventArgs e)
		{
			// Validation runs before ValueChanged is raised, so listeners see the adjusted range.
			ValidatePeriod();
			this.OnValueChanged(e);
		}
	}

	/// <summary>
	/// Provider some global method used to validate the period clients.
	/// </summary>
	public class PeriodValidator
	{
		/// <summary>
		/// Quarter
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static object ValidateQuarter(OptionDatePeriod control)
		{
			if(control.Start is DateTime)
			{
				// Calculate the 'StartDate' and 'endDate'
				int month = ((DateTime)control.Start).Month;
				// This snaps to the first month of the quarter: month 8 gives ((8 - 1) / 3) * 3 +
				// 1 = 7, and the end is July 1 + 3 months - 1 day = September 30. The time of day
				// is reset to midnight.
				month = ((month - 1) / 3) * 3 + 1;
				control.Start = new DateTime(((DateTime)control.Start).Year, month, 1);
				return ((DateTime)control.Start).AddMonths(3).AddDays(-1);
			}
			else
			{
				return control.Start;
			}
		}

		/// <summary>
		/// Year
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static object ValidateYear(OptionDatePeriod control)
		{
			if(control.Start is DateTime)
			{
				control.Start = new DateTime(((DateTime)control.Start).Year, 1, 1);
				return ((DateTime)control.Start).AddYears(1).AddDays(-1);
			}
			else
			{
				return control.Start;
			}
		}

		/// <summary>
		/// Month
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static object ValidateMonth(OptionDatePeriod control)
		{
			if(control.Start is DateTime)
			{
				// Calculate the 'StartDate' and 'endDate'
				int days = ((DateTime)control.Start).Day;
				// This moves back to the 1st of the month while keeping the time of day: day 17
				// gives AddDays(-16). The end is the last day of that month.
				control.Start = ((DateTime)control.Start).AddDays(1-days);
				return ((DateTime)control.Start).AddMonths(1).AddDays(-1);
			}
			else
			{
				return control.Start;
			}
		}

		/// <summary>
		/// Month, but get rid of monthday
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static object ValidateOnlyMonths(OptionDatePeriod control)
		{
			if(control.Start is DateTime)
			{
				// Calculate the 'StartDate' and 'endDate'
				int days = ((DateTime)control.Start).Day;
				control.Start = ((DateTime)control.Start).AddDays(1-days);


				//If end is not null then set it accordingly.  This means that
				//if for example its in the middle of the month we set it to the end of the
				//month. 
				if(control.End is DateTime)
				{
					int endDay = ((DateTime)control.End).Day;
					control.End = ((DateTime)control.End).AddDays(1-endDay).AddMonths(1).AddDays(-1);
				}

				// The end is set to the last day of its own month. The returned end is Start + 6
				// months - 1 day, for example the 1st of March gives the 31st of August.
				return ((DateTime)control.Start).AddMonths(6).AddDays(-1);
			}
			else
			{
				return control.Start;
			}
		}


		/// <summary>
		/// Week
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static object ValidateWeek(OptionDatePeriod control)
		{
			if(control.Start is DateTime)
			{
				int days = (int)((DateTime)control.Start).DayOfWeek;
				// In DayOfWeek, Monday = 1, Sunday = 0;
				// In our system, Sunday = 7
				if(days == 0)
					days = 7;
				// Weeks run Monday to Sunday. Sunday is mapped to 7, so it steps back 6 days. For
				// a Wednesday (3), it steps back 2 days and the end is the following Sunday.
				control.Start = ((DateTime)control.Start).AddDays(1 - days);
				return ((DateTime)control.Start).AddDays(6);
			}
			else
			{
				return control.Start;
			}
		}

		/// <summary>
		/// Gets the current datetime moved forward to the next five minutes, with no seconds.
		/// </summary>
		/// <returns></returns>
		public static DateTime GetRoundedCurrentTime()
		{
			DateTime now = DateTime.Now;
			// Minute 12 becomes 15, and minute 15 becomes 20, so an exact multiple still moves
			// forward. AddMinutes carries into the hour and day. Seconds and milliseconds are
			// dropped.
			now = now.AddMinutes(5 - now.Minute % 5);
			
			return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
		}
	}
}
