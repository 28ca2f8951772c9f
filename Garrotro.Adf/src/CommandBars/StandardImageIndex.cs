/*
 * Internal set of named integer codes, one per standard command, plus a negative sentinel meaning
 * none.
 */
namespace Garrotro.Adf.CommandBars {
    internal enum StandardImageIndex {
        /// <summary>
        /// Minus one lies outside the non-negative range of every other member, so it can mark the
        /// absence of a code.
        /// </summary>
        None = -1,
        /// <summary>
        /// Members from Back through WhatIsThis take every value from 0 to 29 with no gaps.
        /// </summary>
        Back = 0,
        Forward = 1,
        Stop = 2,
        Refresh = 3,
        Home = 4,
        Search = 5,
        Favorites = 6,
        Print = 7,
        FontSize = 8,
        Edit = 9,
        Tools = 10,
        Music = 11,
        History = 12,
        Mail = 13,
        FullScreen = 14,
        Note = 15,
        AddFavorite = 16,
        FolderList = 17,
        Cut = 18,
        Copy = 19,
        Paste = 20,
        Undo = 21,
        Redo = 22,
        Delete = 23,
        New = 24,
        Open = 25,
        Save = 26,
        SearchResults = 27,
        DocumentCheck = 28,
        WhatIsThis = 29,
        /// <summary>
        /// From here the values are sparse: 30 to 34 and 36 to 52 have no name, so casting those
        /// integers gives undefined members.
        /// </summary>
        Sorting = 35,
        PrintPreview = 53,
        Help = 54,
        Properties = 55,
        Lock = 56,
        GroupByBox = 57,
        FieldChooser = 58,
        Grouping = 59,
        AutoPreview = 60,
        FilterPane = 61,
        Find = 62,
        GotoFirstPage = 63,
        GotoLastPage = 64,
        GotoPreviousPage = 65,
        GotoNextPage = 66,
        ZoomIn = 67,
        ZoomOut = 68,
        BestFit = 69,
        ActualSize = 70,
        ExportToExcel = 71,
        ExportToWord = 72,
        SaveAndNew = 73,
        MoveUp = 74,
        MoveDown = 75,
        Localize = 76,
        ReadingPaneRight = 77,
        ReadingPaneBottom = 78,
        ReadingPaneOff = 79,
        ExpandAllGroups = 80,
        CollapseAllGroups = 81,
        Attach = 82,
        QuickFind = 83,
        TimerStop = 84,
        TimerPause = 85,
        TimerStart = 86,
        CreateTimerAndStart = 87,
        CreateTimer = 88,
        SaveAndClose = 89,
    }
}
