/*
 * Modal dialog that lists sync log records in a grid. Double-clicking a row or pressing Enter on
 * it opens a detail dialog for error records. The Save button writes every record in
 * MsSyncLogger.Instance to a text file, so the saved report comes from the logger, not from the
 * grid's data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;
using System.IO;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    public class MsSyncLoggerWindow : ModalDialog
    {
        private System.ComponentModel.IContainer components = null;
        private Garrotro.Adf.UI.BasicControl.GridEx gridEXLogger;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonClose;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonSave;

        /// <summary>
        /// The grid binds directly to the list it is given; these rows are what the detail view
        /// reads.
        /// </summary>
        public MsSyncLoggerWindow(IList<LogRecord> dataSource)
        {
            InitializeComponent();

            gridEXLogger.DataSource = dataSource;
        }
         
        private void gridEXLogger_RowDoubleClick(object sender, Janus.Windows.GridEX.RowActionEventArgs e)
        {
            ShowErrorDetails();
        }

        private void ShowErrorDetails()
        {
            try
            {
                // Any exception here, such as a failed cast, is caught below and shown through
                // App.ShowError.
                LogRecord record = (LogRecord)gridEXLogger.GetRow(gridEXLogger.Row).DataRow;

                // Only error records open details; other record types do nothing.
                if (record is LogError)
                {
                    using (MsSyncErrorInfo msSyncErrorInfo = new MsSyncErrorInfo((LogError)record))
                    {
                        msSyncErrorInfo.ShowDialog();
                    }
                }
            }
            catch (Exception e)
            {
                App.ShowError(e);
            }
        }

        private void gridEXLogger_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter has the same effect as a double-click; the grid's EnterKeyBehavior is set to
            // None in InitializeComponent.
            if (e.KeyCode == Keys.Enter)
            {
                ShowErrorDetails();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.DefaultExt = "txt";
                    sfd.CheckFileExists = true;
                    sfd.CheckPathExists = true;
                    // This later assignment replaces the true set above, so a new file name is
                    // accepted.
                    sfd.CheckFileExists = false;
                    sfd.Filter = "Text Documents (*.txt)|*.txt|All files (*.*)|*.*";
                    sfd.FileName = "Report.txt";

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        StreamWriter stream = null;
                        try
                        {
                            // CreateText overwrites any existing file with that name.
                            stream = File.CreateText(sfd.FileName);
                            if (stream != null)
                            {
                                foreach (LogRecord record in MsSyncLogger.Instance.Records)
                                {
                                    stream.WriteLine(Resources.Project + record.ProjectName);
                                    // The label is the resource named after the record's runtime
                                    // type. Each double space becomes one space in a single pass,
                                    // so four spaces become two.
                                    stream.WriteLine(Resources.ResourceManager.GetString(record.GetType().Name) + record.Text.Replace("  ", " ") + Environment.NewLine);

                                    if (record is LogError)
                                    {
                                        // From here on, every WriteLine on this stream adds no
                                        // line break, for all remaining records.
                                        stream.NewLine = string.Empty;
                                        stream.Write(((LogError)record).Exception.ToString());
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Closing flushes the text and releases the file even if writing
                            // throws.
                            if (stream != null)
                                stream.Close();
                        }
                    }
                    else
                    {
                        // Keeps the window open when the save is cancelled.
                        DialogResult = DialogResult.None;
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons have DialogResult.Cancel, so a click closes the dialog unless a handler
        /// resets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsSyncLoggerWindow));
            Janus.Windows.GridEX.GridEXLayout gridEXLogger_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.Common.Layouts.JanusLayoutReference gridEXLogger_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column0.ValueList.Item0.Image");
            Janus.Windows.Common.Layouts.JanusLayoutReference gridEXLogger_DesignTimeLayout_Reference_1 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column0.ValueList.Item1.Image");
            this.gridEXLogger = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonClose = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonSave = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXLogger)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEXLogger
            // 
            this.gridEXLogger.AccessibleDescription = null;
            this.gridEXLogger.AccessibleName = null;
            this.gridEXLogger.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridEXLogger, "gridEXLogger");
            this.gridEXLogger.BackgroundImage = null;
            this.gridEXLogger.ColumnAutoResize = true;
            gridEXLogger_DesignTimeLayout_Reference_0.Instance = resources.GetObject("gridEXLogger_DesignTimeLayout_Reference_0.Instance");
            gridEXLogger_DesignTimeLayout_Reference_1.Instance = resources.GetObject("gridEXLogger_DesignTimeLayout_Reference_1.Instance");
            gridEXLogger_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gridEXLogger_DesignTimeLayout_Reference_0,
            gridEXLogger_DesignTimeLayout_Reference_1});
            resources.ApplyResources(gridEXLogger_DesignTimeLayout, "gridEXLogger_DesignTimeLayout");
            this.gridEXLogger.DesignTimeLayout = gridEXLogger_DesignTimeLayout;
            this.gridEXLogger.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
            this.gridEXLogger.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEXLogger.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.gridEXLogger.GroupByBoxVisible = false;
            this.gridEXLogger.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseRowStyle;
            this.gridEXLogger.Name = "gridEXLogger";
            this.gridEXLogger.SettingsKey = "gridEXLogger";
            this.gridEXLogger.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridEXLogger_KeyDown);
            this.gridEXLogger.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.gridEXLogger_RowDoubleClick);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleDescription = null;
            this.buttonClose.AccessibleName = null;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackgroundImage = null;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = null;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.AccessibleDescription = null;
            this.buttonSave.AccessibleName = null;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.BackgroundImage = null;
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSave.Font = null;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // MsSyncLoggerWindow
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.gridEXLogger);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "MsSyncLoggerWindow";
            ((System.ComponentModel.ISupportInitialize)(this.gridEXLogger)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
