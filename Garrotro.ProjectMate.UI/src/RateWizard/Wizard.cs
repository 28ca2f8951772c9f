/*
 * Builds a rate-changing wizard on the shared wizard framework from a layout read once out of the
 * embedded Wizard.xml resource. The static constructor loads that document, and each instance
 * hands its root element to the base wizard. Each instance then stores the supplied context in the
 * state data. State data is exposed as a Data object, which also supplies the status text.
 */
#region Using directives
using System.Xml;
using System.IO;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI.Properties;
#endregion

namespace Garrotro.ProjectMate.UI.RateWizard
{
    public partial class Wizard : Garrotro.Adf.UI.Wizard.Wizard
    {
        #region Fields
        private static readonly XmlDocument wizardDocument;
        #endregion

        #region Constructors
        public Wizard(IContext context)
            : base(wizardDocument.DocumentElement)
        {
            // The Data cast requires the base constructor to have already set StateData to a Data
            // object.
            this.Data.Context = context;
        }

        /// <summary>
        /// Runs before the first instance is created, so the document is loaded when the instance
        /// constructor reads its root element.
        /// </summary>
        static Wizard()
        {
            wizardDocument = new XmlDocument();
            // The resource name is resolved relative to the Wizard type's namespace.
            Stream stream = typeof (Wizard).Assembly.GetManifestResourceStream(typeof (Wizard), "Wizard.xml");
            wizardDocument.Load(stream);
        }
        #endregion

        #region Properties
        public Data Data
        {
            get { return (Data)StateData; }
        }

        public string StatusText
        {
            get { return ((Data)StateData).StatusText; }
        }

        public string CancelReason
        {
            get { return Resources.WizardRateChangingCancelReason; }
        }
        #endregion

        #region Protected methods
        protected override void OnBeforeButtonClick(Garrotro.Adf.UI.Wizard.CancelActionEventArgs e)
        {
            base.OnBeforeButtonClick(e);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }
        #endregion
    }
}
