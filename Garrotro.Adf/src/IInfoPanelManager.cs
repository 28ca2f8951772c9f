/*
 * Exposes two read-only panel flags; the DefaultValue attributes record false only as metadata.
 */
using System.ComponentModel;

namespace Garrotro.Adf
{
    public interface IInfoPanelManager
    {
        [DefaultValue(false)]
        bool UseInformationPanel { get; }

        [DefaultValue(false)]
        bool UseReminderPanel { get; }
    }
}
