/*
 * Wraps a single date picker in a group box as a reusable control: the constructor builds the
 * layout and then sets the picker to today's date, and the Value property reads and writes the
 * picker's date directly, so the control keeps no date of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for OnDateControl.
	/// </summary>
	public class OnDateControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Container for designer-created components; it may be null, which Dispose checks before
		/// disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Adf.UI.BasicControl.GroupBoxEx groupBoxOnDate;
		private Adf.UI.BasicControl.RadioButtonEx radioButton5;
        /// <summary>
        /// The date picker behind Value; it is created in InitializeComponent, so it must not be
        /// used before that call.
        /// </summary>
        private Adf.UI.CalendarCombo calendarComboOnDate;
        //  --------------------------------------------------------------------------------
		/// <summary> 
		/// Initializes a new instance of the <see cref="OnDateControl"/> class.
		/// </summary>
		public OnDateControl() : base()
		{
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// set todays date
			this.calendarComboOnDate.Value=DateTime.Today;
		}
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public DateTime Value
		{
            set { this.calendarComboOnDate.Value = value; }
            // Returns whatever the picker currently holds, including the user's changes.
            get { return this.calendarComboOnDate.Value; }
		}
		//  --------------------------------------------------------------------------------
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal, not during finalization.
			if( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnDateControl));
            this.groupBoxOnDate = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.calendarComboOnDate = new Garrotro.Adf.UI.CalendarCombo();
            this.radioButton5 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOnDate)).BeginInit();
            this.groupBoxOnDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOnDate
            // 
            this.groupBoxOnDate.Controls.Add(this.calendarComboOnDate);
            resources.ApplyResources(this.groupBoxOnDate, "groupBoxOnDate");
            this.groupBoxOnDate.Name = "groupBoxOnDate";
            // 
            // calendarComboOnDate
            // 
            resources.ApplyResources(this.calendarComboOnDate, "calendarComboOnDate");
            this.calendarComboOnDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarComboOnDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboOnDate.DropDownCalendar.Font")));
            this.calendarComboOnDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarComboOnDate.DropDownCalendar.HeaderFont")));
            this.calendarComboOnDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarComboOnDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarComboOnDate.Name = "calendarComboOnDate";
            this.calendarComboOnDate.Nullable = true;
            // 
            // radioButton5
            // 
            resources.ApplyResources(this.radioButton5, "radioButton5");
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.TabStop = true;
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // OnDateControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxOnDate);
            resources.ApplyResources(this, "$this");
            this.Name = "OnDateControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOnDate)).EndInit();
            this.groupBoxOnDate.ResumeLayout(false);
            this.groupBoxOnDate.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
