/*
 * Delegate signature for handlers that receive a NavigateEventArgs from a sender.
 */
namespace Garrotro.Adf.UI {
    using Garrotro.Adf;

    public delegate void NavigateEventHandler(object sender, NavigateEventArgs e);
}
