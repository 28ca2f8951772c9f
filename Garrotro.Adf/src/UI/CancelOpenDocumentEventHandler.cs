namespace Garrotro.Adf.UI
{
	public delegate void CancelOpenDocumentEventHandler(object sender, CancelOpenDocumentEventArgs e);
}
