/*
 * Defines what an import form exposes: a mode of Cancel, Done or Import, a message based on an
 * item count, and a label and progress bar for each of contacts, tasks and calendar.
 */
using System.Windows.Forms;

namespace Garrotro.ProjectMate.PjmSync
{
    interface IImportForm
    {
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

    public enum Mode
    {
        Cancel,
        Done,
        Import
    }
}
