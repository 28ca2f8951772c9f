namespace Garrotro.Adf.Dialogs
{
	public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);
}
