using System;


using System.Runtime.InteropServices;

namespace Garrotro.Adf.CommandBars
{
    /// <summary>
    /// —писок доступных в системе команд.
    /// </summary>
    public sealed class Commands
    {
        /// <summary>
        ///  онструктор класса.
        /// </summary>
        private Commands()
        {
        }

        /// <summary>
        /// √руппа команд "”тилиты".
        /// </summary>
        public readonly static Guid UtilityGroup = new Guid("00000001-0000-0000-0000-000000000000");

        /// <summary>
        /// √руппа команд "ќсновное меню".
        /// </summary>
        public readonly static Guid MainGroup = new Guid("688ba843-d404-49cd-a99a-82e9cb4df847");

        /// <summary>
        /// √руппа команд "‘айл".
        /// </summary>
        public readonly static Guid FileGroup = new Guid("e69b911d-379c-4550-a6a2-f6fa25b6d755");

        /// <summary>
        /// √руппа команд "ѕравка".
        /// </summary>
        public readonly static Guid EditGroup = new Guid("06b58432-2bc0-408f-ab06-b8d39533ea82");
        
        /// <summary>
        /// √руппа команд "¬ид".
        /// </summary>
        public readonly static Guid ViewGroup = new Guid("bef33a11-3ad0-4bb1-b0de-00d41fa2ff10");

        /// <summary>
        /// √руппа команд "ƒействие".
        /// </summary>
        public readonly static Guid ActionGroup = new Guid("9efca221-a94f-4efa-845d-b8b226757d11");

        /// <summary>
        /// √руппа команд "—ервис".
        /// </summary>
        public readonly static Guid ToolsGroup = new Guid("73332751-0a79-4433-b6b1-a1f184d6030a");

        /// <summary>
        /// √руппа команд "—правка".
        /// </summary>
        public readonly static Guid HelpGroup = new Guid("e181fdb8-e243-486b-8b73-d24aae7405bc");

        /// <summary>
        /// √руппа команд "Ќавигаци€".
        /// </summary>
        public readonly static Guid GoToGroup = new Guid("45AC59E6-051C-46fa-BAF1-FE6D8CB1BB58");

        /// <summary>
        /// √руппа команд "«аписи".
        /// </summary>
        public readonly static Guid RecordsGroup = new Guid("526A4820-0FF0-4168-9434-6B71A1FD2249");

        /// <summary>
        /// √руппа команд "ѕредварительный просмотр".
        /// </summary>
        public readonly static Guid PrintPreviewGroup = new Guid("f784ee31-a319-11d7-9133-0020ed2caab6");

        /// <summary>
        /// √руппа команд "ќкно".
        /// </summary>
        public readonly static Guid WindowGroup = new Guid("2F679886-FBAC-45de-AE76-9FDF219C4467");

		/// <summary>
		/// √руппа команд "ѕользователь".
		/// </summary>
		public readonly static Guid UserGroup = new Guid("8dc90820-7f98-11d7-911d-0020ed2caab6");

        #region Commands

        /// <summary>
        /// Empty item for ToolBar ListMenu
        /// </summary>
        public readonly static CommandID EmptyID = new CommandID(MainGroup, StandardCommandID.EmptyID);

        /// <summary>
        /// File menu item.
        /// </summary>
        public readonly static CommandID FileID = new CommandID(MainGroup, StandardCommandID.FileID);

        /// <summary>
        /// Command New on File menu.
        /// </summary>
        public readonly static CommandID NewID = new CommandID(FileGroup, StandardCommandID.NewID);

		/// <summary>
		/// Macro to create new record
		/// </summary>
		public readonly static CommandID CreateID = new CommandID(FileGroup, StandardCommandID.IFileDocumentCreateID);

        /// <summary>
        /// Command Open on File menu.
        /// </summary>
        public readonly static CommandID OpenID = new CommandID(FileGroup, StandardCommandID.OpenID);

