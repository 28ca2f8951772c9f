// Stand-in for Excel's Sheets: the worksheets of a workbook.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
	public class Sheets : IEnumerable
	{
		private readonly List<Worksheet> sheets;

		internal Sheets(List<Worksheet> sheets)
		{
			this.sheets = sheets;
		}

		public IEnumerator GetEnumerator()
		{
			return sheets.GetEnumerator();
		}
	}
}
