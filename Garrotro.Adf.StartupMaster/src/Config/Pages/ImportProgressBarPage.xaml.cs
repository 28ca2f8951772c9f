/*
 * Shows a progress window that reads the first sheet of a workbook through ExcelManager on a
 * BackgroundWorker. The caller builds it with a file name, checks CheckManager, can ask GetColumns
 * for the header list, and then calls ReadSheet. The worker fills resultTable, and the completion
 * handler disposes the manager, reports any error and sets IsDone. The Set* and
 * TaskProgressPerformStep methods go through the controls' Dispatcher, so the reading code can
 * call them from the worker thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Garrotro.Adf.StartupMaster.Config.Pages
{
    using Action = System.Action;

    /// <summary>
    /// Логика взаимодействия для ImportProgressBarPage.xaml
    /// </summary>
    public partial class ImportProgressBarPage : Window, IImportProgressBarPage
    {
        BackgroundWorker backgroundWorker;

        /// <summary>
        /// Set only by the completion handler, after the manager is disposed. It becomes true
        /// whether the read succeeded or failed.
        /// </summary>
        public bool IsDone = false;

        /// <summary>
        /// Assigned on the worker thread. If ReadFirstSheet throws, it keeps its previous value,
        /// which is null on a fresh window.
        /// </summary>
        public DataTable resultTable;
        private string fileName;
        private bool? isContentHeaderInFirstRow;
        private ExcelManager excelManager;

        public bool? IsContentHeaderInFirstRow
        {
            set
            {
                this.excelManager.IsContentHeaderInFirstRow = value;
            }
        }

        public ImportProgressBarPage(String _fileName, Boolean? _IsContentHeaderInFirstRow)
        {
            InitializeComponent();
            isContentHeaderInFirstRow = _IsContentHeaderInFirstRow;
            fileName = _fileName;
            // Setup errors are shown to the user rather than thrown, so the window still exists
            // with a partly built state.
            try
            {
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = true;
                WireEvents();
                // The manager is created only for a non-blank file name. Otherwise it stays null,
                // and CheckManager returns null.
                if(!string.IsNullOrWhiteSpace(fileName))
                    excelManager = new ExcelManager(fileName, isContentHeaderInFirstRow);
                // The static owner is assigned even when no manager was created.
                ExcelManager.owner = this;
                this.mainProgressLabel.Content = "Подготовка к загрузке";
                
            }
            catch (Exception ex)
            {
                Core.StartupMasterApp.Instance.ShowError(ex);
            }

        }

        void WireEvents()
        {
         
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        }

        public List<String> GetColumns(bool needRefresh)
        {
            return excelManager.Columns(needRefresh);      
        }

        public void ReadSheet()
        {
            // Returns at once. The read runs on the worker thread, and the result arrives through
            // the completion handler.
            this.backgroundWorker.RunWorkerAsync();
        }


        /// <summary>
        /// Returns null, not false, when no manager exists.
        /// </summary>
        public bool? CheckManager()
        {
            if (this.excelManager == null)
                return null;
            else
                return true;
        }

        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread. An exception here is captured into the completion event's
            // Error instead of crashing.
            this.resultTable = excelManager.ReadFirstSheet();
        }
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disposes first, then shows any error, then marks done, so IsDone is only true after
            // the manager has been released.
            this.excelManager.Dispose();
            if (e.Error != null)
                Core.StartupMasterApp.Instance.ShowError(e.Error);
            this.IsDone = true;
            
        }

        
        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the calling worker thread waits until the UI thread
        /// has applied the value.
        /// </summary>
        public void SetTaskProgress(int progress)
        {
            mainProgressBar.Dispatcher.Invoke(
          new Action(() =>
          {
              mainProgressBar.Value = progress;
          }));
        }


        public void SetTaskName(string taskProgress)
        {
            mainProgressLabel.Dispatcher.Invoke(
           new Action(() =>
           {
               mainProgressLabel.Content = taskProgress;
           }));
        }

        public void SetTaskProgressMax(int maxProgressValue)
        {
            mainProgressBar.Dispatcher.Invoke(
          new Action(() =>
          {
              mainProgressBar.Maximum = maxProgressValue;
          }));
        }

        /// <summary>
        /// The check and the increment run as two separate UI calls. A step that would pass Maximum
        /// is skipped whole, not clamped: with Value 9, Maximum 10 and count 2, 11 &gt; 10, so
        /// Value stays 9.
        /// </summary>
        public void TaskProgressPerformStep(int count = 1)
        {
            bool isOk = false;
            mainProgressBar.Dispatcher.Invoke(
          new Action(() =>
          {
              isOk = mainProgressBar.Value + count <= mainProgressBar.Maximum;
          }));
            if (isOk)
            {
                mainProgressBar.Dispatcher.Invoke(
              new Action(() =>
              {
                  this.mainProgressBar.Value += count;
              }));
            }

        }

        public BackgroundWorker BackgroundThread
        {
            get { return backgroundWorker; }
        }

        /// <summary>
        /// Disposes the manager on unload when one was created.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            if (excelManager != null)
                this.excelManager.Dispose();
        }
    }
}