        /// <summary>
        /// Command Save on File menu.
        /// </summary>
        public readonly static CommandID SaveID = new CommandID(FileGroup, StandardCommandID.SaveID);

		/// <summary>
		/// Macro to save all documents
		/// </summary>
		public readonly static CommandID SaveAllID = new CommandID(FileGroup, StandardCommandID.IFileDocumentSaveAllID);

		/// <summary>
		/// Macro to save current record and create new one
		/// </summary>
		public readonly static CommandID SaveAndNewID = new CommandID(FileGroup, StandardCommandID.IFileDocumentSaveAndNewID);

        /// <summary>
        /// Command SaveAndClose on File menu.
        /// </summary>
        public readonly static CommandID SaveAndCloseID = new CommandID(FileGroup, StandardCommandID.SaveAndCloseID);

        /// <summary>
        /// Command SaveAs on File menu.
        /// </summary>
        public readonly static CommandID SaveAsID = new CommandID(FileGroup, StandardCommandID.SaveAsID);

        /// <summary>
        /// Command PageSetup on File menu.
        /// </summary>
        public readonly static CommandID PageSetupID = new CommandID(FileGroup, StandardCommandID.PageSetupID);

        /// <summary>
        /// Command Print on File menu.
        /// </summary>
        public readonly static CommandID PrintID = new CommandID(FileGroup, StandardCommandID.PrintID);

		/// <summary>
		/// Command PrintQuick on File menu.
		/// </summary>
		public readonly static CommandID PrintImmediateID = new CommandID(FileGroup, StandardCommandID.PrintDirect);

        /// <summary>
        /// Command PrintPreview on File menu.
        /// </summary>
        public readonly static CommandID PrintPreviewID = new CommandID(FileGroup, StandardCommandID.PrintPreviewID);

        /// <summary>
        /// Command Exit on File menu
        /// </summary>
        public readonly static CommandID ExitID = new CommandID(FileGroup, StandardCommandID.ExitID);

        /// <summary>
        /// Command Close on File menu
        /// </summary>
        public readonly static CommandID CloseID = new CommandID(FileGroup, StandardCommandID.CloseID);

        /// <summary>
        /// Command Properties on File menu
        /// </summary>
        public readonly static CommandID PropertiesID = new CommandID(FileGroup, StandardCommandID.PropertiesID);

        /// <summary>
        /// Command Export
        /// </summary>
        public readonly static CommandID ExportID = new CommandID(FileGroup, StandardCommandID.Export);

        /// <summary>
        /// Command Export to Excel format
        /// </summary>
        public readonly static CommandID ExportToExcelID = new CommandID(FileGroup, StandardCommandID.ExportToExcel);

        /// <summary>
        /// Command Export to Word fromat
        /// </summary>
        public readonly static CommandID ExportToWordID = new CommandID(FileGroup, StandardCommandID.ExportToWord);

        /// <summary>
        /// Edit menu item.
        /// </summary>
        public readonly static CommandID EditID = new CommandID(MainGroup, StandardCommandID.EditID);

        /// <summary>
        /// Command Copy on Edit menu.
        /// </summary>
        public readonly static CommandID CopyID = new CommandID(EditGroup, StandardCommandID.CopyID);

        /// <summary>
        /// Command Cut on Edit menu.
        /// </summary>
        public readonly static CommandID CutID = new CommandID(EditGroup, StandardCommandID.CutID);

        /// <summary>
        /// Command Paste on Edit menu.
        /// </summary>
        public readonly static CommandID PasteID = new CommandID(EditGroup, StandardCommandID.PasteID);

        /// <summary>
        /// Command Delete on Edit menu.
        /// </summary>
        public readonly static CommandID DeleteID = new CommandID(EditGroup, StandardCommandID.DeleteID);

        /// <summary>
        /// Command Redo on Edit menu.
        /// </summary>
        public readonly static CommandID RedoID = new CommandID(EditGroup, StandardCommandID.RedoID);

