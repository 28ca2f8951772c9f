using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Janus.Windows.EditControls;
using System.Windows.Forms;
namespace Garrotro.Adf.Zipping
{
    public static class Decompressor
    {
        /// <summary>
        /// Unzips a zip file into the specified directory.
        /// </summary>
        /// <param name="zipFile">The full path and filename of the zip file to unzip.</param>
        /// <param name="directory">The directory where the contents of the zip file will be placed.</param>
        public static void Unzip(string zipFile, string directory)
        {
            // FileMode.Open throws if the archive does not exist.
            using (var zipInput = new FileStream(zipFile, FileMode.Open))
            {
                var zipInputStream = new ZipInputStream(zipInput);
                ZipEntry zipEntry;

                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    string fileName = zipEntry.Name;

                    // This throws IOException for an entry that escapes the target, and files
                    // already extracted stay on disk.
                    string fullPath = MakePath(directory, fileName);
                    string fullDirectory = System.IO.Path.GetDirectoryName(fullPath);

                    // The parent folder is created first because an archive may list files without
                    // separate directory entries.
                    if (!Directory.Exists(fullDirectory))
                        Directory.CreateDirectory(fullDirectory);

                    if (zipEntry.IsDirectory)
                    {
                        if (!Directory.Exists(fullPath))
                            Directory.CreateDirectory(fullPath);
                        continue;
                    }
                    else
                    {
                        using (FileStream streamWriter = File.Create(fullPath))
                        {
                            byte[] data = new byte[4096];

                            int dataLength;
                            // Read returns 0 at the end of the current entry, not the end of the
                            // archive.
                            while ((dataLength = zipInputStream.Read(data, 0, data.Length)) > 0)
                                streamWriter.Write(data, 0, dataLength);
                        }
                    }
                }
                zipInputStream.Close();
            }
        }

        /// <summary>
        /// Unzips a zip file into the specified directory.
        /// </summary>
        /// <param name="zipFile">The full path and filename of the zip file to unzip.</param>
        /// <param name="directory">The directory where the contents of the zip file will be placed.</param>
        /// <param name="progress">The progress bar that shows how much of the zip file has been read.</param>
        public static void Unzip(string zipFile, string directory, UIProgressBar progress)
        {
            long compressedRead = 0, percent = 0;
            using (var zipInput = new FileStream(zipFile, FileMode.Open))
            {
                var zipInputStream = new ZipInputStream(zipInput);
                ZipEntry zipEntry;

                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    string fileName = zipEntry.Name;

                    string fullPath = MakePath(directory, fileName);
                    string fullDirectory = System.IO.Path.GetDirectoryName(fullPath);

                    if (!Directory.Exists(fullDirectory))
                        Directory.CreateDirectory(fullDirectory);

                    if (zipEntry.IsDirectory)
                    {
                        if (!Directory.Exists(fullPath))
                            Directory.CreateDirectory(fullPath);
                    }
                    else
                    {
                        using (FileStream streamWriter = File.Create(fullPath))
                        {
                            byte[] data = new byte[4096];

                            int dataLength;
                            while ((dataLength = zipInputStream.Read(data, 0, data.Length)) > 0)
                                streamWriter.Write(data, 0, dataLength);
                        }
                    }
                    // Progress is measured in compressed bytes against the archive file's length,
                    // because that is what has actually been read. For example, 250,000 compressed
                    // bytes of a 1,000,000-byte archive gives 25. Headers also count toward the
                    // length, so the value stays below 100, and directory entries add nothing.
                    compressedRead += zipEntry.CompressedSize;
                    percent = compressedRead * 100 / zipInput.Length;
                    // The bar only moves forward. DoEvents runs only when the whole percentage
                    // rises, which keeps the form responsive without repainting for every entry.
                    if (percent > progress.Value)
                    {
                        progress.Value = (int)percent;
                        Application.DoEvents();
                    }
                }
                zipInputStream.Close();
            }
        }

        // Joins the '/'-separated parts of a zip entry name onto the target directory.
        // The resulting path must lie within the target directory.
        private static string MakePath(string directory, string entryName)
        {
            string entryPath = entryName;
            // Zip entry names use '/' whatever the platform, so each part is combined separately.
            string[] directories = entryPath.Split('/');
            string outPath = directory;
            for (int i = 0; i < directories.Length; i++)
                outPath = System.IO.Path.Combine(outPath, directories[i]);

            // An empty or null directory is resolved against the current directory.
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            string fullOutPath = System.IO.Path.GetFullPath(outPath);
            string separator = System.IO.Path.DirectorySeparatorChar.ToString();
            // A trailing separator stops a sibling such as "C:\output\x" from matching the base
            // "C:\out".
            string basePrefix = basePath.EndsWith(separator, StringComparison.Ordinal) ? basePath : basePath + separator;
            // Equality is allowed so that an entry that resolves to the target folder itself is
            // accepted.
            if (!fullOutPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(fullOutPath, basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("The zip entry '" + entryName + "' lies outside the target directory.");

            return outPath;
        }
    }
}
