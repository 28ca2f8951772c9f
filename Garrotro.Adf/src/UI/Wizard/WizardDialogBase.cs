using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The window of a <see cref="Wizard"/>: shows its pages one at a time with a header for
	/// interior pages, the Back/Next/Finish/Cancel buttons, and a progress bar while the wizard's
	/// job runs. Finish runs the job (through a <see cref="ProgressWizardPage"/> when one follows)
	/// and then shows the <see cref="CompleteWizardPage"/> with the result.
	/// </summary>
	public class WizardDialogBase : Form {
		private Wizard wizard;
		private int current = -1;
		private bool executing;
		private bool shutdown;
		private Panel header;
		private Label labelTitle;
		private Label labelDescription;
		private Panel pageHost;
		private Panel progressPanel;
		private Label labelProgress;
		private ProgressBar progressBar;
		private WizardButton buttonBack;
		private WizardButton buttonNext;
		private WizardButton buttonFinish;
		private WizardButton buttonCancel;

		protected WizardDialogBase(Wizard wizard) {
			this.wizard = wizard;
			InitializeComponent();
			if (wizard.Title != null)
				Text = wizard.Title;
		}

		private void InitializeComponent() {
			header = new Panel();
			labelTitle = new Label();
			labelDescription = new Label();
			pageHost = new Panel();
			progressPanel = new Panel();
			labelProgress = new Label();
			progressBar = new ProgressBar();
			Panel buttons = new Panel();
			buttonBack = CreateButton(WizardAction.Back, 171);
			buttonNext = CreateButton(WizardAction.Next, 249);
			buttonFinish = CreateButton(WizardAction.Finish, 335);
			buttonCancel = CreateButton(WizardAction.Cancel, 413);
			SuspendLayout();

			labelTitle.Font = new Font(Font, FontStyle.Bold);
			labelTitle.Location = new Point(16, 8);
			labelTitle.Size = new Size(468, 18);
			labelDescription.Location = new Point(32, 28);
			labelDescription.Size = new Size(452, 28);
			header.BackColor = SystemColors.Window;
			header.Dock = DockStyle.Top;
			header.Height = 60;
			header.Controls.Add(labelTitle);
			header.Controls.Add(labelDescription);
			header.Paint += new PaintEventHandler(Header_Paint);

			pageHost.Dock = DockStyle.Fill;

			labelProgress.Location = new Point(12, 4);
			labelProgress.Size = new Size(476, 16);
			progressBar.Location = new Point(12, 22);
			progressBar.Size = new Size(476, 16);
			progressPanel.Dock = DockStyle.Bottom;
			progressPanel.Height = 44;
			progressPanel.Visible = false;
			progressPanel.Controls.Add(labelProgress);
			progressPanel.Controls.Add(progressBar);

			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 46;
			buttonBack.Name = "button2";
			buttons.Paint += new PaintEventHandler(Buttons_Paint);
			buttonFinish.Visible = wizard.Style == WizardStyle.FourButtons;
			if (!buttonFinish.Visible) {
				buttonBack.Left += 86;
				buttonNext.Left += 86;
			}

			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(500, 380);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Controls.Add(pageHost);
			Controls.Add(progressPanel);
			Controls.Add(buttons);
			Controls.Add(header);
			// The buttons lie on the form itself, over their band, so that pages can reach them by name (Back is
			// "button2").
			foreach (WizardButton button in new WizardButton[] { buttonBack, buttonNext, buttonFinish, buttonCancel }) {
				button.Top += ClientSize.Height - buttons.Height;
				button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				Controls.Add(button);
				button.BringToFront();
			}
			ResumeLayout(false);
		}

		private WizardButton CreateButton(WizardAction action, int left) {
			WizardButton button = new WizardButton();
			button.Action = action;
			button.Location = new Point(left, 12);
			button.Size = new Size(75, 23);
			button.Click += new EventHandler(Button_Click);
			return button;
		}

		public Wizard Wizard {
			get { return wizard; }
		}

		/// <summary>
		/// The page shown now, or null before the first one.
		/// </summary>
		public WizardPage CurrentPage {
			get { return current >= 0 ? wizard.Pages[current].Page : null; }
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			Application.Idle += new EventHandler(Application_Idle);
			if (wizard.Pages.Count > 0)
				ShowPage(0, WizardAction.None);
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (executing && !shutdown) {
				e.Cancel = true;
				return;
			}
			if (wizard.Status == WizardStatus.NotComplete)
				wizard.SetStatus(WizardStatus.Cancel);
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e) {
			Application.Idle -= new EventHandler(Application_Idle);
			base.OnFormClosed(e);
		}

		private void Application_Idle(object sender, EventArgs e) {
			UpdateButtons();
		}

		private void Button_Click(object sender, EventArgs e) {
			PerformAction(((WizardButton)sender).Action);
		}

		/// <summary>
		/// Moves on as if Next was pressed.
		/// </summary>
		public void NavigateNext() {
			if (current + 1 < wizard.Pages.Count)
				PerformAction(WizardAction.Next);
		}

		/// <summary>
		/// Closes the wizard at once, without running its job or showing a completion page.
		/// </summary>
		public void CloseSilent() {
			wizard.SetStatus(WizardStatus.Cancel);
			DialogResult = DialogResult.Cancel;
			if (!Modal)
				Close();
		}

		/// <summary>
		/// Closes the wizard while its job is running; the job's own window takes over.
		/// </summary>
		public void Shutdown() {
			shutdown = true;
			DialogResult = DialogResult.OK;
			if (!Modal)
				Close();
		}

		public void InitializeProgress(string text, int minimum, int maximum) {
			labelProgress.Text = text;
			progressBar.Style = wizard.ProgressStyle == ProgressStyle.Infinite ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
			progressBar.Minimum = minimum;
			progressBar.Maximum = Math.Max(minimum, maximum);
			progressBar.Value = minimum;
			progressPanel.Visible = true;
			progressPanel.Refresh();
		}

		public void SetProgress(string text, int value) {
			labelProgress.Text = text;
			progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
			progressPanel.Refresh();
		}

		private void PerformAction(WizardAction action) {
			if (executing)
				return;
			CancelActionEventArgs before = new CancelActionEventArgs(action, false);
			wizard.InvokeBeforeButtonClick(before);
			if (before.Cancel)
				return;
			switch (action) {
				case WizardAction.Next:
					if (Leave(action))
						ShowPage(Step(1), action);
					break;
				case WizardAction.Back:
					if (Leave(action))
						ShowPage(Step(-1), action);
					break;
				case WizardAction.Finish:
					if (Leave(action))
						Finish();
					break;
				case WizardAction.Cancel:
					if (Leave(action))
						Cancel();
					break;
				case WizardAction.Close:
					DialogResult = wizard.Status == WizardStatus.Success ? DialogResult.OK : DialogResult.Cancel;
					Close();
					break;
			}
			wizard.InvokeAfterButtonClick(new ActionEventArgs(action));
		}

		/// <summary>
		/// Lets the current page refuse the action (validation) and then apply its input.
		/// </summary>
		private bool Leave(WizardAction action) {
			WizardPage page = CurrentPage;
			if (page == null)
				return true;
			CancelActionEventArgs e = new CancelActionEventArgs(action, false);
			page.InvokeOnDeactivating(e);
			if (e.Cancel)
				return false;
			page.InvokeOnDeactivate(new ActionEventArgs(action));
			return true;
		}

		/// <summary>
		/// The index of the next page shown in that direction, passing pages whose condition fails.
		/// </summary>
		private int Step(int direction) {
			int index = current + direction;
			while (index >= 0 && index < wizard.Pages.Count && !wizard.Pages[index].IsShown)
				index += direction;
			return index;
		}

		private void ShowPage(int index, WizardAction action) {
			if (index < 0 || index >= wizard.Pages.Count)
				return;
			WizardPageDescriptor descriptor = wizard.Pages[index];
			WizardPage old = CurrentPage;
			WizardPage page = descriptor.Page;
			current = index;
			header.Visible = !(page is WelcomeWizardPage || page is CompleteWizardPage);
			labelTitle.Text = descriptor.Title;
			labelDescription.Text = descriptor.Description;
			pageHost.Padding = descriptor.Margin == PageMargin.Inner ? new Padding(12, 8, 12, 8) : Padding.Empty;
			if (page.Parent != pageHost) {
				page.Dock = DockStyle.Fill;
				pageHost.Controls.Add(page);
			}
			page.InvokeOnActivate(new ActionEventArgs(action));
			page.Visible = true;
			page.BringToFront();
			if (old != null && old != page)
				old.Visible = false;
			UpdateButtons();
		}

		private void Finish() {
			int next = current + 1;
			if (next < wizard.Pages.Count && typeof(ProgressWizardPage).IsAssignableFrom(wizard.Pages[next].PageType))
				ShowPage(next, WizardAction.Finish);
			else
				Execute(WizardAction.Finish);
		}

		/// <summary>
		/// Runs the wizard's job with the buttons locked, then shows how it ended.
		/// </summary>
		internal void Execute(WizardAction action) {
			executing = true;
			UpdateButtons();
			try {
				wizard.Execute();
			}
			finally {
				executing = false;
				progressPanel.Visible = false;
			}
			if (shutdown || IsDisposed)
				return;
			int index = IndexOfCompletePage();
			if (index >= 0) {
				ShowPage(index, action);
			}
			else {
				DialogResult = wizard.Status == WizardStatus.Success ? DialogResult.OK : DialogResult.Abort;
				Close();
			}
		}

		private void Cancel() {
			wizard.SetStatus(WizardStatus.Cancel);
			int index = IndexOfCompletePage();
			if (index >= 0 && index != current && wizard.GetCompleteEntry() != null) {
				ShowPage(index, WizardAction.Cancel);
			}
			else {
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		private int IndexOfCompletePage() {
			for (int i = Math.Max(0, current); i < wizard.Pages.Count; i++) {
				if (typeof(CompleteWizardPage).IsAssignableFrom(wizard.Pages[i].PageType))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Enables the buttons the current page allows; with three buttons, Next turns into Finish
		/// on the last step, the step that no later page but a progress or completion page follows
		/// (whatever their conditions say now: the current page's input may turn them true as it is left).
		/// </summary>
		private void UpdateButtons() {
			WizardPage page = CurrentPage;
			if (page == null || executing || IsDisposed) {
				buttonBack.Enabled = buttonNext.Enabled = buttonFinish.Enabled = buttonCancel.Enabled = false;
				return;
			}
			WizardAction allowed = page.AllowedActions;
			bool complete = page is CompleteWizardPage;
			bool progress = page is ProgressWizardPage;
			bool lastStep = true;
			for (int i = current + 1; i < wizard.Pages.Count; i++) {
				Type type = wizard.Pages[i].PageType;
				if (!typeof(CompleteWizardPage).IsAssignableFrom(type) && !typeof(ProgressWizardPage).IsAssignableFrom(type)) {
					lastStep = false;
					break;
				}
			}
			bool step = !complete && !progress;
			buttonBack.Enabled = step && current > 0 && (allowed & WizardAction.Back) != 0;
			if (wizard.Style == WizardStyle.FourButtons) {
				buttonNext.Enabled = step && !lastStep && (allowed & WizardAction.Next) != 0;
				buttonFinish.Enabled = step && !(page is WelcomeWizardPage) && (allowed & WizardAction.Finish) != 0;
			}
			else {
				buttonNext.Action = lastStep ? WizardAction.Finish : WizardAction.Next;
				buttonNext.Enabled = step && (allowed & buttonNext.Action) != 0;
			}
			buttonCancel.Action = complete ? WizardAction.Close : WizardAction.Cancel;
			buttonCancel.Enabled = complete || (!progress && (allowed & WizardAction.Cancel) != 0);
		}

		private void Header_Paint(object sender, PaintEventArgs e) {
			Control control = (Control)sender;
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, control.Height - 1, control.Width, control.Height - 1);
		}

		private void Buttons_Paint(object sender, PaintEventArgs e) {
			Control control = (Control)sender;
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, control.Width, 0);
		}
	}
}