        /// <summary>
        /// Command Undo on Edit menu.
        /// </summary>
        public readonly static CommandID UndoID = new CommandID(EditGroup, StandardCommandID.UndoID);

		/// <summary>
		/// Command SelectAll on Edit menu.
		/// </summary>
		public readonly static CommandID SelectAllID = new CommandID(EditGroup, StandardCommandID.SelectAllID);

		/// <summary>
		/// Command Find on Edit menu.
		/// </summary>
		public readonly static CommandID FindID = new CommandID(EditGroup, StandardCommandID.FindID);

		/// <summary>
		/// Command QuickFind on Edit menu.
		/// </summary>
		public readonly static CommandID QuickFindID = new CommandID(EditGroup, StandardCommandID.QuickFind);

		/// <summary>
		/// Command Replace on Edit menu.
		/// </summary>
		public readonly static CommandID ReplaceID = new CommandID(EditGroup, StandardCommandID.ReplaceID);

		/// <summary>
		/// Command categories on Edit menu.
		/// </summary>
		public readonly static CommandID CategoriesID = new CommandID(EditGroup, StandardCommandID.Categories);

		/// <summary>
		/// Command rename on Edit menu.
		/// </summary>
		public readonly static CommandID RenameID = new CommandID(EditGroup, StandardCommandID.Rename);

		/// <summary>
		/// Команда Attach
		/// </summary>
		public readonly static CommandID AttachID = new CommandID(EditGroup, StandardCommandID.Attach);

		/// <summary>
		/// Команда Mark as read
		/// </summary>
		public readonly static CommandID MarkAsReadID = new CommandID(EditGroup, StandardCommandID.MarkAsRead);

		/// <summary>
		/// Команда Mark as unread
		/// </summary>
		public readonly static CommandID MarkAsUnreadID = new CommandID(EditGroup, StandardCommandID.MarkAsUnread);

		/// <summary>
		/// Команда Exchange Sync
		/// </summary>
		public readonly static CommandID ExchangeSyncID = new CommandID(EditGroup, StandardCommandID.ExchangeSync);

        /// <summary>
        /// View menu item.
        /// </summary>
        public readonly static CommandID ViewID = new CommandID(MainGroup, StandardCommandID.ViewID);

        /// <summary>
        /// Command CurrentView on View menu.
        /// </summary>
        public readonly static CommandID CurrentViewID = new CommandID(ViewGroup, StandardCommandID.CurrentViewID);

        /// <summary>
        /// Command GoTo on View menu.
        /// </summary>
        public readonly static CommandID GoToID = new CommandID(ViewGroup, StandardCommandID.GoToID);

        /// <summary>
        /// Command FilterPane on View menu.
        /// </summary>
        public readonly static CommandID FilterPaneID = new CommandID(ViewGroup, StandardCommandID.FilterPaneID);

        /// <summary>
        /// Command FolderList on View menu.
        /// </summary>
        public readonly static CommandID FolderListID = new CommandID(ViewGroup, StandardCommandID.FolderListID);

        /// <summary>
        /// Command PreviewPane on View menu.
        /// </summary>
        public readonly static CommandID PreviewPaneID = new CommandID(ViewGroup, StandardCommandID.PreviewPaneID);

        /// <summary>
        /// Command ToolBar on View menu.
        /// </summary>
        public readonly static CommandID ToolBarID = new CommandID(ViewGroup, StandardCommandID.ToolBarID);

        /// <summary>
        /// Command StatusBar on View menu.
        /// </summary>
        public readonly static CommandID StatusBarID = new CommandID(ViewGroup, StandardCommandID.StatusBarID);

        /// <summary>
        /// Command PresentationBar on View menu.
        /// </summary>
        public readonly static CommandID PresentationBarID = new CommandID(ViewGroup, StandardCommandID.PresentationBarID);

        /// <summary>
        /// Command Refresh on View menu.
        /// </summary>
        public readonly static CommandID RefreshID = new CommandID(ViewGroup, StandardCommandID.RefreshID);

