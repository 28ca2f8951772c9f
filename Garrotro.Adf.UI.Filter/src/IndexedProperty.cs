/*
 * Describes a property with no field of its own: reading or writing it calls the component's
 * public GetValue or SetValue method by reflection, passing the stored index. The property is
 * browsable and bindable, typed as object, cannot be reset and is never serialized.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Garrotro.Adf.UI
{
	public class IndexedProperty : PropertyDescriptor
	{
		Type componentType;
		int index;
		
		public IndexedProperty(
			Type componentType, 
			string name,
			int index) : base(name, 
				new Attribute[] {
					BrowsableAttribute.Yes,
					BindableAttribute.Yes
				}
			)
		{
			this.componentType = componentType;
			this.index = index;
		}
		
		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get { return componentType; }
		}
		
		public override object GetValue(object component)
		{
			// The component's runtime type must have a public method named GetValue that takes the
			// index; for example, index 2 calls GetValue(2).
			MethodInfo mi = component.GetType().GetMethod("GetValue");
			return
				mi.Invoke(
					component,
					new object[] {
						index
					}
				);

		}
		
		public override bool IsReadOnly
		{
			get { return false; }
		}
		
		public override Type PropertyType
		{
			get { return typeof(object); }
		}
		
		public override void ResetValue(object component)
		{
		}
		
		public override void SetValue(object component, object value)
		{
			MethodInfo mi = component.GetType().GetMethod("SetValue");
			mi.Invoke(
				component,
				new object[] {
					index, value
				}
			);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
