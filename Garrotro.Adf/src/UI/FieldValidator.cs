using System.Windows.Forms;
using System.Xml;
#if WPF
using System.Windows;
#endif

namespace Garrotro.Adf.UI
{
	public abstract class FieldValidator
	{
		private string controlName;
		private string propertyName;
		private string text;
		private FieldValidatorManager parent;

		protected FieldValidator(string controlName, string propertyName, string text)
		{
			this.controlName = controlName;
			this.propertyName = propertyName;
			this.text = text;
		}

		protected FieldValidator(XmlNode root)
		{
			this.controlName = root.Attributes["control"].Value;
			this.propertyName = root.Attributes["property"].Value;
			this.text = Common.GetNodeUIValue(root, "text");
		}

		public string ControlName => this.controlName;

		public string PropertyName => this.propertyName;

		public string Text => this.text;

		internal FieldValidatorManager ParentInternal
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		internal void InvokeValidate(Control control)
		{
			this.OnValidate(control);
		}

#if WPF
		internal void InvokeValidate(FrameworkElement control)
		{
			this.OnValidate(control);
		}
#endif

		protected abstract void OnValidate(Control control);
#if WPF
		protected abstract void OnValidate(FrameworkElement control);
#endif

		public override string ToString()
		{
			return string.Format("ControlName: {0}, PropertyName: {1}, Text: {2}",
				this.controlName, this.propertyName, this.text);
		}
	}
}
