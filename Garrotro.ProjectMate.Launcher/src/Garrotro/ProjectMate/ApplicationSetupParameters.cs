/*
 * Loads the launcher's setup description, an XML document fetched over HTTP from the folder the
 * application was activated from, and derives the local and remote paths built from it. Load
 * downloads the document and hands its root element to the constructor, which reads the scalar
 * attributes and then builds the component collection and the startup block, passing this instance
 * to both as their parent. Every path property is recomputed on each read from the stored name,
 * destination and version.
 */
using System;
using System.Xml;
using System.Net;
using System.IO;

namespace Garrotro.ProjectMate
{
	public class ApplicationSetupParameters
	{
		string applicationName = null;
		string source = null;
		string destination = null;
		Version version = null;
		ApplicationStartup applicationStartup = null;
		ApplicationComponentCollection components = null;

		internal ApplicationSetupParameters(XmlNode root)
		{
			// All four attributes are required: when one is absent the indexer yields null and
			// reading its Value throws NullReferenceException.
			XmlAttribute attribute = root.Attributes["applicationName"];
			this.applicationName = attribute.Value;

			attribute = root.Attributes["source"];
			this.source = attribute.Value;

			attribute = root.Attributes["destination"];
			this.destination = attribute.Value;

			attribute = root.Attributes["version"];
			this.version = new Version(attribute.Value);

			// The component collection is built before the startup block, and both keep this
			// instance as their parent.
			this.components = new ApplicationComponentCollection(this, root.SelectSingleNode("components"));
			this.applicationStartup = new ApplicationStartup(this, root.SelectSingleNode("startup"));
		}

		public static ApplicationSetupParameters Load()
		{
			string baseDirectory = BaseDirectory;
			string setupUrl = string.Format("{0}/{1}", baseDirectory, "Garrotro.Adf.Setup.xml");

			HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create(setupUrl);
			// The no-cache header asks caches along the way to return a fresh copy of the setup
			// document.
			request.Headers.Add("Cache-Control", "no-cache");
			HttpWebResponse response = (HttpWebResponse) request.GetResponse();
			Stream stream = response.GetResponseStream();
			XmlDocument document = new XmlDocument();
			document.Load(stream);

			return new ApplicationSetupParameters(document.DocumentElement);
		}

		public static string BaseDirectory
		{
			get
			{
				// This relies on the application having been activated with an application
				// identity; otherwise ActivationArguments is null.
				string codeBase = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ApplicationIdentity.CodeBase;
				// A code base ending ".../app/x.application" gives ".../app/", keeping the
				// trailing slash; with no slash, index is -1 and the result is empty.
				int index = codeBase.LastIndexOf('/');
				return codeBase.Substring(0, index + 1);
			}
		}

		public Uri SourceUri
		{
			get
			{
				return new Uri(string.Format(@"{0}\{1}\{2}", BaseDirectory, Source, Version.ToString()));
			}
		}

		public string ApplicationName
		{
			get
			{
				return this.applicationName;
			}
		}
        
		public string Source
		{
			get
			{
				return this.source;
			}
		}

		public string Destination
		{
			get
			{
				return this.destination;
			}
		}

		public string DestinationDirectory
		{
			get
			{
				// USERPROFILE from the environment takes priority, and the special folder is used
				// only when that variable is unset.
				string userProfile = Environment.GetEnvironmentVariable("USERPROFILE") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				string applicationDataDirectory = Path.Combine(userProfile, @"Local Settings\Application Data");
				string destinationDirectory = Path.Combine(applicationDataDirectory, this.Destination);
				
				return System.IO.Path.Combine(destinationDirectory, this.Version.ToString());
			}
		}

		public string VersionsDirectory
		{
			get
			{
                // Same path as DestinationDirectory without the version segment, so it is the
                // folder that holds every installed version.
                string userProfile = Environment.GetEnvironmentVariable("USERPROFILE") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                string applicationDataDirectory = Path.Combine(userProfile, @"Local Settings\Application Data");
                string destinationDirectory = Path.Combine(applicationDataDirectory, this.Destination);

                return destinationDirectory;
            }
		}
		public Version Version
		{
			get
			{
				return this.version;
			}
		}

		public ApplicationComponentCollection Components
		{
			get
			{
				return this.components;
			}
		}

		public ApplicationStartup ApplicationStartup
		{
			get
			{
				return this.applicationStartup;
			}
		}
	}
}
