// Stand-in for Microsoft.WindowsMobile.PocketOutlook.TaskProperty: the task fields the program writes, which are the
// columns that PjmSyncExportTask returns.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum TaskProperty
    {
        Subject,
        Body,
        StartDate,
        DueDate,
        Importance,
        Complete,
        IsRecurring,
        ReminderSet,
        ReminderTime
    }
}
