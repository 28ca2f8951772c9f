using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A button that shows the chosen item of a combo list (ItemSource: ID and Name) and drops the
	/// list down as a menu to choose another; the small button beside it opens the Editor.
	/// </summary>
	public class ButtonMenu : UserControl
	{
		private ButtonEx button;
		private ButtonEx buttonEditor;
		private System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();
		private string itemSource = string.Empty;
		private string rowFilter = string.Empty;
		private int value = -1;

		public event EventHandler ValueChanged;

		public ButtonMenu()
		{
			button = new ButtonEx();
			buttonEditor = new ButtonEx();
			SuspendLayout();
			button.Name = "button";
			button.Dock = DockStyle.Fill;
			button.Click += new EventHandler(button_Click);
			buttonEditor.Name = "buttonEditor";
			buttonEditor.Text = "...";
			buttonEditor.Dock = DockStyle.Right;
			buttonEditor.Width = 22;
			buttonEditor.Click += new EventHandler(buttonEditor_Click);
			Controls.Add(button);
			Controls.Add(buttonEditor);
			Size = new Size(150, 23);
			ResumeLayout(false);
		}

		/// <summary>
		/// The combo data source (App.ComboDataSources) of the items.
		/// </summary>
		[DefaultValue("")]
		public string ItemSource
		{
			get { return itemSource; }
			set { itemSource = value ?? string.Empty; }
		}

		[DefaultValue("")]
		public string RowFilter
		{
			get { return rowFilter; }
			set { rowFilter = value ?? string.Empty; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IExternalEditor Editor { get; set; }

		/// <summary>
		/// The ID of the chosen item; -1 when none is chosen.
		/// </summary>
		[DefaultValue(-1)]
		public int Value
		{
			get { return value; }
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				button.Text = GetText(value);
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		private DataView GetItems()
		{
			if (itemSource.Length == 0 || !App.IsCreated)
				return null;
			return App.ComboDataSources[itemSource].GetDataView(rowFilter, "ID");
		}

		private string GetText(int id)
		{
			DataView items = GetItems();
			if (items == null)
				return string.Empty;
			foreach (DataRowView row in items)
			{
				if (Convert.ToInt32(row["ID"]) == id)
					return Convert.ToString(row["Name"]);
			}
			return string.Empty;
		}

		private void button_Click(object sender, EventArgs e)
		{
			DataView items = GetItems();
			if (items == null)
				return;
			menu.MenuItems.Clear();
			foreach (DataRowView row in items)
			{
				MenuItem item = new MenuItem(Convert.ToString(row["Name"]), new EventHandler(menuItem_Click));
				item.Tag = Convert.ToInt32(row["ID"]);
				item.Checked = (int)item.Tag == value;
				menu.MenuItems.Add(item);
			}
			menu.Show(button, new Point(0, button.Height));
		}

		private void menuItem_Click(object sender, EventArgs e)
		{
			Value = (int)((MenuItem)sender).Tag;
		}

		private void buttonEditor_Click(object sender, EventArgs e)
		{
			if (Editor != null)
				Editor.ShowEditor(FindForm());
		}
	}
}
