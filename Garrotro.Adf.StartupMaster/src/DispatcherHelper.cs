/*
 * Lets long synchronous work on the UI thread flush pending rendering and input by running a
 * nested dispatcher loop until queued higher-priority work is done.
 */
using System.Windows.Threading;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Обеспечивает возможность "принудительной" перерисовки интерфейса 
    /// во время длительных операций (синхронных вычислений)
    /// </summary>
    public class DispatcherHelper
    {
        static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// Синхронно запускает перерисовку текущей формы
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // The exit callback is queued at Background priority, so it runs only after render and
            // input work already queued. It then ends the frame that PushFrame starts.
            DispatcherOperation exitOp = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                                                                                  exitFrameCallback,
                                                                                  frame);
            Dispatcher.PushFrame(frame);
            if (exitOp.Status != DispatcherOperationStatus.Completed)
            {
                // If the loop ended another way, the queued exit is cancelled so it cannot fire
                // later against a stale frame.
                exitOp.Abort();
            }
        }

        private static object ExitFrame(object state)
        {
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;
            return null;
        }
    }
}
