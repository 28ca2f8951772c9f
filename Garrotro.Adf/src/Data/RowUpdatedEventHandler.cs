/*
 * Delegate signature for handlers taking the sender and an AdfRowUpdatedEventArgs.
 */
namespace Garrotro.Adf.Data
{
	public delegate void RowUpdatedEventHandler(object sender, AdfRowUpdatedEventArgs e);
}
