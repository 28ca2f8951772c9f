namespace Garrotro.Adf.CommandBars
{
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
