namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Where the to-do gadget takes the document types that time entries and expenses can be made for.
	/// </summary>
	public enum ItemSourceType
	{
		DynamicItem,
		StaticItem
	}
}
