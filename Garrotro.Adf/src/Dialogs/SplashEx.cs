/*
 * Shows a splash window on its own UI thread, built on LayeredWindow, and closes it from another
 * thread. Start hands the image to OnStart, which creates the one shared Instance and runs a
 * message loop for it until Stop closes the window. While the window runs, every assembly loaded
 * into the AppDomain updates the name shown on screen. A 40 ms timer redraws a copy of the image
 * with that name and the version text, then pushes the copy to the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.Dialogs
{
    public class SplashEx : LayeredWindow
    {
        #region Instance

        /// <summary>
        /// Shared between the caller's thread and the splash thread. It is set only while OnStart's
        /// message loop runs and reset to null when that loop ends.
        /// </summary>
        private static SplashEx Instance;

        #endregion

        #region Variables

        /// <summary>
        /// Lets OnFormClosing tell a Stop request apart from a user close, since both report
        /// CloseReason.UserClosing.
        /// </summary>
        private bool _forceClosing;

        /// <summary>
        /// Stays empty until the first assembly load event, so early frames show only the loading
        /// prefix.
        /// </summary>
        private string _assemblyName = string.Empty;

        /// <summary>
        /// Released in Dispose.
        /// </summary>
        private PrivateFontCollection _fontCollection = new PrivateFontCollection();
        #endregion

        #region Constructors

        public SplashEx()
        {
            byte[] fontData = global::Garrotro.Adf.Properties.Resources.MyriadPro_Regular;
            IntPtr fontPtr = Marshal.AllocHGlobal(fontData.Length);
            if (fontPtr != IntPtr.Zero)
            {
                try
                {
                    Marshal.Copy(fontData, 0, fontPtr, fontData.Length);
                }
                finally
                {
                    Marshal.FreeHGlobal(fontPtr);
                }
            }
            // Creates the timer already enabled, so ticks begin as soon as the message loop runs.
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the splash screen on a new thread.
        /// </summary>
        /// <param name="bitmap">The image to show, or null for the default one.</param>
        /// <returns>The thread running the splash screen.</returns>
        public static Thread Start(Image bitmap)
        {
            // The image goes through Thread.Start(object) and reaches OnStart as its parameter.
            Thread thread = new Thread(OnStart);
            thread.Start(bitmap);
            return thread;
        }

        /// <summary>
        /// Runs on whichever thread loads the assembly, not on the splash thread. The timer picks
        /// up the stored text on its next tick.
        /// </summary>
        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            AssemblyName name = args.LoadedAssembly.GetName();
            _assemblyName = string.Format("{0}, {1}", name.Name, name.Version);
        }

        static void OnStart(object parameter)
        {
            // Only one splash can run at a time, so a second Start fails on its own thread while
            // the first is active.
            if (Instance != null)
            {
                throw new InvalidOperationException();
            }

            Thread.CurrentThread.CurrentUICulture = Common.GetUICulture();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Instance = new SplashEx();
            if (parameter != null)
            {
                Instance.TransparentImage = (Image)parameter;
            }

            AppDomain.CurrentDomain.AssemblyLoad += Instance.CurrentDomain_AssemblyLoad;
            try
            {
                // Blocks this thread until the window closes.
                Application.Run(Instance);
            }
            finally
            {
                // Unhooking the event and clearing Instance let a later Start run again and stop
                // load events reaching a closed form.
                AppDomain.CurrentDomain.AssemblyLoad -= Instance.CurrentDomain_AssemblyLoad;
                Instance = null;
            }
        }

        #endregion

        #region LayeredWindow Members

        /// <summary>
        /// Closes the running splash screen.
        /// </summary>
        public static void Stop()
        {
            // When no splash is running, this does nothing.
            if (Instance != null)
            {
                Instance._forceClosing = true;
                // Close must run on the splash thread, so it is marshalled there with Invoke. The
                // flag is set first, so OnFormClosing lets this close through.
                Instance.Invoke(new System.Action(Instance.Close));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Any user close is cancelled unless Stop set the flag.
            if (e.CloseReason == CloseReason.UserClosing && !_forceClosing)
            {
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // StartPosition is Manual, so the window is centred here instead.
            FrameWindowBase.SetPositionToCenter(this);
            this.Activate();

            base.OnLoad(e);
        }
        #endregion

        #region IDispose Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            if (disposing && _fontCollection != null)
            {
                _fontCollection.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Timer

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.TransparentImage != null)
            {
                // Drawing on a fresh copy keeps text from piling up on TransparentImage from one
                // tick to the next.
                using (Bitmap bitmap = new Bitmap(this.TransparentImage))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.CompositingQuality = CompositingQuality.HighQuality;
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.PixelOffsetMode = PixelOffsetMode.Default;
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.TextRenderingHint = TextRenderingHint.AntiAlias; 

                        using (var brush = new SolidBrush(Color.FromArgb(77, 77, 77)))
                        {
                            using (var loadingFont = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.Pixel))
                            {
                                graphics.DrawString(Properties.Resources.SplashLoading + ": " + _assemblyName, loadingFont, brush,
                                    new PointF(78, 138));
                                // Drawing the same string again half a pixel to the right widens
                                // each stroke.
                                graphics.DrawString(Properties.Resources.SplashLoading + ": " + _assemblyName, loadingFont, brush,
                                    new PointF(78.5f, 138));
                            }
                        }

                        graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                        StringFormat format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
                        using (var brush = new SolidBrush(Color.FromArgb(33, 51, 103)))
                        {
                            using (var versionFont = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Pixel))
                            {
                                string version = "ProjectMate v." + App.Version.ToString();
                                SizeF size1 = graphics.MeasureString(version, versionFont, new PointF(0, 0), format);
                                // Right-aligns the text at x = 505. For example, a measured width
                                // of 120 puts its left edge at 385.
                                graphics.DrawString(version, versionFont, brush, new PointF(505 - size1.Width, 250), format);
                                graphics.DrawString(version, versionFont, brush, new PointF(505 - size1.Width + 0.5f, 250), format);
                                string legal = "Garrotro Business Technologies 2001-2013. All rights reserved";
                                SizeF size2 = graphics.MeasureString(legal, versionFont, new PointF(0, 0), format);
                                // Places the legal line one font height plus 2 pixels below the
                                // version line.
                                graphics.DrawString(legal, versionFont, brush, new PointF(505 - size2.Width, 250 + versionFont.Height + 2), format);
                                graphics.DrawString(legal, versionFont, brush, new PointF(505 - size2.Width + 0.5f, 250 + versionFont.Height + 2), format);
                            }
                        }
                    }

                    // Shows the finished frame in the layered window. The copy is disposed
                    // afterwards.
                    this.SelectBitmap(bitmap);
                }
            }
        }
        #endregion

        #region Initialize Component

        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Owns the timer, so disposing it in Dispose also stops the ticks.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The 40 ms interval gives at most 25 redraws a second. TransparentImage starts as the
        /// resource image and is replaced in OnStart only when Start was given a non-null image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashEx));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 40;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SplashEx
            // 
            this.ClientSize = new System.Drawing.Size(537, 301);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Splash";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TransparentImage = ((System.Drawing.Image)(resources.GetObject("$this.TransparentImage")));
            this.ResumeLayout(false);

        }
        #endregion
    }
}
