namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	/// Kind of an imported payment, stored as PaymentTypeID.
	/// </summary>
	public enum PaymentType
	{
		PaymentOrder = 1,
		Check = 2
	}
}
