/*
 * Runs a locally installed application, downloading it first when a hidden marker file is missing
 * from the destination directory. Start checks for the marker. If it is absent, a Downloader runs,
 * and only on success does the code write the marker, rewrite the application's .config paths,
 * start a background thread that prunes older version folders, and launch the executable. If the
 * marker exists, the code only rewrites the config and launches. Setup parameters are loaded once
 * in the constructor and shared by every step.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Deployment.Application;
using System.Windows.Forms;
using System.Threading;

namespace Garrotro.ProjectMate
{
    public class ApplicationVerifier
    {
        /// <summary>
        /// File name of the marker inside DestinationDirectory; only its existence is checked,
        /// never its contents.
        /// </summary>
        private const string tag = "3209230940983290832490834209834209832";
        private ApplicationSetupParameters setupParameters;
        public ApplicationVerifier()
        {
            // Every path used below (destination, versions folder, executable) comes from these
            // parameters.
            this.setupParameters = ApplicationSetupParameters.Load();
        }

        private string TagPath
        {
            get
            {
                return Path.Combine(this.setupParameters.DestinationDirectory, tag);
            }
        }

        public void Start()
        {
            if (!this.ValidateInstalledVersion())
            {
                Downloader download = Downloader.CreateInstance(this.setupParameters);
                download.Start();

                // On any other status, no marker is written and nothing is launched, so the next
                // run tries the download again.
                if (download.Status == DownloaderStatus.Succeeded)
                {                   
                    // The marker holds one line with the deployment update URL; when
                    // GetInstallationURL returns null, WriteLine writes only a line terminator.
                    using (FileStream fs = File.Create(this.TagPath))
                    using (StreamWriter writer = new StreamWriter(fs))
                    {
                        writer.WriteLine(this.GetInstallationURL());
                    }

                    // The Hidden attribute is applied after the using blocks have closed the file.
                    File.SetAttributes(this.TagPath, FileAttributes.Hidden);
                    this.PathConfig();

                    // Pruning runs alongside the launch; RunApplication does not wait for it.
                    Thread thread = new Thread(ClearOldVersions);
                    thread.Start();


                    this.RunApplication();
                }
            }
            else
            {
                this.PathConfig();
                this.RunApplication();
            }
        }
        private void ClearOldVersions()
        {
            try
            {
                string parentPath = this.setupParameters.VersionsDirectory;
                string subConditionExpression = "*";
                int keepDownloadVersionCount = 1;
                string[] subDirectorys = Directory.GetDirectories(parentPath, subConditionExpression, SearchOption.TopDirectoryOnly);
                List<String> downloadList = new List<string>(subDirectorys);
                // Sorting by creation time keeps only the last created directory; e.g. three
                // version folders delete the two created first.
                downloadList.Sort((a, b) => Directory.GetCreationTimeUtc(a).CompareTo(Directory.GetCreationTimeUtc(b)));
                // With zero or one version folder, nothing is deleted.
                if (downloadList.Count > keepDownloadVersionCount)
                {
                    // Takes every folder except the newest; e.g. Count 3 gives GetRange(0, 2).
                    var removeList = downloadList.GetRange(0, downloadList.Count - keepDownloadVersionCount);
                    foreach (var item in removeList)
                    {
                        // Recursive delete removes each old version folder with all its contents.
                        Directory.Delete(item, true);
                    }
                }

            }
            catch { Thread.CurrentThread.Abort(); }
        }
        private bool ValidateInstalledVersion()
        {
            string destinationDirectory = this.setupParameters.DestinationDirectory;
            string tagPath = this.TagPath;
            if (System.IO.File.Exists(tagPath)) return true;

            return false;
        }

        private void PathConfig()
        {
            // The application's own config file, e.g. C:\App\Foo.exe becomes
            // C:\App\Foo.exe.config.
            string applicationAssemblyPath = this.setupParameters.ApplicationStartup.ExecuteAssemblyPath + ".config";
            XmlDocument doc = new XmlDocument();
            doc.Load(applicationAssemblyPath);

            // The root must have a "parameters" child carrying both the config and startupmaster
            // attributes, or the lookups below throw.
            XmlNode node = doc.DocumentElement.SelectSingleNode("parameters");
            // Points to Config\config.xml beside the executable, e.g. C:\App\Config\config.xml.
            node.Attributes["config"].Value = string.Format("{0}\\Config\\config.xml", System.IO.Path.GetDirectoryName(this.setupParameters.ApplicationStartup.ExecuteAssemblyPath));

            node.Attributes["startupmaster"].Value = string.Format("{0}\\Garrotro.Adf.StartupMaster.exe", System.IO.Path.GetDirectoryName(this.setupParameters.ApplicationStartup.ExecuteAssemblyPath));
            doc.Save(applicationAssemblyPath);

        }
        public void RunApplication()
        {
            string executeApp = this.setupParameters.ApplicationStartup.ExecuteAssemblyPath;
            if (System.IO.File.Exists(executeApp))
            {
                // Mono starts a path with backslashes from the wrong folder (MONO_IOMAP does not map it).
                ProcessStartInfo startInfo = new ProcessStartInfo(executeApp.Replace('\\', Path.DirectorySeparatorChar));
                startInfo.UseShellExecute = false;
                // The started process is not awaited, so the launcher can exit while the
                // application keeps running.
                Process.Start(startInfo);
            }
            else
            {
                MessageBox.Show(string.Format("Cannot file file {0}", executeApp));
            }
        }

        /// <summary>
        /// Returns the ClickOnce update location as a string, or null when it cannot be read.
        /// </summary>
        private string GetInstallationURL()
        {
            try
            {
                // Throws when not running as a ClickOnce deployment; null is returned instead.
                // Mono has no ApplicationDeployment: its type load fails where the method holding the call is compiled.
                string UpdateLocation() => System.Deployment.Application.ApplicationDeployment.CurrentDeployment.UpdateLocation.ToString();
                return UpdateLocation();
            }
            catch
            {
                return null;
            }
        }

    }
}
