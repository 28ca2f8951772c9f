using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// The tray icon of a main window (framewindow/notify-icon): @icon (the window's icon when
	/// absent), @text (the product name when absent) and menu-item children for its menu.
	/// Double-clicking it restores the window.
	/// </summary>
	public class NotifyIcon
	{
		private readonly System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();
		private readonly CommandManager commandManager;

		public NotifyIcon(CommandManager commandManager, XmlNode node)
		{
			this.commandManager = commandManager;
			Form owner = commandManager.Owner as Form;

			XmlAttribute attr = node.Attributes["icon"];
			if (attr != null)
			{
				using (Stream stream = Resolver.GetStream(Resolver.ResolveUri(new Uri(node.BaseURI), attr.Value)))
					icon.Icon = new Icon(stream);
			}
			else if (owner != null)
			{
				icon.Icon = owner.Icon;
			}

			attr = node.Attributes["text"];
			icon.Text = attr != null ? attr.Value : App.ProductName;

			XmlNodeList items = node.SelectNodes("menu-item");
			if (items.Count > 0)
			{
				ContextMenu menu = new ContextMenu();
				MenuInit.InitializeMenuItems(commandManager, menu, items);
				icon.ContextMenu = menu;
			}

			icon.DoubleClick += delegate { Restore(); };
			icon.Visible = true;
		}

		public Icon Icon
		{
			get { return icon.Icon; }
			set { icon.Icon = value; }
		}

		public string Text
		{
			get { return icon.Text; }
			set { icon.Text = value; }
		}

		public event MouseEventHandler MouseMove
		{
			add { icon.MouseMove += value; }
			remove { icon.MouseMove -= value; }
		}

		/// <summary>Shows the window again, out of the tray or its minimized state, and activates it.</summary>
		public void Restore()
		{
			Form owner = commandManager.Owner as Form;
			if (owner == null)
				return;
			owner.Visible = true;
			if (owner.WindowState == FormWindowState.Minimized)
				owner.WindowState = FormWindowState.Normal;
			owner.Activate();
		}
	}
}
