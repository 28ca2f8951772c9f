/*
 * Builds the activity and expense wizard from an embedded Wizard.xml definition that is loaded
 * once and shared by every instance, and exposes the wizard's state data as the typed Data object.
 */
using System.IO;
using System.Xml;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Wizard : Garrotro.Adf.UI.Wizard.Wizard
    {
        private static readonly XmlDocument wizardDocument;

        static Wizard()
        {
            wizardDocument = new XmlDocument();
            // The type overload looks the resource up under the namespace of Wizard, so Wizard.xml
            // must be embedded with that namespace as its name prefix.
            Stream wizardStream = typeof(Wizard).Assembly.GetManifestResourceStream(typeof(Wizard), "Wizard.xml");
            wizardDocument.Load(wizardStream);
        }

        public Wizard(IContext context)
            : base(wizardDocument.DocumentElement)
        {
            // Runs after the base constructor has received the definition's root element; Data
            // casts StateData, so this throws if that state is not a Data object.
            this.Data.Context = context;
        }

        public Data Data
        {
            get { return (Data)this.StateData; }
        }

        public string StatusText
        {
            get
            {
                return ((Data)this.StateData).StatusText;
            }
        }

        public string CancelReason
        {
            get
            {
                return Resources.ActivityExpenseWizardCancelReason;
            }
        }

        protected override void OnBeforeButtonClick(CancelActionEventArgs e)
        {
            base.OnBeforeButtonClick(e);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }
    }
}
