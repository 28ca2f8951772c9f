// http://msdn.microsoft.com/pl-pl/magazine/dd419663.aspx#S5
namespace Garrotro.Adf {
  /// <summary>
  /// Returns menu items as IMenuItem; one overload also takes the item's text.
  /// </summary>
  public interface IMenuItemFactory {
    IMenuItem CreateMenuItem();

    IMenuItem CreateMenuItem(string text);
  }
}