        /// <summary>
        /// Command Fields of current view on View menu.
		/// </summary>
		public readonly static CommandID FieldsID = new CommandID(ViewGroup, StandardCommandID.FieldsID);

        /// <summary>
        /// Command CustomizeCurrentView on View menu.
        /// </summary>
        public readonly static CommandID CustomizeCurrentViewID = new CommandID(ViewGroup, StandardCommandID.CustomizeCurrentViewID);

        /// <summary>
        /// Command Grouping on View menu.
        /// </summary>
        public readonly static CommandID GroupingID = new CommandID(ViewGroup, StandardCommandID.GroupingID);

        /// <summary>
        /// Command to navigate backward.
        /// </summary>
        public readonly static CommandID NavigateBackID = new CommandID(ViewGroup, StandardCommandID.NavigateBack);

        /// <summary>
        /// Command to navigate forward.
        /// </summary>
        public readonly static CommandID NavigateForwardID = new CommandID(ViewGroup, StandardCommandID.NavigateForward);

        /// <summary>
        /// Command Sorting on View menu.
        /// </summary>
        public readonly static CommandID SortingID = new CommandID(ViewGroup, StandardCommandID.SortingID);

        /// <summary>
        /// Command Stop on View menu.
        /// </summary>
        public readonly static CommandID StopID = new CommandID(ViewGroup, StandardCommandID.StopID);

        /// <summary>
        /// Command GroupByBox on View menu.
        /// </summary>
        public readonly static CommandID GroupByBoxID = new CommandID(ViewGroup, StandardCommandID.GroupByBox);

        /// <summary>
        /// Command FieldChooser on View menu.
        /// </summary>
        public readonly static CommandID FieldChooserID = new CommandID(ViewGroup, StandardCommandID.FieldChooserID);

        /// <summary>
        /// Command AutoPreview on View menu.
        /// </summary>
        public readonly static CommandID AutoPreviewID = new CommandID(ViewGroup, StandardCommandID.AutoPreview);

        /// <summary>
        /// Command AutoFilter on View menu, visualizes filter line in current view.
        /// </summary>
        public readonly static CommandID AutoFilterID = new CommandID(ViewGroup, StandardCommandID.AutoFilterID);


        /// <summary>
        /// Command ApplyFilter on View menu, apply filtering in current view.
        /// </summary>
        public readonly static CommandID ApplyFilterID = new CommandID(ViewGroup, StandardCommandID.ApplyFilter);

        /// <summary>
        ///  оманда: OpenInNewWindow на меню View.
        /// </summary>
        public readonly static CommandID OpenInNewWindowID = new CommandID(ViewGroup, StandardCommandID.OpenInNewWindowID);
		
		/// <summary>
        /// Command ResetCurrentView on View menu.
        /// </summary>
        public readonly static CommandID ResetCurrentViewID = new CommandID(ViewGroup, StandardCommandID.ResetCurrentViewID);

		/// <summary>
		/// Command ShowMoreButtons
		/// </summary>
		public readonly static CommandID ShowMoreButtonsID = new CommandID(ViewGroup, StandardCommandID.ShowMoreButtons);

		/// <summary>
		/// Command ShowFewerButtons
		/// </summary>
		public readonly static CommandID ShowFewerButtonsID = new CommandID(ViewGroup, StandardCommandID.ShowFewerButtons);

        /// <summary>
        /// Command ReadingPane on View menu.
        /// </summary>
        public readonly static CommandID ReadingPaneID = new CommandID(ViewGroup, StandardCommandID.ReadingPane);

        /// <summary>
        /// Command ReadingPaneRight on View menu.
        /// </summary>
        public readonly static CommandID ReadingPaneRightID = new CommandID(ViewGroup, StandardCommandID.ReadingPaneRight);

        /// <summary>
        /// Command ReadingPaneBottom on View menu.
        /// </summary>
        public readonly static CommandID ReadingPaneBottomID = new CommandID(ViewGroup, StandardCommandID.ReadingPaneBottom);

