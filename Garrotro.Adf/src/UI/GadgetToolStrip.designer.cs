namespace Garrotro.Adf.UI
{
	using System.Windows.Forms;

	public class GadgetToolStrip : ToolStrip
	{
		public GadgetToolStrip()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		private System.ComponentModel.IContainer components;


		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
