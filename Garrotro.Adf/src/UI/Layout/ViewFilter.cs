/*
 * Holds a view's filter definition: the caption, the filter control class name, the bindings
 * between filter values and control properties, and a copy of the node when it has a controls
 * element. ViewFilterFactory creates the control from that definition and keeps a static map from
 * each live control to its layout. ViewFilterValueCollection later queries that map to move values
 * into and out of the control, and the entry is removed when the control is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Garrotro.Adf.UI.Layout
{
	public class ViewFilter: XmlObject
	{
		public ViewFilter(XmlNode node): base(node)
		{
			caption = Common.GetNodeUIValue(node, "caption");

			XmlNode filterNode = node.SelectSingleNode("controls");
			if( filterNode != null )
			{
				// The whole filter node is cloned, not just the controls child, and filterData
				// stays null when there is no controls element.
				filterData = node.Clone();
			}
		}

		public string Caption
		{
			get
			{
				return caption;
			}
		}

		public Type ControlType
		{
			get
			{
				if( controlType == null )
				{
					// Resolved on first use and cached once non-null.
					controlType = Common.ResolveType(className);
				}

				return controlType;
			}
		}

		public BindingCollection Bindings
		{
			get
			{
				return bindings;
			}
		}

		internal XmlNode FilterData
		{
			get
			{
				return filterData;
			}
		}

		private string caption;
		
		[XmlObjectField("@class", XmlFieldNodeFlags.Required)]
		private string className;

		[XmlObjectField("bindings", XmlFieldNodeFlags.Required)]
		private BindingCollection bindings;

		private Type controlType;

		private XmlNode filterData;

		private void MakeCompilerHappy()
		{
			// just to get rid of those compile time warnings
			className = className;
			bindings = bindings;
		}
	}

	/// Constructs IFilterControl instances
	internal sealed class ViewFilterFactory
	{
		/// Can't create instances.
		private ViewFilterFactory() {}

		public static IFilterControl CreateControl(PresentationLayout layout)
		{
			ViewFilter viewFilter = layout.Filter;

			IFilterControl res = CreateControlInternal(viewFilter);

			// The created object must derive from Control, otherwise the cast throws before it is
			// registered.
			Control control = (Control)res;
			control.Disposed += new EventHandler(control_Disposed);
			instanceData.Add(control, layout);

			return res;
		}

		public static PresentationLayout GetInstanceData(Control control)
		{
			// Returns null for controls not created here or already disposed.
			return (PresentationLayout)instanceData[control];
		}

		private static IFilterControl CreateControlInternal(ViewFilter viewFilter)
		{
			Type type = viewFilter.ControlType;

			// A constructor taking an XmlNode wins over the default constructor and receives
			// FilterData, which may be null.
			System.Reflection.ConstructorInfo constructorInfo = type.GetConstructor( new Type[]{ typeof(XmlNode) } );
			if( constructorInfo == null )
			{
				// create control instance using default constructor
				return (IFilterControl) Activator.CreateInstance(type);
			}
			else
			{
				// create control instance using constructor that takes XmlNode
				return (IFilterControl) constructorInfo.Invoke( new object[]{viewFilter.FilterData} );
			}
		}

		private static void control_Disposed(object sender, EventArgs e)
		{
			instanceData.Remove(sender);
		}

		private static readonly Hashtable instanceData = new Hashtable();
	}
}
