/*
 * Shows a borderless window holding the given image on its own thread, with its own message loop,
 * until some thread calls Remove. Remove sets a static manual-reset event. A WinForms timer on the
 * splash thread polls that event and closes the form. While the window is loaded it listens for
 * assembly loads in the app domain and repaints a loading caption with each assembly's name and
 * version. Nothing in this class resets the event, so once it is set, a later Show closes on its
 * first tick.
 */
#region Using directives

using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using Garrotro.Adf.UI;
using d = Garrotro.Adf.Dialogs;
using p = Garrotro.Adf.Properties;

#endregion

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// Окно, показываемое перед стартом основного цикла приложения.
	/// </summary>
	public sealed class Splash : Form
	{
		#region Data


		private const int CS_DROPSHADOW = 0x00020000;

		private static readonly Version empty = new Version(0, 0, 0, 0);
		/// <summary>
		/// Shared by the splash thread and the caller of Remove, and stays signaled once set.
		/// </summary>
		private static readonly EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

		private delegate void RefreshDelegate();
		#endregion

		#region Methods

		private Splash(Image image)
		{
            InitializeComponent();

			BackgroundImage = image;
			// The window takes the image's size, so the background image fills it exactly.
			Size = image.Size;
			SetTopMost(false);
		}

		private void SetTopMost(bool value)
		{
			TopMost = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				AppDomain.CurrentDomain.AssemblyLoad -= CurrentDomain_AssemblyLoad;

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Splash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Splash";
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raises the window's Load event.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The designer code sets no Interval, so the Timer default applies to the polling.
			timer1.Enabled = true;
			FrameWindowBase.SetPositionToCenter(this);
			Activate();
			// Subscribed only here and removed in Dispose, so the caption updates only while the
			// form exists.
			AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
			base.OnLoad(e);
		}

		/// <summary>
		/// Запускает отдельную нить и в ней показывает окно
		/// до тех пор, пока основное приложение не будет
		/// загружено, далее закрывает его.
		/// </summary>
		public static void Show(Image image)
		{
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(ShowSplash);
            Thread t = new Thread(threadStart);
            // ShowSplash calls Application.Run on this new thread, so the splash keeps painting
            // while the starting thread is busy loading.
            t.Start(image);
		}

		public static void Remove()
		{
			waitHandle.Set();
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// Losing activation, for example when another window is clicked, signals the event
			// too, so the splash closes at the next tick.
			Remove();
		}

		private static void ShowSplash(object argument)
		{
			// The culture is set before the form is built, so resources such as Loading are read
			// for it.
			Thread.CurrentThread.CurrentUICulture = Common.GetUICulture();

			Application.Run(new Splash((Image)argument));
        }

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if (SystemParameters.DropShadowEnabled)
				{
                    cp.ClassStyle |= CS_DROPSHADOW;
				}
				return cp;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			string fileName = p.Resources.Loading + " " + text;
			e.Graphics.DrawString(fileName, Font, SystemBrushes.WindowText, 10, ClientSize.Height - 48);
			base.OnPaint(e);
		}

		private void CurrentDomain_AssemblyLoad(
			object sender, AssemblyLoadEventArgs args)
		{
			try
			{
				AssemblyName name = args.LoadedAssembly.GetName();
				if (name.Version != empty)
				{
					text = String.Format("{0}, {1}", name.Name, name.Version);

					// AssemblyLoad is raised on the loading thread, which is usually not the
					// splash thread. Invoke marshals Refresh there and blocks the loader until it
					// returns.
					if (InvokeRequired)
					{
						Invoke(new RefreshDelegate(Refresh));
					}
					else
					{
						Refresh();
					}
				}
			}
			catch (Exception exception)
			{
				// Non-critical errors are swallowed, so a failed repaint does not escape into the
				// code loading the assembly.
				if (Common.IsCriticalException(exception))
				{
					throw;
				}
			}
		}

		#endregion

        private string text = string.Empty;


        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// тикает таймер - проверка закрытия формы
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Waits only 1 ms so the UI thread barely stalls. Close ends the Application.Run loop
            // on the splash thread.
            if (waitHandle.WaitOne(1, false))
                Close();
        }

    }
}
