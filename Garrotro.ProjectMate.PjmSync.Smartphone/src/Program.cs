using System;
using System.Windows.Forms;
using System.Threading;

namespace Garrotro.ProjectMate.PjmSync
{
    static class Program
    {
        public static bool LoadComplete = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The splash runs its own message loop on a separate thread so that it stays
            // responsive while the main window is built.
            new Thread(new ThreadStart(Splash.Show)).Start();
            // Fixed pause so the splash is visible before the main window's message loop starts.
            Thread.Sleep(3000);
            Application.Run(new MainWindow());
        }
        /// <summary>
        /// Provides show a splash screen in a additive thread.
        /// </summary>
        class Splash
        {
            System.Windows.Forms.Timer _timer;
            SplashScreen _form;

            public Splash()
            {
                _timer = new System.Windows.Forms.Timer();
                _timer.Interval = 300;
                _timer.Tick += new EventHandler(_timer_Tick);
                _timer.Enabled = true;
            }

            void _timer_Tick(object sender, EventArgs e)
            {
                // Nothing in this folder sets LoadComplete, so the splash closes only if
                // something else assigns it.
                if ((LoadComplete != false) && (_form != null))
                {
                    _form.Close();
                    _timer.Dispose();
                }
            }

            public static void Show()
            {
                new Splash().ShowInternal();
            }

            private void ShowInternal()
            {
                if (!LoadComplete)
                {
                    _form = new SplashScreen();
                    // Blocks this thread until the splash form closes.
                    Application.Run(_form);
                }
            }
        }
    }
}
