// Stand-in for Microsoft.WindowsMobile.PocketOutlook.PimPropertyFlags.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum PimPropertyFlags
    {
        Other
    }
}
