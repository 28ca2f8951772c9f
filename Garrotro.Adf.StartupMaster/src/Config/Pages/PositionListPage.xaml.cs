using System.Data;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

namespace Garrotro.Adf.StartupMaster.Config.Pages
{
    /// <summary>
    /// The positions: a grid of DescriptionSource rows (MasterInfo/PositionList).
    /// Opened with no saved list, it takes the default one.
    /// </summary>
    public partial class PositionListPage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public PositionListPage()
        {
            InitializeComponent();
            frPositionDataGrid.ItemsSource = new DataGridPageSources(typeof(DescriptionSource), true);
            _dataGridCustomizer = new DataGridCustomizer(frPositionDataGrid);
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
                InitializePositionDictionary.Execute(this, null);
        }
    }
}
