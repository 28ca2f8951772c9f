/*
 * Routes toolbar and menu commands to the browser control shown in a frame window, and keeps the
 * commands' enabled state in step with that control. OnUpdateUI enables or disables commands from
 * what the control supports: its edit state, its customize options, whether it wraps a Janus grid
 * or is a timeline, and whether the primary selection's document can be opened. OnCommandExecuted
 * dispatches by CommandID. Grid-only view toggles act only when a Grid is resolved, while open,
 * delete, filter, export and customize commands go to private Do* helpers. The base handler runs
 * after the dispatch, and the control is resolved lazily from the owner and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Customize;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Data;
using Janus.Windows.GridEX.Export;
using System.IO;
using Garrotro.Adf.Dialogs;
using System.Data;
using Janus.Windows.Schedule;
using Janus.Windows.TimeLine;
using Janus.Windows.CalendarCombo;
using System.Drawing;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
	public class GridCommandHandler : CommandHandler
	{
		/// <summary>
		/// Cached browser control; it stays null until it is passed to the constructor or first
		/// resolved by BrowserControl.
		/// </summary>
		private IBrowserControl gridControl;

        public GridCommandHandler(FrameWindowBase owner)
            : base(owner)
		{
		}

        /// <summary>
        /// Passing the control here skips the lookup through the owner's PresentationControl.
        /// </summary>
        public GridCommandHandler(FrameWindowBase owner, IBrowserControl gridControl)
            : base(owner)
		{
			this.gridControl = gridControl;
		}

		private IBrowserControl BrowserControl
		{
			get
			{
				// Resolved on first use and then cached; if the presentation control does not
				// implement IBrowserControl, the cast yields null and the lookup repeats on the
				// next call.
				if (gridControl == null)
				{
					gridControl = Owner.PresentationControl as IBrowserControl;
				}
				return gridControl;
			}
		}

		public override void OnUpdateUI()
		{
			// The base class sets its own command states first, and the grid-specific states are
			// applied after them.
			base.OnUpdateUI();
			CommandManager cm = Owner.CommandManager;
			UpdateUI(cm);
		}

		private void UpdateUI(CommandManager cm)
		{
			// Without a command manager there is nothing to update.
			if (cm == null)
			{
				return;
			}
			IBrowserControl control = this.BrowserControl;
			bool hasSelection = control.HasSelection;
			int recordCount = control.RecordCount;

			// Save and Undo follow the dirty flag only for editable controls; for any other
			// control both are off.
			IEditable editableGrid = this.BrowserControl as IEditable;
			if (editableGrid != null)
			{
				cm.EnableCommand(Commands.SaveID, editableGrid.Dirty);
				cm.EnableCommand(Commands.UndoID, editableGrid.Dirty);
			}
			else
			{
				cm.EnableCommand(Commands.SaveID, false);
				cm.EnableCommand(Commands.UndoID, false);
			}

			ICustomizable customizableGrid = this.BrowserControl as ICustomizable;
			// Each customize command is enabled by one bit of SupportedOptions, and a
			// non-customizable control gets None, so all four are off. For example, options
			// ShowFields|Sorting enable Fields and Sorting but leave Grouping and Reset off.
			// CustomizeCurrentView needs only the interface.
			CustomizeOption options = (customizableGrid == null) ? CustomizeOption.None : customizableGrid.SupportedOptions;
			cm.EnableCommand(Commands.FieldsID, (options & CustomizeOption.ShowFields) != CustomizeOption.None);
			cm.EnableCommand(Commands.SortingID, (options & CustomizeOption.Sorting) != CustomizeOption.None);
			cm.EnableCommand(Commands.GroupingID, (options & CustomizeOption.Grouping) != CustomizeOption.None);
			cm.EnableCommand(Commands.ResetCurrentViewID, (options & CustomizeOption.Reset) != CustomizeOption.None);
			cm.EnableCommand(Commands.CustomizeCurrentViewID, customizableGrid != null);

			// A resolved Grid sets its own view-command states. Otherwise the grid-only commands
			// are off, and expand/collapse are enabled only for a timeline that has at least one
			// group.
			Grid grid = Grid;
			if (grid != null)
			{
				grid.UpdateUI(cm);
			}
			else
			{
				cm.EnableCommand(Commands.GroupByBoxID, false);
				cm.EnableCommand(Commands.FieldChooserID, false);
				cm.EnableCommand(Commands.AutoPreviewID, false);
				cm.EnableCommand(Commands.AutoFilterID, false);
				cm.EnableCommand(Commands.ExportToExcelID, false);
				cm.EnableCommand(Commands.ExportToWordID, false);
				cm.EnableCommand(Commands.FindID, false);
				TimeLine timeLine = this.BrowserControl as TimeLine;
				bool groups = timeLine != null && timeLine.Groups.Count > 0;
				cm.EnableCommand(Commands.ExpandAllGroupsID, groups);
				cm.EnableCommand(Commands.CollapseAllGroupsID, groups);
			}

			// Export and Attach are disabled here whatever the control is.
			cm.EnableCommand(Commands.ExportID, false);
			cm.EnableCommand(Commands.AttachID, false);

			// Open depends on the primary selection's document. It is disabled with no selection
			// or no registered document. A document without a window class defers to its helper's
			// CanOpen, or is disabled when it has no helper. A document with a window class opens
			// only when the item is not locked and the application is online.
			IDataItem item = control.PrimarySelection;

			if (item != null)
			{
				Document doc = App.DocumentManager.Documents[item.Guid];

				if (doc == null)
				{
					cm.EnableCommand(Commands.OpenID, false);
				}
				else
				{
					if (string.IsNullOrEmpty(doc.WindowClass))
					{
						if (doc.Helper == null)
						{
							cm.EnableCommand(Commands.OpenID, false);
						}
						else
						{
							cm.EnableCommand(Commands.OpenID, doc.Helper.CanOpen(item));
						}
					}
					else
					{
						cm.EnableCommand(Commands.OpenID, item.State != ItemState.Locked && !App.Offline);
					}
				}
			}
			else
			{
				cm.EnableCommand(Commands.OpenID, false);
			}

			// Refresh needs the application to be online.
			cm.EnableCommand(Commands.RefreshID, !App.Offline);
		}

		/// <summary>
		/// Returns the Janus grid behind the browser control. That is the wrapper's Target when the
		/// control implements IJanusControl, otherwise the control itself if it is a Grid, and null
		/// when neither yields a Grid.
		/// </summary>
		private Grid Grid
		{
			get
			{
				if (this.BrowserControl is IJanusControl)
				{
					return ((IJanusControl)this.BrowserControl).Target as Grid;
				}
				return this.BrowserControl as Grid;
			}
		}
		public override void OnCommandExecuted(CommandEventArgs e)
		{
			// Commands already handled elsewhere are skipped here but still passed to the base.
			if (e.Handled == false)
			{
				CommandID ID = e.Command.CommandID;
				Grid grid = Grid;
				// The view toggles below take the new state from the command's Checked flag, so
				// the grid mirrors the toolbar button; they act only when a Grid is resolved.
				if (grid != null)
				{
					// Save commits and Undo cancels the current row edit through the grid's
					// IEditableObject implementation.
					if (ID == Commands.SaveID)
					{
						((System.ComponentModel.IEditableObject)grid).EndEdit();
						e.Handled = true;
					}
					else if (ID == Commands.UndoID)
					{
						((System.ComponentModel.IEditableObject)grid).CancelEdit();
						e.Handled = true;
					}
					else if (ID == Commands.GroupByBoxID)
					{
						grid.GroupByBoxVisible = e.Command.Checked;
						e.Handled = true;
					}
					else if (ID == Commands.AutoPreviewID)
					{
						// Without a root table there is nothing to preview, but the command still
						// counts as handled.
						if (grid.RootTable != null)
							grid.RootTable.PreviewRow = e.Command.Checked;
						e.Handled = true;
					}
					else if (ID == Commands.AutoFilterID)
					{
						grid.FilterMode = e.Command.Checked ? FilterMode.Automatic : FilterMode.None;
						e.Handled = true;
					}
					else if (ID == Commands.FieldChooserID)
					{
						grid.FieldChooserVisible = e.Command.Checked;
						e.Handled = true;
					}
					else if (ID == Commands.ResetCurrentViewID)
					{
						grid.ResetCurrentView();
						e.Handled = true;
					}
				}
				if (ID == Commands.OpenID)
				{
					// A layout extension that implements ICustomCommandHanler sees Open first,
					// with the Class and ID columns of the first selected row. The default DoOpen
					// runs only when the extension leaves the event unhandled.
					if (grid != null && 
						grid.Presentation != null &&
						grid.Presentation.Layout != null &&
						grid.Presentation.Layout.BrowserControlExtension is ICustomCommandHanler)
					{
						GridEXRow grid_row = grid.SelectedItems[0].GetRow();
						// The selected row must be bound to a DataRowView that has Class and ID
						// columns.
						DataRowView row = (DataRowView)(grid_row.DataRow);
						((ICustomCommandHanler)grid.Presentation.Layout.BrowserControlExtension).HandleCommand(row["Class"], row["ID"], e);
						if (!e.Handled)
						{
							DoOpen(e);
						}
					}
					else
					{
						DoOpen(e);
					}
				}
				else if (ID == Commands.ExpandAllGroupsID)
				{
					// For a grid, both group rows and hierarchical records are expanded; a
					// timeline expands only its groups. The command is handled even when the
					// control is neither.
					if (this.BrowserControl is Grid)
					{
						((Janus.Windows.GridEX.GridEX)(Grid)this.BrowserControl).ExpandGroups();
						((Janus.Windows.GridEX.GridEX)(Grid)this.BrowserControl).ExpandRecords();
					}
					else if (this.BrowserControl is TimeLine)
					{
						((TimeLine)this.BrowserControl).ExpandGroups();
					}
					e.Handled = true;
				}
				else if (ID == Commands.CollapseAllGroupsID)
				{
					if (this.BrowserControl is Grid)
					{
						((Janus.Windows.GridEX.GridEX)(Grid)this.BrowserControl).CollapseGroups();
						((Janus.Windows.GridEX.GridEX)(Grid)this.BrowserControl).CollapseRecords();
					}
					else if (this.BrowserControl is TimeLine)
					{
						((TimeLine)this.BrowserControl).CollapseGroups();
					}
					e.Handled = true;
				}
				else if (ID == Commands.PropertiesID)
				{
					DoShowProperties(e);
				}
				else if (ID == Commands.DeleteID)
				{
					DoDelete(e);
				}
				else if (ID == Commands.RemoveFilterSortID)
				{
					DoRemoveFilterSort(e);
				}
				else if (ID == Commands.FilterBySelectionID)
				{
					DoFilterBySelection(e);
				}
				else if (ID == Commands.FilterExcludingSelectionID)
				{
					DoFilterExcludingSelection(e);
				}
				else if (ID == Commands.FindID)
				{
					DoFind(e);
				}
				else if (ID == Commands.ExportToExcelID)
				{
					DoExportToExcel(e);
				}
				else if (ID == Commands.ExportToWordID)
				{
					DoExportToWord(e);
				}
				else if (ID == Commands.CategoriesID)
				{
					// Categories edits the full item loaded through its document, in a dialog
					// whose type is resolved by name at run time, and saves the item only when the
					// dialog returns OK.
					IDataItem item = gridControl.PrimarySelection;
					item = App.DocumentManager.Documents[item.Guid].OpenDataItem(item);
					Form f = (Form)Activator.CreateInstance(Common.ResolveType("Garrotro.Adf.UI.Dialogs.CategoryDialog, Garrotro.Adf.Business.UI"), item);
					if (f.ShowDialog() == DialogResult.OK)
					{
						App.DocumentManager.Save(item);
					}
					e.Handled = true;
				}
				else if (ID == Commands.SortingID)
				{
					// Sorting, Grouping and Fields each open the control's own customize dialog
					// for one option and apply the changes only on OK; the using block disposes
					// the dialog either way.
					ICustomizable grid_customizable = (ICustomizable)this.BrowserControl;
					using (ICustomizeDialog dlg = grid_customizable.CreateDialog(CustomizeOption.Sorting))
					{
						if (dlg.ShowDialog() == DialogResult.OK)
							dlg.Apply();
					}
					e.Handled = true;
				}
				else if (ID == Commands.GroupingID)
				{
					ICustomizable grid_customizable = (ICustomizable)this.BrowserControl;
					using (ICustomizeDialog dlg = grid_customizable.CreateDialog(CustomizeOption.Grouping))
					{
						if (dlg.ShowDialog() == DialogResult.OK)
							dlg.Apply();
					}
					e.Handled = true;
				}
				else if (ID == Commands.CustomizeCurrentViewID)
				{
					// The whole-view dialog is built here directly around the customizable control
					// instead of being requested from it.
					using (ICustomizeDialog dlg = new ChangeCurrentView((ICustomizable)this.BrowserControl))
					{
						if (dlg.ShowDialog() == DialogResult.OK)
							dlg.Apply();
					}
					e.Handled = true;
				}
				else if (ID == Commands.FieldsID)
				{
					ICustomizable grid_customizable = (ICustomizable)this.BrowserControl;
					using (ICustomizeDialog dlg = grid_customizable.CreateDialog(CustomizeOption.ShowFields))
					{
						if (dlg.ShowDialog() == DialogResult.OK)
							dlg.Apply();
					}
					e.Handled = true;
				}
			}
			// Runs whether or not a branch above handled the command.
			base.OnCommandExecuted(e);
		}
		private void DoOpen(CommandEventArgs e)
		{
			// A disabled Open command does nothing and leaves the event unhandled.
			if (e.Command.Enabled == true)
			{
				try
				{
					using (WaitCursor cursor = new WaitCursor())
					{
						IBrowserControl grid = this.BrowserControl;
						ICollection selectedItems = grid.GetSelectedItems();
						// Every selected item is opened, through its document's helper when one
						// exists. Otherwise the window manager opens the item as loaded by its
						// document.
						foreach (IDataItem item in selectedItems)
						{
							Context oc = new Context(e.Command, item, Owner);
							Document doc = App.DocumentManager.Documents[item.Guid];
							if (doc.Helper != null)
							{
								doc.Helper.Open(oc);
							}
							else
							{
								App.WindowManager.Open(doc.OpenDataItem(oc), oc);
							}
						}
						e.Handled = true;
					}
				}
				catch (Exception ex)
				{
					// On failure the error is shown and the owner refreshed, so the list shows the
					// current data; the event stays unhandled.
					App.ShowError(ex);
					Owner.DoRefresh();
				}
			}
		}
		private void DoShowProperties(CommandEventArgs e)
		{
			IBrowserControl grid = this.BrowserControl;
			ICollection selectedItems = grid.GetSelectedItems();
			// One properties dialog is shown for each selected item, in selection order.
			foreach (IDataItem item in selectedItems)
			{
				PropertiesDialog.Show(item);
			}
            e.Handled = true;
		}
		private void DoDelete(CommandEventArgs e)
		{
			bool doRefresh = true; //Предполагаем удачное завершение операции
			try
			{
				// Refresh is locked while deleting so the individual deletions do not reload the
				// list; the finally block unlocks it and refreshes once.
				Owner.LockRefresh = true;
				IBrowserControl grid = this.BrowserControl;
				IDataItem item = grid.PrimarySelection;
				// Only the primary selection's document is asked to confirm, and that one answer
				// covers the whole selection.
				DialogResult result = App.DocumentManager.Documents[item.Guid].QueryDelete();
				if (result == DialogResult.Yes)
				{
					    ICollection selectedItems = grid.GetSelectedItems();
                        IDataItem deletedItem = null;
						foreach (IDataItem i in selectedItems)
						{
							// An item open in another window is activated, and the user is asked
							// to close it. If the window's handle still exists after Close, the
							// close was refused, so the item is skipped with an error.
							if (App.WindowManager.IsDataItemOpen(i))
							{
								Form f = App.WindowManager.ActivateWindow(i);
								if (App.Question(SR.GetString("DocumentOpenedInOtherWindow")) == DialogResult.Yes)
								{
									f.Close();
									if (f.IsHandleCreated)
									{
										App.ShowError(SR.GetString("DeleteOperationFailed"));
									}
									else
									{
										// Notification is off for each item; a single Deleted
										// notification for the last deleted item is sent after the
										// loop.
										DeleteDataItem(i, false);
										deletedItem = i;
										doRefresh = true;
									}
								}
							}
							else
							{
								DeleteDataItem(i, false);
								deletedItem = i;
								doRefresh = true;
							}
						}
						if (deletedItem != null)
						{
							App.OnDocumentOperationCompleted(Owner, deletedItem, Operation.Deleted);
						}
				}
			    e.Handled = true;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				Owner.LockRefresh = false;
				if (doRefresh == true)
					Owner.DoRefresh();
			}
		}
		/// <summary>
		/// Deletes through the active presentation's Delete data command when the provider has one,
		/// and falls back to a forced delete through the document manager if that command throws.
		/// Without such a command the document manager deletes the item and notifies when asked to.
		/// </summary>
		private void DeleteDataItem(IDataItem item, bool notify)
		{
			AdfCommand delete_command = Owner.ActivePresentation.DataProvider.GetCommand(DataCommandRole.Delete);
			if (delete_command != null)
			{
				try
				{
					delete_command.ExecuteNonQuery(item);
					if (notify == true)
					{
						App.OnDocumentOperationCompleted(Owner, item, Operation.Deleted);
					}
				}
				catch (Exception ex)
				{
					App.DocumentManager.DeleteForced(delete_command, item, ex);
				}
			}
			else
			{
				App.DocumentManager.Delete(item, notify);
			}
		}
		private void DoRemoveFilterSort(CommandEventArgs e)
		{
			Grid grid = this.Grid;
			if (grid != null)
			{
				// Header marks are cleared before the filter is dropped, because ClearFilterMarks
				// finds the marked columns through that filter condition.
				ClearFilterMarks(grid);
				grid.RootTable.FilterCondition = null;
				grid.RootTable.SortKeys.Clear();
				// The cursor returns to the first row only when at least one row exists.
				if (grid.RecordCount > 0) grid.Row = 0;
			}
            e.Handled = true;
		}

		/// <summary>
		/// Undoes the header marks of the columns in the root filter: strips "* " from captions,
		/// resets italic, bold and colour to black, and removes the header image. Both the nested
		/// conditions and the condition's own column are reset, and nothing happens when no filter
		/// is set.
		/// </summary>
		internal static void ClearFilterMarks(Grid grid)
		{
			if (grid.RootTable.FilterCondition != null)
			{
				foreach (GridEXFilterCondition condition in grid.RootTable.FilterCondition.FilterCondition.Conditions)
				{
					condition.Column.Caption = condition.Column.Caption.Replace("* ", "");
					condition.Column.HeaderStyle.FontItalic = TriState.False;
					condition.Column.HeaderStyle.FontBold = TriState.False;
					condition.Column.HeaderStyle.ForeColor = Color.Black;
					condition.Column.HeaderImage = null;
				}
				grid.RootTable.FilterCondition.FilterCondition.Column.Caption = grid.RootTable.FilterCondition.FilterCondition.Column.Caption.Replace("* ", "");
				grid.RootTable.FilterCondition.FilterCondition.Column.HeaderStyle.FontItalic = TriState.False;
				grid.RootTable.FilterCondition.FilterCondition.Column.HeaderStyle.FontBold = TriState.False;
				grid.RootTable.FilterCondition.FilterCondition.Column.HeaderStyle.ForeColor = Color.Black;
				grid.RootTable.FilterCondition.FilterCondition.Column.HeaderImage = null;
			}
		}

		private void DoFilterBySelection(CommandEventArgs e)
		{
			Grid grid = this.Grid;
			if (grid != null)
			{
				object selectedValue = grid.GetSelectedValue();
				// Grid.None means no value is selected. The filter applies only with a real value
				// and a current column, and that column's header is marked first.
				if (selectedValue != Garrotro.Adf.UI.Grid.None && grid.CurrentColumn != null)
				{
					AddFilterMark(grid);
					grid.FilterByValue(grid.CurrentColumn, selectedValue);
				}
			}
            e.Handled = true;
		}

		/// <summary>
		/// Marks a filtered column header blue with the filter image; the overload below does the
		/// same for a column given by key and ignores a null or empty key.
		/// </summary>
		static internal void AddFilterMark(Grid grid)
		{
			if (grid.CurrentColumn != null)
			{
				grid.CurrentColumn.HeaderStyle.ForeColor = Color.Blue;
				grid.CurrentColumn.HeaderImage = Garrotro.Adf.Properties.Resources.Filter;
			}
		}

		static internal void AddFilterMark(Grid grid, string columnKey)
		{
			if (!(String.IsNullOrEmpty(columnKey)))
			{
				grid.RootTable.Columns[columnKey].HeaderStyle.ForeColor = Color.Blue;
				grid.RootTable.Columns[columnKey].HeaderImage = Garrotro.Adf.Properties.Resources.Filter;
			}
		}

		private void DoFilterExcludingSelection(CommandEventArgs e)
		{
			Grid grid = this.Grid;
			if (grid != null)
			{
				object selectedValue = grid.GetSelectedValue();
				// Same as filtering by selection, but keeps the rows whose value differs from the
				// selected one.
				if (selectedValue != Garrotro.Adf.UI.Grid.None && grid.CurrentColumn != null)
				{
					AddFilterMark(grid);
					grid.FilterExcludingValue(grid.CurrentColumn, selectedValue);
				}
			}
            e.Handled = true;
		}
		private void DoFind(CommandEventArgs e)
		{
			// Find counts as handled even when no grid exists.
			if (this.Grid != null)
				this.Grid.Find();
            e.Handled = true;
		}
		private void DoExportToExcel(CommandEventArgs e)
		{
			Grid grid = this.Grid;
			if (grid != null)
			{
				using (WaitCursor cursor = new WaitCursor())
				{
					// The temporary file name comes from the active presentation's link text with
					// an xml extension; the export includes styles, collapsed rows, child tables
					// and headers.
					string exportToFileName = Shell.GetTempFileName(Owner.ActivePresentation.Link.Text, "xml");
					GridEXExporter grid_export = new GridEXExporter();
					grid_export.GridEX = grid;
					grid_export.IncludeFormatStyle = true;
					grid_export.IncludeCollapsedRows = true;
					grid_export.IncludeChildTables = true;

					grid_export.IncludeHeaders = true;
					// The stream is closed before the file is opened, so the opening program reads
					// the complete file.
					using (Stream fileStream = File.Create(exportToFileName))
					{
						grid_export.Export(fileStream);
					}
					try
					{
						Shell.OpenExcelDocument(exportToFileName);
					}
					catch (System.ComponentModel.Win32Exception)
					{
						// No program opens the file (the shell is Windows-only); the file stays written.
					}
                    // Handled is set only when a grid exists; without one the event stays
                    // unhandled.
                    e.Handled = true;
				}
			}
		}
		private void DoExportToWord(CommandEventArgs e)
		{
			Grid grid = this.Grid;
			if (grid != null)
			{
				using (WaitCursor cursor = new WaitCursor())
				{
					// Written as HTML to a temporary file, formatted as the FormatWordOutput
					// setting says, then opened the same way as the other export.
					string exportToFileName = Shell.GetTempFileName(Owner.ActivePresentation.Link.Text, "htm");
					grid.ExportToHtml(exportToFileName, App.Settings.FormatWordOutput);
					try
					{
						Shell.OpenWordDocument(exportToFileName);
					}
					catch (System.ComponentModel.Win32Exception)
					{
						// No program opens the file (the shell is Windows-only); the file stays written.
					}
                    e.Handled = true;
				}
			}
		}
	}
}
