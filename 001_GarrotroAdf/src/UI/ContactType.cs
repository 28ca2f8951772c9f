namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The kind of contact a selector offers.
	/// </summary>
	public enum ContactType
	{
		All,
		Contact,
		Employee,
		Company
	}
}
