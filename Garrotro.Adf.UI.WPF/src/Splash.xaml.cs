/*
 * Runs the splash window's code-behind. After the window loads, it shows the name and version of
 * each assembly as it is loaded, marshalled onto the splash dispatcher through SplashProvider. A
 * 500 ms timer polls a shared static wait handle and closes the window once that handle is
 * signalled.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Threading;
using System.Timers;

namespace Garrotro.Adf.UI.WPF
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash
    {
        private System.Timers.Timer timer = new System.Timers.Timer(500);
        private string text = string.Empty;

        private static readonly Version empty = new Version(0, 0, 0, 0);

        private delegate void RefreshDelegate();

        /// <summary>
        /// Shared by every Splash instance. It starts unsignalled, so the timer keeps the window
        /// open until it is set.
        /// </summary>
        private static readonly EventWaitHandle waitHandle = new ManualResetEvent(false);

        public Splash()
        {
            InitializeComponent();
        }

        public void ShowSplash()
        {
            ShowDialog();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            timer.Elapsed += new ElapsedEventHandler(timer_Tick);
            timer.Enabled = true;
            Activate();

            // Only assemblies loaded after the window has loaded are reported. Earlier loads raise
            // no event here.
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
        }

        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            AssemblyName name = args.LoadedAssembly.GetName();
            if (name.Version != empty)
            {
                text = string.Format("{0}, {1}", name.Name, name.Version);
                // This handler runs on whichever thread loaded the assembly, so the label update
                // is passed to the splash dispatcher.
                SplashProvider.Invoke(() => this.labelState.Content = text);
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Waits for at most 1 ms, so each tick returns quickly when the handle is not yet
            // signalled.
            if (waitHandle.WaitOne(1))
            {
                Close();
            }
        }
    }
}