        /// <summary>
        /// Command ReadingPaneOff on View menu.
        /// </summary>
        public readonly static CommandID ReadingPaneOffID = new CommandID(ViewGroup, StandardCommandID.ReadingPaneOff);

		/// <summary>
		/// Command ExpandCollapseGroups on View menu.
		/// </summary>
		public readonly static CommandID ExpandCollapseGroupsID = new CommandID(ViewGroup, StandardCommandID.ExpandCollapseGroups);

		/// <summary>
		/// Command ExpandAllGroups on View menu.
		/// </summary>
		public readonly static CommandID ExpandAllGroupsID = new CommandID(ViewGroup, StandardCommandID.ExpandAllGroups);

		/// <summary>
		/// Command CollapseAllGroups on View menu.
		/// </summary>
		public readonly static CommandID CollapseAllGroupsID = new CommandID(ViewGroup, StandardCommandID.CollapseAllGroups);

		/// <summary>
		/// Command ShowNotes
		/// </summary>
		public readonly static CommandID ShowNotesID = new CommandID(ViewGroup, StandardCommandID.ShowNotes);
		
		/// <summary>
		/// Command: OpenApp on ViewMenu
		/// </summary>
		public readonly static CommandID OpenAppID = new CommandID(ViewGroup, StandardCommandID.OpenAppID);

        /// <summary>
        /// Command DataExchange on Tools menu.
        /// </summary>
        public readonly static CommandID DataExchangeID = new CommandID(ToolsGroup, StandardCommandID.DataExchange);

        /// <summary>
        /// Command: Advanced
        /// </summary>
        public readonly static CommandID AdvancedID = new CommandID(ToolsGroup, StandardCommandID.Advanced);

        /// <summary>
        /// Command: Documentation
        /// </summary>
        public readonly static CommandID DocumentationID = new CommandID(ToolsGroup, StandardCommandID.Documentation);

        /// <summary>
        /// Command: Localize
        /// </summary>
        public readonly static CommandID LocalizeID = new CommandID(EditGroup, StandardCommandID.Localize);

        /// <summary>
        /// Records menu item.
        /// </summary>
        public readonly static CommandID RecordsID = new CommandID(MainGroup, StandardCommandID.Records);

        /// <summary>
        /// Command FilterBySelection on Records menu.
        /// </summary>
        public readonly static CommandID FilterBySelectionID = new CommandID(RecordsGroup, StandardCommandID.FilterBySelectionID);

        /// <summary>
        /// Command FilterExcludingSelection on Records menu.
        /// </summary>
        public readonly static CommandID FilterExcludingSelectionID = new CommandID(RecordsGroup, StandardCommandID.FilterExcludingSelectionID);

        /// <summary>
        /// Command RemoveFilterSort on Records menu.
        /// </summary>
        public readonly static CommandID RemoveFilterSortID = new CommandID(RecordsGroup, StandardCommandID.RemoveFilterSortID);

        /// <summary>
        /// Command SortAscending on Records menu.
        /// </summary>
        public readonly static CommandID SortAscendingID = new CommandID(RecordsGroup, StandardCommandID.SortAscendingID);

        /// <summary>
        /// Command SortDescending on Records menu.
        /// </summary>
        public readonly static CommandID SortDescendingID = new CommandID(RecordsGroup, StandardCommandID.SortDescendingID);

        /// <summary>
        /// Tools menu item.
        /// </summary>
        public readonly static CommandID ToolsID = new CommandID(MainGroup, StandardCommandID.ToolsID);

        /// <summary>
        /// Command ChangePassword on Tools menu.
        /// </summary>
        public readonly static CommandID ChangePasswordID = new CommandID(ToolsGroup, StandardCommandID.ChangePasswordID);

		/// <summary>
		/// Command Options on Tools menu.
		/// </summary>
		public readonly static CommandID OptionsID = new CommandID(ToolsGroup, StandardCommandID.Options);

