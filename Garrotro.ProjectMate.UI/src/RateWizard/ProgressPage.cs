using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.RateWizard
{
	/// <summary>
	/// This is the progress page.
	/// </summary>
	public class ProgressPage : Garrotro.Adf.UI.Wizard.ProgressWizardPage
	{
		#region Designer-generated code

		private System.ComponentModel.IContainer components;

		public ProgressPage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only when called from Dispose rather than from a finalizer.
			// The base class always cleans up afterwards.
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
