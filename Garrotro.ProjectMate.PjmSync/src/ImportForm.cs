/*
 * Mode and IImportForm describe a form that import code can switch between Cancel, Done and
 * Import, exposing paired labels and progress bars for contacts, tasks and calendar.
 */
using System.Windows.Forms;

using Garrotro.ProjectMate.PjmSync.Properties;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Garrotro.ProjectMate.PjmSync {
    public enum Mode {
        Cancel,
        Done,
        Import
    }

    interface IImportForm {
        void SetMode(Mode mode);
        Mode GetMode();
        void NoItemsMessage(int count);
        Label LabelContact { get; }
        ProgressBar ProgressBarContact { get; }
        Label LabelTask { get; }
        ProgressBar ProgressBarTask { get; }
        Label LabelCalendar { get; }
        ProgressBar ProgressBarCalendar { get; }
    }
}
