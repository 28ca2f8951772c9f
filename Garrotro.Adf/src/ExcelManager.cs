/*
 * Opens an Excel workbook read-only through COM automation and turns its first worksheet into
 * column names or a DataTable of cell text. The path-taking constructors and Initialize store the
 * path and call LoadExcelFileInfo, which starts Excel once and opens the workbook. Columns and
 * ReadFirstSheet then read from that workbook, and Dispose closes it and quits Excel. Row reading
 * reports progress through ProgressBarProvider and stops early when CancellationPending is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Garrotro.Adf
{
	public class ExcelManager : IExcelManager, IDisposable, IAsyncOperationCancelTarget
	{
		Workbook workBook;
		string filePath;
		Microsoft.Office.Interop.Excel.Application excelApp;

		private readonly IErrorDisplayProvider errorDisplayProvider;

        /// <summary>
        /// Column names cached by Columns until a refresh is requested.
        /// </summary>
        List<string> columns;

		public IImportProgressBarPage ProgressBarProvider { get; set; }

		public string Prefix { get; set; }
		public string Of { get; set; }
		public string Suffix { get; set; }

		public ExcelManager(string filePath, bool? isContentHeaderInFirstRow, IErrorDisplayProvider errorDisplayProvider, IImportProgressBarPage progressBarProvider)
		{
			this.ProgressBarProvider = progressBarProvider;

			this.filePath = filePath;				
			this.IsContentHeaderInFirstRow = isContentHeaderInFirstRow;
			this.errorDisplayProvider = errorDisplayProvider;

			InitializeTexts();

			LoadExcelFileInfo();
		}

		public ExcelManager(string filePath, IErrorDisplayProvider errorDisplayProvider = null)
		{
			this.filePath = filePath;			
			this.errorDisplayProvider = errorDisplayProvider;

			InitializeTexts();

			LoadExcelFileInfo();
		}

		/// <summary>
		/// Leaves the path empty, so nothing is opened until Initialize is called, and Dispose does
		/// nothing in the meantime.
		/// </summary>
		public ExcelManager()
		{
			InitializeTexts();
		}

		private void InitializeTexts()
		{
			Prefix = Properties.Resources.ItemsLoadedText;
			Of = Properties.Resources.ItemsOfText;
			Suffix = "";
		}

		/// <summary>
		/// Clearing workBook makes LoadExcelFileInfo open the new file instead of returning early;
		/// an Excel instance already started is reused.
		/// </summary>
		public void Initialize(string fileName)
		{
			filePath = fileName;
			workBook = null;
			LoadExcelFileInfo();
		}

		public bool? IsContentHeaderInFirstRow { get; set; }

		bool isContentHeaderInFirstRow
		{
			// A null IsContentHeaderInFirstRow counts as true, so the first row is read as headers
			// unless false is set explicitly.
			get { return IsContentHeaderInFirstRow is bool ? IsContentHeaderInFirstRow.Value : true; }
		}

		public List<string> Columns(bool needRefresh)
		{
			try
			{
				// Rebuilds from the first sheet only when nothing is cached or a refresh is asked
				// for; the loop exits after one sheet.
				if (columns == null | needRefresh)
				{
					foreach (Worksheet sheet in workBook.Sheets)
					{
						int startRowIndex;
						columns = GetColumnsInternal(sheet, out startRowIndex);
						break;                                 
					}
				}
			}
			catch (Exception ex)
			{
                // With an error provider, the error is shown and the cached list, possibly null,
                // is returned; without one, the error is rethrown.
                if (errorDisplayProvider != null)
                {
                    errorDisplayProvider.ShowError(ex);
                }
                else
                {
                    throw;
                }                
			}
			return columns;
		}

		private void LoadExcelFileInfo()
		{
			// Returns early when there is no path or a workbook is already open, so repeated calls
			// open nothing new.
			if (string.IsNullOrWhiteSpace(filePath) || workBook != null)
				return;

			if (excelApp == null)
			{
				const string excelAppFullName = "00024500-0000-0000-C000-000000000046";

				excelApp = (Microsoft.Office.Interop.Excel.Application)Activator
					.CreateInstance(Type.GetTypeFromCLSID(new Guid(excelAppFullName)));

				if (excelApp == null)
				{
                    UI.MessageBox.Show(new MessageBoxParameters(
						"TODO: EXCEL could not be started. Check that your office installation and project references are correct.",
						"Title",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error));
					return;
				}
			}

			bool isReadOnlyOption = true;
			try
			{
				workBook = excelApp.Workbooks.Open(
					filePath, Type.Missing, isReadOnlyOption, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			}
			catch (Exception ex)
			{
                // When opening fails and an error provider exists, the error is shown and workBook
                // stays null.
                if (errorDisplayProvider != null)
                {
                    errorDisplayProvider.ShowError(ex);
                }
                else
                {
                    throw;
                }
			}
		}
		/// <summary>
		/// Disposes this instance.
		/// </summary>
		public void Dispose()
		{
			if (string.IsNullOrWhiteSpace(filePath))
				return;

			// Closes the workbook without saving changes before quitting Excel.
			if (workBook != null)
			{
				((_Workbook)workBook).Close(false, filePath, null);
				workBook = null;
			}

			if (excelApp != null)
			{
				excelApp.Quit();						
				excelApp = null;
			}
		}

		private List<string> GetColumnsInternal(Worksheet sheet, out int startRowIndex)
		{
			startRowIndex = 1;

			List<string> result = new List<string>();
			if (isContentHeaderInFirstRow)
			{
				// Headers come from the first used row, and blank cells get "Column" plus their
				// index. For example, headers "Id", "", "Name" give Id, Column2, Name, and data
				// then starts at used row 2.
				for (int i = 1; i <= sheet.UsedRange.Cells.Columns.Count; i++)
				{
                    if ((sheet.UsedRange.Cells[1, i] is Range && !string.IsNullOrWhiteSpace((sheet.UsedRange.Cells[1, i] as Range).Text.ToString())))
					    result.Add((sheet.UsedRange.Cells[1, i] as Range).Text.ToString()); 
					else
						result.Add("Column" + i);
				}
				startRowIndex++;
			}
			else
			{
				for (int i = 1; i <= sheet.UsedRange.Cells.Columns.Count; i++)
				{
					result.Add("Column" + i);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Called only in step 1 method of import excel document
		/// </summary>
		/// <returns></returns>
		public DataTable ReadFirstSheet()
		{
			DataTable result = null;

			foreach (Worksheet sheet in workBook.Sheets)
			{
				result = ReadExcelSheet(sheet);
				break;
			}

			return result;
		}

		private DataTable ReadExcelSheet(Worksheet sheet)
		{	
			int startRowIndex;
			DataTable result = new DataTable(sheet.Name);
			List<string> columnNames = GetColumnsInternal(sheet, out startRowIndex);

			foreach (var megaName in columnNames)
			{
				result.Columns.Add(megaName);
			}

			// ReadExcelSheet calls ProgressBarProvider unconditionally, so it must be set first.
			// The maximum is the used row count minus one; with a header and 11 used rows, the
			// loop visits rows 2 to 11 and shows 1 of 10 up to 10 of 10.
			ProgressBarProvider.SetTaskProgressMax(sheet.UsedRange.Cells.Rows.Count - 1);
			for (int i = startRowIndex; i <= sheet.UsedRange.Cells.Rows.Count; i++)
			{
                // Cancellation returns the rows gathered so far.
                if (CancellationPending)
                    return result;

                ProgressBarProvider.SetTaskName(Prefix + " " + (i - 1) + " " + Of + " " + (sheet.UsedRange.Cells.Rows.Count - 1) + " " + Suffix);
                ProgressBarProvider.TaskProgressPerformStep(1);

                DataRow row = result.NewRow();

                // allValuesIsEmpty becomes true as soon as any cell in the row has non-blank text,
                // and the row is added only then, so rows whose cells are all blank are skipped.
                bool allValuesIsEmpty = false;
				for (int j = 1; j <= sheet.UsedRange.Cells.Columns.Count; j++)
				{
				    // Cells that are not a Range keep the column's DBNull, whose text is empty, so
				    // they count as blank.
				    if (sheet.UsedRange.Cells[i, j] is Range)
				        row[j - 1] = (sheet.UsedRange.Cells[i, j] as Range).Text.ToString();

				    if (!string.IsNullOrWhiteSpace(row[j -1].ToString()))
 				        allValuesIsEmpty = true;
				}
				
				if (allValuesIsEmpty)                
				    result.Rows.Add(row);
			}
			ProgressBarProvider.TaskProgressPerformStep(1);
			return result;
		}
	   
		#region IAsyncOperationCancelTarget Members

		/// <summary>
		/// Setting this to true stops ReadExcelSheet before its next row.
		/// </summary>
		public bool CancellationPending
		{
			get;
			set;
		}

		#endregion
    }
}
