// Stand-in for Microsoft.WindowsMobile.Status.ChangeEventHandler.
namespace Microsoft.WindowsMobile.Status
{
    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);
}
