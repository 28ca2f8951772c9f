// Stand-in for Microsoft.WindowsMobile.PocketOutlook.Contact: its fields are named values of the property set.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Contact : PimItem
    {
    }
}
