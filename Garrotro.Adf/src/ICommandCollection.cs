using System;

namespace Garrotro.Adf {
  /// <summary>
  /// Commands addressable both by CommandID and by position; a Guid group allows removing a batch
  /// at once.
  /// </summary>
  public interface ICommandCollection {
    ICommand Attach(ICommand value);

    /// <summary>
    /// The group Guid is what RemoveGroup later uses to remove this command together with the rest
    /// of its batch.
    /// </summary>
    ICommand Attach(ICommand value, Guid group);

    bool ContainsKey(CommandID commandId);

    /// <summary>
    /// Pobiera obiekt <see cref="ICommand"/> o określonym
    /// identyfikatorze.
    /// </summary>
    ICommand this[CommandID index] { get; }

    /// <summary>
    /// Pobiera obiekt <see cref="ICommand"/> określony 
    /// indeksem.
    /// </summary>
    ICommand this[int index] { get; }

    /// <summary>
    /// Pobiera liczbę obiektów znajdujących się w kolekcji.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Usuwa wszystkie komendy z danej grupy
    /// </summary>
    /// <param name="group"></param>
    void RemoveGroup(Guid group);

  }
}
