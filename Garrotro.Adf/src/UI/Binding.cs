/*
 * One binding declared by an XML element, linking a control's property to a data column, an
 * expression or a fixed value. Each field is tagged with the XML attribute it maps to and, for the
 * optional ones, a default; the XmlObject base constructor receives the node before the body here
 * runs.
 */
using System;
using System.Xml;

namespace Garrotro.Adf.UI
{
	public class Binding : XmlObject 
	{
		#region Fields

		[ XmlObjectField( "@control" , XmlFieldNodeFlags.Required ) ]
		private string controlName;

		[ XmlObjectField( "@property" , XmlFieldNodeFlags.Required ) ]
		private string propertyName;

		[ XmlObjectField( "@event" , "" ) ]
		private string eventName;

		[ XmlObjectField( "@data-member" , "" ) ]
		private string dataMember;

		[ XmlObjectField( "@format" , "" ) ]
		private string format;

		/// <summary>
		/// An index below zero means a plain property; zero or more means BindingManager calls
		/// Set&lt;Property&gt;/Get&lt;Property&gt; with this index.
		/// </summary>
		[ XmlObjectField( "@index" , -1 ) ]
		private int index;
		
		[ XmlObjectField( "@readOnly" , false ) ]
		private bool readOnly;
		
		[ XmlObjectField( "@expression" , "" ) ]
		private string expression;
		
		[ XmlObjectField( "@value" , "" ) ]
		private string textValue;

		private void MakeCompilerHappy()
		{
			controlName = controlName;
			propertyName = propertyName;
			eventName = eventName;
			dataMember = dataMember;
			format = format;
			index = index;
			readOnly = readOnly;
			expression = expression;
			textValue = textValue;
		}

		#endregion

		#region Constructors

		internal Binding( XmlNode node ) : base( node ) 
		{
			// With no event attribute the event name is derived from the property, so property
			// "Text" gives "TextChanged".
			if (eventName.Length == 0)
			{
				eventName = propertyName + "Changed";
			}
		}

		#endregion

		#region Properties

		public string FormatString 
		{
			get
			{
				return format;
			}
		}

		public string ControlName
		{
			get
			{
				return controlName;
			}
		}

		public string DataMember
		{
			get
			{
				return dataMember;
			}
		}

		public string PropertyName
		{
			get
			{
				return propertyName;
			}
		}

		public string EventName
		{
			get
			{
				return eventName;
			}
		}

		public int Index 
		{
			get
			{
				return index;
			}
		}

		public bool ReadOnly 
		{
			get 
			{
				return readOnly;
			}
		}

		public string Expression
		{
			get
			{
				return expression;
			}
		}

		public string Value
		{
			get
			{
				return textValue;
			}
		}

		#endregion
	}
}
