namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Marks the data items whose documents can be given categories.
	/// </summary>
	public interface IDataItemWithCategories
	{
	}
}
