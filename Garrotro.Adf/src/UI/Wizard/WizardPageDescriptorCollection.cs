using System.Collections;
using System.Xml;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The pages of a wizard in the order they are shown.
	/// </summary>
	public class WizardPageDescriptorCollection : ReadOnlyCollectionBase {
		public WizardPageDescriptorCollection(Wizard wizard, XmlNodeList nodes) {
			foreach (XmlNode node in nodes)
				InnerList.Add(new WizardPageDescriptor(wizard, node));
		}

		public WizardPageDescriptor this[int index] {
			get { return (WizardPageDescriptor)InnerList[index]; }
		}

		public int IndexOf(WizardPageDescriptor descriptor) {
			return InnerList.IndexOf(descriptor);
		}
	}
}
