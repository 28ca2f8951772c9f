namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Sort order of a column in a layout's sorting and grouping lists.
	/// </summary>
	public enum ViewColumnSortOrder
	{
		Asc,
		Desc
	}
}
