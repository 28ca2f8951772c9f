/*
 * Delegate signature for handlers that receive a QueryCommandTextEventArgs from a sender.
 */
namespace Garrotro.Adf.CommandBars {
    public delegate void QueryCommandTextEventHandler(object sender, QueryCommandTextEventArgs e);
}
