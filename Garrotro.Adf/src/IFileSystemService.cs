/*
 * Groups file and path operations behind an interface, including a combine that accepts any number
 * of path segments.
 */
namespace Garrotro.Adf {
  public interface IFileSystemService {
    string GetParentParentFullName(string directory);

    bool FileExists(string filePath);

    string ReadLineFromFile(string filePath);

    string GetDirectoryName(string path);

    string PathCombine(params string[] paths);
  }
}
