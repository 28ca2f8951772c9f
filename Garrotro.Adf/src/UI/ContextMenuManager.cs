/*
 * Builds and caches a context menu for a presentation control, one per selected document Guid,
 * with Guid.Empty standing for no selection. On first use the control's actions are attached to
 * the command manager of the enclosing FrameWindowBase. A new menu is composed by sorting commands
 * from the presentation, the document and the control into create, open, action and edit groups,
 * placed around fixed Open, Categories, Refresh, Delete and Properties items. A cached menu has
 * its commands rebound on later requests. Every returned menu is then validated to hide disabled
 * items and redundant separators.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using ContextMenu = Garrotro.Adf.CommandBars.ContextMenu;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
	public class ContextMenuManager : IDisposable
	{
		private IPresentationControl control;
		/// <summary>
		/// Maps a document Guid to its composed menu; entries stay until Dispose.
		/// </summary>
		private ListDictionary contextMenus = new ListDictionary();
		/// <summary>
		/// Set once, so control.Actions is attached only on the first request, even if it changes
		/// later.
		/// </summary>
		private bool attached;
		/// <summary>
		/// These four lists are scratch buffers. SortCommands fills them and CleanUp empties them
		/// at the start of each composition.
		/// </summary>
		private ArrayList createCommands = new ArrayList();
		private ArrayList openCommands = new ArrayList();
		private ArrayList actionCommands = new ArrayList();
		private ArrayList editCommands = new ArrayList();
	
		// Constructors
		public ContextMenuManager(IPresentationControl control)
		{
			this.control = control;
		}
	
		// Methods
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) 
			{
				control = null;
				// Each cached menu is disposed before the dictionary is cleared and released.
				foreach(IDisposable disp in contextMenus.Values)
				{
					disp.Dispose();
				}
				contextMenus.Clear();
				contextMenus = null;
			}

		}
	
		private void EnsureAttached()
		{
			if(!attached)
			{
				Command[] actions = control.Actions;
				if(actions != null)
				{
					int count = actions.Length;
					// Requires the control to sit inside a FrameWindowBase, since ParentFrame is
					// dereferenced directly here.
					CommandManager commandManager = ParentFrame.CommandManager;
					Guid presID = control.Presentation.Guid;
					for(int i=0; i<count; i++)
					{
						commandManager.Commands.Attach(actions[i], presID);
					}
				}
				attached = true;
			}
		}
	
		// Properties
		private FrameWindowBase ParentFrame
		{
			get
			{
				// Walks up the WinForms parent chain of the control, which must be a Control, and
				// returns the nearest FrameWindowBase ancestor, or null when there is none.
				for(Control control = ((Control)(this.control)).Parent; control!=null; control=control.Parent)
				{
					if(control is FrameWindowBase)
					{
						return (FrameWindowBase) control;
					}
				}
				return null;
			}
		}
		public ContextMenu ContextMenu
		{
			get
			{
				EnsureAttached();
				IDataItem primarySelection = control.PrimarySelection;
				Guid docID = Guid.Empty;
				if(primarySelection != null)
				{
					docID = primarySelection.Guid;
				}
				// A document seen before reuses its cached menu; otherwise a menu is composed and
				// stored under the Guid.
				ContextMenu contextMenu = (ContextMenu) contextMenus[docID];
				if(contextMenu == null)
				{
					Garrotro.Adf.Document document = Garrotro.Adf.App.DocumentManager.Documents[docID];
					contextMenu = ComposeContextMenu(document);
					contextMenus.Add(docID, contextMenu);
				}
				else // refreshes cached context menu
				{
					RefreshContextMenu(contextMenu);
				}
				// Runs before Validate, which reads each item's Enabled flag.
				if(ParentFrame != null)
				{
					ParentFrame.UpdateUI();
				}
				Validate(contextMenu);
				return contextMenu;
			}
		}
	
		/// <summary>
		/// Example: items [-, A disabled, -, B, -, -] leave only B visible. The first pass hides A,
		/// the forward pass hides both leading separators and the last doubled one, and the
		/// backward pass hides the remaining trailing separator.
		/// </summary>
		private void Validate(ContextMenu menu)
		{
			// Hide menuitems with disabled commands
			foreach(MenuItem menuItem in menu.MenuItems)
			{
				menuItem.Visible = true;
				if(!menuItem.Enabled)
				{
					menuItem.Visible = false;	
				}
			}
			// remove separators at start and end of menu and doubles
			// in between
			bool sep = true;
			// sep starts true, so any separator before the first visible item is hidden.
			foreach(MenuItem menuItem in menu.MenuItems)
			{
				if(menuItem.Visible)
				{
					if(menuItem.Text == "-")
					{
						if(sep)
						{
							menuItem.Visible = false;
						}
						else
						{
							sep = true;
						}
					}
					else
					{
						sep = false;
					}
				}
			}
			// Scans from the end and hides trailing visible separators until the first visible
			// non-separator.
			for(int i=menu.MenuItems.Count-1; i>=0; i--)
			{
				System.Windows.Forms.MenuItem menuItem = menu.MenuItems[i];
				if(menuItem.Visible)
				{
					if(menuItem.Text != "-")
					{
						break;
					}
					else 
					{
						menuItem.Visible = false;
					}
				}
			}	
		}
	
		private void RefreshContextMenu(ContextMenu contextMenu)
		{
			CommandManager commandManager = ParentFrame.CommandManager;
			foreach(MenuItem menuItem in contextMenu.MenuItems)
			{
				Command command = menuItem.Command;
				if(command != null)
				{
					// Replaces each item's command with the one the frame's command manager now
					// holds under the same CommandID.
					menuItem.Command = commandManager.Commands[command.CommandID];
				}
			}
		}

		/// <summary>
		/// Appends without clearing, preserving input order within each verb group; verbs other
		/// than Create, Open and Edit go to the action group.
		/// </summary>
		private void SortCommands(Garrotro.Adf.CommandBars.Command[] commands)
		{
			if(commands != null)
			{
				int count = commands.Length;
				for(int i=0; i<count; i++)
				{
					Garrotro.Adf.CommandBars.Command command = commands[i];
					switch(command.Verb)
					{
						case CommandVerb.Create: 
							createCommands.Add(command);
							break;
						case CommandVerb.Open: 
							openCommands.Add(command);
							break;
						case CommandVerb.Edit: 
							editCommands.Add(command);
							break;
						default:
							actionCommands.Add(command);
							break;
					}			
				}
			}

		}
		void CleanUp()
		{
			createCommands.Clear();
			openCommands.Clear();
			actionCommands.Clear();
			editCommands.Clear();
		}

		protected virtual ContextMenu ComposeContextMenu(Garrotro.Adf.Document document)
		{
			// Clears the groups first, so commands from an earlier composition cannot reappear.
			CleanUp();
			if(control.Presentation != null)
			{
				CommandID id = control.Presentation.DefaultCreateCommandID;
				if(id != null)
				{
					// The default create command is cloned and sorted before the presentation's
					// actions, so it leads the create group.
					Garrotro.Adf.CommandBars.Command action = Garrotro.Adf.CommandBars.ApplicationCommandCollection.Instance[id].Clone();
					SortCommands(new Garrotro.Adf.CommandBars.Command[]{action});
				}
				SortCommands(control.Presentation.Actions);
			}
			if(document != null)
			{
				SortCommands(document.Actions);
			}
			ContextMenu contextMenu = new ContextMenu();	
			AppendActions(contextMenu, createCommands);
			if(document != null)
			{
				AddMenuItem(contextMenu, Garrotro.Adf.CommandBars.Commands.OpenID);
				AppendActions(contextMenu, openCommands);
				AddSeparator(contextMenu);
				AddMenuItem(contextMenu, Garrotro.Adf.CommandBars.Commands.CategoriesID);
			}
			// AddSeparator already skips an empty menu or a trailing separator; this check keeps
			// that rule explicit.
			if(contextMenu.MenuItems.Count>0)
			{
				AddSeparator(contextMenu);
			}
			AppendActionsWithSeparator(contextMenu, actionCommands);

			// Adding EditCommands
			Command[] actions = control.Actions!=null ? (Command[])control.Actions.Clone() : null;
			if(actions!=null && actions.Length>0)
			{
				for (int i = 0; i < actions.Length; i++)
				{
					Command cmd = (Command)actions.GetValue(i); 
					if(cmd!=null && cmd.Verb==CommandVerb.Edit)
					{
						editCommands.Add(cmd);
						// Edit commands are moved out of a copy of control.Actions by nulling their
						// slots, so the later AppendActions over that copy skips them; control.Actions
						// itself keeps them for the menus composed later.
						actions.SetValue(null, i);
					}
				}
			}

			if(editCommands.Count>0)
			{
				AddSeparator(contextMenu);
				AppendActions(contextMenu, editCommands);
				AddSeparator(contextMenu);
			}
			// End adding Edit Commands

			AppendActions(contextMenu, actions);
			AddSeparator(contextMenu);
			AddMenuItem(contextMenu, Garrotro.Adf.CommandBars.Commands.RefreshID);
			if(document != null)
			{
				AddSeparator(contextMenu);
				AddMenuItem(contextMenu, Garrotro.Adf.CommandBars.Commands.DeleteID);
				AddSeparator(contextMenu);
				AddMenuItem(contextMenu, Garrotro.Adf.CommandBars.Commands.PropertiesID);
			}
			return contextMenu;
		}
	
		/// <summary>
		/// Null slots are skipped, which matches the copy of control.Actions whose edit entries
		/// were nulled.
		/// </summary>
		private void AppendActions(ContextMenu contextMenu, Garrotro.Adf.CommandBars.Command[] actions)
		{
			if(actions != null && actions.Length>0)
			{
				foreach (Garrotro.Adf.CommandBars.Command action in actions)
				{
					if (action!=null)
					{
						AddMenuItem(contextMenu, action.CommandID);
					}
				}
			}
		}
		
		/// <summary>
		/// This overload does no null check on elements; the lists it receives are filled only by
		/// SortCommands and the edit loop.
		/// </summary>
		private void AppendActions(ContextMenu contextMenu, ICollection actions)
		{
			if(actions != null && actions.Count>0)
			{
				foreach(Garrotro.Adf.CommandBars.Command action in actions)
				{
					AddMenuItem(contextMenu, action.CommandID);
				}
			}
		}
		
		private void AppendActionsWithSeparator(ContextMenu contextMenu, ICollection actions)
		{
			if(actions != null && actions.Count>0)
			{
				bool justAddedSeparator = true;
				// Example: Execute X1, X2, then X3 with BeginGroup gives X1, X2, -, X3. curType
				// changes only when a separator is actually added, and none is added before the
				// first item.
				CommandVerb curType = ((actions as ArrayList).Count > 0 ? ((actions as ArrayList)[0] as Command).Verb : CommandVerb.Execute);
				foreach(Garrotro.Adf.CommandBars.Command action in actions)
				{
					if(action.Verb!= curType || action.BeginGroup)
					{
						if(!justAddedSeparator)
						{
							AddSeparator(contextMenu);
							justAddedSeparator=true;
							curType = action.Verb;
						}
					}
					justAddedSeparator=false;
					AddMenuItem(contextMenu, action.CommandID);
				}
			}
		}

		private void AddSeparator(ContextMenu contextMenu)
		{
			int count = contextMenu.MenuItems.Count;
			// Adds a separator only after a non-separator item, so none is ever leading or
			// doubled.
			if(count > 0 && contextMenu.MenuItems[count-1].Text != "-")
			{
				contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
			}
		}
	
		private void AddMenuItem(ContextMenu contextMenu, CommandID commandID)
		{
			CommandManager commandManager = ParentFrame.CommandManager;
			Garrotro.Adf.CommandBars.Command command = commandManager.Commands[commandID];
			// Commands absent from the frame's manager, or not Visible, are left out silently.
			if(command != null && command.Visible)
			{
				contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(command));
			}
		}
	
		// IDisposable implementation
		public void Dispose()
		{
			// Runs the managed cleanup path.
			Dispose(true);
		}
	}
}
