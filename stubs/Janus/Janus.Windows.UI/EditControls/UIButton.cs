// Stand-in for Janus.Windows.EditControls.UIButton (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
	/// <summary>A push button drawn by the control itself, with its text and image placed by the alignment properties.</summary>
	public class UIButton : Control, IButtonControl
	{
		private Image image;
		private bool pressed;
		private ToolTip toolTip;

		public UIButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		}

		protected override Size DefaultSize => new Size(75, 23);

		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Common.VisualStyleManager VisualStyleManager { get; set; }
		public UI.Appearance Appearance { get; set; }
		public bool HighlightActiveButton { get; set; } = true;
		public Color Office2007CustomColor { get; set; }
		public bool ShowFocusRectangle { get; set; } = true;
		public UIStateStyles StateStyles { get; } = new UIStateStyles();

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; } = ImageHorizontalAlignment.Center;
		public ImageVerticalAlignment ImageVerticalAlignment { get; set; } = ImageVerticalAlignment.Center;
		public TextAlignment TextHorizontalAlignment { get; set; } = TextAlignment.Center;
		public TextAlignment TextVerticalAlignment { get; set; } = TextAlignment.Center;

		public string ToolTipText
		{
			get { return toolTip == null ? string.Empty : toolTip.GetToolTip(this); }
			set
			{
				if (toolTip == null) toolTip = new ToolTip();
				toolTip.SetToolTip(this, value);
			}
		}

		[DefaultValue(DialogResult.None)]
		public DialogResult DialogResult { get; set; }

		public void NotifyDefault(bool value)
		{
			Invalidate();
		}

		public void PerformClick()
		{
			if (CanSelect) OnClick(EventArgs.Empty);
		}

		// The form's result field, set without closing the form.
		private static readonly FieldInfo formResult = typeof(Form).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(f => f.FieldType == typeof(DialogResult));

		/// <summary>
		/// As on Windows, the Click handlers run with the form's result already set and the dialog still open, so a handler
		/// that saves runs before the form closes and can keep it open by setting the result back to None. (Mono closes a
		/// modal form as soon as its result is set, so the result is set by field first and the closing result afterwards.)
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			Form form = FindForm();
			if (form == null || DialogResult == DialogResult.None)
			{
				base.OnClick(e);
				return;
			}
			formResult.SetValue(form, DialogResult);
			base.OnClick(e);
			DialogResult result = form.DialogResult;
			if (result == DialogResult.None)
				return;
			formResult.SetValue(form, DialogResult.None);
			form.DialogResult = result;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				pressed = true;
				Focus();
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && GetStyle(ControlStyles.StandardClick)) OnClick(EventArgs.Empty);
			base.OnKeyUp(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			Color back = pressed && !StateStyles.SelectedFormatStyle.BackColor.IsEmpty ? StateStyles.SelectedFormatStyle.BackColor : BackColor;
			using (Brush b = new SolidBrush(back)) e.Graphics.FillRectangle(b, r);
			if (Appearance != UI.Appearance.FlatBorderless)
				ControlPaint.DrawBorder3D(e.Graphics, r, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
			r.Inflate(-3, -3);
			if (image != null)
			{
				int x = ImageHorizontalAlignment == ImageHorizontalAlignment.Near ? r.Left : r.Left + (r.Width - image.Width) / 2;
				int y = ImageVerticalAlignment == ImageVerticalAlignment.Bottom ? r.Bottom - image.Height : r.Top + (r.Height - image.Height) / 2;
				if (Enabled) e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
				else ControlPaint.DrawImageDisabled(e.Graphics, image, x, y, back);
			}
			using (StringFormat f = new StringFormat())
			{
				f.Alignment = ToStringAlignment(TextHorizontalAlignment);
				f.LineAlignment = ToStringAlignment(TextVerticalAlignment);
				f.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				using (Brush b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
					e.Graphics.DrawString(Text, Font, b, r, f);
			}
			if (Focused && ShowFocusCues && ShowFocusRectangle) ControlPaint.DrawFocusRectangle(e.Graphics, r);
		}

		private static StringAlignment ToStringAlignment(TextAlignment a)
		{
			return a == TextAlignment.Near ? StringAlignment.Near : a == TextAlignment.Far ? StringAlignment.Far : StringAlignment.Center;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) toolTip?.Dispose();
			base.Dispose(disposing);
		}
	}
}
