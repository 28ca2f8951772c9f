namespace Garrotro.Adf
{
	public delegate void DocumentOperationEventHandler(object sender, DocumentOperationEventArgs e);
}
