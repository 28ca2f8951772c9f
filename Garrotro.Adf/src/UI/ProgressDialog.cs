using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Runs the synchronization of the cached lookup lists in the background and shows its
	/// progress; the list names the jobs and, when one fails, why. Cancel stops the jobs not yet
	/// run.
	/// </summary>
	public class ProgressDialog : ModalDialog
	{
		private ListBox listJobs;
		private ProgressBar progressBar;
		private Button buttonCancel;
		private Timer timer;
		private SynchronizationQueue queue;
		private volatile bool completed;

		private ProgressDialog(SynchronizationQueue queue)
		{
			this.queue = queue;
			listJobs = new ListBox();
			progressBar = new ProgressBar();
			buttonCancel = new Button();
			timer = new Timer();
			SuspendLayout();

			listJobs.Location = new Point(12, 12);
			listJobs.Size = new Size(376, 160);
			listJobs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listJobs.IntegralHeight = false;
			foreach (SynchronizationQueue.SynchronizationEntry entry in queue)
			{
				listJobs.Items.Add(entry);
			}

			progressBar.Location = new Point(12, 180);
			progressBar.Size = new Size(376, 18);
			progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(313, 206);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);

			timer.Interval = 200;
			timer.Tick += new EventHandler(timer_Tick);

			Text = Application.ProductName;
			ClientSize = new Size(400, 241);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			CancelButton = buttonCancel;
			Controls.Add(listJobs);
			Controls.Add(progressBar);
			Controls.Add(buttonCancel);
			ResumeLayout(false);
		}

		/// <summary>
		/// Synchronizes the lookup lists that are in use, showing the progress.
		/// </summary>
		public static void Synchronize()
		{
			try
			{
				SynchronizationQueue queue = new SynchronizationQueue();
				App.ComboDataSources.RaisePreSynchronize(queue);
				using (ProgressDialog dialog = new ProgressDialog(queue))
				{
					dialog.ShowDialog(App.Context != null ? App.Context.MainForm : null);
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			timer.Start();
			queue.Start(new AsyncCallback(OnCompleted));
		}

		private void OnCompleted(IAsyncResult result)
		{
			completed = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			progressBar.Value = Math.Min(100, queue.Progress);
			listJobs.Refresh();
			if (completed)
			{
				timer.Stop();
				progressBar.Value = 100;
				if (queue.GetCount(JobStatus.Error) == 0)
				{
					DialogResult = DialogResult.OK;
				}
				else
				{
					// keep the failed jobs on the screen
					listJobs.Items.Clear();
					foreach (SynchronizationQueue.SynchronizationEntry entry in queue)
					{
						listJobs.Items.Add(entry);
					}
					buttonCancel.Text = "Close";
				}
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if (completed)
			{
				DialogResult = DialogResult.Cancel;
			}
			else
			{
				queue.Cancel();
				buttonCancel.Enabled = false;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// the jobs run on a pool thread; wait for them to stop before closing
			if (!completed)
			{
				queue.Cancel();
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
