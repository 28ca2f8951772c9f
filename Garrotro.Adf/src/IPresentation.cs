using System;

namespace Garrotro.Adf
{
  using Data;

  /// <summary>
  /// A view: its layout, the actions available, its data provider, extensions and toolbar merging
  /// with a frame window.
  /// </summary>
  public interface IPresentation
  {
    /// <summary>
    /// Pobiera układ elementów widoku.
    /// </summary>
    IPresentationLayout Layout { get; }

    /// <summary>
    /// Pobiera tablicę poleceń, które mogą zostać wykonane na bieżącym
    /// widoku.
    /// </summary>
    ICommand[] Actions { get; }

    /// <summary>
    /// Pobiera domyślne polecenie utworzenia obiektu tworzonego przez widok.
    /// </summary>
    CommandID DefaultCreateCommandID { get; }

    /// <summary>
    /// Pobiera dostawcę danych dla widoku.
    /// </summary>
    IDataProvider DataProvider { get; }

    /// <summary>
    /// Pobiera hiperłącze do widoku.
    /// </summary>
    ILink Link { get; }

    IInfoPanelManager InfoManager { get; }
    bool HasExtensions { get; }

    System.Collections.Generic.IList<IPresentationExtension> Extensions { get; }

    System.Guid Guid { get; }

    string Name { get; }

    /// <summary>
    /// Pairs with MergeToolbar; a view merged into a window should be unmerged from that same
    /// window.
    /// </summary>
    void UnmergeToolbar(UI.IFrameWindow window);
    void MergeToolbar(UI.IFrameWindow window);

    bool ContainsDocument(System.Guid value);

  }

  /// <summary>
  /// Default and ChangeState share the value 0, so they cannot be told apart by value; Unknown is
  /// -1.
  /// </summary>
  public enum Operation
  {
    Unknown = -1,
    Default = 0,
    ChangeState = 0,
    Create = 1,
    Edit = 2,
    Accept = 3,
    Reject = 4,
    Delete = 5,
    CreateDocument = 6,
    New = 7,
    Update = 8,
    Insert = 9,
    Deleted = 10,
    Changed = 11,
    Field = 12,
    Remove = 13,
    GetByFileAs = 14,
    Read = 15,
    // Actions of user-defined commands (their ActionID).
    KillObject = 16,
    MakeClass = 17,
    MakeLink = 18,
    ShowLog = 19,
    ShowReport = 20,
    ShowForm = 21,
    ShowDocument = 22,
    _COUNT = 23
  }
}
