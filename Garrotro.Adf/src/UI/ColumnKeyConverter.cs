/*
 * Supplies a design-time drop-down of column keys for a string property. GetStandardValues
 * searches the designer host's root container for the first GridLayoutManager whose CanExtend
 * accepts the edited instance. It then lists an empty entry followed by that manager's non-empty
 * column keys. Because the list is marked exclusive, the property grid offers only these values.
 * Without a context, instance, host, site or matching manager, the list is empty.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	public class ColumnKeyConverter: StringConverter
	{
		public ColumnKeyConverter() : base() { }

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if( context != null && context.Instance!= null )
			{
				object instance= context.Instance;
				System.ComponentModel.Design.IDesignerHost host= (System.ComponentModel.Design.IDesignerHost) context.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
				GridLayoutManager layoutManager= null;
				if (host!=null && host.RootComponent != null)
				{
					ISite site= host.RootComponent.Site;
					if (site != null && site.Container != null)
					{
						foreach (IComponent component in site.Container.Components)
						{
							// IsAssignableFrom also matches subclasses of GridLayoutManager, and
							// the break keeps the first one found.
							if (typeof(GridLayoutManager).IsAssignableFrom(component.GetType()))
							{
								GridLayoutManager candidate= (GridLayoutManager) component;
								if (candidate.CanExtend(instance))
								{
									layoutManager= candidate;
									break;
								}
							}
						}
					}
				}
				if (layoutManager!=null )
				{
					StringCollection values= new StringCollection();
					// The empty entry comes first, so the property can be set back to no column.
					values.Add(string.Empty);
					foreach (ColumnDefinition col in layoutManager.ColumnDefinitions)
						if (col.Key.Length > 0)
							values.Add(col.Key);
					return new StandardValuesCollection(values);
				}
			}
			return new StandardValuesCollection(new object[0]);
		}

		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
