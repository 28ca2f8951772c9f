namespace Garrotro.Adf.UI
{
	/// <summary>
	/// What a view column compares when sorting and filtering (the compare-target attribute).
	/// </summary>
	public enum ViewColumnCompareTarget
	{
		Default,
		Value,
		Text
	}
}
