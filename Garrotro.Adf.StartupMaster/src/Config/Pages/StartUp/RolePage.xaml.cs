/*
 * Role setup page that wraps its grid in a customizer, exposed through the data-grid page
 * contract; one checkbox enables or disables the grid and the description together.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Garrotro.Adf.StartupMaster.Config.Pages.StartUp
{
    public partial class RolePage : Page, IDataGridPage
    {
        private DataGridCustomizer _dataGridCustomizer;

        public RolePage()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates frRoleDataGrid.
            _dataGridCustomizer = new DataGridCustomizer(frRoleDataGrid);
        }


        private void frAcceptRole_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit false disables; an indeterminate (null) checkbox leaves both
            // controls enabled.
            frRoleDataGrid.IsEnabled = (frAcceptRoleMasterInfo.IsChecked == false) ? false : true;
            frRoleDescription.IsEnabled = (frAcceptRoleMasterInfo.IsChecked == false) ? false : true;
        }

        public DataGridCustomizer dataGridCustomizer
        {
            get { return _dataGridCustomizer; }
        }

        public DataTable PrepareTable(DataTable table)
        {
            // Passes the table through unchanged.
            return table;
        }
    }
}
