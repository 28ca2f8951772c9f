/*
 * Declares recording a document, given by its class and its ID.
 */
namespace Garrotro.Adf
{
  public interface ILastDocumentManager
  {
    void AddDocumentToMemory(int DocumentClass, int DocumentID);
  }
}
