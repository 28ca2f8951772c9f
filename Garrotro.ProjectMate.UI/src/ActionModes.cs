namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// States of a finance document (IDataItem.State) as its card treats them: new and unsaved,
	/// saved and still open to change, approved.
	/// </summary>
	public static class ActionModes
	{
		public const int Insert = 0;
		public const int Update = 1;
		public const int Edit = 2;
	}
}
