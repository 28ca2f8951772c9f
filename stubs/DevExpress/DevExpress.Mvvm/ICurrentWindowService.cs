// Stand-in for DevExpress.Mvvm.ICurrentWindowService: the window service a view model closes its window through.
namespace DevExpress.Mvvm
{
    public interface ICurrentWindowService
    {
        void Close();
    }
}
