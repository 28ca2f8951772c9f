/*
 * Declares a check on a data item and an Open call that takes a whole context.
 */
namespace Garrotro.Adf
{
  using Data;

  public interface IDocumentHelper
  {
    bool CanOpen(IDataItem dataItem);
    void Open(IContext context);
  }
}
