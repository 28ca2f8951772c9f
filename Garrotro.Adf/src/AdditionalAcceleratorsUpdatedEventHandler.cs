using System;

namespace Garrotro.Adf
{
	public delegate void AdditionalAcceleratorsUpdatedEventHandler(object sender, EventArgs e);
}
