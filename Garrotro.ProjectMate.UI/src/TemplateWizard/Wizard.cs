/*
 * Host for the template wizard. The static constructor loads the page definition from the embedded
 * Wizard.xml resource once per process, and each instance is built from that document's root
 * element. The supplied context is then stored on the shared Data object that every page reaches
 * through StateData.
 */
using System.IO;
using System.Xml;

using Garrotro.ProjectMate.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.UI.Wizard;


namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	public class Wizard : Adf.UI.Wizard.Wizard
	{
		private static readonly XmlDocument wizardDocument;

		static Wizard()
		{
			wizardDocument = new XmlDocument();
			Stream input = typeof(Wizard).Assembly.GetManifestResourceStream(
				typeof(Wizard), "Wizard.xml");
			wizardDocument.Load(input);
		}

		public Wizard(Adf.IContext context) : base(wizardDocument.DocumentElement)
		{
			// Relies on the base constructor having already created StateData, since Data simply
			// casts it.
			this.Data.Context = context;
		}

		#region Data

		public Data Data
		{
			get { return (Data)StateData; }
		}

		#endregion Data

		#region StatusText

		public string StatusText
		{
			get { return ((Data) StateData).StatusText; }
		}

		#endregion StatusText

		#region CancelReason

		public string CancelReason
		{
			// The text is read from the project's resources on each access, so it follows the
			// current resource culture.
			get { return Garrotro.ProjectMate.UI.Properties.Resources.WizardProjectTemplateCancelReason; }
		}

		#endregion CancelReason

		protected override void OnBeforeButtonClick(Adf.UI.Wizard.CancelActionEventArgs e)
		{
			base.OnBeforeButtonClick(e);
		}

		protected override void Initialize()
		{
			base.Initialize();
		}
	}
}
