namespace Garrotro.Adf {
  /// <summary>
  /// Identifies a class of windows by key.
  /// </summary>
  public interface IWindowClass {
    string Key { get; }
  }
}
