using System;
using System.Windows.Forms;
using System.Threading;

namespace Garrotro.ProjectMate.PjmSync
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The splash screen runs its own message loop on a separate thread, so it stays
            // responsive while the main window is built on this thread.
            new Thread(Splash.Show).Start();
            // Holds the splash on screen for 3000 ms before the main window is created.
            Thread.Sleep(3000);
            Application.Run(new MainWindow());
        }

        // NOTE: Do not 'cleanup' this code. 
        // Unnecessary using of flag LoadComplete of class Program will make the work with expert designer 2008 impossible.
        #region Splash

        public static bool LoadComplete;

        /// <summary>
        /// Class control splash screen.
        /// </summary>
        private class Splash
        {
            /// <summary>
            /// A Windows Forms timer fires on the thread that created it, so the ticks are handled
            /// on the splash thread that owns the form.
            /// </summary>
            System.Windows.Forms.Timer _timer;
            SplashScreen _form;

            public Splash()
            {
                _timer = new System.Windows.Forms.Timer();
                _timer.Interval = 300;
                _timer.Tick += new EventHandler(_timer_Tick);
                _timer.Enabled = true;
            }

            /// <summary>
            /// Check the LoadComplete flag.
            /// </summary>
            private void _timer_Tick(object sender, EventArgs e)
            {
                // The splash closes only after LoadComplete is set elsewhere; until then it keeps
                // polling every 300 ms.
                if (LoadComplete && _form != null)
                {
                    _form.Close();
                    // Stops further ticks once the form is closed, so Close is not called twice.
                    _timer.Dispose();
                }
            }

            public static void Show()
            {
                new Splash().ShowInternal();
            }

            private void ShowInternal()
            {
                // If loading already finished before this thread ran, no splash is shown at all.
                if (!Program.LoadComplete)
                {
                    _form = new SplashScreen();
                    Application.Run(_form);
                }
            }
        }

        #endregion
    }
}
