using System.Data;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;

namespace Garrotro.Adf.StartupMaster.Config.Pages.StartUp
{
    /// <summary>
    /// The expense codes: a grid of ExpenseCodeSource rows (MasterInfo/ExpenseCodeList).
    /// Opened with no saved list, it takes the default one.
    /// </summary>
    public partial class ExpenseCodeListPage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public ExpenseCodeListPage()
        {
            InitializeComponent();
            frExpenseCodeDataGrid.ItemsSource = new DataGridPageSources(typeof(ExpenseCodeSource), true);
            _dataGridCustomizer = new DataGridCustomizer(frExpenseCodeDataGrid);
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
                InitializeExpenseCodeDictionary.Execute(this, null);
        }
    }
}
