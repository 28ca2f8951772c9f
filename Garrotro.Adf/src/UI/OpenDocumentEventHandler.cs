namespace Garrotro.Adf.UI
{
	public delegate void OpenDocumentEventHandler(object sender, OpenDocumentEventArgs e);
}
