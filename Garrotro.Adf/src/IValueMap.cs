namespace Garrotro.Adf {
  /// <summary>
  /// Odwzorowanie parametrów na wartości.
  /// </summary>
  public interface IValueMap {
    object this[string key] { get; set; }

    /// <summary>
    /// Check whether a key exists before reading it through the indexer.
    /// </summary>
    bool Contains(string key);
  }
}
