using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for CurrencyLinkLabel.
	/// </summary>
	public partial class CurrencyLinkLabel : Garrotro.Adf.StyledControls.LinkLabelEx
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.SuspendLayout();
			// 
			// CurrencyLinkLabel
			// 
			this.ResumeLayout(false);

		}

		#endregion
	}
}
