using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A dictionary item with prices: the VAT flag and a grid of prices (one row a currency) bound
	/// to the table named by PriceDataMember, laid out on a grid the derived editors add to.
	/// </summary>
	public class DictionaryItemWithPriceControl : DictionaryItemControlBase
	{
		protected GridLayoutManager gridLayoutManager1;
		protected Separator separator1;
		protected CheckBoxEx checkVATIsIncluded;
		protected GridEx gridRates;
		private string priceDataMember = string.Empty;

		public DictionaryItemWithPriceControl()
		{
			gridLayoutManager1 = new GridLayoutManager();
			separator1 = new Separator();
			checkVATIsIncluded = new CheckBoxEx();
			gridRates = new GridEx();
			((ISupportInitialize)gridLayoutManager1).BeginInit();
			((ISupportInitialize)separator1).BeginInit();
			((ISupportInitialize)gridRates).BeginInit();
			SuspendLayout();

			string[] columns = { "columnDefinition1", "columnFixed1", "columnDefinition2", "columnEmpty", "columnDefinition3", "columnDefinition4", "columnDefinition5", "columnDefinition6", "columnDefinition7" };
			foreach (string key in columns)
			{
				ColumnDefinition column = new ColumnDefinition();
				column.Key = key;
				gridLayoutManager1.ColumnDefinitions.Add(column);
			}
			gridLayoutManager1.ColumnDefinitions[0].Width = new GridLength(96, GridUnitType.Pixel);
			gridLayoutManager1.ColumnDefinitions[1].Width = new GridLength(120, GridUnitType.Pixel);
			gridLayoutManager1.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
			gridLayoutManager1.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Star);
			string[] rows = { "rowDefinition1", "rowDefinition2", "rowDefinition3", "rowDefinition4", "rowDefinition8", "rowDefinition5", "rowDefinition6", "rowDefinition7" };
			foreach (string key in rows)
			{
				RowDefinition row = new RowDefinition();
				row.Key = key;
				gridLayoutManager1.RowDefinitions.Add(row);
			}
			gridLayoutManager1.RowDefinitions[5].Height = new GridLength(0, GridUnitType.Star);
			gridLayoutManager1.RowDefinitions[6].Height = new GridLength(80, GridUnitType.Pixel);
			gridLayoutManager1.ContainerControl = this;

			Place(labelName, "columnDefinition1", "rowDefinition1", 1, Stretch.None);
			Place(textFileAs, "columnFixed1", "rowDefinition1", 8, Stretch.Horizontal);
			Place(labelCode, "columnDefinition1", "rowDefinition2", 1, Stretch.None);
			Place(textCode, "columnFixed1", "rowDefinition2", 1, Stretch.Horizontal);
			Place(separator1, "columnDefinition1", "rowDefinition3", 9, Stretch.Horizontal);
			Place(checkVATIsIncluded, "columnDefinition3", "rowDefinition4", 4, Stretch.None);
			Place(gridRates, "columnDefinition1", "rowDefinition5", 9, Stretch.Horizontal | Stretch.Vertical);
			Place(textComments, "columnDefinition1", "rowDefinition6", 9, Stretch.Fill);
			Place(buttonContacts, "columnDefinition1", "rowDefinition7", 1, Stretch.None);
			Place(listContacts, "columnFixed1", "rowDefinition7", 2, Stretch.Horizontal);
			Place(buttonCategories, "columnEmpty", "rowDefinition7", 1, Stretch.None);
			Place(listCategories, "columnDefinition3", "rowDefinition7", 5, Stretch.Horizontal);

			separator1.Name = "separator1";
			separator1.Text = "Prices";
			checkVATIsIncluded.Name = "checkVATIsIncluded";
			checkVATIsIncluded.Text = "VAT is included";
			gridRates.Name = "gridRates";
			gridRates.Size = new Size(500, 120);
			Controls.Add(separator1);
			Controls.Add(checkVATIsIncluded);
			Controls.Add(gridRates);
			Name = "DictionaryItemWithPriceControl";
			Size = new Size(572, 360);
			((ISupportInitialize)gridRates).EndInit();
			((ISupportInitialize)separator1).EndInit();
			((ISupportInitialize)gridLayoutManager1).EndInit();
			ResumeLayout(false);
		}

		private void Place(Control control, string column, string row, int span, Stretch stretch)
		{
			gridLayoutManager1.SetColumnKey(control, column);
			gridLayoutManager1.SetRowKey(control, row);
			gridLayoutManager1.SetColumnSpan(control, span);
			gridLayoutManager1.SetAlignment(control, ContentAlignment.MiddleLeft);
			gridLayoutManager1.SetStretch(control, stretch);
		}

		/// <summary>
		/// The table of the data item's data set that the price grid shows.
		/// </summary>
		[DefaultValue("")]
		public string PriceDataMember
		{
			get { return priceDataMember; }
			set
			{
				priceDataMember = value == null ? string.Empty : value;
				gridRates.DataMember = priceDataMember;
			}
		}

		protected override void PostInitialize()
		{
			gridRates.DataSource = DataSource.DataSet;
			gridRates.DataMember = priceDataMember;
			base.PostInitialize();
		}
	}
}
