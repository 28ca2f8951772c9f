/*
 * Exposes the view filter of a presentation layout.
 */
namespace Garrotro.Adf
{
  public interface IPresentationLayout
  {
    Garrotro.Adf.IViewFilter Filter { get; }
  }
}
