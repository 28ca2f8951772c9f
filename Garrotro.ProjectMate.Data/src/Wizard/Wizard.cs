/*
 * Runs the import chosen in a wizard whose pages come from an embedded Wizard.xml, keeping the
 * user's choices in a Data object held as the base wizard's StateData. OnExecute dispatches on
 * document kind and source. Contacts come from a file or from the Outlook service held by Data,
 * and contracts from a file use the service returned by CreateImportService. Payments close the
 * dialog and open a payment view from a one-shot timer. Each progress-based import sizes the
 * dialog's progress bar from the service's Count and attaches service_observers, so every progress
 * event moves the bar.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Data.Properties;


namespace Garrotro.ProjectMate.Data.Import.Wizard
{
    public class Wizard : Adf.UI.Wizard.Wizard
    {
        static readonly XmlDocument wizardDocument;
        private Timer _timer;

        /// <summary>
        /// Runs once per type, so every wizard instance is built from the same loaded document
        /// element. The resource is looked up in the namespace of the Wizard type.
        /// </summary>
        static Wizard()
        {
            wizardDocument = new XmlDocument();
            System.IO.Stream stream = typeof(Wizard).Assembly.GetManifestResourceStream(typeof(Wizard), "Wizard.xml");
            wizardDocument.Load(stream);
        }

        public Wizard(IContext context)
            : base(wizardDocument.DocumentElement)
        {
        }

        /// <summary>
        /// Both Data and StatusText assume StateData holds a Data object.
        /// </summary>
        public Data Data
        {
            get { return (Data)StateData; }
        }

        protected override void OnBeforeButtonClick(CancelActionEventArgs e)
        {
            base.OnBeforeButtonClick(e);
        }

        public string StatusText
        {
            get { return (StateData as Data).StatusText; }
        }

        public string CancelReason
        {
            get { return Resources.WizardCancelReason; }
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// DoEvents first lets pending window messages run before the import blocks the thread.
        /// Contacts are routed by source. Other kinds are handled only for a file source, so a
        /// payment or contract with an application source imports nothing. base.OnExecute runs
        /// after the import returns.
        /// </summary>
        protected override void OnExecute()
        {
            Application.DoEvents();
            if (this.Data.ImportType == Data.ImportDocument.Contact)
            {
                if (this.Data.SourceType == Data.ImportSource.File)
                {
                    this.ImportContactFromFile();
                }
                if (this.Data.SourceType == Data.ImportSource.Application)
                {
                    this.ImportContactFromOutlook();
                }
            }
            else
            {
                if (this.Data.SourceType == Data.ImportSource.File)
                {
                    this.ImportFromFile();
                }
            }
            
            base.OnExecute();
        }

        protected void ImportContactFromFile()
        {
		    try
		    {
                ImportContactService service = new ImportContactService();
                service.Parse(Data.FilePath);

                Dialog.InitializeProgress(this.GetString("progress-text"),0, service.Count);
                // Attached before DoImport so that progress events raised during the import reach
                // the dialog.
                service.observers += new ProgressImportEventHandler(service_observers);
                
                service.DoImport(Data.FlagIndex);
		    }
		    catch (Exception e)
		    {
                throw e;
		    }
        }

        /// <summary>
        /// Only contracts get a service here. Any other kind returns null, which ImportFromFile
        /// treats as nothing to import.
        /// </summary>
        protected BaseImportService CreateImportService(Data.ImportDocument doc)
        {
            if(doc == Data.ImportDocument.Contract)
            {
                return new ImportContractService();
            }
            
            return null;
        }

        protected void ImportFromFile()
        {
            // Payments skip the progress path. The dialog is shut down, and a 100 ms WinForms
            // timer opens the payment view once the message loop reaches the tick.
            if (this.Data.ImportType == Data.ImportDocument.Payment)
            {
                _timer = new Timer();
                _timer.Interval = 100;
                _timer.Tick += new EventHandler(_timer_Tick);
                _timer.Enabled = true;
                this.Dialog.Shutdown();
            }
            else
            {
                BaseImportService importService = CreateImportService(this.Data.ImportType);

                if (importService != null)
                {
                    importService.Parse(Data.FilePath);

                    Dialog.InitializeProgress(this.GetString("progress-text"), 0, importService.Count);
                    importService.observers += new ProgressImportEventHandler(service_observers);

                    importService.DoImport(Data.FlagIndex);

                    // The result status is copied into Data so that StatusText reports it.
                    Data.StatusText = importService.ResultImportStatus;
                }
            }
        }

        /// <summary>
        /// Unhooks and disposes the timer first, so the view opens only once. A null
        /// parsedDocuments ends silently, zero payments show a message instead of the view, and any
        /// exception is shown as a data-load error. The using block disposes the form in every
        /// case.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Tick -= _timer_Tick;
            _timer.Dispose();
            using (var form = new PaymentsView())
            {
                try
                {
                    form.Flag = this.Data.FlagIndex;
                    form.Path = this.Data.FilePath;
                    if (form.parsedDocuments == null)
                    {
                        return;
                    }

                    if (form.PaymentCount == 0)
                    {
                        App.ShowMessage(Resources.PaymentsNotFound);
                    }
                    else
                    {
                        form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    App.ShowError(Resources.ErrorDataLoad, ex);
                }
            }
        }

        /// <summary>
        /// The progress maximum is the Outlook service's Count. MakeUpdate and FlagIndex are passed
        /// on to DoImport, and the result status is copied into Data.
        /// </summary>
        protected void ImportContactFromOutlook()
        {
            Dialog.InitializeProgress(this.GetString("progress-text"), 0, this.Data.OutlookService.Count);
            this.Data.OutlookService.observers += new ProgressImportEventHandler(service_observers);
            this.Data.OutlookService.DoImport(Data.MakeUpdate, Data.FlagIndex);
            Data.StatusText = this.Data.OutlookService.ResultImportStatus;
        }

        /// <summary>
        /// Moves the progress bar to the event's counter, then blocks the calling thread for 500
        /// ms, so each reported item adds half a second to the import.
        /// </summary>
        void service_observers(object sebder, ProgressImportEventArgs e)
        {
            Dialog.SetProgress(this.GetString("progress-text"), e.Counter);
            System.Threading.Thread.Sleep(500);

        }
    }
}
