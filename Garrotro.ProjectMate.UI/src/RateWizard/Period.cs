/*
 * Wizard page where the user picks a start date and an end date and ticks whether service rates
 * are updated. ValidatePage copies these choices into the shared wizard Data, whose StartDate and
 * EndDate the Employees page reads for its query, only when the end date is not before the start
 * date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.RateWizard
{
	/// <summary>
	/// This is the wizard page.
	/// </summary>
	public class Period : Garrotro.Adf.UI.Wizard.InteriorWizardPage
	{
		#region Designer-generated code

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private CalendarCombo calendarStartDate;
		private CalendarCombo calendarEndDate;
		private CheckBox checkServiceRates;
		private Label label4;

		public Period()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Casts the wizard's StateData, so StateData must be a Data instance.
		/// </summary>
		public Data Data
		{
			get
			{
				return (Data)Wizard.StateData;
			}
		}

		protected override bool ValidatePage()
		{
			// Equal dates pass, giving a one-day period; an end date one day before the start
			// fails.
			if (calendarEndDate.Value >= calendarStartDate.Value)
			{
				Data.StartDate = calendarStartDate.Value;
				Data.EndDate = calendarEndDate.Value;
				// The checkbox state is stored as UpdateServiseEntries.
				Data.UpdateServiseEntries = checkServiceRates.Checked;
				return true;
			}
			else
			{
				// Fails without any message, so the page simply stays in place.
				return false;
			}
		}

		#region Designer-generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Period));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.calendarStartDate = new Garrotro.Adf.UI.CalendarCombo();
			this.calendarEndDate = new Garrotro.Adf.UI.CalendarCombo();
			this.checkServiceRates = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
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
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// calendarStartDate
			// 
			this.calendarStartDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStartDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStartDate.DropDownCalendar.Font")));
			this.calendarStartDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStartDate.DropDownCalendar.HeaderFont")));
			this.calendarStartDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Default;
			this.calendarStartDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarStartDate, "calendarStartDate");
			this.calendarStartDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarStartDate.Name = "calendarStartDate";
			this.calendarStartDate.Nullable = true;
			// 
			// calendarEndDate
			// 
			this.calendarEndDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarEndDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.Font")));
			this.calendarEndDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.HeaderFont")));
			this.calendarEndDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Default;
			this.calendarEndDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarEndDate, "calendarEndDate");
			this.calendarEndDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarEndDate.Name = "calendarEndDate";
			this.calendarEndDate.Nullable = true;
			// 
			// checkServiceRates
			// 
			resources.ApplyResources(this.checkServiceRates, "checkServiceRates");
			this.checkServiceRates.Name = "checkServiceRates";
			this.checkServiceRates.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// Period
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.label4);
			this.Controls.Add(this.checkServiceRates);
			this.Controls.Add(this.calendarEndDate);
			this.Controls.Add(this.calendarStartDate);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			resources.ApplyResources(this, "$this");
			this.Name = "Period";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
