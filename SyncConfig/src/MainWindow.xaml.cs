using System;
using System.Configuration;
using System.IO;
using System.Windows;

namespace SyncConfig
{
    /// <summary>
    /// Shows the installed sync service and opens its properties. The service writes its logs into the folder of
    /// the file that its "loggingConfigFile" setting names, so the logs folder is kept in the service's own config.
    /// </summary>
    public partial class MainWindow : Window
    {
        const string LoggingConfigFileKey = "loggingConfigFile";

        public MainWindow()
        {
            InitializeComponent();
            UpdateView();
        }

        static App SyncApp
        {
            get { return (App)Application.Current; }
        }

        public string ConfigServiceLogsDirAbsPath
        {
            get
            {
                var setting = SyncApp.ServicePath == null ? null : OpenServiceConfig().AppSettings.Settings[LoggingConfigFileKey];
                return setting == null ? null : Path.GetDirectoryName(ServiceFilePath(setting.Value));
            }
        }

        public void SetConfigServiceLogsDirWith(string logsDirAbsPath)
        {
            var config = OpenServiceConfig();
            var setting = config.AppSettings.Settings[LoggingConfigFileKey];
            if (setting == null)
            {
                throw new ApplicationException("В конфигурации службы не задан параметр " + LoggingConfigFileKey);
            }

            var oldPath = ServiceFilePath(setting.Value);
            var newPath = Path.Combine(logsDirAbsPath, Path.GetFileName(oldPath));
            if (File.Exists(oldPath) && !File.Exists(newPath))
            {
                File.Copy(oldPath, newPath);
            }

            setting.Value = newPath;
            config.Save(ConfigurationSaveMode.Modified);
            UpdateView();
        }

        static Configuration OpenServiceConfig()
        {
            return ConfigurationManager.OpenExeConfiguration(SyncApp.ServicePath);
        }

        // A relative name is taken from the service's folder, as the service does.
        static string ServiceFilePath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(SyncApp.ServicePath), fileName);
        }

        void UpdateView()
        {
            try
            {
                textServicePath.Text = SyncApp.ServicePath;
                textLogsPath.Text = ConfigServiceLogsDirAbsPath;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            buttonInstall.IsEnabled = SyncApp.Service == null;
            buttonService.IsEnabled = SyncApp.Service != null;
        }

        private void buttonInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SyncApp.CheckService();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            UpdateView();
        }

        private void buttonService_Click(object sender, RoutedEventArgs e)
        {
            new ServiceControllerWindow(this) { Owner = this }.ShowDialog();
            UpdateView();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
