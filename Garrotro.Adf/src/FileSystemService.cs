/*
 * Exposes System.IO directory, file and path calls as instance methods of IFileSystemService,
 * keeping no state between calls.
 */
using System.IO;

namespace Garrotro.Adf
{
    public class FileSystemService : IFileSystemService
    {
        public string GetParentParentFullName(string directory)
        {
            // Goes up two levels: for "C:\a\b\c.dll" GetParent gives "C:\a\b" and its Parent gives
            // "C:\a"; the result is null when there is no directory that high.
            var parent = Directory.GetParent(directory).Parent;
            return parent == null ? null : parent.FullName;
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public string ReadLineFromFile(string filePath)
        {
            using (var fs = File.OpenRead(filePath))
            {
                using (var reader = new StreamReader(fs))
                {
                    // Reads only the first line, which is null for an empty file.
                    return reader.ReadLine();
                }
            }
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string PathCombine(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }
}
