using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The properties an appointment has on both sides; ObjectCopyHelper copies the settable ones.
    /// </summary>
    public interface ICommonAppointment : IItemWithCategories
    {
        string FileAs { get; set; }
        string Comments { get; set; }
        DateTime? Reminder { get; set; }
        int ReminderMinutesBeforeStart { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
    }
}
