// Stand-in for the vendor's Janus.Windows.GridEX.EditControls.EditBase, written from the project's
// callers: a control that hosts a standard TextBox, forwards its text and key and mouse events as
// its own, and draws a flat border.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
	public class EditBase : Control
	{
		BorderStyle borderStyle = BorderStyle.Flat;
		TextAlignment textAlignment = TextAlignment.Near;

		public EditBase()
		{
			TextBox = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Location = new Point(2, 2) };
			TextBox.TextChanged += (s, e) => OnTextChanged(e);
			TextBox.KeyDown += (s, e) => OnKeyDown(e);
			TextBox.KeyUp += (s, e) => OnKeyUp(e);
			TextBox.KeyPress += (s, e) => OnKeyPress(e);
			TextBox.MouseDown += (s, e) => OnMouseDown(e);
			TextBox.MouseUp += (s, e) => OnMouseUp(e);
			TextBox.Click += (s, e) => OnClick(e);
			TextBox.DoubleClick += (s, e) => OnDoubleClick(e);
			Controls.Add(TextBox);
			SetStyle(ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
			Size = new Size(100, 20);
		}

		/// <summary>The hosted text box.</summary>
		public TextBox TextBox { get; }
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }

		public override string Text
		{
			get { return TextBox.Text; }
			set { TextBox.Text = value; }
		}

		public bool ReadOnly
		{
			get { return TextBox.ReadOnly; }
			set { TextBox.ReadOnly = value; }
		}

		public int MaxLength
		{
			get { return TextBox.MaxLength; }
			set { TextBox.MaxLength = value; }
		}

		public int SelectionStart
		{
			get { return TextBox.SelectionStart; }
			set { TextBox.SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return TextBox.SelectionLength; }
			set { TextBox.SelectionLength = value; }
		}

		public string SelectedText
		{
			get { return TextBox.SelectedText; }
			set { TextBox.SelectedText = value; }
		}

		public void SelectAll() { TextBox.SelectAll(); }

		public void Select(int start, int length) { TextBox.Select(start, length); }

		public void Cut() { TextBox.Cut(); }

		public void Copy() { TextBox.Copy(); }

		public void Paste() { TextBox.Paste(); }

		public bool WordWrap
		{
			get { return TextBox.WordWrap; }
			set { TextBox.WordWrap = value; }
		}

		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				TextBox.TextAlign = value == TextAlignment.Far ? HorizontalAlignment.Right : value == TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			}
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				TextBox.Location = value == BorderStyle.None ? Point.Empty : new Point(2, 2);
				OnSizeChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			TextBox.Size = new Size(Math.Max(0, Width - 2 * TextBox.Left), Math.Max(0, Height - 2 * TextBox.Top));
		}

		/// <summary>True also while the hosted text box has the focus.</summary>
		public override bool Focused { get { return base.Focused || TextBox.Focused; } }

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			TextBox.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (borderStyle != BorderStyle.None)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
