using System;
using System.Diagnostics;
using System.IO;
using Garrotro.Adf.WebBrowser;

namespace Garrotro.Adf.CommandBars.WebBrowser
{
    /// <summary>
    /// Opens links in an external Internet Explorer application.
    /// </summary>
    public class InternetExplorer : IWebBrowser
    {
        private readonly string executablePath;

        public InternetExplorer()
        {
            // Fixed path under Program Files; on a 64-bit system a 32-bit process resolves the x86
            // folder.
            executablePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe");
        }

        /// <summary>
        /// Opens the specified link in an external application window.
        /// </summary>
        /// <param name="url">The URL that is to be opened.</param>
        public void OpenLink(string url)
        {
            // Throws if the executable is not at that path; the URL is passed as the command-line
            // argument.
            Process.Start(executablePath, url);
        }
    }
}
