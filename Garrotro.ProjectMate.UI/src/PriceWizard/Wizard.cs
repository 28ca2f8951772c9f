using System.IO;
using System.Xml;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
	/// <summary>
	/// The service price wizard, started on a service: its pages and steps come from the embedded
	/// Wizard.xml.
	/// </summary>
	public class Wizard : Garrotro.Adf.UI.Wizard.Wizard
	{
		private static readonly XmlDocument wizardDocument = new XmlDocument();

		static Wizard()
		{
			Stream stream = typeof(Wizard).Assembly.GetManifestResourceStream(typeof(Wizard), "Wizard.xml");
			wizardDocument.Load(stream);
		}

		public Wizard(IContext context)
			: base(wizardDocument.DocumentElement)
		{
			this.Data.Context = context;
		}

		public Data Data
		{
			get { return (Data)StateData; }
		}

		public string StatusText
		{
			get { return Data.StatusText; }
		}

		public string CancelReason
		{
			get { return Properties.Resources.PriceWizardCancelReason; }
		}
	}
}
