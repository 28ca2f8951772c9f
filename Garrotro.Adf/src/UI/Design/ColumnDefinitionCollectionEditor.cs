/*
 * A collection editor that creates only ColumnDefinition items. When a designer host is available,
 * a new item is created by the host, initialized by its own designer, and given a Key copied from
 * its Name. Without a host, the public parameterless constructor is called through reflection and
 * no key is set.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;


namespace Garrotro.Adf.UI.Design
{
	public class ColumnDefinitionCollectionEditor: DefinitionBaseCollectionEditor
	{
		public ColumnDefinitionCollectionEditor(Type type): base(type) { }

		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(ColumnDefinition) };
		}

		protected override object CreateInstance(Type itemType)
		{
			ColumnDefinition component= null;
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				component= (ColumnDefinition) host.CreateComponent(typeof(ColumnDefinition));
				IDesigner designer= host.GetDesigner(component);
				if (designer is ComponentDesigner)
					((ComponentDesigner) designer).InitializeNewComponent(null);
                GridLayoutManagerDesigner.SetDefinitionKey(component);
			}
			if (component == null)
			{
				component= (ColumnDefinition) Activator.CreateInstance(itemType, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, null, null);
			}
			return component;
		}
	}

}
