/*
 * A report preview window that takes the place of the main frame while it is open. Show copies the
 * frame's location and size, or its window state, titles itself from the adapter caption and the
 * selection name, shows itself and hides the frame. OnClosed reverses this: it copies the window
 * state, and in Normal state the bounds, back to the frame and shows the frame between
 * Common.BeginUpdate and EndUpdate. A CommandManager created in the constructor backs the
 * PrintPreviewToolBar on the form, and its Executed event is handled here. Dispose detaches the
 * handler and disposes the manager.
 */
using System;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI {
    /// <summary>
    /// Форма предварительного просмотра отчетов. Форма используется для просмотра и печати отчетов, размещенных на
    /// форме документа.
    /// </summary>
    public class ReportPreview : System.Windows.Forms.Form, IReportPreview {
		PrintAdapter printAdapter;
        CommandManager commandManager;
        PrintPreviewToolBar tb;
        /// <summary>
        /// Set only in Show and read in OnClosed without a null check, so the form is expected to
        /// be opened through Show before it closes.
        /// </summary>
        Form mainForm = null;

		/// <summary>
		/// Инициализирует экземпляр класса.
		/// </summary>
		public ReportPreview() {
            // Обязательный вызов для поддержки конструктора.
            InitializeComponent();

            // Создание компонента управления (без строки состояния, то есть без Notifier).
            commandManager = new CommandManager (this, App.ValidateRuntimeInfo ());
            tb = new PrintPreviewToolBar (commandManager);
            Controls.Add (tb);
            // Создание обработчиков событий.
            commandManager.Executed +=new CommandEventHandler(commandManager_Executed);
		}

        /// <summary>
        /// Managed parts are released only when disposing is true. The handler is detached before
        /// the manager is disposed, and the field is then cleared.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Удаление обработчиков.
                commandManager.Executed -=new CommandEventHandler(commandManager_Executed);
                // Удаление компонента управления.
                commandManager.Dispose();
                commandManager = null;
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportPreview));
            this.SuspendLayout();
            // 
            // ReportPreview
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(640, 482);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportPreview";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ReportPreview";
            this.ResumeLayout(false);
        }
        #endregion

        public void Show(FrameWindowBase mainForm, PrintAdapter pa) {
            using (new WaitCursor()) {
                this.printAdapter = pa;
                this.mainForm = mainForm;
                SystemParameters.Scale(this);
                Owner = mainForm.Owner;
                // A Normal frame passes on its location and size. Otherwise only the state is
                // copied; for example, a maximized frame gives a maximized preview.
                if (mainForm.WindowState == FormWindowState.Normal) {
                    this.Location = mainForm.Location;
                    this.Size = mainForm.Size;
                } else {
                    this.WindowState = mainForm.WindowState;
                }
                // For example, caption "Invoice" and selection "No. 12" give the title "Invoice -
                // No. 12".
                this.Text = pa.Caption + " - " + mainForm.PrimarySelection.Name;
                // Any exception from these four steps is caught and discarded, and the steps after
                // the failing one do not run.
                try {
                    base.Show();
                    mainForm.Hide();
                    tb.PageNumber = 0;
                    tb.PageCount = 0;
                } catch {
                }
            }
        }

        /// <summary>
        /// The state is copied first. Bounds are copied only in Normal state, so a maximized or
        /// minimized preview does not overwrite the frame's normal bounds.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            this.mainForm.WindowState = this.WindowState;
            if (this.WindowState == FormWindowState.Normal) {
                this.mainForm.Bounds = this.Bounds;
            }
            try {
                // EndUpdate runs in finally even if Show throws. Any exception from the whole
                // block is then swallowed.
                Common.BeginUpdate(this.mainForm);
                try {
                    this.mainForm.Show();
                } finally {
                    Common.EndUpdate(this.mainForm);
                }
            } catch {
            }
        }

        // Обработчик вывода на печать
        void commandManager_Executed(object sender, CommandEventArgs e) {
            // Every command of the preview group is marked handled, but only WindowClose acts
            // here.
            if (e.Command.CommandID.Guid == Commands.PrintPreviewGroup) {
                StandardCommandID id = (StandardCommandID) e.Command.CommandID.ID;
                if (id == StandardCommandID.WindowClose) { Close(); }
                e.Handled = true;
            } else if (e.Command.CommandID == Commands.PrintID) {
                // Print is marked handled without further action in this class.
                e.Handled = true;
            } else if (e.Command.CommandID == Commands.ExportID) {
                // The thread culture is saved, switched to invariant and restored in finally. It
                // is restored only if saving succeeded, because otherwise culture stays null.
                System.Globalization.CultureInfo culture = null;
                try {
                    culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                } catch (Exception ex) {
                    App.ShowError (ex);
                } finally {
                    if (culture != null) {
                        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                    }
                }
                e.Handled = true;
            }
        }

        #region IReportPreview Members

        /// <summary>
        /// The interface call forwards to the public Show.
        /// </summary>
        void IReportPreview.Show(FrameWindowBase mainForm, PrintAdapter pa) {
            Show(mainForm, pa);
        }

        #endregion
    }
}
