namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	/// What saving one imported record did.
	/// </summary>
	public enum ImportResult
	{
		NoAction,
		Created,
		Updated,
		Failed
	}
}
