/*
 * Shows a clickable header bar for the workflow state of the document that the parent panel's
 * viewer currently displays. On each application idle tick it compares the viewer's item with the
 * last one it saw; on a change it looks up the matching workflow state, clears its cached commands
 * and menu, and hides itself when no state is found. Painting draws the state text, an optional
 * flag icon and a different look while the mouse is over it. A mouse press shows a context menu
 * built once per state from the state's enabled actions plus flag choices, and picking a flag
 * writes it back and refreshes the frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Garrotro.Adf.UI
{
	using CommandBars;
	using Data;
	using Properties;
	using Workflow;

	public class DocumentStateInfoHeader : Control
	{
		private System.ComponentModel.Container components = null;

		private static readonly StringFormat TextFormat;

		private IDataItem dataItem;
		private Workflow.State state;

		static DocumentStateInfoHeader()
		{
			TextFormat = new StringFormat(StringFormat.GenericDefault);
			TextFormat.Alignment = StringAlignment.Near;
			TextFormat.LineAlignment = StringAlignment.Center;
			TextFormat.Trimming = StringTrimming.EllipsisCharacter;
			TextFormat.FormatFlags = StringFormatFlags.NoWrap;
		}

		public DocumentStateInfoHeader()
		{
			// Opaque with AllPaintingInWmPaint and DoubleBuffer means no background erase: OnPaint
			// must fill the whole client area itself, which both paint branches do.
			SetStyle(
				ControlStyles.UserPaint | 
				ControlStyles.Opaque | 
				ControlStyles.ResizeRedraw |
				ControlStyles.FixedHeight | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, 
				true);

			// Not selectable, so clicking the header opens its menu without taking focus.
			SetStyle(ControlStyles.Selectable, false);
			InitializeComponent();
			// The idle handler is how the header follows the viewer; Dispose removes it, since the
			// static event would otherwise keep calling into this control.
			Application.Idle += new EventHandler(OnUpdateUI);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				Application.Idle -= new EventHandler(OnUpdateUI);

				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		private bool IsMouseOver
		{
			get
			{
				// Only true when this control's form is the active form, so an inactive window
				// always paints the normal look.
				if(Form.ActiveForm == FindForm())
				{
					Point pt = Control.MousePosition;
					pt = PointToClient(pt);
					return ClientRectangle.Contains(pt);
				}

				return false;
			}
		}

		SelectedItem compareItem;
		private CommandBars.Command[] commands;

		/// <summary>
		/// Requires the containing form to be a FrameWindowBase. UpdateUI runs first so the Enabled
		/// flags checked below are current; each state action is matched by CommandID to the form's
		/// own command, and only enabled matches are kept.
		/// </summary>
		private Command[] GetCommands()
		{
			System.Collections.ArrayList actions = new System.Collections.ArrayList();
			FrameWindowBase form = (FrameWindowBase)FindForm();
			form.UpdateUI();
			
			CommandCollection list = form.CommandManager.Commands;
			
			foreach(Command cmd in state.Actions)
			{
				CommandID cmdid = cmd.CommandID;
				Command mycmd = list[cmdid];

				if(mycmd != null &&  mycmd.Enabled)
				{
					actions.Add(mycmd);				
				}
			}

			Command[] cmds = new Command[actions.Count];
			actions.CopyTo(cmds);
			return cmds;
		}

		private Command[] Commands
		{
			get	
			{
				// An empty result counts as not cached, so a state with no enabled actions is
				// looked up again on every access.
				if(commands == null || commands.Length == 0)
				{
					commands = GetCommands();
				}

				return commands;
			}
		}

		/// <summary>
		/// Hand cursor when at least one cached command is enabled, otherwise the default arrow.
		/// </summary>
		private Cursor GetCurrentCursor()
		{
			int cmdCount = Commands.Length;

			for(int i = 0; i < cmdCount; i++)
			{
				Command cmd = Commands[i];
				
				if(cmd.Enabled)
				{
					return Cursors.Hand;
				}
			}

			return Cursors.Default;
		}

		private string GetText()
		{
			if(state == null)
			{
				return string.Empty;
			}
			else
			{		
				return state.UIText;
			}
		}

		private Image GetFlag()
		{
			if(DataSource != null &&
				DataSource.Contains("Flag"))
			{
				// The stored value is unboxed as a byte before the enum cast; a value outside the
				// six cases falls through and gives no icon.
				DocumentFlag flag = (DocumentFlag)(byte)DataSource["Flag"];
					
				switch(flag)
				{
					case Data.DocumentFlag.Blue:
						return Resources.flag_blue;
					case Data.DocumentFlag.Green:
						return Resources.flag_green;
					case Data.DocumentFlag.Orange:
						return Resources.flag_orange;
					case Data.DocumentFlag.Red:
						return Resources.flag_red;
					case Data.DocumentFlag.Violet:
						return Resources.flag_violet;
					case Data.DocumentFlag.Yellow:
						return Resources.flag_yellow;
				}
			}
			
			return null;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			
			string text = GetText();

			Rectangle rc = ClientRectangle;
			Rectangle rcaa = rc;
			
			// Text is inset 8 pixels each side, and a further 16 on the left with a flag: for a
			// 200-pixel-wide control, text gets X 8 and width 184, or X 24 and width 168 with a
			// flag.
			rcaa.X += 8;
			rcaa.Width -= 16;

			Image flag = GetFlag();
			// At a horizontal DPI of 120 the fixed height is forced to 24 pixels.
			if(SystemParameters.DpiX == 120)
			{
				Height = 24;
			}
			if(flag != null)
			{
				rcaa.X += 16;
				rcaa.Width -= 16;
			}

			if(!IsMouseOver)
			{
				g.FillRectangle(SystemBrushes.Highlight, rc);
				TextRenderer.DrawText(g, text, Font, rcaa, SystemColors.HighlightText, Color.Transparent, TextFormatFlags.NoPrefix|TextFormatFlags.SingleLine|TextFormatFlags.VerticalCenter);
			
				if(flag != null)
				{
					// The icon is placed as 16 pixels tall and centred vertically: with height 24
					// it is drawn at y 4.
					g.DrawImageUnscaled(flag, 5, (ClientSize.Height - 16) / 2);
				}
			}
			else
			{
				// Hover look: a fixed custom background with a one-pixel highlight border inset so
				// the right and bottom edges stay inside the client area.
				using(SolidBrush bg = new SolidBrush(Color.FromArgb(255, 238, 194)))
				{
					g.FillRectangle(bg, rc);
					g.DrawRectangle(SystemPens.Highlight, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
					TextRenderer.DrawText(g, text, Font, rcaa, SystemColors.ControlText, Color.Transparent, TextFormatFlags.NoPrefix|TextFormatFlags.SingleLine|TextFormatFlags.VerticalCenter);
			
					if(flag != null)
					{
						g.DrawImageUnscaled(flag, 5, (ClientSize.Height - 16) / 2);
					}
				}
			}

			base.OnPaint(pe);
		}

		internal IDataItem DataSource
		{
			get	
			{ 
				return dataItem;
			}
			set 
			{ 
				dataItem = value; 

				if (value != null)
				{
					// Needs at least one table with at least one row, or indexing throws; the
					// first row is what later idle ticks compare against.
					compareItem = new SelectedItem(value.DataSet.Tables[0].Rows[0]);
				}
				else
				{
					compareItem = null;
				}
				
				RefreshControl();
			}
		}

		internal void RefreshControl()
		{
			// The menu depends on the state's commands, so it is dropped here and rebuilt on the
			// next mouse press.
			if(contextMenu != null)
			{
				contextMenu.Dispose();
				contextMenu = null;
			}

			if(dataItem != null)
			{
				try
				{
					// Any failure in the document, GUID or state lookup leaves state null, which
					// hides the header below.
					state = App.DocumentManager.Documents[dataItem.Guid].States[dataItem.State];
				}
				catch
				{
					state = null;
				}
			}
			else
			{
				state = null;
			}
			
			commands = null;

			Visible = state != null;
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{				
			Invalidate();
			Cursor = GetCurrentCursor();
			
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			Invalidate();
			base.OnMouseLeave (e);
		}

		ContextMenu contextMenu;

		private ContextMenu ContextMenuInternal
		{
			get
			{			    
				// Built lazily and reused until RefreshControl disposes it.
				if (contextMenu == null)
				{
					int cmdCount = Commands.Length;

					contextMenu = new ContextMenu();
					
					for(int i = 0; i < cmdCount; i++)
					{
						contextMenu.MenuItems.Add(new MenuItem(Commands[i]));
					}

					if (DataSource.State != 0 &&
						DocumentManager.CanEdit(DataSource) &&
						App.DocumentManager.HasDocumentFlag(DataSource))
					{
						// The separator is added only when command items come before the flag
						// items.
						if (contextMenu.MenuItems.Count > 0)
						{
							contextMenu.MenuItems.Add(new MenuItem("-"));
						}
						
						DocumentFlagMenu.AppendFlags(contextMenu, new CommandEventHandler(OnFlagClick));
					}
				}
					
				return contextMenu;
			}
		}

		private void OnFlagClick(object sender, CommandEventArgs e)
		{
			try
			{
				FrameWindowBase frame = (FrameWindowBase)FindForm();				

				if (frame != null)
				{
					// Main window refreshing stays locked while the flag is stored and reported;
					// the finally releases it even when a step throws.
					App.WindowManager.MainWindow.LockRefresh = true;

					try
					{
						// Sets the flag only when the dirty-state check succeeds.
						if (frame.ValidateDirtyState() == ValidationState.Success)
						{
							// The clicked command's ID is cast to byte and stored as the document
							// flag.
							App.DocumentManager.SetDocumentFlag(
								DataSource, (byte)e.Command.CommandID.ID);

								App.OnDocumentOperationCompleted(
									frame, 
									DataSource, 
									Operation.Update);

							frame.DoRefresh();
						}
					}
					finally
					{
						App.WindowManager.MainWindow.LockRefresh = false;
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}		

		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				// Invalidate plus Update repaints at once, so the header shows its pressed-time
				// look before the modal menu appears.
				Invalidate();
				Update();
				((FrameWindowBase)FindForm()).UpdateUI();

				if (ContextMenuInternal != null)
				{
					ContextMenuInternal.Show(this, new Point(e.X, e.Y));
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}

			base.OnMouseDown (e);
		}

		private void OnUpdateUI(object sender, EventArgs e)
		{
			PresentationPanel panel = Parent as PresentationPanel;

			// Without a parent panel and viewer, any shown item is cleared; the null check avoids
			// a refresh on every idle tick.
			if(panel	!= null &&
				panel.viewerControl != null)
			{
				IDataItem viewerItem = panel.viewerControl.DataSource;

				// Reassigning only on a change keeps the idle handler from rebuilding state and
				// repainting each tick.
				if(!IsDataItemEquals(compareItem, viewerItem))
				{
					DataSource = viewerItem;
				}
			}
			else
			{
				if(dataItem != null)
				{
				    DataSource = null;
				}
			}
		}

		private bool IsDataItemEquals(IDataItem v1, IDataItem v2)
		{
			// Two nulls are equal; exactly one null is not.
			if(v1 == null || v2 == null)
			{
				return v1 == v2;
			}

			if(v1.Guid != v2.Guid ||
				v1.State != v2.State)
			{
				return false;
			}

			if(v1.State != v2.State)
			{
				return false;
			}

			if(v1.ID == null || v2.ID == null)
			{
				return v1.ID == v2.ID;
			}

			// IDs are compared element by element with Equals, after their lengths match.
			if(v1.ID.Length != v2.ID.Length)
			{
				return false;
			}
			 
			for(int i = 0; i < v1.ID.Length; i++)
			{
				if(!v1.ID[i].Equals(v2.ID[i]))
				{
					return false;
				}
			}

			return true;
		}
	}
}
