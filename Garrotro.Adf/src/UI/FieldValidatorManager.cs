using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
#if WPF
using System.Windows;
#endif
#if WPF
using System.Windows.Media;
#endif

namespace Garrotro.Adf.UI
{
	public class FieldValidatorManager
	{
		private FieldValidatorCollection validators;

		public FieldValidatorManager(XmlNode root)
		{
			XmlNodeList childNodes = root.ChildNodes;
			int count = childNodes.Count;
			for (int i = 0; i < count; i++)
			{
				XmlNode node = childNodes[i];
				if (node.NodeType == XmlNodeType.Element)
				{
					FieldValidator item = null;
					string name = node.Name;
					switch (name)
					{
						case "required-field-validator":
							item = new RequiredFieldValidator(node);
							break;
						case "range-field-validator":
							item = new RangeFieldValidator(node);
							break;
						case "dependent-field-validator":
							item = new DependentFieldValidator(node);
							break;
						case "field-validator":
							item = FieldValidatorFactory.CreateInstance(node);
							break;
						default:
							throw new ArgumentException("unknown validator tag");
					}
					this.Validators.Add(item);
				}
			}
		}

		internal FieldValidatorCollection Validators
		{
			get
			{
				if (this.validators == null)
				{
					this.validators = new FieldValidatorCollection(this);
				}
				return this.validators;
			}
		}

		public void Validate(Control control)
		{
			int count = this.Validators.Count;
			for (int i = 0; i < count; i++)
			{
				FieldValidator validator = this.Validators[i];
				Control c = FindControl(control.Controls, validator.ControlName);
				if (c != null)
				{
					try
					{
						validator.InvokeValidate(c);
					}
					catch
					{
						c.Focus();
						throw;
					}
				}
			}
		}

#if WPF
		public void Validate(FrameworkElement control)
		{
			int count = this.Validators.Count;
			for (int i = 0; i < count; i++)
			{
				FieldValidator validator = this.Validators[i];
				FrameworkElement c = FindControl(control, validator.ControlName);
				if (c != null)
				{
					try
					{
						validator.InvokeValidate(c);
					}
					catch
					{
						c.Focus();
						throw;
					}
				}
			}
		}
#endif

		private static Control FindControl(ICollection controls, string controlName)
		{
			if (controls.Count > 0)
			{
				foreach (Control control in controls)
				{
					if (control.Name == controlName)
					{
						return control;
					}
					Control c = FindControl(control.Controls, controlName);
					if (c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

#if WPF
		private static FrameworkElement FindControl(FrameworkElement parent, string name)
		{
			Stack<FrameworkElement> stack = new Stack<FrameworkElement>();
			stack.Push(parent);
			while (stack.Count > 0)
			{
				FrameworkElement currentParent = stack.Pop();
				if (currentParent.Name == name)
				{
					return currentParent;
				}
				int count = VisualTreeHelper.GetChildrenCount(currentParent);
				for (int i = 0; i < count; i++)
				{
					DependencyObject item = VisualTreeHelper.GetChild(currentParent, i);
					if (item is FrameworkElement)
					{
						stack.Push((FrameworkElement)item);
					}
				}
			}
			return null;
		}
#endif
	}
}
