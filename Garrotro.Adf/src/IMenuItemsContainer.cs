/*
 * Exposes the list of menu items that a container holds.
 */
using System.Collections.Generic;

namespace Garrotro.Adf {
  public interface IMenuItemsContainer {
    List<IMenuItem> MenuItems { get; }
  }
}
