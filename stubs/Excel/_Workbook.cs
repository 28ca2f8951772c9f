// Stand-in for Excel's _Workbook interface: closing a workbook that was only read.
namespace Microsoft.Office.Interop.Excel
{
	public interface _Workbook
	{
		void Close(object SaveChanges, object Filename, object RouteWorkbook);
	}
}
