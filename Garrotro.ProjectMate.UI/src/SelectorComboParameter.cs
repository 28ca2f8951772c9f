using System;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A condition of a selector dialog chosen from a combo data source (ItemSource, DisplayMember,
	/// ValueMember), with its caption on the left; its value is kept between openings.
	/// </summary>
	public class SelectorComboParameter : UserControl
	{
		private Label label;
		private DropDownList combo;

		public SelectorComboParameter()
		{
			label = new Label();
			combo = new DropDownList();
			label.Dock = DockStyle.Left;
			label.Width = 120;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			combo.Dock = DockStyle.Fill;
			Controls.Add(combo);
			Controls.Add(label);
			Height = 24;
		}

		public string Caption
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public string ItemSource
		{
			get { return combo.ItemSource; }
			set { combo.ItemSource = value; }
		}

		public string DisplayMember
		{
			get { return combo.DisplayMember; }
			set { combo.DisplayMember = value; }
		}

		public string ValueMember
		{
			get { return combo.ValueMember; }
			set { combo.ValueMember = value; }
		}

		public object Value
		{
			get { return combo.Value; }
			set { combo.Value = value; }
		}
	}
}
