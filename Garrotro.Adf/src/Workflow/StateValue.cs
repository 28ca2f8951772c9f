namespace Garrotro.Adf.Workflow
{
	/// <summary>
	/// State numbers the code tests by name.
	/// </summary>
	public enum StateValue
	{
		Unexistent = 0,
		Published = 2
	}
}
