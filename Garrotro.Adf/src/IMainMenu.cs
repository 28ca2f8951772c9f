using System.Collections.Generic;

namespace Garrotro.Adf {
  /// <summary>
  /// Searches the main menu by command.
  /// </summary>
  public interface IMainMenu {
    List<IMenuItem> GetItems();

    IMenuItem FindMenuItem(CommandID commandId);
  }
}
