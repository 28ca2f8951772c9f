using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
#if WPF
using System.Windows;
#endif


namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Only properties typed object or string are checked; a property of any other type always
	/// passes.
	/// </summary>
	public class RequiredFieldValidator : FieldValidator
	{
		/// <summary>
		/// Constructor of class
		/// </summary>
		public RequiredFieldValidator( XmlNode node ) : 
			base ( node )
		{
		}

		protected override void OnValidate(Control control)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties( control )[ PropertyName ];

			Type valueType = pd.PropertyType;

			// For an object-typed property, null or DBNull fails and a string value must also be
			// non-blank; other non-null values pass.
			if( valueType == typeof( object ) )
			{
				object value = pd.GetValue( control );

				if( value == null || value == DBNull.Value )
				{
					throw new Exception( this.Text );
				}

				if( value is string )
				{
					this.ValidateStringValue( (string) value );
				}
			}
			else if( valueType == typeof(string) )
			{
				this.ValidateStringValue( (string) pd.GetValue( control ) );
			}
		}

#if WPF
		/// <summary>
		/// Same rules as the Windows Forms overload; keep the two in step.
		/// </summary>
		protected override void OnValidate(FrameworkElement control)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(control)[PropertyName];
			Type valueType = pd.PropertyType;
			if (valueType == typeof(object))
			{
				object value = pd.GetValue(control);
				if (value == null || value == DBNull.Value)
				{
					throw new Exception( this.Text );
				}
				if (value is string)
				{
					ValidateStringValue((string)value);
				}
			}
			else if (valueType == typeof(string))
			{
				ValidateStringValue((string)pd.GetValue(control));
			}
		}
#endif
		
		private void ValidateStringValue( string value )
		{
			if( value == null )
			{
				throw new Exception( this.Text );
			}

			// Trimming makes a value of only whitespace count as empty, so "  " fails.
			value = value.Trim();

			if( value.Length == 0 )
			{
				throw new Exception( this.Text );
			}
		}
	}
}
