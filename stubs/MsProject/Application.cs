// Stand-in for Microsoft Project's Application: opens one project file at a time, saves and closes it.
namespace Microsoft.Office.Interop.MSProject
{
	public class Application
	{
		public Project ActiveProject { get; private set; }

		public void FileOpen(string name)
		{
			ActiveProject = Project.Load(name);
		}

		public void FileSave()
		{
			ActiveProject.Save();
		}

		public void FileClose()
		{
			ActiveProject = null;
		}
	}
}
