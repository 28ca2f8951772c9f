/*
 * Describes a toolbar: its visibility and size, its buttons, lookup of a button by command ID or
 * by name, and conversion of a point to screen coordinates as a pair of doubles.
 */
using System;

namespace Garrotro.Adf {
  using System.Collections.Generic;

  public interface IToolBar {
    IToolBarButton FindButton(CommandID commandId);
    bool Visible { get; set; }

    int BarWidth { get; }

    int BarHeight { get; }

    List<IToolBarButton> GetItems();

    IToolBarButton FindButton(string commandName);

    Tuple<double, double> PointToScreen(double x, double y);
  }
}
