/*
 * Answers type-descriptor queries for one component by asking TypeDescriptor for the component's
 * normal metadata and, for properties, appending a list of extra IndexedProperty descriptors.
 * Every lookup passes true for the noCustomTypeDesc argument, so TypeDescriptor ignores the
 * component's own ICustomTypeDescriptor. A component that forwards its ICustomTypeDescriptor calls
 * here therefore does not loop back into itself. Extra properties are added with AddProperty and
 * appear in both GetProperties overloads.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Garrotro.Adf.UI
{
	public class DynamicTypeDescriptor
	{
		IComponent component;
		Type componentType;
		ArrayList customProperties;
		
		public DynamicTypeDescriptor(IComponent component)
		{
			this.component = component;
			// The runtime type is stored once and becomes the ComponentType of every added
			// property.
			componentType = component.GetType();
		}
		
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(component, true);
		}
		
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(component, attributes, true);
		}
		
		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(component, true);
		}
		
		public string GetComponentName()
		{
			// Falls back to an empty string when the component has no Name property.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(component, true)["Name"];
			if (pd != null)
				return (string)pd.GetValue(component);
			return string.Empty;
		}
		
		/// <summary>
		/// The component owns every descriptor, including the added ones.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return component;
		}
		
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(component, true);
		}
		
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// With no custom properties, the base set is returned, filtered by the given
			// attributes.
			if (CustomPropertiesCount == 0)
				return TypeDescriptor.GetProperties(component, attributes, true);
			// The collection from TypeDescriptor is copied into a new one so the custom
			// descriptors can be added to it. They are appended after the base properties and are
			// not filtered by the given attributes.
			PropertyDescriptorCollection pdcolbase = TypeDescriptor.GetProperties(component, attributes, true);
			PropertyDescriptor[] pdlist = new PropertyDescriptor[pdcolbase.Count];
			pdcolbase.CopyTo(pdlist, 0);
			PropertyDescriptorCollection pdcol = new PropertyDescriptorCollection(pdlist);
			foreach (PropertyDescriptor pd in customProperties) {
				pdcol.Add(pd);
			}
			return pdcol;
		}
		
		public PropertyDescriptorCollection GetProperties()
		{
			if (CustomPropertiesCount == 0)
				return TypeDescriptor.GetProperties(component, true);
			PropertyDescriptorCollection pdcolbase = TypeDescriptor.GetProperties(component, true);
			PropertyDescriptor[] pdlist = new PropertyDescriptor[pdcolbase.Count];
			pdcolbase.CopyTo(pdlist, 0);
			PropertyDescriptorCollection pdcol = new PropertyDescriptorCollection(pdlist);
			foreach (PropertyDescriptor pd in customProperties) {
				pdcol.Add(pd);
			}
			return pdcol;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(component, editorBaseType, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(component, true);
		}
		
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(component, true);
		}
		
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(component, true);
		}
		
		public int CustomPropertiesCount
		{
			// Reports 0 without creating the list, unlike CustomProperties.
			get {
				if (customProperties != null)
					return customProperties.Count;
				return 0;
			}
		}
		
		public ArrayList CustomProperties
		{
			get {
				// Created on first use, so callers may add to the returned list directly.
				if (customProperties == null)
					customProperties = new ArrayList();
				return customProperties;
			}
		}
		
		public void AddProperty(string name, int index)
		{
			// The index is passed through unchanged to the component's GetValue and SetValue
			// calls.
			CustomProperties.Add(new IndexedProperty(componentType, name, index));
		}
	}
}
