using System.Collections.Generic;
using DevExpress.Xpf.Bars;

namespace Garrotro.Adf {
  /// <summary>
  /// Searches the main menu by command; one overload takes a DevExpress item collection so callers
  /// need not cast.
  /// </summary>
  public interface IMainMenu {
    List<IMenuItem> GetItems();

    IMenuItem FindMenuItem(CommandID commandId);

    // Aby nie trzeba bylo rzutowac przy kazdym wywolaniu
    IMenuItem FindMenuItem(CommonBarItemCollection items, CommandID commandId);
  }
}
