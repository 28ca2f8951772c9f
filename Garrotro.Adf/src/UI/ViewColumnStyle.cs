namespace Garrotro.Adf.UI
{
	/// <summary>
	/// How a view column shows its value (the column's style attribute).
	/// </summary>
	public enum ViewColumnStyle
	{
		Value,
		Text,
		Simple,
		List,
		Image,
		CheckBox,
		Preview
	}
}
