using System;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Default command handler of a frame whose presentation control is an editor: Save, Save and
	/// Close and Undo are enabled while the editor is dirty and work on the editor's data item;
	/// Delete deletes the window's document and closes the window. Other commands go to the common
	/// handler.
	/// </summary>
	public class EditorCommandHandler : CommandHandler
	{
		public EditorCommandHandler(FrameWindowBase owner)
			: base(owner)
		{
		}

		private IEditor Editor
		{
			get { return Owner.PresentationControl as IEditor; }
		}

		public override void OnUpdateUI()
		{
			base.OnUpdateUI();
			CommandManager cm = Owner.CommandManager;
			if (cm != null)
			{
				IEditor editor = Editor;
				bool dirty = editor != null && editor.Dirty;
				cm.EnableCommand(Commands.SaveID, dirty);
				cm.EnableCommand(Commands.SaveAndCloseID, dirty);
				cm.EnableCommand(Commands.UndoID, dirty && editor is EditorControl);
			}
		}

		public override void OnCommandExecuted(CommandEventArgs e)
		{
			if (!e.Handled)
			{
				CommandID id = e.Command.CommandID;
				if (id == Commands.SaveID)
				{
					e.Handled = DoSave();
				}
				else if (id == Commands.SaveAndCloseID)
				{
					if (DoSave())
					{
						e.Handled = true;
						Owner.Close();
						return;
					}
				}
				else if (id == Commands.DeleteID)
				{
					e.Handled = true;
					if (DoDelete())
					{
						// The deleted document's window closes without asking to save it.
						Owner.Close(true);
						return;
					}
				}
				else if (id == Commands.UndoID)
				{
					EditorControl editor = Editor as EditorControl;
					if (editor != null)
					{
						editor.Undo();
						e.Handled = true;
					}
				}
			}
			base.OnCommandExecuted(e);
		}

		/// <summary>
		/// Deletes the window's document (its document's Delete command) once the user confirms.
		/// </summary>
		private bool DoDelete()
		{
			IDataItem item = Owner.DataItem;
			try
			{
				return App.DocumentManager.Documents[item.Guid].QueryDelete() == DialogResult.Yes
					&& App.DocumentManager.Delete(item, true);
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
				return false;
			}
		}

		private bool DoSave()
		{
			EditorControl editor = Editor as EditorControl;
			if (editor == null)
			{
				return false;
			}
			try
			{
				using (new WaitCursor())
				{
					return editor.Save();
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
				return false;
			}
		}
	}
}
