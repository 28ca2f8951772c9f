namespace Garrotro.ProjectMate.Data.Import
{
	public delegate void ProgressImportEventHandler(object sender, ProgressImportEventArgs e);
}
