/*
 * Combines two Janus date pickers, one for the date and one for the time of day, into a single
 * nullable date-and-time value exposed as Value. The getter adds the time part's TimeOfDay to the
 * date part. It returns DBNull when the date is empty. The setter writes both parts under the
 * internalChange flag, so their change events are ignored, and then raises ValueChanged once.
 * After OnLoad, edits to either part also raise ValueChanged. Clearing the date clears the time,
 * and picking a date while the time is empty fills the time with DefaultTime.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Windows.CalendarCombo;
using Garrotro.Adf.InteropServices;

#endregion

namespace Garrotro.Adf.UI
{
	public class Calendar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
	    private CalendarCombo timePart;
	    private CalendarCombo datePart;
	    /// <summary>
	    /// Twelve hours, which is midday, used as the time of day when a date is picked while the
	    /// time part is empty.
	    /// </summary>
	    private TimeSpan defaultTime = new TimeSpan(0, 12, 0, 0, 0);
	    /// <summary>
	    /// True while this class is writing to the parts itself, so OnControlValueChanged ignores
	    /// the change events that those writes cause.
	    /// </summary>
	    private bool internalChange;
		
		public Calendar() {
			//
			// Required by the Windows.Forms Designer
			//
			InitializeComponent();
		}

		
		protected override void Dispose( bool disposing ) {
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent() {
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calendar));
	        datePart = new Garrotro.Adf.UI.CalendarCombo();
	        timePart = new Garrotro.Adf.UI.CalendarCombo();
	        this.SuspendLayout();
	        //
	        // datePart
	        //
	        resources.ApplyResources(datePart, "datePart");
	        datePart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
	        datePart.DropDownCalendar.Font = (System.Drawing.Font)(resources.GetObject("datePart.DropDownCalendar.Font"));
	        datePart.DropDownCalendar.HeaderFont = (System.Drawing.Font)(resources.GetObject("datePart.DropDownCalendar.HeaderFont"));
	        datePart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
	        datePart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
	        datePart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
	        datePart.Name = "datePart";
	        datePart.Nullable = true;
	        datePart.NoneButtonClick += new System.EventHandler(this.datePart_NoneButtonClick);
	        datePart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.part_KeyPress);
	        //
	        // timePart
	        //
	        resources.ApplyResources(timePart, "timePart");
	        timePart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
	        timePart.DropDownCalendar.Font = (System.Drawing.Font)(resources.GetObject("timePart.DropDownCalendar.Font"));
	        timePart.DropDownCalendar.HeaderFont = (System.Drawing.Font)(resources.GetObject("timePart.DropDownCalendar.HeaderFont"));
	        timePart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
	        timePart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
	        timePart.MinuteIncrement = 15;
	        timePart.Name = "timePart";
	        timePart.Nullable = true;
	        timePart.ShowDropDown = false;
	        timePart.ShowTodayButton = false;
	        timePart.ShowUpDown = true;
	        timePart.Value = new System.DateTime(1, 2, 1, 0, 0, 0, 0);
	        timePart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.part_KeyPress);
	        //
	        // Controls
	        //
	        this.Controls.Add(timePart);
	        this.Controls.Add(datePart);
	        resources.ApplyResources(this, "$this");
	        this.Name = "Calendar";
	        this.ResumeLayout(false);
	        this.PerformLayout();
		}
		#endregion
		[DefaultValue(false)]
		public bool ShowNullButton {
			get {
				return datePart.ShowNullButton;
			}
			set { datePart.ShowNullButton = value; }
		}

		public int Interval {
			get { return timePart.MinuteIncrement; }
			set { timePart.MinuteIncrement = value; }
		}
        
	    [DefaultValue(false)]
	    [Browsable(true)]
        public bool ReadOnly
        {
            get {
                // Reads only the date part; the setter keeps both parts equal.
                return datePart.ReadOnly;
            }
            set {
                datePart.ReadOnly = timePart.ReadOnly = value;
            }
        }

	    [Browsable(true)]
		[DefaultValue(true)]
	    public bool DateIsEnabled
	    {
		    get { return datePart.Enabled; }
		    set { datePart.Enabled = value; }
	    }

	    [Browsable(false)]
		public TimeSpan DefaultTime {
			get { return defaultTime; }
			set { defaultTime = value; }
		}

		[Browsable(false), Bindable(BindableSupport.Yes)]
		public object Value {
			get { 
				// For example, a date part at midnight plus a time part showing 14:30 gives that
				// date at 14:30; the time part's own date is ignored.
				if (!datePart.IsNullDate) {
					DateTime d = datePart.Value;
					DateTime t = timePart.Value;
					return d.Add(t.TimeOfDay);
				}
				return DBNull.Value;
			}
			set {
				internalChange = true;
				// Both null and DBNull clear both parts; any other non-DateTime object fails the
				// cast and throws before internalChange is reset.
				if (value == null || value == DBNull.Value) {
					datePart.IsNullDate = timePart.IsNullDate = true;
				}
				else {
					datePart.IsNullDate = timePart.IsNullDate = false;
					DateTime dateTimeValue = (DateTime)value;
					// The date part gets midnight of the value, and the time part gets the full
					// value, of which only TimeOfDay is read back.
					datePart.Value = dateTimeValue.Date;
					timePart.Value = dateTimeValue;
				}
				internalChange = false;
				// Raised on every set, even when the value does not change.
				OnValueChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeValue() {
			// Keeps the designer from writing Value into generated code.
			return false;
		}
		
		static readonly object ValueChangedEventKey = new object();

		public event EventHandler ValueChanged {
			add { Events.AddHandler(ValueChangedEventKey, value); }
			remove { Events.RemoveHandler(ValueChangedEventKey, value); }
		}

		protected virtual void OnValueChanged(EventArgs e) {
			EventHandler eh = Events[ValueChangedEventKey] as EventHandler;
			if (eh != null) {
				eh(this, e);
			}
		}

		protected override void OnLoad(EventArgs e) {
			// Handlers are attached only here, so value changes before load do not reach
			// OnControlValueChanged.
			datePart.BindableValueChanged += OnControlValueChanged;
			timePart.BindableValueChanged += OnControlValueChanged;
			base.OnLoad(e);
		}

		private void OnControlValueChanged(object sender, EventArgs e) {
			if (!internalChange) {
				// Only date edits need syncing; time edits fall through straight to ValueChanged.
				if (sender == datePart) {
					internalChange = true;
					try {
						if (datePart.IsNullDate) {
							timePart.IsNullDate = true;
						}
						else {
							if (timePart.IsNullDate) {
								// A date picked with no time gets that date at midnight plus
								// defaultTime, so midday by default.
								timePart.Value = datePart.Value.Date + defaultTime;
							}
						}
					}
					finally {
						internalChange = false;
					}
				}
				OnValueChanged(e);
			}
		}

		private void part_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Re-raises a key press in either part as this control's own KeyPress.
			OnKeyPress(e);
		}

		private void datePart_NoneButtonClick(object sender, EventArgs e) {
			// The None button on the date part also clears the time part.
			timePart.BindableValue = DBNull.Value;
		}
	}
}
