using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI.ToolBar
{
	/// <summary>
	/// A flat toolbar of command buttons, drawn in one row from left to right; a button that
	/// begins a group is preceded by a separator. The buttons that don't fit are offered by a
	/// chevron at the right end.
	/// </summary>
	public class ToolBar : Control, IToolBar
	{
		private const int ImageSize = 16;
		private const int Gap = 4;
		private const int SeparatorWidth = 8;
		private const int ArrowWidth = 12;
		private const int ChevronWidth = 14;

		private readonly ToolBarButtonCollection buttons;
		private readonly ToolTip toolTip = new ToolTip();
		private bool showToolTips;
		private ToolBarButton hotButton;
		private ToolBarButton pressedButton;
		private Rectangle chevron;
		private Garrotro.Adf.CommandBars.ContextMenu overflowMenu;

		public ToolBar()
		{
			buttons = new ToolBarButtonCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			Height = 26;
			// Docked at the top of its form unless told otherwise (the print preview adds it so).
			Dock = DockStyle.Top;
		}

		public ToolBarButtonCollection Buttons
		{
			get { return buttons; }
		}

		public bool ShowToolTips
		{
			get { return showToolTips; }
			set { showToolTips = value; }
		}

		/// <summary>
		/// Adds a button for each configured button element (@command, @begin-group, @show-text,
		/// @style; menu-item children make it a split button), its command attached to the manager.
		/// Unknown commands are skipped.
		/// </summary>
		public void Initialize(CommandManager commandManager, XmlNodeList nodes)
		{
			foreach (XmlNode node in nodes)
			{
				Command command = Command.CreateInstance(node.Attributes["command"].Value);
				if (command == null)
					continue;
				command = commandManager.Commands.Attach(command);

				ToolBarButton button;
				XmlNodeList items = node.SelectNodes("menu-item");
				if (items.Count == 0)
				{
					button = new ToolBarButton(command);
				}
				else
				{
					ToolBarSplitButton splitButton = new ToolBarSplitButton(command);
					XmlAttribute style = node.Attributes["style"];
					if (style != null)
						splitButton.SplitButtonStyle = (SplitButtonStyle)Enum.Parse(typeof(SplitButtonStyle), style.Value, true);
					Garrotro.Adf.CommandBars.ContextMenu menu = new Garrotro.Adf.CommandBars.ContextMenu();
					MenuInit.InitializeMenuItems(commandManager, menu, items);
					splitButton.DropDownMenu = menu;
					button = splitButton;
				}
				button.BeginGroup = GetFlag(node, "begin-group");
				button.ShowText = GetFlag(node, "show-text");
				buttons.Add(button);
			}
		}

		private static bool GetFlag(XmlNode node, string name)
		{
			XmlAttribute attr = node.Attributes[name];
			return attr != null && bool.Parse(attr.Value);
		}

		internal void OnButtonChanged(object sender, EventArgs e)
		{
			OnButtonsChanged();
		}

		internal void OnButtonsChanged()
		{
			PerformLayout();
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int x = 2;
			foreach (ToolBarButton button in buttons)
			{
				if (!button.Shown)
				{
					button.Rectangle = Rectangle.Empty;
					continue;
				}
				if (button.BeginGroup && x > 2)
					x += SeparatorWidth;
				int width = 2 * Gap;
				if (HasPicture(button) || !ShowsText(button))
					width += ImageSize;
				if (ShowsText(button))
					width += TextRenderer.MeasureText(button.Text, Font).Width + (HasPicture(button) ? Gap : 0);
				if (button.Menu != null)
					width += ArrowWidth;
				button.Rectangle = new Rectangle(x, 1, width, Height - 2);
				x += width;
			}
			// The buttons past the right edge leave their place to a chevron that drops them down.
			chevron = x > ClientSize.Width ? new Rectangle(ClientSize.Width - ChevronWidth, 1, ChevronWidth, Height - 2) : Rectangle.Empty;
			foreach (ToolBarButton button in buttons)
			{
				if (!chevron.IsEmpty && button.Rectangle.Right > chevron.Left)
					button.Rectangle = Rectangle.Empty;
			}
			base.OnLayout(levent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(SystemBrushes.Control, ClientRectangle);
			bool first = true;
			foreach (ToolBarButton button in buttons)
			{
				if (!button.Shown || button.Rectangle.IsEmpty)
					continue;
				Rectangle r = button.Rectangle;
				if (button.BeginGroup && !first)
					g.DrawLine(SystemPens.ControlDark, r.X - SeparatorWidth / 2, r.Y + 3, r.X - SeparatorWidth / 2, r.Bottom - 4);
				first = false;
				if (!button.Empty)
					PaintButton(g, button, r);
			}
			if (!chevron.IsEmpty)
				TextRenderer.DrawText(g, "\u00bb", Font, chevron, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
		}

		private void PaintButton(Graphics g, ToolBarButton button, Rectangle r)
		{
			bool enabled = button.Enabled;
			if (enabled && (button == hotButton || button == pressedButton || button.Command.Checked))
			{
				XPTheme.DrawBackground(g, r, true, false);
				if (button == pressedButton || button.Command.Checked)
					g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			}

			int x = r.X + Gap;
			if (HasPicture(button))
			{
				int y = r.Y + (r.Height - ImageSize) / 2;
				if (enabled)
					g.DrawImage(button.Image, x, y, ImageSize, ImageSize);
				else
					System.Windows.Forms.ControlPaint.DrawImageDisabled(g, button.Image, x, y, SystemColors.Control);
				x += ImageSize + Gap;
			}
			if (ShowsText(button))
			{
				Rectangle textBounds = Rectangle.FromLTRB(x, r.Y, r.Right - (button.Menu != null ? ArrowWidth : 0), r.Bottom);
				TextRenderer.DrawText(g, button.Text, Font, textBounds, enabled ? SystemColors.ControlText : SystemColors.GrayText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
			}
			if (button.Menu != null)
			{
				int ax = r.Right - ArrowWidth + 3, ay = r.Y + r.Height / 2 - 1;
				g.FillPolygon(enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
					new Point[] { new Point(ax, ay), new Point(ax + 6, ay), new Point(ax + 3, ay + 3) });
			}
		}

		/// <summary>A button shows its command's text when asked to, or when the command has no picture of its own.</summary>
		private static bool ShowsText(ToolBarButton button)
		{
			return button.ShowText || !HasPicture(button);
		}

		/// <summary>True when the command's image has a visible pixel (a blank placeholder is no picture).</summary>
		private static bool HasPicture(ToolBarButton button)
		{
			Bitmap bitmap = button.Image as Bitmap;
			if (bitmap == null)
				return button.Image != null;
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y).A != 0)
						return true;
			return false;
		}

		private ToolBarButton ButtonAt(Point point)
		{
			foreach (ToolBarButton button in buttons)
			{
				if (button.Shown && !button.Empty && button.Rectangle.Contains(point))
					return button;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ToolBarButton button = ButtonAt(e.Location);
			if (button != hotButton)
			{
				hotButton = button;
				if (showToolTips)
					toolTip.SetToolTip(this, button == null ? null : button.Text);
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hotButton = null;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ToolBarButton button = ButtonAt(e.Location);
			if (e.Button == MouseButtons.Left && button != null && button.Enabled)
			{
				pressedButton = button;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && chevron.Contains(e.Location))
			{
				ShowOverflow();
				return;
			}
			ToolBarButton button = pressedButton;
			pressedButton = null;
			Invalidate();
			if (button == null || button != ButtonAt(e.Location))
				return;

			Rectangle r = button.Rectangle;
			ToolBarSplitButton splitButton = button as ToolBarSplitButton;
			if (splitButton != null && splitButton.DropDownMenu != null &&
				(splitButton.SplitButtonStyle == SplitButtonStyle.DropDown || e.X >= r.Right - ArrowWidth))
			{
				splitButton.DropDownMenu.Show(this, new Point(r.Left, r.Bottom));
			}
			else
			{
				button.PerformClick();
			}
		}

		/// <summary>Drops down below the chevron the buttons that don't fit, a split button's menu as a submenu.</summary>
		private void ShowOverflow()
		{
			if (overflowMenu != null)
				overflowMenu.Dispose();
			overflowMenu = new Garrotro.Adf.CommandBars.ContextMenu();
			foreach (ToolBarButton button in buttons)
			{
				if (!button.Shown || button.Empty || !button.Rectangle.IsEmpty)
					continue;
				if (button.BeginGroup && overflowMenu.MenuItems.Count > 0)
					overflowMenu.MenuItems.Add(Garrotro.Adf.CommandBars.MenuItem.Separator);
				Garrotro.Adf.CommandBars.MenuItem item = new Garrotro.Adf.CommandBars.MenuItem(button.Command);
				if (button.Menu != null)
					foreach (Garrotro.Adf.CommandBars.MenuItem menuItem in button.Menu.MenuItems)
						item.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(menuItem.Command));
				overflowMenu.MenuItems.Add(item);
			}
			overflowMenu.Show(this, new Point(chevron.Left, chevron.Bottom));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolTip.Dispose();
				if (overflowMenu != null)
					overflowMenu.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IToolBar Members

		public IToolBarButton FindButton(CommandID commandId)
		{
			foreach (ToolBarButton button in buttons)
			{
				if (button.Command.CommandID == commandId)
					return button;
			}
			return null;
		}

		public IToolBarButton FindButton(string commandName)
		{
			return buttons[commandName];
		}

		int IToolBar.BarWidth
		{
			get { return Width; }
		}

		int IToolBar.BarHeight
		{
			get { return Height; }
		}

		List<IToolBarButton> IToolBar.GetItems()
		{
			return new List<IToolBarButton>(buttons);
		}

		Tuple<double, double> IToolBar.PointToScreen(double x, double y)
		{
			Point point = PointToScreen(new Point((int)x, (int)y));
			return Tuple.Create((double)point.X, (double)point.Y);
		}

		#endregion
	}
}
