/*
 * Declares lookup of strings by name and images by key.
 */
namespace Garrotro.Adf {
  public interface IResourceService {
    string GetString(string name);

    System.Drawing.Image GetImage(string key);
  }
}
