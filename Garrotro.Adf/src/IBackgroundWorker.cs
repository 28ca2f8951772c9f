/*
 * Matches the members of the framework BackgroundWorker behind an interface and reuses its DoWork
 * and RunWorkerCompleted delegate types from System.ComponentModel.
 */
using System.ComponentModel;

namespace Garrotro.Adf
{
    public interface IBackgroundWorker
    {
        void RunWorkerAsync();

        bool WorkerReportsProgress { get; set; }

        bool WorkerSupportsCancellation { get; set; }

        bool CancellationPending { get; }

        void CancelAsync();

        event DoWorkEventHandler DoWork;

        event RunWorkerCompletedEventHandler RunWorkerCompleted;
    }
}
