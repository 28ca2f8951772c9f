using System.ComponentModel;
using System.Drawing;

using Garrotro.Adf;

using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
	/// <summary>
	/// Final wizard page; label2 and labelHeader are inherited from CompleteWizardPage and only
	/// sized or named here.
	/// </summary>
	public class CompletePage : CompleteWizardPage
	{
		private System.ComponentModel.IContainer components = null;

		public CompletePage() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(288, 224);
			// 
			// labelHeader
			// 
			this.labelHeader.Name = "labelHeader";
			// 
			// CompletePage
			// 
			this.Name = "CompletePage";
			this.ResumeLayout(false);

		}
		#endregion
		#region Properties

		/// <summary>
		/// Same shared state as the other pages; the cast throws if StateData is not a Data.
		/// </summary>
		public Data Data
		{
			get
			{
				return (Data) Wizard.StateData;
			}
		}


		#endregion
	}
}
