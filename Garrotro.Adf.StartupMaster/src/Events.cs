/*
 * Declares the callback signatures for wizard exit, finish, save-and-close, navigation steps and
 * grid reinitialisation; the cancellable ones receive CancelEventArgs.
 */
namespace Garrotro.Adf.StartupMaster
{
	public delegate void ExitHandler(System.ComponentModel.CancelEventArgs e);
	public delegate void FinishHandler(System.ComponentModel.CancelEventArgs e);
	public delegate void NavigatedHandler();
	public delegate void NavigationFailedHandler(System.Windows.Navigation.NavigationFailedEventArgs e);
	public delegate void NavigationHandler(int inc);
	public delegate void ReInitializeDataGrid();
	public delegate void SaveAndCloseHandler(System.ComponentModel.CancelEventArgs e);
}
