/*
 * Installs every component listed in the setup parameters by downloading a zip archive per
 * component and unpacking it into that component's destination directory. Start walks the
 * components in order; a component whose target folder already exists is skipped. Each download is
 * unpacked on a pool thread while a SetupForm runs its message loop on the calling thread, and the
 * two share one DownloadProgressInfo that the worker fills in. Failures bring up an
 * Abort/Retry/Ignore dialog, and Abort stops the whole run with Status set to Failed.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace Garrotro.ProjectMate
{
	public class Downloader
	{
		ApplicationSetupParameters parameters;
		DownloaderStatus status;
		DownloadProgressInfo progressInfo;

		private delegate void SaveStreamDelegate(Stream source, string directory);
		
		
		private Downloader(ApplicationSetupParameters parameters)
		{
			this.parameters = parameters;
		}

		public DownloaderStatus Status
		{
			get
			{
				return this.status;
			}
		}

		public void Start()
		{
			try
			{
				// Components are handled one at a time, in collection order, and the first aborted
				// one ends the loop.
				foreach (ApplicationComponent component in this.parameters.Components)
				{
					if (this.SafeDownloadFile(component) == false)
					{
						this.status = DownloaderStatus.Failed;
						return;
					}
				}
				this.status = DownloaderStatus.Succeeded;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.ToString());
			}
		}
		
		private bool SafeDownloadFile(ApplicationComponent component)
		{
			// Retry leaves both catch blocks without returning, so the loop checks and downloads
			// the component again.
			while (true)
			{
				try
				{
					if (this.ValidateInstalledComponent(component) == false)
					{
						this.DownloadFile(component);
					}
					return true;
				}
				catch (WebException exc)
				{
					string msg = string.Format("Произошла ошибка при загрузке файла\r\n\r\n{0}", exc.Message);
					DialogResult result = MessageBox.Show(msg, this.parameters.ApplicationName, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);

					if (result == DialogResult.Abort)
					{
						return false;
					}
					else if (result == DialogResult.Ignore)
					{
						// Ignore reports success, so Start moves on to the next component without
						// installing this one.
						return true;
					}
				}
				catch (Exception exc)
				{
					string msg = string.Format("Произошла ошибка при загрузке файла\r\n\r\n{0}", exc.Message);
					DialogResult result = MessageBox.Show(msg, this.parameters.ApplicationName, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
					if (result == DialogResult.Abort)
					{
						return false;
					}
					else if (result == DialogResult.Ignore)
					{
						return true;
					}
				}
			}
		}

		private bool ValidateInstalledComponent(ApplicationComponent component)
		{
			string directory = component.DestinationDirectory;

			// The component counts as installed when the folder
			// LocalApplicationData\Destination\component version\component destination exists.
			string destDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + this.parameters.Destination + @"\" + component.Version + @"\" + component.Destination;
			if (Directory.Exists(destDir))
			{
				return true;
			}
			return false;
		}

		private void DownloadFile(ApplicationComponent component)
		{
			string directory = component.DestinationDirectory;
			Uri sourceUri = component.SourceUri;

			if (Directory.Exists(directory) == false)
			{
				Directory.CreateDirectory(directory);
			}

			HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create(sourceUri);
			request.Credentials = CredentialCache.DefaultCredentials;
			HttpWebResponse response = (HttpWebResponse) request.GetResponse();
			// A new progress object is created for each component, so the form sees counters that
			// start at zero.
			progressInfo = new DownloadProgressInfo();

			try
			{
				// ContentLength is the compressed archive size, which matches the sum of the
				// entries' CompressedSize that SaveStream adds to overalValue.
				progressInfo.overalMaximum = (int) response.ContentLength;
				progressInfo.componentName = component.Name;

				Stream stream = response.GetResponseStream();
				SaveStreamDelegate ssDelegate = new SaveStreamDelegate(this.SaveStream);
				AsyncCallback callback = new AsyncCallback(this.SaveStreamCallback);
				// BeginInvoke runs SaveStream on a thread-pool thread, and SaveStreamCallback runs
				// there once it finishes.
				IAsyncResult result = ssDelegate.BeginInvoke(stream, component.DestinationDirectory, callback, null);
                SetupForm sForm = new SetupForm(progressInfo, component.Version);
                // Blocks on the form's message loop until the form closes.
                Application.Run(sForm);
				// EndInvoke waits for the unpacking to finish and rethrows any exception it
				// raised, which reaches the retry dialog in SafeDownloadFile.
				ssDelegate.EndInvoke(result);
			}
			finally
			{
				response.Close();
			}
		}
		
		private void SaveStreamCallback(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				// The flag is set on the same object that was passed to SetupForm.
				this.progressInfo.isCompleted = true;
			}
		}

		private void SaveStream(Stream source, string directory)
		{
			ZipInputStream zip = new ZipInputStream(source);

			ZipEntry entry;
			while ((entry = zip.GetNextEntry()) != null)
			{
				progressInfo.partValue = 0;
				// Per-entry counters are reset before each entry, so partValue counts only the
				// bytes of the current entry.
				progressInfo.partMaximum = (int)entry.Size;
				progressInfo.partName = entry.Name;
				string name = entry.Name;
				string fullPath = MakePath(directory, name);
				string filePath = Path.GetDirectoryName(fullPath);

				if (!Directory.Exists(filePath))
				{
					Directory.CreateDirectory(filePath);
				}

				if (entry.IsDirectory)
				{
					if (Directory.Exists(fullPath) == false)
					{
						Directory.CreateDirectory(fullPath);
					}
	
					continue;
				}

				using (FileStream writeStream = File.Create(fullPath))
				{
					byte[] data = new byte[4096];
					int readCount;
					int index = 0;

					// Read returns decompressed bytes of the current entry only, and 0 at the
					// entry's end.
					while ((readCount = zip.Read(data, 0, data.Length)) > 0)
					{
						writeStream.Write(data, 0, readCount);
                        
						progressInfo.partValue += readCount;

						index++;
						// Pauses 1 ms after every 10 chunks of up to 4096 bytes, roughly every 40
						// KB written.
						if (index % 10 == 0) 
						{
							Thread.Sleep(1);
						}
					}

					progressInfo.overalValue += (int) entry.CompressedSize;
				}
			}

			zip.Close();
        }

		private string MakePath(string directory, string entryName)
		{
			// Zip entry names use '/', so each segment is joined with the platform separator.
			string[] pathParts = entryName.Split('/');

			string fullPath = directory;
			for (int i = 0; i < pathParts.Length; i++)
			{
				fullPath = Path.Combine(fullPath, pathParts[i]);
			}

			string basePath = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string resolvedPath = Path.GetFullPath(fullPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			// The entry must resolve to the target directory itself or somewhere below it:
			// "a/b.txt" under "C:\d" becomes "C:\d\a\b.txt", whereas "../x" resolves to "C:\x",
			// which does not start with "C:\d\", so it is rejected.
			if (!string.Equals(resolvedPath, basePath, StringComparison.OrdinalIgnoreCase) &&
				!resolvedPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidDataException(string.Format("Недопустимое имя элемента архива: {0}", entryName));
			}

			return fullPath;
		}
		
		public static Downloader CreateInstance(ApplicationSetupParameters parameters)
		{
			return new Downloader(parameters);
		}
	}
}
