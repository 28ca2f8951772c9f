/*
 * Stores and restores the client size of sizable dialogs in the application settings, using a key
 * built from the dialog's runtime type name. SaveLayout writes the size as an invariant string,
 * and LoadLayout parses it back. Only for the type named "DocumentSelectorDialog" are the window
 * state and the location also saved and restored. Both methods skip dialogs whose border style is
 * not Sizable. The constructor registers the instance with ServiceManager, so creating it is what
 * makes it available to callers.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Garrotro.Adf.Services;
	using Microsoft.Win32;

	internal class FormLayoutService : IFormLayoutService
	{
		public FormLayoutService()
		{
			ServiceManager.Add( typeof( IFormLayoutService ), this );
		}

		#region IFormLayoutService Members

		public void SaveLayout( ModalDialog dialog )
		{
			if ( dialog.FormBorderStyle == FormBorderStyle.Sizable )
			{
				// The size is divided by the DPI scale factors so it is stored in unscaled units;
				// LoadLayout multiplies the stored value back by the same factors before
				// assigning it to ClientSize.
				Size size = new Size(
					(int)( dialog.ClientSize.Width / SystemParameters.ScaleX ),
					(int)( dialog.ClientSize.Height / SystemParameters.ScaleY ) );

				SizeConverter sizeConverter = new SizeConverter();
				PointConverter pointConverter = new PointConverter();

				Point point = dialog.Location;

				// The key uses only the short type name, so two dialog classes with the same name
				// in different namespaces share one entry.
				App.Settings[ "DialogLayout_" + dialog.GetType().Name ] = sizeConverter.ConvertToInvariantString( size );

				if( dialog.GetType().Name == "DocumentSelectorDialog" )
				{
					// The state is stored as the enum's integer value, and LoadLayout casts it
					// back with Convert.ToInt32.
					App.Settings[ "DialogLayoutState_" + dialog.GetType().Name ] = ((int)dialog.WindowState).ToString();
					App.Settings[ "DialogLayoutLocation_" + dialog.GetType().Name ] = pointConverter.ConvertToInvariantString( point );
				}
			}
		}

		public void LoadLayout( ModalDialog dialog )
		{
			if ( dialog.FormBorderStyle == FormBorderStyle.Sizable )
			{
				// The size is read first but applied last, after the state and location have been
				// restored.
				string settingValueSize = ( string ) App.Settings[ "DialogLayout_" + dialog.GetType().Name ];

				if ( dialog.GetType().Name == "DocumentSelectorDialog" )
				{
					// A missing entry becomes an empty string, so the parse below is skipped
					// rather than failing.
					string stateString = 
						(App.Settings["DialogLayoutState_" + dialog.GetType().Name]) == null ?
						"" :
						(App.Settings["DialogLayoutState_" + dialog.GetType().Name]).ToString();

					if( string.IsNullOrEmpty( stateString ) == false )
					{
						// A stored value that is not numeric makes Convert.ToInt32 throw a
						// FormatException.
						dialog.WindowState = (FormWindowState)System.Convert.ToInt32( stateString );
					}

					string pointString =
						(App.Settings["DialogLayoutLocation_" + dialog.GetType().Name]) == null ?
						"" :
						(App.Settings["DialogLayoutLocation_" + dialog.GetType().Name]).ToString();
						
					if( string.IsNullOrEmpty( pointString ) == false )
					{
						PointConverter pointConverter = new PointConverter();
						dialog.Location = ( Point ) pointConverter.ConvertFromInvariantString( pointString );
					}
				}

				// Example: a stored "400, 300" with both scale factors at 1.5 gives a ClientSize
				// of 600×450; fractional results are truncated by the int casts.
				if ( string.IsNullOrEmpty( settingValueSize) == false )
				{
					SizeConverter sizeConverter = new SizeConverter();					
					Size size = (Size) sizeConverter.ConvertFromInvariantString( settingValueSize );
					dialog.ClientSize = new Size(
						(int)( size.Width * SystemParameters.ScaleX ),
						(int)( size.Height * SystemParameters.ScaleY ) );
				}
			}
		}

		#endregion
	}
}
