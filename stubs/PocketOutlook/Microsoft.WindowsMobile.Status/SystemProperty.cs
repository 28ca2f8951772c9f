// Stand-in for Microsoft.WindowsMobile.Status.SystemProperty.
namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        CradlePresent
    }
}
