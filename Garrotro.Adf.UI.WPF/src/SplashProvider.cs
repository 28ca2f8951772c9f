/*
 * Runs the splash screen on its own STA thread, which has a private dispatcher, so the window
 * stays responsive while the main application starts. ShowSplash creates that thread, queues
 * creation of the Splash window on it and then runs its message loop. The window's Loaded and
 * Closed events are forwarded to the main application's dispatcher. Invoke, BeginInvoke and
 * CloseSplash all depend on _dispatcher and splashWindow, which are only set once the splash
 * thread has begun running. They must not be called before that point.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Garrotro.Adf.UI.WPF
{
    public static class SplashProvider
    {
        private static Dispatcher _dispatcher;

        public delegate void SplashWindowStateChanged(Window splash);

        public static event SplashWindowStateChanged WindowLoaded;
        public static event SplashWindowStateChanged WindowClosed;

        private static Window splashWindow;

        public static void ShowSplash(Uri imageUri, string version)
        {
            Thread _windowThread = new Thread(delegate()
            {
                // Captures the new thread's dispatcher, which the helper methods later use to
                // reach the splash window.
                _dispatcher = Dispatcher.CurrentDispatcher;

                _dispatcher.BeginInvoke(new Action(() =>
                {
                    splashWindow = (Window)typeof(Splash).Assembly.CreateInstance(typeof(Splash).FullName);
                    splashWindow.DataContext = new SplashData(imageUri, version);
                    splashWindow.Loaded += (s, a) =>
                    {
                        SplashProvider.InvokeWindowLoaded(splashWindow);
                    };
                    splashWindow.Closed += (s, a) =>
                    {
                        // Closing the window stops Dispatcher.Run, which ends the splash thread.
                        _dispatcher.InvokeShutdown();
                        SplashProvider.InvokeWindowClosed(splashWindow);
                    };
                    splashWindow.ShowDialog();
                }));
                // Message loop
                Dispatcher.Run();
            });
            // Copies the caller's UI culture, so resources read on the splash thread use the same
            // language.
            _windowThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            // WPF windows require an STA thread.
            _windowThread.SetApartmentState(ApartmentState.STA);
            _windowThread.Start();
        }

        public static void InvokeWindowLoaded(Window splash)
        {
            // Queues each subscriber separately on the main application dispatcher, so they run
            // there rather than on the splash thread.
            if (WindowLoaded != null)
                foreach (SplashWindowStateChanged d in WindowLoaded.GetInvocationList())
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(d, splash);
        }
        public static void InvokeWindowClosed(Window splash)
        {
            if (WindowClosed != null)
                System.Windows.Application.Current.Dispatcher.BeginInvoke(WindowClosed, splash);
        }

        public static void BeginInvoke(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }

        public static void Invoke(Action action)
        {
            _dispatcher.Invoke(action);
        }

        public static void CloseSplash()
        {
            // Closes the window on its own thread, which also shuts down the splash dispatcher.
            Invoke(splashWindow.Close);
        }
    }
}
