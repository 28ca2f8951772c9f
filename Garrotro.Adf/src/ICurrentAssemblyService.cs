/*
 * Declares one method that returns a location as a string.
 */
namespace Garrotro.Adf {
  public interface ICurrentAssemblyService {
    string GetLocation();
  }
}
