/*
 * A report preview window built on a report viewer control running in local mode. Show copies the
 * main frame's position or window state, shows itself, hides the frame and then calls
 * RefreshReport. RefreshReport sets the report path, has the print adapter retrieve data for the
 * frame's primary selection, binds every table by name, renders the report and then swaps in a
 * trimmed context menu from the toolbar. Toolbar commands arrive through the CommandManager's
 * Executed event and move between pages, change zoom, close the window or print through
 * WRHostWindow.Print; the viewer's own Print event uses that same call and cancels the built-in
 * print. On close, the window state and bounds go back to the frame and it is shown again.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI {
    /// <summary>Форма предварительного просмотра отчетов при помощи Microsoft Reporting Services.</summary>
    public class ReportPreviewMicrosoft : Form, IReportPreview {
        PrintAdapter printAdapter;
        CommandManager commandManager;
        PrintPreviewToolBar tb;
        FrameWindowBase mainForm;
        /// <summary>Обязательная переменная конструктора.</summary>
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent. TotalPages checks it for null, but the other members use
        /// it without a check.
        /// </summary>
        AdvanceReportViewer previewControl;

        /// <summary>
        /// Инициализирует экземпляр класса.
		/// </summary>
		public ReportPreviewMicrosoft() {
            // Обязательный вызов для поддержки конструктора.
            InitializeComponent();

            // Создание компонента управления (без строки состояния, то есть без Notifier).
            commandManager = new CommandManager(this, App.ValidateRuntimeInfo());
            // The toolbar supplies the context menu that RefreshReport builds.
            tb = new PrintPreviewToolBar(commandManager);
            // Создание обработчиков событий.
            commandManager.Executed += new CommandEventHandler(commandManager_Executed);
        }

        /// <summary>Обновляет отчет.</summary>
        void RefreshReport() {
            // In local mode the viewer renders from a report definition file and from data sources
            // added in this process, rather than from a report server.
            previewControl.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
            previewControl.LocalReport.ReportPath = Resolver.UriToTempFile(printAdapter.ReportSource);
            DataSet data = printAdapter.DataSet;
            // RetrieveData receives the adapter's DataSet and the frame's primary selection. The
            // tables this DataSet holds afterwards are the ones bound below.
            printAdapter.RetrieveData(data, mainForm.PrimarySelection);
            previewControl.LocalReport.DisplayName = mainForm.PrimarySelection.Name;
            // Cleared first so that a repeated refresh does not keep earlier data sources.
            previewControl.LocalReport.DataSources.Clear();
            for (int i = 0; i < data.Tables.Count; i++) {
                // Each table is registered under its TableName. The names must match the dataset
                // names in the report definition, or the report cannot find its data.
                Microsoft.Reporting.WinForms.ReportDataSource source = new Microsoft.Reporting.WinForms.ReportDataSource(data.Tables[i].TableName, data.Tables[i]);
                previewControl.LocalReport.DataSources.Add(source);
            }
            // Перенести контекстное меню
            previewControl.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(previewControl_RenderingComplete);
            previewControl.RefreshReport();
            previewControl.ContextMenuStrip = tb.CreateContextMenuStrip();
            // Index 2 is removed before index 1 so that index 1 still points at the original
            // second item. For items A, B, C and D this leaves A and D. Fewer than three items
            // throws, which Show catches and reports.
            previewControl.ContextMenuStrip.Items.RemoveAt(2);
            previewControl.ContextMenuStrip.Items.RemoveAt(1);
        }

        /// <summary>
        /// Sets print layout and page-width zoom after the first render. Unsubscribing in finally
        /// stops later RenderingComplete events from resetting the display mode and zoom, even when
        /// setting them failed.
        /// </summary>
        void previewControl_RenderingComplete(object sender, Microsoft.Reporting.WinForms.RenderingCompleteEventArgs e) {
            try {
                previewControl.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
                // Устанавливаем масштаб по ширине страницы.
                previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.PageWidth;
            } catch (Exception ex) {
                App.ShowError(ex);
            } finally {
                previewControl.RenderingComplete -= new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(previewControl_RenderingComplete);
            }
        }

        /// <summary>
        /// The whole sequence sits in one try, so any failure is shown through App.ShowError.
        /// RefreshReport runs after the frame is hidden, so a failure there leaves the preview open
        /// and the frame hidden.
        /// </summary>
        public new void Show(FrameWindowBase  mainForm, PrintAdapter pa) {
            try {
                using (new WaitCursor()) {
                    this.printAdapter = pa;
                    this.mainForm = mainForm;
                    SystemParameters.Scale(this);
                    Owner = mainForm.Owner;
                    if (mainForm.WindowState == FormWindowState.Normal) {
                        this.Location = mainForm.Location;
                        this.Size = mainForm.Size;
                    } else {
                        this.WindowState = mainForm.WindowState;
                    }
                    this.Text = pa.Caption + " - " + mainForm.PrimarySelection.Name;
                    base.Show();
                    mainForm.Hide();
                    RefreshReport();
                }
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        protected override void OnClosed(EventArgs e) {
            // Same hand-back as in ReportPreview: the state first, then the bounds only in Normal
            // state. Here, errors are shown rather than discarded.
            this.mainForm.WindowState = this.WindowState;
            if (this.WindowState == FormWindowState.Normal) {
                this.mainForm.Bounds = this.Bounds;
            }
            try {
                Common.BeginUpdate(this.mainForm);
                try {
                    this.mainForm.Show();
                } finally {
                    Common.EndUpdate(this.mainForm);
                }
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Looks up a non-public instance TotalPages property on the control's runtime type by
        /// reflection. If found, its value is used; otherwise the count comes from
        /// LocalReport.GetTotalPages(). The result is 0 when there is no control.
        /// </summary>
        int TotalPages {
            get {
                if ( previewControl != null) {
                    System.Reflection.PropertyInfo propTotalPages = this.previewControl.GetType().GetProperty("TotalPages", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                    if (propTotalPages != null) {
                        return (int)propTotalPages.GetValue(this.previewControl, new Object[] { });
                    } else {
                        return this.previewControl.LocalReport.GetTotalPages();
                    }
                }
                return 0;
            }
        }

        // Обработчик вывода на печать
        void commandManager_Executed(object sender, CommandEventArgs e) {
            try {
                if (e.Command.CommandID.Guid == Commands.PrintPreviewGroup) {
                    // Read once, before the switch, for every command in the group.
                    int total = TotalPages;
                    switch ((StandardCommandID)e.Command.CommandID.ID) {
                        case StandardCommandID.ReportFirstPage:
                            previewControl.CurrentPage = 1;
                            break;
                        case StandardCommandID.ReportLastPage:
                            previewControl.CurrentPage = total;
                            break;
                        case StandardCommandID.ReportPreviousPage:
                            if (previewControl.CurrentPage > 1) {
                                previewControl.CurrentPage--;
                            }
                            break;
                        case StandardCommandID.ReportNextPage:
                            // Moving forward stops at total, and moving back stops at page 1.
                            if (previewControl.CurrentPage < total) {
                                previewControl.CurrentPage++;
                            }
                            break;
                        case StandardCommandID.ReportZoomOut:
                            previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.Percent;
                            // The zoom is first rounded down to a step of 25. For example, 110
                            // becomes 100, so zoom out gives 75 and zoom in gives 125. Results are
                            // clamped to the range 25 to 200, so at 25 zoom out stays at 25.
                            previewControl.ZoomPercent = Math.Max(25, previewControl.ZoomPercent / 25 * 25 - 25);
                            break;
                        case StandardCommandID.ReportZoomIn:
                            previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.Percent;
                            previewControl.ZoomPercent = Math.Min(200, previewControl.ZoomPercent / 25 * 25 + 25);
                            break;
                        case StandardCommandID.ReportZoomPageWidth:
                            // Checked selects page width. Unchecked switches to percent mode,
                            // which keeps the current ZoomPercent.
                            if (e.Command.Checked) {
                                previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.PageWidth;
                            } else {
                                previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.Percent;
                            }
                            break;
                        case StandardCommandID.ReportZoomNormal:
                            previewControl.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.Percent;
                            previewControl.ZoomPercent = 100;
                            break;
                        case StandardCommandID.WindowClose:
                            Close();
                            break;
                    }
                } else if (e.Command.CommandID == Commands.PrintID) {
                    // Only Print sets Handled. Page, zoom and close commands leave it unset.
                    WRHostWindow.Print(this.printAdapter, this.mainForm.DataItem, false);
                    e.Handled = true;
                }
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        #region IReportPreview Members

        void IReportPreview.Show(FrameWindowBase mainForm, PrintAdapter pa) {
            Show(mainForm, pa);
        }
        #endregion

        /// <summary>Перехватчик события печати.</summary>
        private void previewControl_Print(object sender, System.ComponentModel.CancelEventArgs e) {
            // Cancel is set only after WRHostWindow.Print returns. If it throws, the error is
            // shown and the event is left uncancelled.
            try {
                WRHostWindow.Print(printAdapter, mainForm.DataItem, false);
                e.Cancel = true;
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        #region Отформотированный код компонент Designer generated code
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The null check makes a second Dispose skip the handler removal and the manager
                // disposal.
                if (commandManager != null) {
                    // Удаление обработчиков.
                    commandManager.Executed -= new CommandEventHandler(commandManager_Executed);
                    // Удаление компонента управления.
                    commandManager.Dispose();
                    commandManager = null;
                }
                if (components != null) {
                    components.Dispose ();
                }
            }
            base.Dispose ( disposing );
        }
        #endregion

        #region Отформотированный код Windows Form Designer generated code
        /// <summary>Обязательный метод для поддержки конструктора - не изменяйте содержимое данного метода при помощи редактора кода.</summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportPreviewMicrosoft));
            this.previewControl = new Garrotro.Adf.UI.AdvanceReportViewer();
            this.SuspendLayout();
            // 
            // previewControl
            // 
            this.previewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewControl.Location = new System.Drawing.Point(0, 0);
            this.previewControl.Name = "previewControl";
            this.previewControl.ShowBackButton = false;
            this.previewControl.ShowContextMenu = false;
            this.previewControl.ShowCredentialPrompts = false;
            this.previewControl.ShowDocumentMapButton = false;
            this.previewControl.ShowFindControls = false;
            this.previewControl.ShowParameterPrompts = false;
            this.previewControl.ShowProgress = false;
            this.previewControl.ShowPromptAreaButton = false;
            this.previewControl.ShowStopButton = false;
            this.previewControl.Size = new System.Drawing.Size(641, 458);
            this.previewControl.TabIndex = 0;
            this.previewControl.Print += new Microsoft.Reporting.WinForms.ReportPrintEventHandler(this.previewControl_Print);
            // 
            // ReportPreviewMicrosoft
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(641, 458);
            this.Controls.Add(this.previewControl);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportPreviewMicrosoft";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ReportPreviewMicrosoft";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
