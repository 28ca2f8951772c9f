// Stand-in for Microsoft.WindowsMobile.PocketOutlook.Importance.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum Importance
    {
        Low,
        Normal,
        High
    }
}
