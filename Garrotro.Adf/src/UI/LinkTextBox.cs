/*
 * A text box whose text is opened as a link when clicked with Control held. Text without a scheme
 * gets DefaultScheme prefixed before a process is started for it, and any failure is shown to the
 * user.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	public class LinkTextBox : AutoTextBox
	{
		public string defaultScheme = String.Empty;

		public int emailType = 0;
		public LinkTextBox() : base()
		{
		}

		[System.ComponentModel.DefaultValue("")]
		public string DefaultScheme
		{
			get
			{
				return defaultScheme;
			}
			set
			{
				defaultScheme = value;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Link opening is skipped when emailType is 5.
			if(emailType != 5)
			{
				string loc = this.Text.Trim();
				if( loc.Length != 0 )
				{
					if( (ModifierKeys & Keys.Control) == Keys.Control )
					{
						string scheme = String.Empty;
						try
						{
							// Text that is not an absolute URI throws here and leaves the scheme
							// empty.
							Uri uri = new Uri(loc);
							scheme = uri.Scheme;
						}
						catch
						{
						}

						if( scheme.Length == 0 )
						{
							// The prefix is joined to the text as is, so DefaultScheme must
							// include any separator the scheme needs.
							loc = DefaultScheme + loc;
						}

						if( loc.Length != 0 )
						{
							try
							{
								using( new WaitCursor() )
								{
									System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(loc);
									System.Diagnostics.Process.Start(pi);
								}
							}
							catch(Exception ex)
							{
								App.ShowError(ex);
							}
						}
					}
				}
			}
            // The base handler runs for every click, whether or not a link was opened.
            base.OnMouseDown(e);
		}
	}
}