        /// <summary>
        ///  оманда Synchronize
        /// </summary>
        public readonly static CommandID SynchronizeID = new CommandID(ToolsGroup, StandardCommandID.Synchronize);

        /// <summary>
        /// Command EmployeeCalendar on Tools menu.
        /// </summary>
        public readonly static CommandID EmployeeCalendarID = new CommandID(ToolsGroup, StandardCommandID.EmployeeCalendar);

        /// <summary>
        ///  оманда CreateTimerAndStart
        /// </summary>
        public readonly static CommandID CreateTimerAndStartID = new CommandID(ToolsGroup, StandardCommandID.CreateTimerAndStart);

        /// <summary>
        ///  оманда CreateTimer
        /// </summary>
        public readonly static CommandID CreateTimerID = new CommandID(ToolsGroup, StandardCommandID.CreateTimer);

        /// <summary>
        ///  оманда TimerStop
        /// </summary>
        public readonly static CommandID TimerStopID = new CommandID(ToolsGroup, StandardCommandID.TimerStop);

        /// <summary>
        ///  оманда TimerPause
        /// </summary>
        public readonly static CommandID TimerPauseID = new CommandID(ToolsGroup, StandardCommandID.TimerPause);

        /// <summary>
        ///  оманда TimerStart
        /// </summary>
        public readonly static CommandID TimerStartID = new CommandID(ToolsGroup, StandardCommandID.TimerStart);

        /// <summary>
        /// Action menu item.
        /// </summary>
        public readonly static CommandID ActionsID = new CommandID(MainGroup, StandardCommandID.ActionsID);

		/// <summary>
		/// Window menu item.
		/// </summary>
		public readonly static CommandID WindowID = new CommandID(MainGroup, StandardCommandID.WindowID);

		/// <summary>
		/// Command Restore on Window menu.
		/// </summary>
		public readonly static CommandID RestoreID = new CommandID(WindowGroup, StandardCommandID.Restore);

		/// <summary>
		/// Command HideWhenMinimized on Window menu.
		/// </summary>
		public readonly static CommandID HideWhenMinimizedID = new CommandID(WindowGroup, StandardCommandID.HideWhenMinimized);

        /// <summary>
        /// Help menu item.
        /// </summary>
        public readonly static CommandID HelpID = new CommandID(MainGroup, StandardCommandID.HelpID);

		/// <summary>
		/// Command SupportRequest on Help menu.
		/// </summary>
		public readonly static CommandID SupportRequestID = new CommandID(HelpGroup, StandardCommandID.SupportRequest);

        /// <summary>
        /// Command About on Help menu.
        /// </summary>
        public readonly static CommandID AboutID = new CommandID(HelpGroup, StandardCommandID.AboutID);

        /// <summary>
        /// Command HelpContents display the help contents page.
        /// </summary>
        public readonly static CommandID HelpContentsID = new CommandID(HelpGroup, StandardCommandID.HelpContentsID);

        /// <summary>
        /// Command HelpIndex display the help index page.
        /// </summary>
        public readonly static CommandID HelpIndexID = new CommandID(HelpGroup, StandardCommandID.HelpIndexID);

        /// <summary>
        /// Command HelpSearch display the help search page.
        /// </summary>
        public readonly static CommandID HelpSearchID = new CommandID(HelpGroup, StandardCommandID.HelpSearchID);

		/// <summary>
		/// Command ActivateProduct on Help menu.
		/// </summary>
		public readonly static CommandID ActivateProductID = new CommandID(HelpGroup, StandardCommandID.ActivateProduct);

		/// <summary>
		/// Command GetProductKey on Help menu.
		/// </summary>
		public readonly static CommandID GetProductKeyID = new CommandID(HelpGroup, StandardCommandID.GetProductKey);

        /// <summary>
        /// Line separator.
        /// </summary>
        public readonly static CommandID SeparatorID = new CommandID(MainGroup, StandardCommandID.Separator);

