using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.UI
{
	public class DependentFieldValidator : FieldValidator
	{
		public DependentFieldValidator(XmlNode node) : base(node)
		{
		}

		protected override void OnValidate(Control control)
		{
		}

#if WPF
		protected override void OnValidate(System.Windows.FrameworkElement control)
		{
		}
#endif
	}
}
