using System;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Default command handler of a frame whose presentation control is an editor: Save, Save and
	/// Close and Undo are enabled while the editor is dirty and work on the editor's data item.
	/// Other commands go to the common handler.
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
