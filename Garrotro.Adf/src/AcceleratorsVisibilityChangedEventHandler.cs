using System;

namespace Garrotro.Adf
{
	public delegate void AcceleratorsVisibilityChangedEventHandler(object sender, EventArgs e);
}
