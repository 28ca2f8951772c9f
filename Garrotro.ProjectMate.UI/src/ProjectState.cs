namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// States of a project (Project.State): templates are Draft or Template projects.
	/// </summary>
	public static class ProjectState
	{
		public const int Active = 1;
		public const int Closed = 2;
		public const int Draft = 3;
		public const int Template = 4;
	}
}
