/*
 * Holds one invoice ID with the sum and VAT a payment assigns to it.
 */
namespace Garrotro.ProjectMate.Data.Import
{
	public class InvoiceLine
	{
		public decimal VAT;
		public int InvoiceID;
		public decimal Sum;

		public InvoiceLine(int invoiceID, decimal sum, decimal vat)
		{
			Sum = sum;
			InvoiceID = invoiceID;
			VAT = vat;
		}
	}
}
