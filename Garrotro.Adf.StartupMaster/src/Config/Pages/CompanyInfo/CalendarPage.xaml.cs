using System.Data;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
{
    /// <summary>
    /// The holidays of the working calendar: a grid of CalendarSource rows (MasterInfo/CalendarList).
    /// Opened with no saved list, it takes the default one.
    /// </summary>
    public partial class CalendarPage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public CalendarPage()
        {
            InitializeComponent();
            frCalendarDataGrid.ItemsSource = new DataGridPageSources(typeof(CalendarSource), true);
            _dataGridCustomizer = new DataGridCustomizer(frCalendarDataGrid);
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
                InitializeCalendarDictionary.Execute(this, null);
        }
    }
}
