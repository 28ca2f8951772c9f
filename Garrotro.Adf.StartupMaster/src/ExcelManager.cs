/*
 * Opens one Excel workbook read-only through Excel interop as soon as it is constructed, then
 * reads worksheets into DataTables of cell display text. GetColumns supplies the column names for
 * both the cached Columns list and the sheet readers. It also decides whether data starts on row 1
 * or row 2. ReadExcelSheet reports row-by-row progress through the static owner, so owner must be
 * set before any sheet is read. Dispose closes the workbook without saving and quits Excel.
 * CreateXml turns a read DataSet into XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using System.Windows.Forms;
using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.UI;
using Garrotro.Adf.StartupMaster.Config.Pages;
using DataTable = System.Data.DataTable;

namespace Garrotro.Adf.StartupMaster
{
	internal class ExcelManager
	{
		private Workbook _workBook;
		private string _fileName;
		private Microsoft.Office.Interop.Excel.Application _excelApp;
		/// <summary>
		/// Null means the caller gave no answer; the private isContentHeaderInFirstRow property
		/// then treats it as true.
		/// </summary>
		private bool? _isContentHeaderInFirstRow;

		private List<string> _columns;

		/// <summary>
		/// Progress sink shared by every instance; ReadExcelSheet calls it without a null check.
		/// </summary>
		public static Config.Pages.IImportProgressBarPage owner;

		public ExcelManager(string fileName, bool? IsContentHeaderInFirstRow)
		{
			this._fileName = fileName;
			this._isContentHeaderInFirstRow = IsContentHeaderInFirstRow;
			LoadExcelFileInfo();
		}

		public bool? IsContentHeaderInFirstRow
		{
			set
			{
				_isContentHeaderInFirstRow = value;
			}
		}

		bool isContentHeaderInFirstRow
		{
			get
			{
				if (!_isContentHeaderInFirstRow.HasValue) return true;

				return _isContentHeaderInFirstRow.Value;
			}
		}

		/// <summary>
		/// Reads column names from the first sheet only and caches them; passing true rereads them,
		/// and on an exception the previous cached list, possibly null, is returned.
		/// </summary>
		public List<string> Columns(bool needRefresh)
		{
			try
			{
				if (_columns == null || needRefresh)
				{
					foreach (Worksheet sheet in _workBook.Sheets)
					{
						int startRowIndex;

						_columns = GetColumns(sheet, out startRowIndex);
						
						//returns first sheet
						break;
					}
				}
			}
			catch (Exception ex)
			{
				StartupMasterApp.Instance.ShowError(ex);
			}
			return _columns;
		}
		private void LoadExcelFileInfo()
		{
			// Does nothing for a blank file name or when a workbook is already open; if opening
			// fails, _workBook stays null.
			if (!string.IsNullOrWhiteSpace(this._fileName) && this._workBook == null)
			{
				if (_excelApp == null)
				{
					_excelApp = new Microsoft.Office.Interop.Excel.Application();
					if (_excelApp == null)
					{
						var messageParameters = new MessageBoxParameters("TODO: EXCEL could not be started. Check that your office installation and project references are correct.", 
							"Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Garrotro.Adf.UI.MessageBox.Show(messageParameters);
						return;
					}
				}

				bool IsReadOnly = true;

				try
				{
					// The third argument is ReadOnly, so the source file is not locked for
					// writing.
					_workBook = _excelApp.Workbooks.Open(_fileName, Type.Missing, IsReadOnly, Type.Missing, Type.Missing, Type.Missing,
															Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
															Type.Missing, Type.Missing);
				}
				catch (Exception ex)
				{
					StartupMasterApp.Instance.ShowError(ex);
				}
			}
		}

		public void Dispose()
		{
			if (!string.IsNullOrWhiteSpace(this._fileName))
			{
				if (_workBook != null)
				{
					((_Workbook)_workBook).Close(false, _fileName, null);
					_workBook = null;
				}
				if (_excelApp != null)
				{
					_excelApp.Quit();
					_excelApp = null;
				}
			}
		}
		private XDocument CreateXml(DataSet importDataSet)
		{
			XDocument importDoc = new XDocument();
			try
			{
				XElement root;
				// XML element names cannot contain spaces, so they become underscores; a column
				// "First Name" becomes <First_Name>. Each row becomes an <item> element.
				root = new XElement(importDataSet.DataSetName.Replace(" ", "_"));

				foreach (DataTable table in importDataSet.Tables)
				{
					XElement tableElem = new XElement(table.TableName.Replace(" ", "_"));
					foreach (DataRow row in table.Rows)
					{
						XElement element = new XElement("item");
						for (int i = 0; i < row.ItemArray.Length; i++)
						{
							XElement cellElem = new XElement(table.Columns[i].ToString().Replace(" ", "_"));
							cellElem.Value = row.ItemArray[i].ToString();
							element.Add(cellElem);
						}
						tableElem.Add(element);
					}
					root.Add(tableElem);
				}
				// The root is added only after all tables succeed; if an exception occurs, the
				// returned document has no root.
				importDoc.Add(root);
			}
			catch (Exception ex)
			{
				StartupMasterApp.Instance.ShowError(ex);
			}
			return importDoc;
		}

		/// <summary>
		/// With headers, header text is used and startRowIndex becomes 2. For headers "Name",
		/// blank, "Name", the names are "Name", "Column2", "Name2". Without headers, only generated
		/// names are used and data starts at row 1.
		/// </summary>
		List<string> GetColumns(Worksheet sheet, out int startRowIndex)
		{
			startRowIndex = 1;
			List<string> columns = new List<string>();
			if (isContentHeaderInFirstRow)
			{
				for (int i = 1; i < sheet.UsedRange.Cells.Columns.Count + 1; i++)
				{
					// Blank or whitespace header cells fall back to "Column" plus the 1-based
					// column number.
					string col = sheet.UsedRange.Cells[1, i] is Range && !string.IsNullOrWhiteSpace((sheet.UsedRange.Cells[1, i] as Range).Text.ToString())
						? (sheet.UsedRange.Cells[1, i] as Range).Text.ToString() : "Column" + i.ToString();
					// A repeated header gets a number, e.g. the second "Name" becomes "Name2".
					string name = col;
					for (int n = 2; columns.Contains(name); n++) name = col + n.ToString();
					columns.Add(name);
				}
				startRowIndex++;
			}
			else
			{
				for (int i = 1; i < sheet.UsedRange.Cells.Columns.Count + 1; i++)
				{
					columns.Add("Column" + i.ToString());
				}
			}
			return columns;
		}

		public DataTable ReadFirstSheet()
		{
			DataTable dataTable = null;
			foreach (Worksheet sheet in _workBook.Sheets)
			{
				dataTable = ReadExcelSheet(sheet);
				break;
			}
			return dataTable;
		}
		private DataTable ReadExcelSheet(Worksheet sheet)
		{
			int startRowIndex;
			DataTable dataTable = new DataTable(sheet.Name);
			List<string> columns = GetColumns(sheet, out startRowIndex);

			foreach (string col in columns)
			{
				dataTable.Columns.Add(col);
			}

			// The maximum assumes one header row; the extra step after the loop fills the last
			// step.
			owner.SetTaskProgressMax(
				sheet.UsedRange.Cells.Rows.Count - 1);

			// UsedRange.Cells indices are relative to the used range's top-left cell, not to sheet
			// row 1.
			for (int j = startRowIndex; j < sheet.UsedRange.Cells.Rows.Count + 1; j++)
			{
				// The label shows j-1 out of row count minus 1, so with a header the first data
				// row reads as 1.
				owner.SetTaskName("Загрузка " + (j - 1).ToString() + " из " + (sheet.UsedRange.Cells.Rows.Count - 1).ToString());
				owner.TaskProgressPerformStep(1);

				DataRow dataRow = dataTable.NewRow();
				bool isRowAdded = false;
				for (int i = 1; i < sheet.UsedRange.Cells.Columns.Count + 1; i++)
				{
					if (sheet.UsedRange.Cells[j, i] is Range) dataRow[i-1] = 
						(sheet.UsedRange.Cells[j, i] as Range).Text.ToString();
					if (!string.IsNullOrWhiteSpace(dataRow[i-1].ToString())) isRowAdded = true;
				}
				// Rows whose every cell is blank or whitespace are dropped.
				if (isRowAdded) dataTable.Rows.Add(dataRow);
			}

			owner.TaskProgressPerformStep(1);

			return dataTable;
		}
		public DataSet ReadExcelFile()
		{
			// Strips ".xlsx" first, then ".xls", so "Data.xlsx" gives the DataSet name "Data".
			DataSet ds = new DataSet(_workBook.Name.Replace(".xlsx", "").Replace(".xls", ""));
			try
			{
				foreach (Worksheet sheet in _workBook.Sheets)
				{
					DataTable dataTable = ReadExcelSheet(sheet);
					// Sheets with no non-blank rows are left out; on an exception, the tables read
					// so far are still returned.
					if (dataTable.Rows.Count > 0) ds.Tables.Add(dataTable);
				}
			}
			catch (Exception ex)
			{
				StartupMasterApp.Instance.ShowError(ex);
			}
			return ds;
		}
	}
}
