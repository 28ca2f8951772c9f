/*
 * Shows a modal grid bound to the caller's BindingSource of failed payments. Double-clicking a
 * row, or pressing Details (also the accept button), opens that row in an ImportPaymentErrorInfo
 * dialog. Errors raised while opening it are shown through App.ShowError and not rethrown.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Services;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.Data.Import
{
    // Форма отображения результата импорта платежей из XML
    public partial class ImportPaymentResult : ModalDialog
    {
        public ImportPaymentResult(BindingSource dataSource)
        {
            InitializeComponent();

            gridEX1.DataSource = dataSource;
        }

        private void gridEX1_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            ShowErrorInfo(e.Row);
        }

        private static void ShowErrorInfo(GridEXRow row)
        {
            try
            {
                // The cast requires each row's data item to be a PaymentErrorInfo; a failed cast
                // is shown like any other error.
                using (var info = new ImportPaymentErrorInfo((PaymentErrorInfo)row.DataRow))
                    info.ShowDialog();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonDetails_Click(object sender, EventArgs e)
        {
            try
            {
                ShowErrorInfo(gridEX1.GetRow(gridEX1.Row));
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
    }
}
