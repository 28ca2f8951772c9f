using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI.WonderBar
{
	/// <summary>
	/// The navigator: a button for each top-level link of the link manager and, above them, the
	/// links of the selected button. Selecting a link opens it through the link manager. The
	/// selection is kept in the navigator layout (&lt;navigator selected-button selected-link/&gt;).
	/// The active presentation's extension control shows between the links and the buttons.
	/// </summary>
	public class WonderBar : UserControl, INavigator, IPresentationOptionsContainer
	{
		private readonly TreeView tree = new TreeView();
		private readonly List<WonderBarButton> buttons = new List<WonderBarButton>();
		private WonderBarButton selectedButton;
		private Predicate predicate;
		private bool showingSelection;
		private Control selectionControl;

		public WonderBar()
		{
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			tree.FullRowSelect = true;
			tree.ShowLines = false;
			tree.BorderStyle = BorderStyle.None;
			tree.AfterSelect += OnTreeAfterSelect;
			Controls.Add(tree);
		}

		public event EventHandler SelectedButtonChanged;

		internal static bool IsShown(Link link, Predicate predicate)
		{
			return predicate == null || predicate(link);
		}

		public void Initialize(LinkManager linkManager, XmlReader reader, Predicate predicate, bool restore)
		{
			this.predicate = predicate;
			foreach (Link link in linkManager.Links)
			{
				if (!IsShown(link, predicate))
					continue;
				WonderBarButton button = new WonderBarButton(this, link, predicate);
				buttons.Add(button);
				Controls.Add(button);
				link.Command.Executed += delegate(object sender, Garrotro.Adf.CommandBars.CommandEventArgs e)
				{
					SelectedButton = button;
					e.Handled = true;
				};
			}
			tree.BringToFront();
			if (buttons.Count == 0)
				return;

			int buttonIndex = 0, linkIndex = -1;
			if (restore && reader != null && reader.MoveToContent() == XmlNodeType.Element && reader.Name == "navigator")
			{
				int.TryParse(reader.GetAttribute("selected-button"), NumberStyles.Integer, CultureInfo.InvariantCulture, out buttonIndex);
				if (!int.TryParse(reader.GetAttribute("selected-link"), NumberStyles.Integer, CultureInfo.InvariantCulture, out linkIndex))
					linkIndex = -1;
				if (buttonIndex < 0 || buttonIndex >= buttons.Count)
					buttonIndex = 0;
			}

			WonderBarButton selected = buttons[buttonIndex];
			if (linkIndex >= 0 && linkIndex < selected.Links.Count)
			{
				selected.SelectLink(linkIndex);
				SetSelectedButton(selected, false);
			}
			else
			{
				SelectedButton = selected;
			}
		}

		public void SaveLayout(XmlWriter writer)
		{
			writer.WriteStartElement("navigator");
			writer.WriteAttributeString("selected-button", SelectedIndex.ToString(CultureInfo.InvariantCulture));
			if (selectedButton != null && selectedButton.SelectedLink != null)
				writer.WriteAttributeString("selected-link", selectedButton.Links.IndexOf(selectedButton.SelectedLink).ToString(CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}

		/// <summary>Menu items that select the buttons (for the Go To menu).</summary>
		public MenuItem[] MenuItems
		{
			get { return buttons.ConvertAll(b => new MenuItem(b.Link.Command)).ToArray(); }
		}

		public Control SelectionControl
		{
			get { return selectionControl; }
			set
			{
				if (selectionControl != null)
					Controls.Remove(selectionControl);
				selectionControl = value;
				if (value != null)
				{
					value.Dock = DockStyle.Bottom;
					Controls.Add(value);
					// Docked after the buttons (above them) and before the links, which fill the rest.
					value.BringToFront();
					tree.BringToFront();
				}
			}
		}

		public WonderBarButton SelectedButton
		{
			get { return selectedButton; }
			set { SetSelectedButton(value, true); }
		}

		public int SelectedIndex
		{
			get { return buttons.IndexOf(selectedButton); }
			set { SelectedButton = buttons[value]; }
		}

		/// <summary>Selects the button and, when asked, opens its selected (or first) link.</summary>
		private void SetSelectedButton(WonderBarButton button, bool open)
		{
			if (button != selectedButton)
			{
				selectedButton = button;
				foreach (WonderBarButton b in buttons)
					b.BackColor = b == button ? SystemColors.GradientInactiveCaption : SystemColors.Control;
				ShowSelection(button);
				if (SelectedButtonChanged != null)
					SelectedButtonChanged(this, EventArgs.Empty);
			}
			if (open && button != null)
				button.Open();
		}

		/// <summary>Lists the links of the button and marks its selected link, without opening it.</summary>
		internal void ShowSelection(WonderBarButton button)
		{
			if (button != selectedButton)
				return;
			showingSelection = true;
			try
			{
				if (tree.Tag != button)
				{
					tree.BeginUpdate();
					tree.Nodes.Clear();
					foreach (WonderBarLink item in button.Links)
					{
						TreeNode node = new TreeNode(item.Text);
						node.Tag = item;
						AddChildren(node, item.Link);
						tree.Nodes.Add(node);
					}
					tree.EndUpdate();
					tree.Tag = button;
				}
				tree.SelectedNode = FindNode(tree.Nodes, (object)button.SelectedDescendant ?? button.SelectedLink);
			}
			finally
			{
				showingSelection = false;
			}
		}

		private void AddChildren(TreeNode node, Link link)
		{
			if (link.Links == null)
				return;
			foreach (Link child in link.Links)
			{
				if (!IsShown(child, predicate))
					continue;
				TreeNode childNode = new TreeNode(child.Text);
				childNode.Tag = child;
				AddChildren(childNode, child);
				node.Nodes.Add(childNode);
			}
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, object tag)
		{
			if (tag == null)
				return null;
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == tag)
					return node;
				TreeNode found = FindNode(node.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (showingSelection || selectedButton == null)
				return;
			TreeNode root = e.Node;
			while (root.Parent != null)
				root = root.Parent;
			e.Node.Expand();
			selectedButton.SelectLink((WonderBarLink)root.Tag, e.Node.Tag as Link);
		}
	}
}

namespace Garrotro.Adf.UI.WonderBar.Design
{
	// The navigator's design-time namespace; the application imports it.
}
