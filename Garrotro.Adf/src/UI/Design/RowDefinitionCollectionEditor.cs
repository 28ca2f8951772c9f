/*
 * A collection editor that creates only RowDefinition items. When a designer host is available, a
 * new row is created by the host, initialized by its own designer, and given a Key copied from its
 * Name. Without a host, the public parameterless constructor is called through reflection, so the
 * row is not sited and no key is set.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Design
{
    public class RowDefinitionCollectionEditor: DefinitionBaseCollectionEditor
	{
		public RowDefinitionCollectionEditor(Type type): base(type) { }

		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(RowDefinition) };
		}

		protected override object CreateInstance(Type itemType)
		{
			RowDefinition component= null;
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				component= (RowDefinition) host.CreateComponent(typeof(RowDefinition));
				IDesigner designer= host.GetDesigner(component);
				if (designer is ComponentDesigner)
					((ComponentDesigner) designer).InitializeNewComponent(null);
                GridLayoutManagerDesigner.SetDefinitionKey(component);
			}
			if (component == null)
			{
				component= (RowDefinition) Activator.CreateInstance(itemType, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, null, null);
			}
			return component;
		}
	}

}
