using System.ComponentModel;

using Garrotro.Adf;

using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
	/// <summary>
	/// Status page of the import wizard; its layout comes from resources and all behaviour from
	/// StatusWizardPage.
	/// </summary>
	public class StatusPage : StatusWizardPage
	{
		private System.ComponentModel.IContainer components = null;

		public StatusPage() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
		}		

		#region Properties

		public Data Data
		{
			get
			{
				return (Data) Wizard.StateData;
			}
		}


		#endregion

		#region Event Processing

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only the base is
            // disposed.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnActivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			base.OnActivate (e);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPage));
			this.SuspendLayout();
			// 
			// StatusPage
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "StatusPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override bool ValidatePage()
		{
			return base.ValidatePage ();
		}
	}
}
