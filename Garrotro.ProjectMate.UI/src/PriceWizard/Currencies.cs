/*
 * Shows the prices of the service selected in the wizard context, one row per currency, and lets
 * the user edit the price of the chosen currency. On Load it fetches the service through
 * pjm5ServiceGet and shows its name. It then fills both the list view and Data.prices from the
 * price table, keyed by currency code. Selecting a row copies its price into textBox1, and leaving
 * textBox1 writes the value back to Data.prices. ValidatePage records the chosen currency and new
 * price or flags a name-only change, and Apply turns that flag into whether the additional data
 * page is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
	public class Currencies : InteriorWizardPage
	{
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;
        private System.Windows.Forms.ListView listView2;
        private Label label2;
        private NumericEditEx textBox1;
        private Label label3;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textBox2;

		public Currencies()
		{
			// This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

	    public Data Data
	    {
	        get { return (Data) Wizard.StateData; }
	    }

        /// <summary>
        /// Attached to Load in InitializeComponent; the service ID is the first element of the
        /// context's selected item, cast to int.
        /// </summary>
        private void CurrencyChoiceWP_Load(object sender, System.EventArgs e)
        {
            int serviceId = (int)Data.context.SelectedItem.ID[0];
            System.Data.DataSet serviceData = Garrotro.Adf.App.DataManager.ExecuteDataSet("pjm5ServiceGet", serviceId);
            // Table 0 holds the service row whose FileAs is shown in textBox2; table 1 holds one
            // row per currency price.
            System.Data.DataTable priceListTable = serviceData.Tables[1];

            //Заполнение контрола отображения имени услуги
            textBox2.Text = serviceData.Tables[0].Rows[0]["FileAs"].ToString();

            // Создание и заполнение списка цен
            System.Windows.Forms.ColumnHeader ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = Properties.Resources.CurrencyCode;
            ch.Width = 150;
            listView2.Columns.Add(ch);

            ch = new System.Windows.Forms.ColumnHeader();
            ch.Text = Properties.Resources.Price;
            ch.Width = 30;
            ch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            listView2.Columns.Add(ch);

            // A new dictionary replaces any prices from an earlier load; its keys are the currency
            // codes shown in column 0.
            Data.prices = new System.Collections.Generic.Dictionary<string, double>();
            
            foreach (System.Data.DataRow priceRow in priceListTable.Rows)
            {
                System.Collections.Generic.List<string> subItems = new System.Collections.Generic.List<string>();
                string name = priceRow["CurrencyCode"].ToString();
                double price = System.Convert.ToDouble(priceRow["PriceWOVAT"].ToString());
                subItems.Add(name);
                subItems.Add(price.ToString("0.00"));
                // Add throws if two rows share a currency code.
                Data.prices.Add(name, price);
                ListViewItem item = new ListViewItem(subItems.ToArray());
                listView2.Items.Add(item);
            }
            // Spreads the spare width across the two columns just created.
            this.ItemSelectorDialog_SizeChanged(new object(), e);
            listView2.Focus();
            if (listView2.Items.Count > 0)
            {
                // Selecting the first row raises SelectedIndexChanged, which fills textBox1 with
                // that row's price.
                listView2.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Always returns true. An empty list, a price text that fails to parse, or no selected row
        /// sets IsOnlyNameChanging; otherwise NewPrice is stored and the flag stays false.
        /// </summary>
        protected override bool ValidatePage()
        {
            Data.IsOnlyNameChanging = false;
            if (listView2.Items.Count == 0)
            {
                Data.IsOnlyNameChanging = true;
            }

            if (listView2.Items.Count > 0 && listView2.SelectedItems.Count > 0)
            {
                Data.CurrencyCode = listView2.SelectedItems[0].SubItems[0].Text;
            }

            double newPrice = 0;
            if (double.TryParse(textBox1.Text, out newPrice) && listView2.Items.Count > 0 && listView2.SelectedItems.Count > 0)
			{
	            Data.NewPrice = newPrice;
	            return true;
            }
            else
            {
                Data.IsOnlyNameChanging = true;
                return true;
            }
        }

        protected override void Apply()
        {
            base.Apply();
            // The additional data page is shown only when a currency and price were taken in
            // ValidatePage.
            Data.ShowAdditionalDataPage = !Data.IsOnlyNameChanging;
        }

        /// <summary>
        /// Both differences are int divisions done before the float conversion, so the per-column
        /// step is whole. For columns 150 and 30 in a 300-wide view, each gains (300-180)/2 = 60,
        /// giving 210 and 90.
        /// </summary>
        private void ItemSelectorDialog_SizeChanged(object sender, System.EventArgs e)
        {
            //минимальная суммарная ширина всех столбцов
            int sumColumnsWidth = 0;
            int i;
            for (i = 0; i < listView2.Columns.Count; i++)
            {
                sumColumnsWidth += listView2.Columns[i].Width;
            }

            // если размер ListView больше суммы ширин столбцов
            if (listView2.ClientSize.Width > sumColumnsWidth) if (listView2.Columns.Count != 0)
                {
                    // расчитываем дополнительную ширину каждого из столбцов
                    float add = (listView2.ClientSize.Width - sumColumnsWidth) / listView2.Columns.Count;
                    // и добавляем ее в каждый столбец
                    for (i = 0; i < listView2.Columns.Count; i++)
                    {
                        listView2.Columns[i].Width += add > (int)add ? (int)add - 1 : (int)add;
                    }
                }

            // если размер столбца больше размера ListView
            if (listView2.ClientSize.Width < sumColumnsWidth) if (listView2.Columns.Count != 0)
                {
                    // Расчитываем наименсую ширину каждого столбца
                    float min = (sumColumnsWidth - listView2.ClientSize.Width) / listView2.Columns.Count;
                    // вычитаем ее из каждого столбца
                    for (i = 0; i < listView2.Columns.Count; i++)
                    {
                        // Shrinking takes one pixel more than the step: for columns summing 180 in
                        // a 160-wide view, the step is 10 and each column loses 11.
                        listView2.Columns[i].Width -= min > (int)min ? (int)min : (int)min + 1;
                    }
                }
        }

        private void listView2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so this skips only the moment when no row is selected.
            if (listView2.SelectedIndices.Count == 1)
            {
                textBox1.Text
                    = Data.prices[listView2.SelectedItems[0].SubItems[0].Text].ToString("0.00");
            }    
        }

        private void textBox1_Leave(object sender, System.EventArgs e)
        {
            if (listView2.SelectedItems.Count == 0)
                return;
            // double.Parse throws on text it cannot parse, and nothing here catches it.
            Data.prices[listView2.SelectedItems[0].SubItems[0].Text]
                = double.Parse(textBox1.Text);
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Currencies));
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new Garrotro.Adf.UI.NumericEditEx();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox2 = new Adf.UI.BasicControl.TextBoxEx();
            this.listView2 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBox1
            // 
            this.textBox1.AllowNegative = true;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.IsNull = false;
            this.textBox1.Name = "textBox1";
            this.textBox1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.textBox2.MinimumSize = new System.Drawing.Size(0, 21);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            // 
            // listView2
            // 
            this.listView2.AllowColumnReorder = true;
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.FullRowSelect = true;
            this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView2.HideSelection = false;
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.ShowGroups = false;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            // 
            // Currencies
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listView2);
            resources.ApplyResources(this, "$this");
            this.Name = "Currencies";
            this.Load += new System.EventHandler(this.CurrencyChoiceWP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
