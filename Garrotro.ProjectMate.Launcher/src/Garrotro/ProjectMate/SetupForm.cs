using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate
{
	/// <summary>
	/// Shows the progress of one component's download, polling the shared DownloadProgressInfo
	/// that the unpacking thread fills, and closes itself when the download is completed.
	/// </summary>
	internal class SetupForm : Form
	{
		DownloadProgressInfo progressInfo;
		Label componentLabel = new Label();
		ProgressBar overalProgress = new ProgressBar();
		Label partLabel = new Label();
		ProgressBar partProgress = new ProgressBar();
		Timer timer = new Timer();

		public SetupForm(DownloadProgressInfo progressInfo, Version version)
		{
			this.progressInfo = progressInfo;

			this.Text = string.Format("Установка версии {0}", version);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(400, 130);

			this.componentLabel.SetBounds(12, 10, 376, 20);
			this.overalProgress.SetBounds(12, 32, 376, 20);
			this.partLabel.SetBounds(12, 66, 376, 20);
			this.partProgress.SetBounds(12, 88, 376, 20);
			this.Controls.AddRange(new Control[] { this.componentLabel, this.overalProgress, this.partLabel, this.partProgress });

			this.timer.Interval = 100;
			this.timer.Tick += new EventHandler(this.timer_Tick);
			this.timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (this.progressInfo.isCompleted)
			{
				this.timer.Stop();
				this.Close();
				return;
			}

			this.componentLabel.Text = this.progressInfo.componentName;
			this.partLabel.Text = this.progressInfo.partName;
			SetProgress(this.overalProgress, this.progressInfo.overalValue, this.progressInfo.overalMaximum);
			SetProgress(this.partProgress, this.progressInfo.partValue, this.progressInfo.partMaximum);
		}

		// The sizes come from the server and the zip entries and may be unknown (-1).
		private static void SetProgress(ProgressBar bar, int value, int maximum)
		{
			bar.Maximum = Math.Max(maximum, 1);
			bar.Value = Math.Max(0, Math.Min(value, bar.Maximum));
		}
	}
}
