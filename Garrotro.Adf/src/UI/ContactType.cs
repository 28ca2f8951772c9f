namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The kind of contact a selector offers: people of other companies (Contact), employees,
	/// people of either kind (Individual), companies, or the companies of the own group (Supplier).
	/// </summary>
	public enum ContactType
	{
		All,
		Contact,
		Employee,
		Individual,
		Company,
		Supplier
	}
}
