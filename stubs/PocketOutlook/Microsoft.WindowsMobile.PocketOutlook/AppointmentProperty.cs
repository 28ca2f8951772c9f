// Stand-in for Microsoft.WindowsMobile.PocketOutlook.AppointmentProperty: the appointment fields the program writes,
// which are the columns that PjmSyncExportAppointment returns.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum AppointmentProperty
    {
        Subject,
        Location,
        Body,
        Start,
        End,
        Categories,
        ReminderIsSet,
        ReminderMinutesBeforeStart
    }
}
