/*
 * Describes a menu node that can hold a command, child and parent items, a group Guid and a name.
 * Because it extends IMenuItemsContainer, it also exposes a MenuItems list.
 */
using System.Collections.Generic;

namespace Garrotro.Adf {
  using System;

  public interface IMenuItem : IMenuItemsContainer {
    ICommand Command { get;set;}

    bool Visible {
      get;
      set;
    }

    List<IMenuItem> ChildMenuItems { get; }

    List<IMenuItem> ParentMenuItems { get; }

    bool IsSeparator { get; }

    void AddChildMenuItem( IMenuItem menuItem );

    Guid Group { get; set; }

    String Name { get; set; }

    string Text { get; }

    void RemoveGroup(Guid groupGuid);

    void ClearChildMenuItems();
  }
}
