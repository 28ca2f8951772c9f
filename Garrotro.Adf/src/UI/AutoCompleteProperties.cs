/*
 * Holds one control's autocomplete settings and applies them to the control's WinForms
 * AutoCompleteMode and AutoCompleteSource. The on/off state is not stored here; it is read from
 * whether the control's mode is None. In Auto mode, suggestions come from the parent's storage
 * under a key. Text the user typed is added back to that storage when the control is validated, so
 * the history grows as the control is used.
 */
using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The telling class which the extended control has and uses.
	/// </summary>
	internal class AutoCompleteProperties
	{
		private IAutoCompleteTextBox control = null;
		private AutoCompleteMode autoCompleteMode;
		private AutoComplete parent;
		string autoCompleteKey = string.Empty;
		string[] list = new string[ 0 ];
		bool keyPressed = false;

		public AutoCompleteProperties( AutoComplete parent, IAutoCompleteTextBox control )
		{
			this.parent = parent;
			this.control = control;
			this.control.Validated += new EventHandler( OnValidated );
			this.control.KeyPress += new System.Windows.Forms.KeyPressEventHandler( OnKeyPress );
		}

		internal string[] GetAutoCompleteList( )
		{
			if( AutoCompleteMode == AutoCompleteMode.Auto && parent.Storage != null )
				return parent.Storage[ GetKey( ) ];

			return new string[0];
		}

		private string GetKey( )
		{
			// An empty key falls back to the control's Name, e.g. "" with Name "textUser" gives
			// "textUser".
			if( AutoCompleteKey.Length == 0 )
				return control.Name;

			return AutoCompleteKey;
		}

		public string AutoCompleteKey
		{
			get
			{
				// A null assignment reads back as empty, so GetKey never sees null.
				if( autoCompleteKey != null )
					return autoCompleteKey;
				else
					return string.Empty;
			}
			set
			{
				autoCompleteKey = value;

				// The suggestion source is rebuilt only while autocomplete is on.
				if( AutoComplete )
					InitializeAutoComplete( );
			}
		}

		public AutoCompleteMode AutoCompleteMode
		{
			get { return autoCompleteMode; }
			set
			{
				// Assigning the same mode again does nothing, so the list is not rebuilt
				// needlessly.
				if( autoCompleteMode != value )
				{
					autoCompleteMode = value;

					if( AutoComplete )
						InitializeAutoComplete( );
				}
			}
		}

		public bool AutoComplete
		{
			get { return ( control.AutoCompleteMode != System.Windows.Forms.AutoCompleteMode.None ); }
			set
			{
				if( AutoComplete != value )
				{
					// Turning autocomplete on always uses Suggest. Turning it off sets None and
					// leaves the source as it was.
					control.AutoCompleteMode = ( value ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.None );

					if( AutoComplete )
						InitializeAutoComplete( );
				}
			}
		}

		internal void InitializeAutoComplete( )
		{
			// Forces Suggest even when called from the Storage setter, where the control may
			// already be in that mode.
			control.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;

			switch( AutoCompleteMode )
			{
				// Default is treated the same as FileSystem.
				case AutoCompleteMode.Default:
				case AutoCompleteMode.FileSystem:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
					break;
				case AutoCompleteMode.UrlAll:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
					break;
				case AutoCompleteMode.UrlHistory:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
					break;
				case AutoCompleteMode.UrlMru:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
					break;
				case AutoCompleteMode.CustomList:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
					break;
				case AutoCompleteMode.Auto:
					control.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
					// A new collection holds a copy of the stored entries as they are now. Later
					// storage changes show up only after this runs again.
					System.Windows.Forms.AutoCompleteStringCollection collection = new System.Windows.Forms.AutoCompleteStringCollection( );
					collection.AddRange( GetAutoCompleteList( ) );
					control.AutoCompleteCustomSource = collection;
					break;
			}
		}

		private void OnValidated( object sender, EventArgs e )
		{
			// The keyPressed flag means only text the user typed since the last validation is
			// stored; text set from code without a key press is not added.
			if( AutoCompleteMode == AutoCompleteMode.Auto && parent.Storage != null && keyPressed )
				parent.Storage.Add( GetKey( ), control.Text );

			// Reset in all cases, so the next store needs a new key press.
			keyPressed = false;
		}

		private void OnKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			keyPressed = true;
		}
	}
}
