/*
 * Builds a wizard from an embedded Wizard.xml that is parsed once for the type and shared by every
 * instance. Each instance then stores the supplied context in its Data.
 */
namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
	using System.IO;
	using System.Windows.Forms;

	using Garrotro.Adf.UI;
	using Garrotro.Adf.UI.Wizard;
	using System.Xml;

	public class Wizard : Garrotro.Adf.UI.Wizard.Wizard
	{
		private static readonly XmlDocument wizardDocument = new XmlDocument();

		/// <summary>
		/// Runs once before the type is first used. The Type overload prefixes the resource name
		/// with Wizard's namespace, so the XML must be embedded under that namespace.
		/// </summary>
		static Wizard()
		{
			Stream wizardStream =
				typeof(Wizard).Assembly.GetManifestResourceStream(
					typeof(Wizard), "Wizard.xml");
			wizardDocument.Load(wizardStream);
		}

		/// <summary>
		/// The context is set only after the base constructor returns, so code running during base
		/// construction cannot see it.
		/// </summary>
		public Wizard(Garrotro.Adf.IContext context)
			: base(wizardDocument.DocumentElement)
		{
			this.Data.Context = context;
		}

		public Data Data
		{
			// Casts StateData on every call, so if it does not hold a Data object this throws
			// InvalidCastException.
			get { return (Data)StateData; }
		}

		public string StatusText
		{
			get
			{
				return ((Data)StateData).StatusText;
			}
		}

		public string CancelReason
		{
			get
			{
				return Garrotro.ProjectMate.UI.Properties.Resources.ChangePricesWizardCancelReason;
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
