/*
 * Tells a per-user Pdc install from an MSI install and reads a Pdc install's URL from a marker
 * file. Detection is a string test on the assembly path alone. The URL lookup goes through the
 * injected IFileSystemService. ApplicationExecutablePath appears only in the error message.
 */
using System;
using System.IO;

namespace Garrotro.Adf
{
    public class InstallationTypeDetector
    {
        /// <summary>
        /// Not read inside this class, because GetInstallationUrl takes the file name as a
        /// parameter.
        /// </summary>
        public const string PdcSpecificFileName = "3209230940983290832490834209834209832";

        public IFileSystemService FileSystemService { get; set; }
        public string CurrentAssemblyLocation { get; private set; }
        public string UserAppDataFolder { get; private set; }
        public string ApplicationExecutablePath { get; private set; }

        public InstallationTypeDetector(IFileSystemService fileSystemService, string currentAssemblyLocation,
            string userAppDataFolder, string applicationExecutablePath)
        {
            FileSystemService = fileSystemService;
            CurrentAssemblyLocation = currentAssemblyLocation;
            UserAppDataFolder = userAppDataFolder;
            ApplicationExecutablePath = applicationExecutablePath;
        }

        public InstallationType DetectInstallationType()
        {
            // Both tests must pass: a location under the app data folder that lacks "Client", or
            // one outside that folder, falls through to Msi.
            if (CurrentAssemblyLocation.StartsWith(UserAppDataFolder) && CurrentAssemblyLocation.Contains("Client"))
            {
                return InstallationType.Pdc;
            }

            return InstallationType.Msi;
        }

        public Uri GetInstallationUrl(string pdcSpecificFileName)
        {
            try
            {
                string urlString = null;

                // The marker file is expected in the folder that contains the assembly's own
                // directory.
                var pdcSpecificFilePath = Path.Combine(FileSystemService.GetParentParentFullName(CurrentAssemblyLocation),
                    pdcSpecificFileName);

                if (FileSystemService.FileExists(pdcSpecificFilePath))
                {
                    urlString = FileSystemService.ReadLineFromFile(pdcSpecificFilePath);
                }

                // A missing file or an empty first line gives null rather than an error, while a
                // malformed URL throws and is wrapped below.
                if (!string.IsNullOrEmpty(urlString))
                {
                    return new Uri(urlString);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error getting installation url. " +
                                                  "See inner exception. Actual values:" +
                                                  "\nCurrentAssemblyLocation: {0}\nUserAppDataFolder: {1}" +
                                                  "\nApplicationExecutablePath: {2}" +
                                                  "\n\nInner exception message: {3}",
                    CurrentAssemblyLocation, UserAppDataFolder, ApplicationExecutablePath, ex.Message), ex);
            }
        }
    }
}
