// Stand-in for Janus.Windows.EditControls.UIComboBox (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
	/// <summary>
	/// A combo box holding UIComboBoxItem objects, shown by DisplayMember and valued by ValueMember. It hosts a
	/// WinForms combo box and raises its keys, text and selection changes as its own.
	/// </summary>
	public class UIComboBox : Control
	{
		private readonly ComboBox combo = new ComboBox { Dock = DockStyle.Fill };
		private string displayMember = string.Empty;

		public UIComboBox()
		{
			Items = new UIComboBoxItemCollection(this, combo.Items);
			Controls.Add(combo);
			combo.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
			combo.TextChanged += (s, e) => OnTextChanged(e);
			combo.DropDown += (s, e) => OnDropDown(e);
			combo.KeyDown += (s, e) => OnKeyDown(e);
			combo.KeyPress += (s, e) => OnKeyPress(e);
			combo.KeyUp += (s, e) => OnKeyUp(e);
		}

		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedItemChanged;
		public event EventHandler SelectedValueChanged;

		protected override System.Drawing.Size DefaultSize => new System.Drawing.Size(121, 21);

		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public bool ReadOnly { get; set; }

		/// <summary>The inner edit box; this stand-in edits in the hosted combo box and has none.</summary>
		public TextBox TextBox => null;

		public UIComboBoxItemCollection Items { get; }

		public override string Text
		{
			get { return combo.Text; }
			set { combo.Text = value; }
		}

		public int SelectedIndex
		{
			get { return combo.SelectedIndex; }
			set { combo.SelectedIndex = value; }
		}

		public UIComboBoxItem SelectedItem
		{
			get { return combo.SelectedItem as UIComboBoxItem; }
			set { combo.SelectedItem = value; }
		}

		public string DisplayMember
		{
			get { return displayMember; }
			set { displayMember = value ?? string.Empty; combo.Invalidate(); }
		}

		public string ValueMember { get; set; } = string.Empty;

		public object SelectedValue
		{
			get { return SelectedItem == null ? null : MemberValue(SelectedItem, ValueMember); }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (Equals(MemberValue(Items[i], ValueMember), value) || Equals(Items[i].Value, value))
					{
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}

		public ComboStyle ComboStyle
		{
			get { return combo.DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.Combo; }
			set { combo.DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public int MaxDropDownItems
		{
			get { return combo.MaxDropDownItems; }
			set { combo.MaxDropDownItems = value; }
		}

		public int MaxDropDownWidth
		{
			get { return combo.DropDownWidth; }
			set { combo.DropDownWidth = Math.Max(1, value); }
		}

		public bool DroppedDown
		{
			get { return combo.DroppedDown; }
			set { combo.DroppedDown = value; }
		}

		internal string GetDisplayText(object row)
		{
			return Convert.ToString(MemberValue(row, displayMember));
		}

		private static object MemberValue(object row, string member)
		{
			if (row is UIComboBoxItem item) row = item.DataRow;
			if (row == null || string.IsNullOrEmpty(member)) return row;
			PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(member, true);
			return p == null ? row : p.GetValue(row);
		}

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			SelectedIndexChanged?.Invoke(this, e);
			SelectedItemChanged?.Invoke(this, e);
			SelectedValueChanged?.Invoke(this, e);
		}

		protected virtual void OnDropDown(EventArgs e)
		{
			if (ReadOnly) BeginInvoke(new MethodInvoker(() => combo.DroppedDown = false));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ReadOnly && e.KeyCode != Keys.Tab) e.Handled = e.SuppressKeyPress = true;
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (ReadOnly) e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			combo.Focus();
		}
	}
}
