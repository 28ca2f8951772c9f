/*
 * Provides an option whose value is a date picked in a CalendarCombo, typed as DateTime for the
 * base class's value parsing. PostInitialize loads the first configured default into the calendar.
 * Focusing the calendar selects the option, and calendar changes are raised again as ValueChanged.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using Janus;

	/// <summary>
	/// Summary description for OptionDate.
	/// </summary>
	public class OptionDate : OptionControlBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private CalendarCombo calendarCombo;

		public OptionDate(XmlNode root)
			: base(root, typeof(DateTime))
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.calendarCombo.MinDate = new DateTime(1753,1,1);
		}

		public override void PostInitialize(XmlNode root)
		{
			base.PostInitialize(root);
			// Relies on the base constructor having parsed the "value" nodes; with none,
			// GetDefaultValue(0) gives DBNull.Value.
			this.calendarCombo.BindableValue = GetDefaultValue(0);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionDate));
            this.calendarCombo = new CalendarCombo();
            this.SuspendLayout();
            // 
            // radioButton
            // 
            resources.ApplyResources(this.radioButton, "radioButton");
            // 
            // calendarCombo
            // 
            this.calendarCombo.BindableValue = new System.DateTime(2005, 9, 9, 0, 0, 0, 0);
            this.calendarCombo.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarCombo.DropDownCalendar.Font")));
            this.calendarCombo.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarCombo.DropDownCalendar.HeaderFont")));
            this.calendarCombo.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("calendarCombo.DropDownCalendar.Location")));
            this.calendarCombo.DropDownCalendar.Name = "";
            this.calendarCombo.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("calendarCombo.DropDownCalendar.Size")));
            this.calendarCombo.DropDownCalendar.TabIndex = ((int)(resources.GetObject("calendarCombo.DropDownCalendar.TabIndex")));
            resources.ApplyResources(this.calendarCombo, "calendarCombo");
            this.calendarCombo.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarCombo.Name = "calendarCombo";
            this.calendarCombo.TabStop = false;
            this.calendarCombo.Value = new System.DateTime(2005, 9, 9, 0, 0, 0, 0);
            this.calendarCombo.Enter += new System.EventHandler(this.calendarCombo_Enter);
            this.calendarCombo.BindableValueChanged += new System.EventHandler(this.calendarCombo_BindableValueChanged);
            // 
            // OptionDate
            // 
            this.Controls.Add(this.calendarCombo);
            this.Name = "OptionDate";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.calendarCombo, 0);
            this.Controls.SetChildIndex(this.radioButton, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#region OnSelectedChanged
		protected override void OnSelectedChanged(EventArgs e)
		{
			// The calendar is a tab stop only while the option is selected, and is updated before
			// SelectedChanged handlers run.
			this.calendarCombo.TabStop = this.radioButton.Checked;
			base.OnSelectedChanged (e);
		}
		#endregion

		#region Enter
		private void calendarCombo_Enter(object sender, EventArgs e)
		{
			// Focusing the calendar selects this option and so clears its siblings.
			this.Selected = true;
		}
		#endregion

		#region GetValue
		public override object GetValue(int index)
		{
			// Only slot 0 holds a value; any other index returns DBNull.Value and writes to it are
			// ignored.
			if (index == 0)
			{
				return calendarCombo.BindableValue;
			}
			return DBNull.Value;
		}

		public override void SetValue(int index, object value)
		{
			if (index == 0)
			{
				calendarCombo.BindableValue = value;
			}
		}
		#endregion

		private void calendarCombo_BindableValueChanged(object sender, EventArgs e)
		{
			OnValueChanged(e);
		}
	}
}
