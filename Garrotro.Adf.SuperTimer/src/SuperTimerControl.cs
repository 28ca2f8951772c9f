using System.Windows.Forms;

using Garrotro.Adf.StyledControls;


namespace Garrotro.Adf.UI {
  /// <summary>
  /// Describes options which are not relate only with form's state.
  /// </summary>
  public enum SuperTimerState {
    /// <summary>
    /// Stopper was not started before or it had been reset before.
    /// It does not determine form's state.
    /// </summary>
    New,
    /// <summary>
    /// Timer has been started.
    /// </summary>
    Started,
    /// <summary>
    /// Timer is paused but it has been started before.
    /// </summary>
    Paused,
    /// <summary>
    /// Timer has been stopped. After starting it starts from beginning without
    /// calling Reset() method.
    /// </summary>
    Stopped,
    /// <summary>
    /// Timer has been deleted.
    /// </summary>
    Deleted
  };

  /// <summary>
  /// Describes what is the current superTimer form state.
  /// </summary>
  public enum FadingWindowState {
    /// <summary>
    /// Superimposed window is fully visible.
    /// </summary>
    Normal,
    /// <summary>
    /// Superimposed window is transparent but visible.
    /// </summary>
    Transparent,
    /// <summary>
    /// Superimposed window is not visible.
    /// </summary>
    Hidden
  }

  /// <summary>
  /// Represents the delegate method which enables to invoke the invoker's method
  /// on appropriate thread.
  /// </summary>
  internal delegate void InvokeTimerMethod();
}
