using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
    /// <summary>
	/// Aplication window with fading effect.
	/// </summary>
	public class FadingWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// The window counts as idle after one minute without user input.
        /// </summary>
        private static readonly TimeSpan inputDelay = new TimeSpan(0, 0, 1, 0);
		private System.ComponentModel.IContainer components;
		private int animatorId = -1;
		private FadingWindowState previousState;
		private System.Windows.Forms.Timer timer1;
		private FadingWindowState state;

        /// <summary>
        /// Initializes a new instance of the <see cref="FadingWindow"/> class.
        /// </summary>
		public FadingWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the resources used by the Form.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		/// <seealso cref="Dispose"/>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes and configures the window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(292, 194);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "FadingWindow";
			this.Text = "FadingWindow";

		}

		/// <summary>
		/// Raises <see cref="Form.Activated"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnActivated(EventArgs e)
		{
			// Activating always brings the window to full opacity, and deactivating always heads
			// it to half transparency.
			State = FadingWindowState.Normal;
			base.OnActivated(e);
		}

		/// <summary>
		/// Raises <see cref="Form.Deactivate"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnDeactivate(EventArgs e)
		{
			State = FadingWindowState.Transparent;
			base.OnDeactivate (e);
		}

		/// <summary>
		/// Gets or sets current window's state.
		/// </summary>
		public FadingWindowState State
		{
			get { return state; }
			set
			{
				if (state != value)
				{
					// The old state is kept so OnStateChanged can choose the animation for this
					// particular transition.
					previousState = state;
					state = value;
					OnStateChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Sets window's opacity.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void SetWindowOpacity(object sender, AnimateEventArgs e)
		{
			// Each animation step repaints at once so the fade is visible while it runs.
			Opacity = e.Value;
			Update ();
		}

		/// <summary>
		/// Called when the window's state has changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnStateChanged(EventArgs e)
		{
			// Any running fade is cancelled first so two animations never drive Opacity at once.
			Animator.Remove(animatorId);
			switch (previousState)
			{
				case FadingWindowState.Hidden:
					if (state == FadingWindowState.Normal)
					{
						animatorId =
							Animator.Animate(500, Opacity,
							                 1, new AnimateEventHandler(SetWindowOpacity));
					}
					else if (state == FadingWindowState.Transparent)
					{
						animatorId =
							Animator.Animate(500, Opacity,
							                 0.5, new AnimateEventHandler(SetWindowOpacity));
					}
					break;

				// Leaving Normal waits before fading: 10 s to hide, 5 s to reach half opacity.
				// Every fade lasts 500.
				case FadingWindowState.Normal:
					if (state == FadingWindowState.Hidden)
					{
						animatorId =
							Animator.Animate(DateTime.Now.AddSeconds(10), 500,
							                 1, 0, new AnimateEventHandler(SetWindowOpacity));
					}
					else if (state == FadingWindowState.Transparent)
					{
						animatorId =
							Animator.Animate(DateTime.Now.AddSeconds(5), 500,
							                 1, 0.5, new AnimateEventHandler(SetWindowOpacity));
					}
					break;

				case FadingWindowState.Transparent:
					if (state == FadingWindowState.Normal)
					{
						animatorId =
							Animator.Animate(500, Opacity,
							                 1, new AnimateEventHandler(SetWindowOpacity));
					}
					else if (state == FadingWindowState.Hidden)
					{
						animatorId =
							Animator.Animate(DateTime.Now.AddSeconds(10), 500,
							                 Opacity, 0, new AnimateEventHandler(SetWindowOpacity));
					}
					break;
			}
		}

		/// <summary>
		/// Handles <see cref="System.Windows.Forms.Timer.Tick"/> event.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// After a minute of no input, a hidden window comes back half transparent. Once input
			// resumes, a transparent window hides only after its fade has reached exactly 0.5.
			if (Garrotro.Adf.Common.GetLastInputInfo() > inputDelay)
			{
				if (State == FadingWindowState.Hidden)
				{
					State = FadingWindowState.Transparent;
				}
			}
			else if (State == FadingWindowState.Transparent && Opacity == 0.5)
			{
				State = FadingWindowState.Hidden;
			}

			// Derived windows get a once-a-second hook after the fade check.
			OnTick(e);
		}

		/// <summary>
		/// Called on each tick of the window's timer.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnTick(EventArgs e)
		{
		}

	}
}
