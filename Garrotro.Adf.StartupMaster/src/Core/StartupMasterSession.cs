/*
 * Holds the connection and document settings for one wizard run and pushes derived objects into
 * the application singleton when they are set. Setting ConnectionString replaces the data layer.
 * Setting AdfDocument loads the offline data-source configuration that the document references and
 * then stores the document.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Garrotro.Adf.StartupMaster.Core
{
    public class StartupMasterSession
    {
        private string _connectionstring;
        private string _baseUriConfig;
        private Uri _baseUri;
        private bool _webServiceConnection;
        private XmlDocument _adfDocument;

        public string ConnectionString
        {
            get { return _connectionstring; }
            set 
            {
                _connectionstring = value;
                // Each assignment creates a fresh MasterData, so the connection string must be set
                // before the data layer is used.
                StartupMasterApp.Instance.DataLayer = new MasterData();
            }
        }

        public string BaseUriConfig
        {
            get { return _baseUriConfig; }
        }

        public Uri BaseUri
        {
            get { return _baseUri; }
            set
            {
                if (value.Segments.Length > 0)
                {
                    // BaseUriConfig is the URI text with the last segment removed, so a URI ending
                    // in app/config.xml gives text ending in app/.
                    _baseUriConfig = value.ToString().Replace(value.Segments[value.Segments.Length - 1], "");
                }
                _baseUri = value;
            }
        }

        public bool WebServiceConnection
        {
            get { return _webServiceConnection; }
            set { _webServiceConnection = value; }
        }

        public XmlDocument AdfDocument
        {
            get { return _adfDocument; }
            set
            {
                // The element's uri attribute is resolved against the document's own base URI;
                // without the element, lmDataSources is left unchanged.
                XmlNode offlineSource = value.DocumentElement.SelectSingleNode("offline-data-manager");
                if (offlineSource != null)
                {
                    Uri offlineDataConfigUri = Resolver.ResolveUri(new Uri(value.BaseURI), offlineSource.Attributes["uri"].Value);
                    XmlDocument offlineDataConfig = Resolver.GetXmlDocument(offlineDataConfigUri);

                    StartupMasterApp.Instance.lmDataSources = new DataSourceCollection(offlineDataConfig.DocumentElement);
                }
                _adfDocument = value;
            }
        }
    }
}
