/*
 * Delegate signature for handlers taking the sender and an AdfRowUpdatingEventArgs.
 */
namespace Garrotro.Adf.Data
{
	public delegate void RowUpdatingEventHandler(object sender, AdfRowUpdatingEventArgs e);
}
