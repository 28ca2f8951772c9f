using System.Data;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

namespace Garrotro.Adf.StartupMaster.Config.Pages.StartUp
{
    /// <summary>
    /// The qualifications with their rates in the chosen currencies: a grid of QualificationSource rows
    /// (MasterInfo/QualificationList).
    /// Opened with no saved list, it takes the default one.
    /// </summary>
    public partial class QualificationListPage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public QualificationListPage()
        {
            InitializeComponent();
            frQualificationDataGrid.ItemsSource = new DataGridPageSources(typeof(QualificationSource), true);
            _dataGridCustomizer = new DataGridCustomizer(frQualificationDataGrid);
        }

        public DataGridCustomizer dataGridCustomizer
        {
            get { return _dataGridCustomizer; }
        }

        public DataTable PrepareTable(DataTable table)
        {
            return table;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (dataGridCustomizer.Table != null)
                InitializeQualificationDictionary.RefreshQualificationList(this, null);
        }
    }
}
