namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// Which contacts a contact selector offers.
	/// </summary>
	public enum ContactSubset
	{
		Both,
		Company,
		Employee,
		Customer,
		Own,
		Main,
		SubsidiaryAndExchangePoint,
		Internal
	}
}
