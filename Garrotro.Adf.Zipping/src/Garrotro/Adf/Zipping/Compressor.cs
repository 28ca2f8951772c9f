/*
 * Both Zip overloads read every file under a folder and its subfolders fully into memory and write
 * each one into a new zip archive through ZipOutputStream, naming entries by their path relative
 * to the folder. Before writing, they delete any archive already at the target path and create its
 * parent directory if it is missing. The overload that takes a UIProgressBar also moves the bar
 * forward by file count and processes pending window messages. The CompressionLevel enum value is
 * cast straight to the deflate level.
 */
using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using Janus.Windows.EditControls;

namespace Garrotro.Adf.Zipping
{
    /// <summary>
    /// Contains static methods to zip files
    /// </summary>
    public static class Compressor
    {
        /// <summary>
        /// Zips a folder
        /// </summary>
        /// <param name="folderToZip">Path of folder to zip</param>
        /// <param name="zipPath">Result zip path</param>
        /// <param name="compressionLevel">Compression level</param>
        public static void Zip(string folderToZip, string zipPath, CompressionLevel compressionLevel)
        {
            int prefixLength = folderToZip.Length + 1;

            // This is the folder that will hold the archive, e.g. "C:\out\a.zip" gives "C:\out".
            string zipDir = Directory.GetParent(zipPath).FullName;

            if (!Directory.Exists(zipDir))
                Directory.CreateDirectory(zipDir);

            if (File.Exists(zipPath))
                File.Delete(zipPath);

            FileStream fileStreamOut = File.Create(zipPath);
            List<string> filesList = new List<string>();
            // With AllDirectories, files in subfolders are listed too; empty subfolders get no
            // entry, and an empty source folder yields an archive with no entries.
            filesList.AddRange(Directory.GetFiles(folderToZip, "*.*", SearchOption.AllDirectories));
            ZipOutputStream zipOutputStream = new ZipOutputStream(fileStreamOut);
            // The enum's numeric value becomes the level, e.g. HighCompression sets 7.
            zipOutputStream.SetLevel((int)compressionLevel);

            foreach (string path in filesList)
            {
                // Assumes folderToZip has no trailing separator: prefixLength skips the folder path plus
                // one separator, so "C:\data" (7 chars) turns "C:\data\sub\a.txt" into
                // "sub\a.txt".
                string zipFilePath = path.Remove(0, prefixLength);
                FileStream fileStreamIn = File.OpenRead(path);
                // Each file is buffered whole, so memory use grows with the largest file.
                byte[] buffer = new byte[fileStreamIn.Length];
                fileStreamIn.Read(buffer, 0, buffer.Length);
                fileStreamIn.Close();

                ZipEntry entry = new ZipEntry(zipFilePath);
                zipOutputStream.PutNextEntry(entry);
                zipOutputStream.Write(buffer, 0, buffer.Length);
            }
            // Finish writes the zip central directory, without which the archive cannot be read;
            // Close then releases the output file.
            zipOutputStream.Finish();
            zipOutputStream.Close();

        }

        /// <summary>
        /// Same steps as the first overload, plus a progress update after each file.
        /// </summary>
        public static void Zip(string folderToZip, string zipPath, CompressionLevel compressionLevel, UIProgressBar progress)
        {
            int prefixLength = folderToZip.Length + 1;

            string zipDir = Directory.GetParent(zipPath).FullName;

            if (!Directory.Exists(zipDir))
                Directory.CreateDirectory(zipDir);

            if (File.Exists(zipPath))
                File.Delete(zipPath);

            FileStream fileStreamOut = File.Create(zipPath);
            List<string> filesList = new List<string>();
            filesList.AddRange(Directory.GetFiles(folderToZip, "*.*", SearchOption.AllDirectories));
            ZipOutputStream zipOutputStream = new ZipOutputStream(fileStreamOut);
            zipOutputStream.SetLevel((int)compressionLevel);
            int filesDone = 0;
            int percent = 0;

            foreach (string path in filesList)
            {
                string zipFilePath = path.Remove(0, prefixLength);
                FileStream fileStreamIn = File.OpenRead(path);
                byte[] buffer = new byte[fileStreamIn.Length];
                fileStreamIn.Read(buffer, 0, buffer.Length);
                fileStreamIn.Close();

                ZipEntry entry = new ZipEntry(zipFilePath);
                zipOutputStream.PutNextEntry(entry);
                zipOutputStream.Write(buffer, 0, buffer.Length);
                
                //progress
                filesDone++;
                // Integer division: with 3 files the values are 33, 66, then 100.
                percent = filesDone * 100 / filesList.Count;
                // The bar only moves forward, and DoEvents runs only when the whole percent rises,
                // so with 1000 files it runs about once every 10 files.
                if (percent > progress.Value)
                {
                    progress.Value = percent;
                    System.Windows.Forms.Application.DoEvents();
                }

            }
            zipOutputStream.Finish();
            zipOutputStream.Close();

        }

        /// <summary>
        /// Compression levels
        /// </summary>
        public enum CompressionLevel : byte
        {
            /// <summary>
            /// The named values are deflate levels from 0 to 9, and only some levels in that range
            /// have names.
            /// </summary>
            NoCompression = 0,
            LowCompression = 2,
            MediumComression = 5,
            HighCompression = 7,
            BestCompression = 9
        }

    }
}
