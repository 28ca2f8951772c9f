using System.Data;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

namespace Garrotro.Adf.StartupMaster.Config.Pages.StartUp
{
    /// <summary>
    /// The activity types: a grid of ActivityTypeSource rows (MasterInfo/ActivityTypeList).
    /// Opened with no saved list, it takes the default one.
    /// </summary>
    public partial class ActivityTypeListPage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public ActivityTypeListPage()
        {
            InitializeComponent();
            frActivityTypeDataGrid.ItemsSource = new DataGridPageSources(typeof(ActivityTypeSource), true);
            _dataGridCustomizer = new DataGridCustomizer(frActivityTypeDataGrid);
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
            if (dataGridCustomizer.Table == null)
                return;
            if (dataGridCustomizer.Doc != null && dataGridCustomizer.Doc.Root.HasElements)
            {
                dataGridCustomizer.LoadFromXml();
                dataGridCustomizer.ReInitializeDataGrid();
            }
            else
                InitializeActivityTypeDictionary.Execute(this, null);
        }
    }
}
