namespace Garrotro.ProjectMate.UI
{
	partial class FactureLineDetail
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactureLineDetail));
            this.numericExcise = new Garrotro.Adf.UI.NumericEditEx();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // numericVat
            resources.ApplyResources(this.numericVat, "numericVat");
            // label3
            resources.ApplyResources(this.label3, "label3");
            // labelTotal
            resources.ApplyResources(this.labelTotal, "labelTotal");
            // numericExcise
            resources.ApplyResources(this.numericExcise, "numericExcise");
            this.numericExcise.Name = "numericExcise";
            this.numericExcise.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // FactureLineDetail
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.numericExcise);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "FactureLineDetail";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.numericPrice, 0);
            this.Controls.SetChildIndex(this.numericVat, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.numericPriceWithVAT, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.numericExcise, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        protected Garrotro.Adf.UI.NumericEditEx numericExcise;
        protected System.Windows.Forms.Label label1;
    }
}
