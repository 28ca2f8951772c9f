/*
 * Declares three enums; with no explicit values, their members number from zero.
 */
namespace Garrotro.Adf {
  public enum ProgressStyle {
    Normal,
    Indeterminate
  }

  public enum InstallationType {
    Msi,
    Pdc,
  }

  public enum IconSize {
    Small,
    Normal,
    Large,
  }
}
