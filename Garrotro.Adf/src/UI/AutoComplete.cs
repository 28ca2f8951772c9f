/*
 * Adds AutoComplete, AutoCompleteKey and AutoCompleteMode properties to any control that
 * implements IAutoCompleteTextBox. Each control's settings live in an AutoCompleteProperties
 * object kept in a hashtable keyed by the control. That object is created the first time any
 * getter or setter touches the control. Assigning Storage rebuilds the suggestion lists of every
 * registered control that has autocomplete on in Auto mode.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;


namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Component that can be extended to the IAutoCompleteTextBox.
	/// </summary>
	[ProvideProperty( "AutoCompleteMode", typeof( Control ) ),
	ProvideProperty( "AutoCompleteKey", typeof( Control ) ), 
	ProvideProperty( "AutoComplete", typeof( Control ) )]
	public class AutoComplete : Component, IExtenderProvider
	{
		private IAutoCompleteStorage storage = null;
		private Hashtable properties = new Hashtable( );

		public AutoComplete( )
		{
		}

		internal AutoCompleteProperties GetProperties( Control control )
		{
			// A missing key gives null from the Hashtable indexer, so the first access creates and
			// registers the entry. The cast throws InvalidCastException for a control that does
			// not implement IAutoCompleteTextBox.
			AutoCompleteProperties prop = ( AutoCompleteProperties )properties[ control ];

			if( prop == null )
			{
				prop = new AutoCompleteProperties( this, (IAutoCompleteTextBox)control );
				properties.Add( control, prop );
			}

			return prop;
		}

		[DefaultValue( null )]
		public IAutoCompleteStorage Storage
		{
			get { return storage; }
			set
			{
				storage = value;

				// Assigning null leaves each control's current suggestion list in place.
				if( storage != null )
				{
					foreach( DictionaryEntry de in properties )
					{
						AutoCompleteProperties prop = ( AutoCompleteProperties )de.Value;
						// Only Auto mode reads from storage, and only controls with autocomplete
						// on need a rebuild.
						if( prop.AutoCompleteMode == AutoCompleteMode.Auto && prop.AutoComplete )
							prop.InitializeAutoComplete( );
					}
				}
			}
		}

		[Category( "Behavior" )]
		[DefaultValue( false )]
		public bool GetAutoComplete( Control control )
		{
			AutoCompleteProperties prop = GetProperties( control );
			return prop.AutoComplete;
		}

		public void SetAutoComplete( Control control, bool value )
		{
			AutoCompleteProperties prop = GetProperties( control );
			prop.AutoComplete = value;
		}

		[DefaultValue( "" )]
		[Category( "Behavior" )]
		public string GetAutoCompleteKey( Control control )
		{
			AutoCompleteProperties prop = GetProperties( control );
			return prop.AutoCompleteKey;
		}

		public void SetAutoCompleteKey( Control control, string value )
		{
			AutoCompleteProperties prop = GetProperties( control );
			prop.AutoCompleteKey = value;
		}

		[Category( "Behavior" )]
		[DefaultValue( AutoCompleteMode.Default )]
		public AutoCompleteMode GetAutoCompleteMode( Control control )
		{
			AutoCompleteProperties prop = GetProperties( control );
			return prop.AutoCompleteMode;
		}

		public void SetAutoCompleteMode( Control control, AutoCompleteMode value )
		{
			AutoCompleteProperties prop = GetProperties( control );
			prop.AutoCompleteMode = value;
		}

		public bool CanExtend( object extendee )
		{
			// The designer offers the three extender properties only to controls for which this
			// returns true.
			if( extendee != null && extendee is IAutoCompleteTextBox )
				return true;

			return false;
		}
	}
}
