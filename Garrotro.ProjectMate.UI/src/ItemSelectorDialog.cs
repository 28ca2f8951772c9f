using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks items from lists: the source combo chooses one of the SourceNodes, the derived dialog
	/// fills listView1 from it (the row view in each item's Tag), the three search rows narrow it
	/// (GetFilterParameters) and OK turns the chosen rows into items (CreateItemInstance).
	/// </summary>
	public class ItemSelectorDialog : ModalDialog
	{
		protected GridLayoutManager gridLayoutManager1;
		protected Label labelSource;
		protected ComboBox comboSource;
		protected Label ViewLabel;
		protected ComboBox ViewComboBox;
		protected Label StateLabel;
		protected ComboBox StateComboBox;
		protected Separator separatorSelectorCaption;
		protected ButtonEx buttonSelector1;
		protected ButtonEx buttonSelector2;
		protected ButtonEx buttonSelector3;
		protected TextBox listSelector1;
		protected TextBox listSelector2;
		protected TextBox listSelector3;
		protected RadioButtonEx radioOneColumn;
		protected ListView listView1;
		protected ButtonEx buttonProperties;
		protected ButtonEx buttonOK;
		protected ButtonEx buttonCancel;

		private readonly ItemSelectorNodeCollection sourceNodes = new ItemSelectorNodeCollection(null);
		private ItemSelectorNode selectedNode;
		private DocumentRecord selectedItem;

		public ItemSelectorDialog()
			: this(false)
		{
		}

		/// <param name="multiSelect">Whether several rows can be chosen at once.</param>
		public ItemSelectorDialog(bool multiSelect)
		{
			gridLayoutManager1 = new GridLayoutManager();
			labelSource = new Label();
			comboSource = new ComboBox();
			ViewLabel = new Label();
			ViewComboBox = new ComboBox();
			StateLabel = new Label();
			StateComboBox = new ComboBox();
			separatorSelectorCaption = new Separator();
			buttonSelector1 = new ButtonEx();
			buttonSelector2 = new ButtonEx();
			buttonSelector3 = new ButtonEx();
			listSelector1 = new TextBox();
			listSelector2 = new TextBox();
			listSelector3 = new TextBox();
			radioOneColumn = new RadioButtonEx();
			listView1 = new ListView();
			buttonProperties = new ButtonEx();
			buttonOK = new ButtonEx();
			buttonCancel = new ButtonEx();
			((ISupportInitialize)gridLayoutManager1).BeginInit();
			((ISupportInitialize)separatorSelectorCaption).BeginInit();
			SuspendLayout();

			for (int i = 1; i <= 10; i++)
			{
				ColumnDefinition column = new ColumnDefinition();
				column.Key = "columnDefinition" + i;
				gridLayoutManager1.ColumnDefinitions.Add(column);
			}
			gridLayoutManager1.ColumnDefinitions[0].Width = new GridLength(90, GridUnitType.Pixel);
			gridLayoutManager1.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
			gridLayoutManager1.ColumnDefinitions[8].Width = new GridLength(80, GridUnitType.Pixel);
			gridLayoutManager1.ColumnDefinitions[9].Width = new GridLength(80, GridUnitType.Pixel);
			for (int i = 1; i <= 9; i++)
			{
				RowDefinition row = new RowDefinition();
				row.Key = "rowDefinition" + i;
				gridLayoutManager1.RowDefinitions.Add(row);
			}
			gridLayoutManager1.RowDefinitions[7].Height = new GridLength(0, GridUnitType.Star);
			gridLayoutManager1.Margin = new Thickness(8);
			gridLayoutManager1.ContainerControl = this;

			Place(ViewLabel, 1, 1, 1, Stretch.None);
			Place(ViewComboBox, 2, 1, 3, Stretch.Horizontal);
			Place(StateLabel, 5, 1, 1, Stretch.None);
			Place(StateComboBox, 6, 1, 5, Stretch.Horizontal);
			Place(labelSource, 1, 2, 1, Stretch.None);
			Place(comboSource, 2, 2, 9, Stretch.Horizontal);
			Place(separatorSelectorCaption, 1, 3, 10, Stretch.Horizontal);
			Place(buttonSelector1, 1, 4, 1, Stretch.Horizontal);
			Place(listSelector1, 2, 4, 9, Stretch.Horizontal);
			Place(buttonSelector2, 1, 5, 1, Stretch.Horizontal);
			Place(listSelector2, 2, 5, 9, Stretch.Horizontal);
			Place(buttonSelector3, 1, 6, 1, Stretch.Horizontal);
			Place(listSelector3, 2, 6, 9, Stretch.Horizontal);
			Place(radioOneColumn, 2, 7, 9, Stretch.None);
			Place(listView1, 1, 8, 10, Stretch.Both);
			Place(buttonProperties, 1, 9, 1, Stretch.None);
			Place(buttonOK, 9, 9, 1, Stretch.None);
			Place(buttonCancel, 10, 9, 1, Stretch.None);

			ViewLabel.Name = "ViewLabel";
			ViewLabel.Text = "View:";
			ViewLabel.AutoSize = true;
			ViewLabel.Visible = false;
			ViewComboBox.Name = "ViewComboBox";
			ViewComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			ViewComboBox.Visible = false;
			StateLabel.Name = "StateLabel";
			StateLabel.Text = "State:";
			StateLabel.AutoSize = true;
			StateLabel.Visible = false;
			StateComboBox.Name = "StateComboBox";
			StateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			StateComboBox.Visible = false;
			labelSource.Name = "labelSource";
			labelSource.Text = "Source:";
			labelSource.AutoSize = true;
			comboSource.Name = "comboSource";
			comboSource.DropDownStyle = ComboBoxStyle.DropDownList;
			comboSource.Size = new Size(300, 21);
			comboSource.SelectedIndexChanged += new EventHandler(comboSource_SelectedIndexChanged);
			separatorSelectorCaption.Name = "separatorSelectorCaption";
			separatorSelectorCaption.Text = "Search";
			separatorSelectorCaption.Size = new Size(400, 16);
			ButtonEx[] buttons = { buttonSelector1, buttonSelector2, buttonSelector3 };
			TextBox[] lists = { listSelector1, listSelector2, listSelector3 };
			for (int i = 0; i < 3; i++)
			{
				buttons[i].Name = "buttonSelector" + (i + 1);
				buttons[i].Size = new Size(86, 23);
				buttons[i].Click += new EventHandler(buttonSelector_Click);
				lists[i].Name = "listSelector" + (i + 1);
				lists[i].Size = new Size(300, 20);
				lists[i].KeyDown += new KeyEventHandler(listSelector_KeyDown);
			}
			radioOneColumn.Name = "radioOneColumn";
			radioOneColumn.Text = "Search in the first column only";
			radioOneColumn.AutoCheck = false;
			radioOneColumn.AutoSize = true;
			radioOneColumn.Click += new EventHandler(radioOneColumn_Click);
			listView1.Name = "listView1";
			listView1.View = View.Details;
			listView1.FullRowSelect = true;
			listView1.HideSelection = false;
			listView1.MultiSelect = multiSelect;
			listView1.Size = new Size(480, 240);
			listView1.DoubleClick += new EventHandler(listView1_DoubleClick);
			buttonProperties.Name = "buttonProperties";
			buttonProperties.Text = "Properties";
			buttonProperties.Size = new Size(86, 23);
			Garrotro.Adf.CommandBars.ContextMenu menu = new Garrotro.Adf.CommandBars.ContextMenu();
			Garrotro.Adf.CommandBars.MenuItem itemOpen = new Garrotro.Adf.CommandBars.MenuItem("Open");
			itemOpen.Click += new EventHandler(itemOpen_Click);
			menu.MenuItems.Add(itemOpen);
			buttonProperties.ContextMenu = menu;
			buttonProperties.Click += new EventHandler(buttonProperties_Click);
			buttonOK.Name = "buttonOK";
			buttonOK.Text = "OK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Cancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(520, 440);
			MinimumSize = new Size(400, 360);
			MinimizeBox = false;
			MaximizeBox = false;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { ViewLabel, ViewComboBox, StateLabel, StateComboBox, labelSource, comboSource,
				separatorSelectorCaption, buttonSelector1, listSelector1, buttonSelector2, listSelector2, buttonSelector3, listSelector3,
				radioOneColumn, listView1, buttonProperties, buttonOK, buttonCancel });
			((ISupportInitialize)separatorSelectorCaption).EndInit();
			((ISupportInitialize)gridLayoutManager1).EndInit();
			ResumeLayout(false);
		}

		private void Place(Control control, int column, int row, int span, Stretch stretch)
		{
			gridLayoutManager1.SetColumnKey(control, "columnDefinition" + column);
			gridLayoutManager1.SetRowKey(control, "rowDefinition" + row);
			gridLayoutManager1.SetColumnSpan(control, span);
			gridLayoutManager1.SetAlignment(control, ContentAlignment.MiddleLeft);
			gridLayoutManager1.SetStretch(control, stretch);
		}

		/// <summary>
		/// The sources the combo offers, in its order.
		/// </summary>
		[Browsable(false)]
		public ItemSelectorNodeCollection SourceNodes
		{
			get { return sourceNodes; }
		}

		/// <summary>
		/// The source chosen in the combo.
		/// </summary>
		[Browsable(false)]
		public ItemSelectorNode SelectedNode
		{
			get { return selectedNode; }
		}

		/// <summary>
		/// The item chosen when the dialog was closed with OK.
		/// </summary>
		[Browsable(false)]
		public DocumentRecord SelectedItem
		{
			get { return selectedItem; }
		}

		protected override void OnLoad(EventArgs e)
		{
			comboSource.Items.Clear();
			foreach (ItemSelectorNode node in sourceNodes)
			{
				comboSource.Items.Add(node);
			}
			for (int i = 0; i < 3; i++)
			{
				ButtonEx button = i == 0 ? buttonSelector1 : i == 1 ? buttonSelector2 : buttonSelector3;
				TextBox list = i == 0 ? listSelector1 : i == 1 ? listSelector2 : listSelector3;
				bool shown = i < listView1.Columns.Count;
				if (shown && string.IsNullOrEmpty(button.Text))
				{
					button.Text = listView1.Columns[i].Text;
				}
				button.Visible = shown;
				list.Visible = shown;
			}
			base.OnLoad(e);
		}

		protected override void OnShown(EventArgs e)
		{
			if (comboSource.SelectedIndex < 0 && comboSource.Items.Count > 0)
			{
				comboSource.SelectedIndex = 0;
			}
			base.OnShown(e);
		}

		private void comboSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			selectedNode = comboSource.SelectedIndex >= 0 ? sourceNodes[comboSource.SelectedIndex] : null;
			try
			{
				OnSelectorNodeChanged(EventArgs.Empty);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Runs when another source is chosen; the derived dialog refills the list.
		/// </summary>
		protected virtual void OnSelectorNodeChanged(EventArgs e)
		{
		}

		/// <summary>
		/// Runs when a search is asked for (a search button or Enter in a search box).
		/// </summary>
		protected virtual void OnButtonMakeSearch()
		{
		}

		private void buttonSelector_Click(object sender, EventArgs e)
		{
			MakeSearch();
		}

		private void listSelector_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				MakeSearch();
			}
		}

		private void MakeSearch()
		{
			try
			{
				OnButtonMakeSearch();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void radioOneColumn_Click(object sender, EventArgs e)
		{
			radioOneColumn.Checked = !radioOneColumn.Checked;
			listSelector2.Enabled = !radioOneColumn.Checked;
			listSelector3.Enabled = !radioOneColumn.Checked;
		}

		/// <summary>
		/// The row filter of the search boxes: each box matches the list column it stands beside
		/// (anywhere in the text); with radioOneColumn checked only the first box counts and matches
		/// the beginning of the first column.
		/// </summary>
		protected string GetFilterParameters()
		{
			List<string> conditions = new List<string>();
			TextBox[] lists = { listSelector1, listSelector2, listSelector3 };
			int count = radioOneColumn.Checked ? 1 : lists.Length;
			for (int i = 0; i < count && i < listView1.Columns.Count; i++)
			{
				string text = lists[i].Text.Trim();
				if (text.Length == 0)
				{
					continue;
				}
				text = text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
				string column = listView1.Columns[i].Name;
				conditions.Add(string.Format(radioOneColumn.Checked ? "Convert([{0}], 'System.String') LIKE '{1}*'" : "Convert([{0}], 'System.String') LIKE '*{1}*'", column, text));
			}
			return string.Join(" AND ", conditions.ToArray());
		}

		/// <summary>
		/// The chosen rows as items, each made by CreateItemInstance with the given index.
		/// </summary>
		protected T[] GetSelectedItems<T>(int index) where T : class
		{
			List<T> items = new List<T>();
			foreach (ListViewItem item in listView1.SelectedItems)
			{
				DataRowView row = item.Tag as DataRowView;
				if (row != null)
				{
					items.Add(CreateItemInstance(row, index) as T);
				}
			}
			return items.ToArray();
		}

		/// <summary>
		/// Makes the item that a chosen row stands for.
		/// </summary>
		protected virtual DocumentRecord CreateItemInstance(DataRowView dataRow, int index)
		{
			return new DocumentRecord(dataRow);
		}

		/// <summary>
		/// Opens the row's document (the Open item of the properties menu).
		/// </summary>
		protected virtual void OpenItem(DataRowView dataRow)
		{
		}

		private DataRowView FocusedRow
		{
			get
			{
				ListViewItem item = listView1.FocusedItem;
				if (item == null && listView1.SelectedItems.Count > 0)
				{
					item = listView1.SelectedItems[0];
				}
				return item != null ? item.Tag as DataRowView : null;
			}
		}

		private void buttonProperties_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.ContextMenu menu = buttonProperties.ContextMenu;
			if (menu != null)
			{
				menu.Show(buttonProperties, new Point(0, buttonProperties.Height));
			}
		}

		private void itemOpen_Click(object sender, EventArgs e)
		{
			DataRowView row = FocusedRow;
			if (row == null)
			{
				return;
			}
			try
			{
				OpenItem(row);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
			buttonOK.Enabled = listView1.SelectedItems.Count > 0;
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				buttonOK.PerformClick();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			DataRowView row = FocusedRow;
			if (row == null)
			{
				App.ShowError(Resources.SelectionIsEmpty);
				return;
			}
			try
			{
				selectedItem = CreateItemInstance(row, 0);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
