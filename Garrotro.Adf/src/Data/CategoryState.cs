namespace Garrotro.Adf.Data
{
	public enum CategoryState
	{
		Current = 0,
		Added = 1,
		Deleted = 2
	}
}
