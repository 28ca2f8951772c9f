using System;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Commands of the finance documents the application definition routes here (InvokeHandler jobs):
	/// a payment of an invoice, the paid amount of a statement and the billing assistant's periods.
	/// </summary>
	public static class FinanceCommandHandler
	{
		/// <summary>
		/// Records a payment of the selected invoice (PaymentFromInvoiceNew) and opens it.
		/// </summary>
		public static void CreatePaymentFromInvoice(IContext context, CommandEventArgs e, string argument)
		{
			IDataItem invoice = context.SelectedItem;
			using (PaymentFromInvoiceNew dialog = PaymentFromInvoiceNew.CreateFromInvoice(invoice))
			{
				if (dialog.ShowDialog(context.Owner) != DialogResult.OK)
					return;
				IDataItem payment = CreatePayment(invoice, dialog);
				App.OnDocumentOperationCompleted((FrameWindowBase)context.Owner, invoice, Operation.Update);
				App.WindowManager.Open(payment, context);
			}
			e.Handled = true;
		}

		/// <summary>
		/// The payment the dialog describes, with its line against the invoice.
		/// </summary>
		internal static IDataItem CreatePayment(IDataItem invoice, PaymentFromInvoiceNew dialog)
		{
			DataSet payment = App.DataManager.ExecuteDataSet("adfPaymentUpdate", DBNull.Value, dialog.PaymentNumber, dialog.PaymentDate,
				dialog.FileAs, DBNull.Value, DBNull.Value, dialog.PaymentType, invoice["CurrencyCode"], invoice["SupplierCompanyID"],
				invoice["CustomerCompanyID"], invoice["SupplierBankAccountID"], dialog.PaymentValueInPaymentCurrency,
				dialog.PaymentVATInPaymentCurrency, dialog.Description, invoice["ProjectID"], dialog.PaymentToBaseCurrencyRate,
				DBNull.Value, 0);
			object paymentID = payment.Tables[0].Rows[0]["ID"];
			App.DataManager.ExecuteNonQuery("pjm5PaymentLineAppend", paymentID, invoice["ID"], dialog.PaymentValueInPaymentCurrency,
				dialog.PaymentVATInPaymentCurrency, dialog.ContractToPaymentCurrencyRate, dialog.PaymentValueInContractCurrency,
				dialog.PaymentVATInContractCurrency, dialog.Description);
			return App.DocumentManager.Documents["Adf.Payment"].GetByID(paymentID);
		}

		/// <summary>
		/// Shows what was paid of the selected statement through its advance invoices.
		/// </summary>
		public static void ShowStatementPaid(IContext context, CommandEventArgs e, string argument)
		{
			IDataItem statement = context.SelectedItem;
			DataTable project = App.DataManager.ExecuteDataTable("pjm5ProjectGetInfo", statement["ProjectID"]);
			using (StatementPaid dialog = new StatementPaid(statement, project.Rows.Count > 0 ? project.Rows[0] : null))
			{
				dialog.ShowDialog(context.Owner);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Moves the selected schedules of the billing assistant to their next payment date.
		/// </summary>
		public static void NextPaymentPeriod(IContext context, CommandEventArgs e, string argument)
		{
			IBrowserControl browser = ((FrameWindowBase)context.Owner).PresentationControl as IBrowserControl;
			if (browser != null)
			{
				foreach (IDataItem item in browser.GetSelectedItems())
					App.DataManager.ExecuteNonQuery("pjm6NextPaymentPeriod", item["ProjectID"], item["DocumentType"]);
			}
			((FrameWindowBase)context.Owner).DoRefresh();
			e.Handled = true;
		}

		public static void NextPaymentPeriodAllProjects(IContext context, CommandEventArgs e, string argument)
		{
			App.DataManager.ExecuteNonQuery("pjm6NextPaymentPeriod", DBNull.Value, DBNull.Value);
			((FrameWindowBase)context.Owner).DoRefresh();
			e.Handled = true;
		}
	}
}
