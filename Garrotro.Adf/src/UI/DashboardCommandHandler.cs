/*
 * Disables a fixed set of view, grouping, filtering, export, save, undo and refresh commands
 * through the owner's command manager on every UI update. It ignores non-critical failures, and
 * the base update runs afterwards in every case.
 */
using System;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Handles command-UI updates.
	/// </summary>
	internal class DashboardCommandHandler : CommandHandler
	{
		/// <summary>
		/// Initializes a new instance of the DashboardCommandHandler class.
		/// </summary>
		public DashboardCommandHandler(FrameWindowBase owner) : base(owner)
		{
		}

		/// <summary>
		/// Called when the UI needs update.
		/// </summary>
		public override void OnUpdateUI()
		{
			try 
			{
				IGridView gridView = Owner.PresentationControl as IGridView;

				CommandManager commandManager = Owner.CommandManager;
				// Each command is passed false every time, whatever control the owner is showing,
				// so none of these commands is enabled here.
				commandManager.EnableCommand(Commands.OpenID, false);
				commandManager.EnableCommand(Commands.GroupByBoxID, false);
				commandManager.EnableCommand(Commands.SortingID, false);
				commandManager.EnableCommand(Commands.GroupingID, false);
				commandManager.EnableCommand(Commands.FieldChooserID, false);
				commandManager.EnableCommand(Commands.FieldsID, false);
				commandManager.EnableCommand(Commands.CustomizeCurrentViewID, false);
				commandManager.EnableCommand(Commands.FilterPaneID, false);
				commandManager.EnableCommand(Commands.ApplyFilterID, false);
				commandManager.EnableCommand(Commands.AutoFilterID, false);
				commandManager.EnableCommand(Commands.AutoPreviewID, false);
				commandManager.EnableCommand(Commands.FindID, false);
				commandManager.EnableCommand(Commands.ResetCurrentViewID, false);
				commandManager.EnableCommand(Commands.ExportID, false);
				commandManager.EnableCommand(Commands.ExportToExcelID, false);
				commandManager.EnableCommand(Commands.ExportToWordID, false);
				commandManager.EnableCommand(Commands.CollapseAllGroupsID, false);
				commandManager.EnableCommand(Commands.ExpandAllGroupsID, false);
				commandManager.EnableCommand(Commands.SaveID, false);
				commandManager.EnableCommand(Commands.SaveAndNewID, false);
				commandManager.EnableCommand(Commands.SaveAndCloseID, false);
				commandManager.EnableCommand(Commands.UndoID, false);
				commandManager.EnableCommand(Commands.RefreshID, false);
			}
			catch (Exception ex)
			{
				// Only exceptions judged critical are rethrown; others are ignored, so a failure
				// partway leaves earlier commands disabled and later ones unchanged.
				if (Common.IsCriticalException(ex))
					throw;
			}
			finally
			{
				// Being in finally, the base update still runs when an exception was ignored or
				// rethrown.
				base.OnUpdateUI();
			}
		}
	}
}