        /// <summary>
        /// Command GotoFirstPage on PrintPreview menu.
        /// </summary>
        public readonly static CommandID GotoFirstPageID = new CommandID(PrintPreviewGroup, StandardCommandID.GotoFirstPageID);

        /// <summary>
        /// Command GotoLastPage on PrintPreview menu.
        /// </summary>
        public readonly static CommandID GotoLastPageID = new CommandID(PrintPreviewGroup, StandardCommandID.GotoLastPageID);

        /// <summary>
        /// Command GotoPreviousPage on PrintPreview menu.
        /// </summary>
        public readonly static CommandID GotoPreviousPageID = new CommandID(PrintPreviewGroup, StandardCommandID.GotoPreviousPageID);

        /// <summary>
        /// Command GotoNextPage on PrintPreview menu.
        /// </summary>
        public readonly static CommandID GotoNextPageID = new CommandID(PrintPreviewGroup, StandardCommandID.GotoNextPageID);

        /// <summary>
        /// Command ZoomIn on PrintPreview menu.
        /// </summary>
        public readonly static CommandID ZoomInID = new CommandID(PrintPreviewGroup, StandardCommandID.ZoomInID);

        /// <summary>
        /// Command ZoomOut on PrintPreview menu.
        /// </summary>
        public readonly static CommandID ZoomOutID = new CommandID(PrintPreviewGroup, StandardCommandID.ZoomOutID);

        /// <summary>
        /// Command BestFit on PrintPreview menu.
        /// </summary>
        public readonly static CommandID BestFitID = new CommandID(PrintPreviewGroup, StandardCommandID.BestFitID);

        /// <summary>
        /// Command ActualSize on PrintPreview menu.
        /// </summary>
        public readonly static CommandID ActualSizeID = new CommandID(PrintPreviewGroup, StandardCommandID.ActualSizeID);

        /// <summary>
        /// Command CloseWindow on PrintPreview menu.
        /// </summary>
        public readonly static CommandID ClosePreviewID = new CommandID(PrintPreviewGroup, StandardCommandID.ClosePreviewID);

		/// <summary>
		/// Command PrevItem
		/// </summary>
		public readonly static CommandID PreviousItemID = new CommandID(RecordsGroup, StandardCommandID.PreviousItem);

		/// <summary>
		/// Command NextItem
		/// </summary>
		public readonly static CommandID NextItemID = new CommandID(RecordsGroup, StandardCommandID.NextItem);


        /// <summary>
        /// Command Labels
        /// </summary>
        public readonly static CommandID LabelsID = new CommandID(ViewGroup, StandardCommandID.LabelsID);

        /// <summary>
        /// Command SetLabelNone
        /// </summary>
        public readonly static CommandID SetLabelNoneID = new CommandID(ViewGroup, StandardCommandID.SetLabelNoneID);

        /// <summary>
        /// Command SetLabel1
        /// </summary>
        public readonly static CommandID SetLabel1ID = new CommandID(ViewGroup, StandardCommandID.SetLabel1ID);

        /// <summary>
        /// Command SetLabel2
        /// </summary>
        public readonly static CommandID SetLabel2ID = new CommandID(ViewGroup, StandardCommandID.SetLabel2ID);

        /// <summary>
        /// Command SetLabel3
        /// </summary>
        public readonly static CommandID SetLabel3ID = new CommandID(ViewGroup, StandardCommandID.SetLabel3ID);

        /// <summary>
        /// Command SetLabel4
        /// </summary>
        public readonly static CommandID SetLabel4ID = new CommandID(ViewGroup, StandardCommandID.SetLabel4ID);

        /// <summary>
        /// Command SetLabel5
        /// </summary>
        public readonly static CommandID SetLabel5ID = new CommandID(ViewGroup, StandardCommandID.SetLabel5ID);

        /// <summary>
        /// Command SetLabel6
        /// </summary>
        public readonly static CommandID SetLabel6ID = new CommandID(ViewGroup, StandardCommandID.SetLabel6ID);

