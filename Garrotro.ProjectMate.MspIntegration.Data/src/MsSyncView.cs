/*
 * Shows a modal progress window for a project import, synchronization or check-out: the caller
 * drives the bar and status text through the IProgressUpdate methods, then calls SetFinishValues
 * to show the result counts from MsSyncLogger. The window cannot be closed until CanClose is set
 * to true, which the Close button does; the system menu's Close item is grayed once the window
 * handle exists. For a check-out with no errors, a checked Open File box makes the Close button
 * also open the file at the saved path after closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    public partial class MsSyncView : Form, IProgressUpdate
    {
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);
        [DllImport("user32.dll")]
        static extern int EnableMenuItem(IntPtr hMenu, int idEnableItem, int enable);
        const int SC_CLOSE = 0xF060;
        const int MF_BYCOMMAND = 0x00000000;
        const int MF_GRAYED = 0x00000001;
        const int MF_ENABLED = 0x00000000;

        //[ファイルを開く]用のファイルパス
        private string _path;

        public MsSyncView()
        {
            InitializeComponent();
            string sText = string.Empty;

            // Any mode not listed here leaves the caption and title empty.
            switch (ProjectProvider.OperationMode)
            {
                case OperationMode.Import:
                    sText = Resources.ImportText;
                    break;
                case OperationMode.Synchronization:
                    sText = Resources.SynchronizationText;
                    break;
                case OperationMode.CheckOut:
                    sText = Resources.CheckOutText;
                    break;
            }

            this.labelCaption.Text = sText;
            this.Text = sText;
        }
        public MsSyncView(string text)
        {
            InitializeComponent();
            this.labelCaption.Text = text;
            this.Text = text;
        }

        public void SetProgress(string text, int value)
        {
            this.labelSync.Text = text;
            this.progressSync.Value = value;
        }

        public void InitializeProgress(string text, int value)
        {
            // Maximum is set before Minimum is reset to 0; the designer's starting Maximum is 50.
            this.progressSync.Maximum = value;
            this.labelSync.Text = text;
            this.progressSync.Minimum = 0;
        }

        public void SetStatusText(string text)
        {
            // Text is appended, not replaced, and the caret is then moved to the end and scrolled
            // to, so the newest line stays in view.
            this.textBoxSatus.Text += text;
            this.textBoxSatus.SelectionStart = this.textBoxSatus.Text.Length + 1;
            this.textBoxSatus.SelectionLength = 0;
            this.textBoxSatus.ScrollToCaret();
        }
        public void ResetProgress()
        {
            this.progressSync.Value = 0;
            // DoEvents lets the window repaint while long work runs on the same thread.
            System.Windows.Forms.Application.DoEvents();
        }
        public void SetFinishValues(string path)
        {
            //チェクアウトの場合で正常に終了した時のみ[ファイルを開く]チェックボックスを表示する。
            if (ProjectProvider.OperationMode == OperationMode.CheckOut && MsSyncLogger.Instance.ErrorCount == 0)
            {
                // Setting Checked to true raises CheckedChanged, which attaches the file-open
                // handler to the Close button.
                this.checkBoxOpenFile.Visible = true;
                this.checkBoxOpenFile.Checked = true;
            }
            
            //[ファイルを開く]用のファイルパスを保存
            _path = path;
            // Filling the bar marks the end, whatever value was last reported.
            this.progressSync.Value = this.progressSync.Maximum;
            int iErrorCount = MsSyncLogger.Instance.ErrorCount;
            int iWarningCount = MsSyncLogger.Instance.WarningCount;

            string resultText;
            if (iErrorCount == 0)
            {
                // The resource key is built from the mode name, for example "SuccessResult" +
                // Import gives "SuccessResultImport"; the success text gets the warning count as
                // {0}, the failure text the error count as {0} and the warning count as {1}.
                resultText = string.Format(Resources.ResourceManager.GetString("SuccessResult" + ProjectProvider.OperationMode.ToString()) , iWarningCount);
            }
            else
            {
                //「失敗」処理という細かい処理が区別できないので、エラーが1件でもあったらエラー扱いにしておく
                resultText = string.Format(Resources.ResourceManager.GetString("FailedResult" + ProjectProvider.OperationMode.ToString()), iErrorCount, iWarningCount);
            }
            //エラーもしくは警告が1件でもあったらログの詳細を見られるボタンを表示する。
            if (iWarningCount != 0 || iErrorCount != 0)
            {
                this.buttonDetails.Visible = true;
            }

            this.Refresh();

            this.labelSync.Text = Resources.Finish;
            this.textBoxSatus.Font = new Font(this.Font, FontStyle.Bold);

            this.buttonClose.Enabled = true;

            // This replaces all earlier status lines with the result text.
            this.textBoxSatus.Text = Environment.NewLine + resultText;

            this.textBoxSatus.SelectionStart = this.textBoxSatus.Text.Length + 1;
            this.textBoxSatus.SelectionLength = 0;
            this.textBoxSatus.ScrollToCaret();

        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The system menu only exists once there is a window handle, so the Close item is
            // grayed here, and again if the handle is ever recreated.
            this.DisableCloseButton();
        }

        private bool _canClose;
        [Browsable(false)]
        public bool CanClose
        {
            set
            {
                // Setting true also sets DialogResult to OK; setting false only blocks closing
                // again.
                _canClose = value;
                if (value)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Every close attempt, from any source, is cancelled until CanClose has been set to
            // true.
            e.Cancel = !_canClose;
            base.OnFormClosing(e);
        }
        private void DisableCloseButton()
        {
            // Without user32 (Mono) the Close item stays; OnFormClosing still refuses the close.
            try
            {
            IntPtr hMenu = GetSystemMenu(this.Handle, false);

            EnableMenuItem(hMenu, SC_CLOSE, (MF_BYCOMMAND | MF_GRAYED));
            }
            catch (EntryPointNotFoundException)
            {
            }
        }
        //ログの詳細表示
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // The details window receives all records held by the logger and is disposed as
                // soon as it closes.
                using (MsSyncLoggerWindow messageWindow = new MsSyncLoggerWindow(MsSyncLogger.Instance.Records))
                {
                    messageWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Garrotro.Adf.App.ShowError(ex);
            }
        }
        //閉じるボタン
        private void button1_Click(object sender, EventArgs e)
        {
            // CanClose must be set first, or OnFormClosing would cancel the Close call.
            this.CanClose = true;
            this.Close();
        }
        //プロジェクトファイルを開く
        private void buttonClose_FileOpen(object sender, EventArgs e)
        {
            try
            {
                //指定されたパスのファイルの内容を開く
                Garrotro.Adf.Shell.Execute(_path);
            }
            catch (Exception ex)
            {
                Garrotro.Adf.App.ShowError(ex);
            }
        }
        /// <summary>
        /// A handler is attached or detached on each change, so the Close button never holds more
        /// than one file-open handler.
        /// </summary>
        private void checkBoxOpenFile_CheckedChanged(object sender, EventArgs e)
        {
            //チェックボックスのチェック具合によってボタンのイベント追加・削除を行う
            if (this.checkBoxOpenFile.Checked)
            {
                //チェックボックスが有効なら「ファイルを開く」ディレゲートイベントを追加
                this.buttonClose.Click += new EventHandler(buttonClose_FileOpen);
            }
            else
            {
                //チェックボックスが無効なら「ファイルを開く」ディレゲートイベントを削除
                this.buttonClose.Click -= new EventHandler(buttonClose_FileOpen);
            }
        }
    }
}
