/*
 * Moves values between a DataRow and a tree of controls as described by the XML "bindings"
 * element. DataExchange(Control, DataRow) writes row values into control properties, and
 * DataExchange(DataRow, Control) reads them back into the row. In both directions the bindings
 * named "this" apply to the root control, then EnumerateControls walks every descendant and
 * applies the bindings listed under its Name. Properties are reached by reflection, either as a
 * plain property or, when a binding has an index, through Set<Property>(index, value) and
 * Get<Property>(index) methods, with values converted by type converters using the invariant
 * culture.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Linq;
using System.Globalization;

namespace Garrotro.Adf.UI
{
	public class BindingManager : XmlObject
	{
		#region fields

		[XmlObjectField( "bindings" , XmlFieldNodeFlags.Required )]
		private BindingCollection bindings;

		private void MakeCompilerHappy()
		{
			bindings = bindings;
		}

		#endregion

		public BindingManager( XmlNode node ) : base( node ) 
		{
			
		}
		

		public BindingCollection Bindings
		{
			get
			{
				return bindings;
			}
		}


		#region Binding Manager Logic

		/// <summary>
		/// Depth first: each child's descendants are handled before the child itself. The root is
		/// not passed to func here; DataExchange handles it through the "this" bindings.
		/// </summary>
		private void EnumerateControls( Control control , DataRow dataRow , UpdateBoundData func )
		{
			int count = control.Controls.Count;

			if ( count == 0 ) 
			{
				return;
			}

			for ( int i = 0 ; i < count ; i ++ )
			{
				Control child = control.Controls[ i ];
				
				EnumerateControls( child , dataRow , func );

				Binding[] ba = bindings[ child.Name ];


				func( child , dataRow , ba);
			}
		}

		private delegate void UpdateBoundData( Control item , DataRow dataRow , Binding[] ba );


		public void DataExchange( Control dest , DataRow src )
		{
			if (bindings == null) { return; }

			Binding[] ba = bindings[ "this" ];

			SetBoundData( dest , src , ba );

			EnumerateControls( dest , src , new UpdateBoundData( SetBoundData ) );
		}

		private void SetBoundData( Control item , DataRow src , Binding[] ba )
		{
			if ( ba == null )
				return;
			
			int bindingCount = ba.Length;

		
			// A control of this grid type gets the row's whole DataSet as its DataSource before
			// any bindings for it are applied.
			if ( typeof(Janus.Windows.GridEX.GridEX).IsAssignableFrom( item.GetType() ) )
			{
				PropertyDescriptor dataSource = TypeDescriptor.GetProperties( item )[ "DataSource" ];
				dataSource.SetValue( item , src.Table.DataSet );
			}

			for ( int i = 0 ; i < bindingCount ; i ++ )
			{
				Binding bi = ba[ i ];
				
				object value = null;

				try 
				{
					// The source is chosen in order: data column, then evaluated expression, then
					// literal value; with none set, null is written.
					if ( bi.DataMember.Length != 0 ) 
					{
						value = src[ bi.DataMember ];
					}
					else if ( bi.Expression.Length != 0 )
					{
						value = App.Eval( bi.Expression );
					}
					else if ( bi.Value.Length != 0 )
					{
						value = bi.Value;
					}

					if ( bi.Index < 0 )
					{
						PropertyInfo[] pia = item.GetType().GetProperties();
			
						PropertyInfo pai = Enumerable.FirstOrDefault( pia , delegate( PropertyInfo propertyInfo ) {
						                                                        return propertyInfo.Name == bi.PropertyName; } );

						Type type = pai.PropertyType;

						if ( bi.FormatString.Length > 0 ) 
						{
							value = FormatValue( value , type , bi.FormatString );
						}
						else 
						{
							value = ConvertToType( type , value );
						}

				        pai.SetValue( item , value , null );
					}
					else
					{
						// Indexed bindings call Set<Property>(int, value); the target type is the
						// type of that method's second parameter.
						MethodInfo setter = item.GetType().GetMethod( "Set" + bi.PropertyName );
						Type type = setter.GetParameters()[ 1 ].ParameterType;

						// With a format string the value goes through FormatValue and not through
						// ConvertToType.
						if ( bi.FormatString.Length > 0 ) 
						{
							value = FormatValue( value , type , bi.FormatString );
						}
						else 
						{
							value = ConvertToType( type , value );
						}
                        setter.Invoke( item , new object[] { bi.Index , value } );
					}



				}
				catch ( System.Exception ex ) 
				{
					// A failure is logged and shown, then the loop goes on with the next binding
					// for the same control.
					App.LogError( ex );
					string msg = string.Format( "Data binding error! Control: {0} Property: {1} DataMember: {2}",
						bi.ControlName , bi.PropertyName , bi.DataMember );

					MessageBox.Show( msg + "\r\n\r\n" + ex.ToString() );
				}
			}
		}

		private object ConvertToType( Type type , object value )
		{
			// DBNull becomes null only for array-typed targets.
			if (value == DBNull.Value && type.IsArray )
			{
				return null;
			}

			if ( type == typeof(object) || value.GetType() == type ) 
			{
				return value;
			}
			else
			{
				// Any other mismatch goes through an invariant string, so an int 5 for a string
				// property becomes "5", and "5" for an Int32 property is parsed by the Int32
				// converter.
				if ( value.GetType() != typeof(string) ) 
				{
					value = Convert.ToString( value , CultureInfo.InvariantCulture );
				}

				TypeConverter converter = TypeDescriptor.GetConverter( type );
				return converter.ConvertFromInvariantString( null , (string)value );
			}
		}


		public void DataExchange( DataRow dest , Control src )
		{
			if (bindings == null) { return; }

			Binding[] ba = bindings[ "this" ];

			GetBoundData( src , dest , ba );

			EnumerateControls( src , dest , new UpdateBoundData( GetBoundData ) );
		}
		
		private void GetBoundData( Control item , DataRow dest , Binding[] ba )
		{
			if ( ba == null ) { return; }

			int bindingCount = ba.Length;

			for ( int i = 0 ; i < bindingCount ; i ++ )
			{
				Binding bi = ba[ i ];
				
				// Only column-backed bindings write back; expression and literal bindings are
				// one-way.
				if ( bi.DataMember.Length != 0 ) 
				{
					DataColumn column = dest.Table.Columns[ bi.DataMember ];

					// Either a read-only column or a binding marked read-only leaves the row value
					// unchanged.
					if ( !column.ReadOnly && !bi.ReadOnly ) 
					{
						object value;

						if ( bi.Index < 0 )
						{
							PropertyInfo[] pia = item.GetType().GetProperties();

							PropertyInfo pai = Enumerable.FirstOrDefault( pia , delegate( PropertyInfo propertyInfo ) {
							                                                        return propertyInfo.Name == bi.PropertyName; } );

						
							value = pai.GetValue( item , null );
						}
						else
						{
							// Indexed bindings read through a Get<Property>(int) method.
							MethodInfo getter = item.GetType().GetMethod( "Get" + bi.PropertyName , new Type[] { typeof(int) } );
                            value = getter.Invoke( item , new object[] { bi.Index } );
						}

						dest[ column ] = ParseValue( value , column.DataType );
					}
				}
			}
		}

		private object ParseValue( object value , Type columnDataType )
		{
			// Null, DBNull and the empty string are all stored as DBNull, so a cleared text box
			// empties the column.
			if ( value == null || value == DBNull.Value ) 
			{
				return DBNull.Value;
			}
			else if ( value is string && ((string)value).Length == 0 ) 
			{
				return DBNull.Value;
			}
			else if ( columnDataType == value.GetType() ) 
			{
				return value;
			}
			else
			{	
				// Other values are converted through an invariant string: text "42" for an Int32
				// column becomes 42.
				string str = Convert.ToString( value , CultureInfo.InvariantCulture );
				TypeConverter converter = TypeDescriptor.GetConverter( columnDataType );

				return converter.ConvertFromInvariantString( null , str );
			}
		}

		private object FormatValue( object value , Type propertyType , string formatString )
		{
			if ( value == null ) 
			{
				return value;
			}
			else
			{
				// Formatting applies only when a non-string value goes into a string property;
				// "F2" turns 3.5 into "3.50" under the current culture. Every other value is
				// returned as is, without type conversion.
				if ( propertyType == typeof( string ) && value.GetType() != typeof( string ) ) 
				{
					if ( formatString.Length != 0 )
					{
						return string.Format( "{0:" + formatString + "}" , value );
					}
					else
					{
						return value.ToString();
					}
				}
				else
				{
					return value;
				}
			}
		}

		#endregion
	}
}
