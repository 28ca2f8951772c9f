using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.CommandBars;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The page bar of a tabbed window: one button per page. Selecting a button raises
	/// SelectionChanging (which can cancel) and SelectionChanged. The drop-down at the right end
	/// hides and shows pages; the choice is kept in the window's PageState.
	/// </summary>
	public class PresentationBar : ToolStrip, INavigator
	{
		private readonly ButtonCollection buttons;
		private readonly ToolStripDropDownButton pagesButton;
		private PresentationBarButton selectedButton;

		public PresentationBar()
		{
			buttons = new ButtonCollection(this);
			pagesButton = new ToolStripDropDownButton();
			pagesButton.Alignment = ToolStripItemAlignment.Right;
			pagesButton.DisplayStyle = ToolStripItemDisplayStyle.None;
			pagesButton.AutoToolTip = false;
			pagesButton.Visible = false;
			Items.Add(pagesButton);
		}

		public Collection<PresentationBarButton> Buttons
		{
			get { return buttons; }
		}

		public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

		public event EventHandler SelectionChanged;

		/// <summary>
		/// The button of the shown page. Setting another button asks SelectionChanging first.
		/// </summary>
		public PresentationBarButton SelectedButton
		{
			get { return selectedButton; }
			set
			{
				if (value == selectedButton)
				{
					return;
				}
				if (selectedButton != null)
				{
					SelectionChangingEventArgs e = new SelectionChangingEventArgs();
					OnSelectionChanging(e);
					if (e.Cancel)
					{
						return;
					}
				}
				SelectButton(value);
				OnSelectionChanged(EventArgs.Empty);
			}
		}

		private void SelectButton(PresentationBarButton button)
		{
			selectedButton = button;
			foreach (PresentationBarButton b in buttons)
			{
				b.Checked = b == button;
			}
		}

		protected virtual void OnSelectionChanging(SelectionChangingEventArgs e)
		{
			EventHandler<SelectionChangingEventArgs> handler = SelectionChanging;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			EventHandler handler = SelectionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
		{
			base.OnItemClicked(e);
			PresentationBarButton button = e.ClickedItem as PresentationBarButton;
			if (button != null)
			{
				SelectedButton = button;
			}
		}

		private PageState PageState
		{
			get
			{
				TabbedChildFrame frame = FindForm() as TabbedChildFrame;
				return frame != null ? frame.PageState : null;
			}
		}

		/// <summary>
		/// Hides the pages the user has hidden and builds the drop-down that hides and shows
		/// pages. The shown page always stays available.
		/// </summary>
		public void InitializeAddOrRemovePages()
		{
			PageState state = PageState;
			pagesButton.DropDownItems.Clear();
			foreach (PresentationBarButton button in buttons)
			{
				if (state != null)
				{
					button.Available = button == selectedButton || state[button.Link.OriginalUri];
				}
				ToolStripMenuItem item = new ToolStripMenuItem(button.Link.Text, button.Link.SmallImage);
				item.Tag = button;
				item.Click += new EventHandler(pageItem_Click);
				pagesButton.DropDownItems.Add(item);
			}
			pagesButton.Visible = buttons.Count > 1;
			RefreshAddOrRemovePages();
		}

		/// <summary>
		/// Updates the drop-down's check marks from the pages' availability.
		/// </summary>
		public void RefreshAddOrRemovePages()
		{
			foreach (ToolStripMenuItem item in pagesButton.DropDownItems)
			{
				PresentationBarButton button = (PresentationBarButton)item.Tag;
				item.Checked = button.Available;
				item.Enabled = button != selectedButton;
			}
		}

		private void pageItem_Click(object sender, EventArgs e)
		{
			PresentationBarButton button = (PresentationBarButton)((ToolStripItem)sender).Tag;
			if (button == selectedButton)
			{
				return;
			}
			button.Available = !button.Available;
			TabbedChildFrame frame = FindForm() as TabbedChildFrame;
			if (frame != null)
			{
				frame.PageState[button.Link.OriginalUri] = button.Available;
				frame.UpdatePageState();
			}
			RefreshAddOrRemovePages();
		}

		#region INavigator

		/// <summary>
		/// Creates a button for each link the predicate accepts.
		/// </summary>
		public void Initialize(LinkManager linkManager, XmlReader reader, Predicate predicate, bool restore)
		{
			buttons.Clear();
			foreach (Link link in linkManager.Links)
			{
				if (predicate == null || predicate(link))
				{
					buttons.Add(new PresentationBarButton(link));
				}
			}
		}

		/// <summary>
		/// The bar keeps no layout of its own: hidden pages are kept in the window's PageState.
		/// </summary>
		public void SaveLayout(XmlWriter writer)
		{
		}

		/// <summary>
		/// One Go To command per page; its Tag is the page's index.
		/// </summary>
		public MenuItem[] MenuItems
		{
			get
			{
				MenuItem[] items = new MenuItem[buttons.Count];
				for (int i = 0; i < items.Length; i++)
				{
					Link link = buttons[i].Link;
					Command command = new Command(Commands.GoToID, link.Text, Keys.None, link.SmallImage);
					command.Tag = i;
					items[i] = new MenuItem(command);
				}
				return items;
			}
		}

		#endregion

		/// <summary>
		/// Keeps the tool strip's items in the order of the buttons; when the selected button is
		/// removed, or none is selected, the first button is selected without events.
		/// </summary>
		private class ButtonCollection : Collection<PresentationBarButton>
		{
			private readonly PresentationBar owner;

			public ButtonCollection(PresentationBar owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, PresentationBarButton item)
			{
				base.InsertItem(index, item);
				owner.Items.Insert(index, item);
				Validate();
			}

			protected override void SetItem(int index, PresentationBarButton item)
			{
				owner.Items.Remove(this[index]);
				base.SetItem(index, item);
				owner.Items.Insert(index, item);
				Validate();
			}

			protected override void RemoveItem(int index)
			{
				owner.Items.Remove(this[index]);
				base.RemoveItem(index);
				Validate();
			}

			protected override void ClearItems()
			{
				foreach (PresentationBarButton button in this)
				{
					owner.Items.Remove(button);
				}
				base.ClearItems();
				Validate();
			}

			private void Validate()
			{
				if (owner.selectedButton == null || !Contains(owner.selectedButton))
				{
					owner.SelectButton(Count > 0 ? this[0] : null);
				}
				else
				{
					owner.SelectButton(owner.selectedButton);
				}
			}
		}
	}
}
