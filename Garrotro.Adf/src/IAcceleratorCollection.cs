/*
 * Declares a collection of search accelerators: the text to search, the command IDs and categories
 * they use, default and additional accelerators, one setup accelerator and an extra menu item. Two
 * events report changes to the additional accelerators and to visibility, and each has a matching
 * On method that takes EventArgs.
 */
namespace Garrotro.Adf {
  using System;
  using System.Collections.Generic;

  public interface IAcceleratorCollection {
    #region Properties

    string TextToSearch {get; set;}

    CommandID DefaultMapsSearchEngine {get;}

    bool DefaultMapsSearchEngineIsSet {get;}

    List<CommandID> CommandIDs {get;}

    List<string> Categories {get;}

    List<IAccelerator> AcceleratorsList {get;}

    IMenuItem AdditionalMenuItem { get; }

    List<IAccelerator> DefaultAccelerators { get; }

    List<IAccelerator> AdditionalAccelerators { get; }

    IAccelerator SetupAccelerator { get; }

    #endregion Properties

    #region Events

    event AdditionalAcceleratorsUpdatedEventHandler AdditionalAcceleratorsUpdated;

    event AcceleratorsVisibilityChangedEventHandler AcceleratorsVisibilityChanged;

    #endregion Events

    #region Methods

    void OnAcceleratorsVisibilityChanged(EventArgs e);

    void OnAdditionalAcceleratorsUpdated(EventArgs e);

    void Requery();

    void ReInit();

    /// <summary>
    /// Callers that leave out the argument pass true.
    /// </summary>
    void RefreshAdditionalAccelerators(bool showAdditionalAccelsMenuItem = true);

    /// <summary>
    /// Metoda do ustawiania widocznosci akceleratorów w zależności od tego czy są jakieś dodatkowe do wyświetlenia.
    /// </summary>
    void SetAcceleratorsVisibility();

    void OnAcceleratorClick(CommandID commandID);

    /// <summary>
    /// The same items come back as an array here and as a list from GetAllItemsWpf.
    /// </summary>
    IMenuItem[] GetAllItems();

    List<IMenuItem> GetAllItemsWpf();

    #endregion
  }
}