        /// <summary>
        /// Command SetLabel7
        /// </summary>
        public readonly static CommandID SetLabel7ID = new CommandID(ViewGroup, StandardCommandID.SetLabel7ID);

        /// <summary>
        /// Command SetLabel8
        /// </summary>
        public readonly static CommandID SetLabel8ID = new CommandID(ViewGroup, StandardCommandID.SetLabel8ID);

        /// <summary>
        /// Command SetLabel9
        /// </summary>
        public readonly static CommandID SetLabel9ID = new CommandID(ViewGroup, StandardCommandID.SetLabel9ID);

        /// <summary>
        /// Command SetLabel10
        /// </summary>
        public readonly static CommandID SetLabel10ID = new CommandID(ViewGroup, StandardCommandID.SetLabel10ID);

        /// <summary>
        /// Command ChangeLabels
        /// </summary>
        public readonly static CommandID ChangeLabelsID = new CommandID(ViewGroup, StandardCommandID.ChangeLabels);


		/// <summary>
		/// Command Reminders
		/// </summary>
		public readonly static CommandID ReminderID = new CommandID(EditGroup, StandardCommandID.ReminderID);

		/// <summary>
		/// Command Add Reminder
		/// </summary>
		public readonly static CommandID ReminderAddID = new CommandID(EditGroup, StandardCommandID.ReminderAdd);

		/// <summary>
		/// Command Remove Reminder
		/// </summary>
		public readonly static CommandID ReminderRemoveID = new CommandID(EditGroup, StandardCommandID.ReminderRemove);

		/// <summary>
		/// команда List Reminders
		/// </summary>
		public readonly static CommandID ReminderListID = new CommandID(EditGroup, StandardCommandID.ReminderList);

		/// <summary>
		/// Reminder for Today
		/// </summary>
		public readonly static CommandID ReminderTodayID = new CommandID(EditGroup, StandardCommandID.ReminderToday);

		/// <summary>
		/// Reminder for Tomorrow
		/// </summary>
		public readonly static CommandID ReminderTommorowID = new CommandID(EditGroup, StandardCommandID.ReminderTommorow);

		/// <summary>
		/// Reminder for This Week
		/// </summary>
		public readonly static CommandID ReminderThisWeekID = new CommandID(EditGroup, StandardCommandID.ReminderThisWeek);

		/// <summary>
		/// Reminder for Next Week
		/// </summary>
		public readonly static CommandID ReminderNextWeekID = new CommandID(EditGroup, StandardCommandID.ReminderNextWeek);

		//
		// URL shortcuts commands
		//
		public readonly static CommandID SetupAcceleratorsID = new CommandID(GoToGroup, StandardCommandID.SetupAcceleratorsID);
		/// <summary>
		/// These initializers run in the order they are written, after GoToGroup's own initializer,
		/// so they see its real Guid. If a group field were moved below the commands that use it,
		/// those commands would be built with Guid.Empty.
		/// </summary>
		public readonly static CommandID GSearchAcceleratorID = new CommandID(GoToGroup, StandardCommandID.GSearchAcceleratorID);
		public readonly static CommandID BSearchAcceleratorID = new CommandID(GoToGroup, StandardCommandID.BSearchAcceleratorID);
		public readonly static CommandID YSearchAcceleratorID = new CommandID(GoToGroup, StandardCommandID.YSearchAcceleratorID);
		public readonly static CommandID GMSearchAcceleratorID = new CommandID(GoToGroup, StandardCommandID.GMSearchAcceleratorID);
		public readonly static CommandID YMSearchAcceleratorID = new CommandID(GoToGroup, StandardCommandID.YMSearchAcceleratorID);
		public readonly static CommandID GTranslateAcceleratorID = new CommandID(GoToGroup, StandardCommandID.GTranslateAcceleratorID);
		public readonly static CommandID YTranslateAcceleratorID = new CommandID(GoToGroup, StandardCommandID.YTranslateAcceleratorID);
		#endregion

    }
}
