namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The kinds of facture line (InvoiceLineType IDs): a free line or one taken from a document.
	/// </summary>
	public enum FactureLineClassValues
	{
		FactureLine = 1,
		Calculation = 2,
		ServiceAssignment = 3,
		ServiceRequest = 4,
		TimeSheetLine = 5,
		Expense = 6
	}
}
