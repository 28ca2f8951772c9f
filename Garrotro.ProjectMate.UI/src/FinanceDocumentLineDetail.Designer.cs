namespace Garrotro.ProjectMate.UI
{
	partial class FinanceDocumentLineDetail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinanceDocumentLineDetail));
            this.numericVat = new Garrotro.Adf.UI.NumericEditEx();
            this.numericPrice = new Garrotro.Adf.UI.NumericEditEx();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericPriceWithVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.label4 = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // numericVat
            this.numericVat.AllowNegative = true;
            this.numericVat.IsNull = false;
            resources.ApplyResources(this.numericVat, "numericVat");
            this.numericVat.Name = "numericVat";
            this.numericVat.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // numericPrice
            this.numericPrice.AllowNegative = true;
            this.numericPrice.IsNull = false;
            resources.ApplyResources(this.numericPrice, "numericPrice");
            this.numericPrice.Name = "numericPrice";
            this.numericPrice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // numericPriceWithVAT
            this.numericPriceWithVAT.AllowNegative = true;
            this.numericPriceWithVAT.IsNull = false;
            resources.ApplyResources(this.numericPriceWithVAT, "numericPriceWithVAT");
            this.numericPriceWithVAT.Name = "numericPriceWithVAT";
            this.numericPriceWithVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericPriceWithVAT.ReadOnly = true;
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // labelTotal
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.Name = "labelTotal";
            // FinanceDocumentLineDetail
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.numericPriceWithVAT);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericVat);
            this.Controls.Add(this.numericPrice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            resources.ApplyResources(this, "$this");
            this.Name = "FinanceDocumentLineDetail";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        /// <summary>
        /// Признак: цены уже включают налог?
        /// </summary>
        protected bool vatIsIncluded = false;
        /// <summary>
        /// Количество
        /// </summary>
        protected decimal amount = 0;

        protected bool readOnly = false;
        protected bool vatOnly = false;

        protected Garrotro.Adf.UI.NumericEditEx numericVat;
        protected Garrotro.Adf.UI.NumericEditEx numericPrice;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label label2;
        protected Garrotro.Adf.UI.NumericEditEx numericPriceWithVAT;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Label labelTotal;

        protected object totalWithoutVAT;
        protected object totalWithVAT;

        protected string currencyCode = string.Empty;
        protected int scale = 2;
    }
}
