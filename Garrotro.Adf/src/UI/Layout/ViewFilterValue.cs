/*
 * Models the named filter parameters of a view and moves their values between XML defaults, filter
 * controls, saved per-user layouts and database commands. Each ViewFilterValue computes an
 * original value from an expression or from a text value converted to its parameter type. When its
 * visible-when condition fails, it is marked so saved user values do not overwrite it. The
 * collection binds values to command parameters, copies them to and from the control registered by
 * ViewFilterFactory through the filter's bindings, and saves or loads them as an XML file named
 * after the presentation's Guid under the user's application data path.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.Layout
{
	public class ViewFilterValue: XmlObject
	{
		public ViewFilterValue(System.Xml.XmlNode node): base(node)
		{
			XmlNode visibleWhenNode = node.SelectSingleNode("visible-when");
			if( visibleWhenNode != null )
			{
				bool isVisible = App.Session.CheckCondition(visibleWhenNode);

				// if parameter is not visible, then user cannot override
				// its value
				overrideUserValue = (!isVisible);

				// A value-when default applies only when its visible attribute matches the
				// evaluated condition. For example, visible="false" value="5" sets Value to the
				// string "5" when the condition is false; the text is stored unconverted.
				XmlNode valueWhenNode = visibleWhenNode.SelectSingleNode("value-when");
				if( valueWhenNode != null )
				{
					object valueWhen = GetDefaultValueFromNode(valueWhenNode, isVisible);
					if( valueWhen != null )
					{
						this.Value = valueWhen;
					}
				}
			}
		}

		private object GetDefaultValueFromNode(XmlNode valueWhenNode, bool isVisible)
		{
			// Returns null, meaning no default, when either attribute is missing or the visibility
			// does not match.
			XmlAttribute attr = valueWhenNode.Attributes["visible"];
			if( attr != null )
			{
				bool visible = Boolean.Parse(attr.Value);

				attr = valueWhenNode.Attributes["value"];
				if( attr != null )
				{
					object val = attr.Value;

					if( visible == isVisible )
					{
						return val;
					}
				}
			}

			return null;
		}

		public object OriginalValue
		{
			get
			{
				// Context-member values come from a data item at bind time, so they have no
				// original value and this throws.
				if( contextMember.Length != 0 )
				{
					throw new InvalidOperationException();
				}

				if( expression.Length != 0 )
				{
					// An expression is evaluated on every call and never cached.
					return App.Eval(expression);
				}

                    if (originalValue == null)
                    {
                        if (textValue.Length != 0)
                        {
                            // The text is converted with the invariant culture, so "1.5" reads as
                            // a double regardless of the user's locale, and the result is cached.
                            // An empty text value gives DBNull.Value.
                            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(this.ParameterType);
                            originalValue = converter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, textValue);
                        }
                        else
                        {
                            originalValue = DBNull.Value;
                        }
                    } 
                    return originalValue;
			}
		}

		public object Value
		{
			get
			{
				// The first read copies OriginalValue, and assigning null makes the next read fall
				// back to it again. For context-member values the getter throws unless a value was
				// set.
				if( paramValue == null )
				{
					paramValue = OriginalValue;
				}

				return paramValue;
			}
			set
			{
				paramValue = value;
			}
		}

		public Type ParameterType
		{
			get
			{
				if( parameterType == null )
				{
					// Type.GetType returns null for a name it cannot resolve, and a null result is
					// looked up again on the next call.
					parameterType = Type.GetType(typeName);
				}

				return parameterType;
			}
		}

		public string ContextMember
		{
			get
			{
				return contextMember;
			}
		}

		/// <summary>
		/// Resets value of associated parameter to its original
		/// value.
		/// </summary>
		internal void Reset()
		{
			// Re-evaluates the expression, if any, rather than restoring a remembered value.
			if( contextMember.Length == 0 )
				paramValue = OriginalValue;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public bool OverrideUserValue
		{
			get
			{
				return overrideUserValue;
			}
		}

		public override string ToString()
		{
			return String.Format("Name: {0}, ParameterType: {1}, ParamValue: {2}", name, parameterType, paramValue);
		}

		[XmlObjectField("@type", XmlFieldNodeFlags.Required)]
		private string typeName;

		[XmlObjectField("@name", XmlFieldNodeFlags.Required)]
		private string name;

		[XmlObjectField("@expression","")]
		private string expression;

		[XmlObjectField("@value", "")]
		private string textValue;

		[XmlObjectField("@context-member", "")]
		private string contextMember;

		private bool overrideUserValue;

		private Type parameterType;

		private object paramValue;

		private object originalValue;

        private void MakeCompilerHappy()
		{
			typeName = typeName;
			name = name;
			expression = expression;
			textValue = textValue;
			contextMember = contextMember;
			overrideUserValue = overrideUserValue;
		}

    }

	/// <summary>
	/// Zero-based collection of ViewFilterValues objects
	/// </summary>
	public class ViewFilterValueCollection: XmlObject, ICollection
	{
		public ViewFilterValueCollection(XmlNode root): base(root)
		{
			XmlNodeList nodes = root.ChildNodes;
			foreach(XmlNode node in nodes)
			{
				if( node.NodeType == XmlNodeType.Element &&
					node.LocalName == "filter-value" )
				{
					// Only filter-value elements become parameters, in document order.
					parameters.Add( new ViewFilterValue(node) );
				}
			}
		}

		public ViewFilterValue this[int index]
		{
			get
			{
				return (ViewFilterValue)parameters[index];
			}
		}

		public ViewFilterValue this[string name]
		{
			get
			{
				// Linear search in which the first parameter with the name wins.
				foreach(ViewFilterValue param in parameters)
				{
					if( param.Name == name )
					{
						return param;
					}
				}
				return null;
			}
		}

		#region ICollection Members

		public int Count
		{
			get
			{
				return parameters.Count;
			}
		}

		public void Reset()
		{
			foreach(ViewFilterValue param in parameters)
			{
				param.Reset();
			}
		}

		#region Binding

		public void BindToCommand(IDbCommand command, IDataItem dataItem)
		{
			foreach(IDbDataParameter dataParam in command.Parameters)
			{
				// Command parameters without a source column, or whose source column names no
				// filter value, keep their current value.
				if( dataParam.SourceColumn.Length != 0 )
				{
					ViewFilterValue viewParam = this[dataParam.SourceColumn];
					if (viewParam != null)
					{
						if( viewParam.ContextMember.Length != 0 )
						{
							// value of parameter is taken from context menu item
							dataParam.Value = dataItem[viewParam.ContextMember];
						}
						else
						{
							dataParam.Value = viewParam.Value;
						}
					}
				}
			}
		}

		#endregion

		#region Layout

		public void SetFilterControlData(Control control)
		{
			// Values come from the FilterValues of the layout registered for the control, which
			// must have been created by ViewFilterFactory.
			PresentationLayout instanceData = ViewFilterFactory.GetInstanceData(control);
			if( instanceData == null )
			{
				throw new ApplicationException("cannot find instance data");
			}

			ViewFilter viewFilter = instanceData.Filter;

			foreach( Binding binding in viewFilter.Bindings )
			{
				ViewFilterValue param = instanceData.FilterValues[binding.DataMember];
				// Each binding names a child control, a property and an index, and the value is
				// looked up by the binding's data member.
				Control controlParam = Common.FindControl(control, binding.ControlName);
				SetPropertyValue(controlParam, binding.PropertyName, binding.Index, param.Value);
			}
		}

		public void GetFilterControlData(Control control)
		{
			PresentationLayout instanceData = ViewFilterFactory.GetInstanceData(control);
			if( instanceData == null )
			{
				throw new ApplicationException("cannot find instance data");
			}

			ViewFilter viewFilter = instanceData.Filter;

			foreach( Binding binding in viewFilter.Bindings )
			{
				ViewFilterValue param = instanceData.FilterValues[binding.DataMember];
				Control controlParam = Common.FindControl(control, binding.ControlName);

				param.Value = GetPropertyValue(controlParam, binding.PropertyName, binding.Index);
			}
		}

		private void SetPropertyValue(Control target, string propertyName, int index, object value)
		{
			try
			{
				// Index -1 means a plain property. Otherwise a method named "Set" plus the
				// property name, taking (int, object), is called: property "Value" with index 2
				// calls SetValue(2, value). Failures are shown to the user and not rethrown, so
				// the remaining bindings still run.
				if( index == -1 )
				{
					System.ComponentModel.PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(target)[propertyName];
					pd.SetValue(target, ConvertTo(pd.PropertyType, value));
				}
				else
				{
					System.Reflection.MethodInfo mi = target.GetType().GetMethod( "Set" + propertyName, new Type[]{typeof(int), typeof(object)} );
					mi.Invoke(target, new object[]{index, value});
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private object GetPropertyValue(Control target, string propertyName, int index)
		{
			try
			{
				if( index == -1 )
				{
					System.ComponentModel.PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(target)[propertyName];
					// An empty string read from a control is stored as DBNull.Value.
					return ConvertTo( pd.GetValue(target) );
				}
				else
				{
					System.Reflection.MethodInfo mi = target.GetType().GetMethod( "Get" + propertyName, new Type[]{typeof(int)} );
					return mi.Invoke(target, new object[]{index});
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
				// On failure the parameter receives DBNull.Value.
				return DBNull.Value;
			}
		}

		private object ConvertTo(object value)
		{
			if( value is string && ((string)value).Length == 0 )
			{
				return DBNull.Value;
			}

			return value;
		}

		private object ConvertTo(Type type, object value)
		{
			// DBNull is replaced for string, int and bool properties, while other types receive
			// DBNull.Value unchanged.
			if( value == DBNull.Value )
			{
				if( type == typeof(string) )
				{
					return string.Empty;
				}

				if( type == typeof(int) )
				{
					return 0;
				}

				if( type == typeof(bool) )
				{
					return false;
				}
			}

			return value;
		}

		public void LoadFilterLayout(Guid presentationGuid)
		{
			try
			{
				// A null reader leaves values untouched. Deserialization errors are swallowed and
				// other errors are logged.
				System.Xml.XmlReader reader = Utils.OpenXmlReader(Path.Combine(
					App.LocalizedUserAppDataPath,
					String.Format("{0}.filter-layout.xml", presentationGuid.ToString())));

				if( reader != null )
				{
					try
					{
						XmlSerializer ser = new XmlSerializer( typeof(ViewFilterValueCollectionLayout) );
						LoadFilterValuesFromLayout( (ViewFilterValueCollectionLayout)ser.Deserialize(reader) );
					}
					catch
					{
					}
					finally
					{
						reader.Close();
					}
				}
			}
			catch(Exception ex)
			{
				App.LogError(ex);
			}
		}

		private void SaveLayout( System.Xml.XmlWriter writer )
		{
			ViewFilterValueCollectionLayout layout = new ViewFilterValueCollectionLayout();

			for(int i = 0; i < parameters.Count; i++)
			{
				ViewFilterValue param = (ViewFilterValue)parameters[i];
				// Context-member values are not saved because they come from the data item.
				if( param.ContextMember.Length != 0 )
					continue;
				ViewFilterValueCollectionLayout.FilterValue filterValue;
				filterValue.Name = param.Name;
				// The type is stored as its full name and resolved back with Type.GetType. The
				// value is written with the invariant culture so it reads back the same under any
				// locale.
				filterValue.Type = param.ParameterType.ToString();
				System.ComponentModel.TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter( Type.GetType(filterValue.Type) );
				filterValue.Value = tc.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, param.Value);
				layout.FilterValues.Add(filterValue);
			}

			XmlSerializer ser = new XmlSerializer(typeof(ViewFilterValueCollectionLayout));
			ser.Serialize(writer, layout);
		}

		public void SaveFilterLayout(Guid presentationGuid)
		{
			try
			{
				// Write errors are logged, not thrown, and the writer is closed even when
				// serialization fails.
				System.Xml.XmlWriter writer = Utils.CreateXmlWriter(Path.Combine(
					App.LocalizedUserAppDataPath,
					String.Format("{0}.filter-layout.xml", presentationGuid.ToString())));
				
				try
				{
					SaveLayout(writer);
				}
				finally
				{
					writer.Close();
				}
			}
			catch(Exception ex)
			{
				App.LogError(ex);
			}
		}

		public void LoadFilterValuesFromLayout( ViewFilterValueCollectionLayout layout )
		{
			for( int i = 0; i < layout.FilterValues.Count; i++ )
			{
				ViewFilterValueCollectionLayout.FilterValue filterValue = (ViewFilterValueCollectionLayout.FilterValue)layout.FilterValues[i];
				foreach( ViewFilterValue param in parameters )
				{
					// A stored value applies only when name and type both match, the parameter is
					// not forced by its visible-when condition, and the stored text is non-empty.
					// Every parameter with that name is updated.
					if( param.Name == filterValue.Name &&
						param.ParameterType == Type.GetType( filterValue.Type ) &&
						!param.OverrideUserValue && filterValue.Value.Length > 0 )
					{
						System.ComponentModel.TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter( Type.GetType(filterValue.Type) );
						param.Value = tc.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, filterValue.Value);
					}
				}
			}
		}

		#endregion

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public void CopyTo(Array array, int index)
		{
			this.parameters.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return this.parameters.GetEnumerator();
		}

		#endregion

		ArrayList parameters = new ArrayList();
	}

	/// <summary>
	/// XmlInclude tells XmlSerializer which type the untyped FilterValues ArrayList holds, so its
	/// items can be written and read back.
	/// </summary>
	[Serializable]
	[XmlRoot("layout")]
	[XmlInclude(typeof(ViewFilterValueCollectionLayout.FilterValue))]
	public class ViewFilterValueCollectionLayout
	{
		public ArrayList FilterValues = new ArrayList();

		/// <summary>
		/// Initializes new instance of ViewFilterValueCollectionLayout
		/// class.
		/// </summary>
		public ViewFilterValueCollectionLayout()
		{
		}

		public struct FilterValue
		{
			public string Name;
			public string Type;
			public string Value;
		}
	}
}
