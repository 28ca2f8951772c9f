// Stand-in for Excel's Application: it opens workbooks from files and holds nothing else.
namespace Microsoft.Office.Interop.Excel
{
	public class Application
	{
		public Application()
		{
			Workbooks = new Workbooks();
		}

		public Workbooks Workbooks { get; private set; }

		public void Quit()
		{
		}
	}
}
