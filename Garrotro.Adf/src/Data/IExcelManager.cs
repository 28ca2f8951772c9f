using System;
using System.Data;
using System.Collections.Generic;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Also a cancel target, so a long read started by this manager can be stopped from outside.
	/// Dispose releases the opened file.
	/// </summary>
	public interface IExcelManager : IDisposable, IAsyncOperationCancelTarget
	{ 
		/// <summary>
		/// Инициализирует менеджер указанным файлом
		/// </summary>
		/// <param name="fileName">Полное имя файла</param>
		void Initialize(string fileName);

		/// <summary>
		/// Возвращает список имен столбцов
		/// </summary>
		/// <param name="needRefresh">Указывает, следует ли перезагружать список из файла или можно вернуть из кэша</param>
		List<string> Columns(bool needRefresh);

		/// <summary>
		/// Write-only. null leaves header detection to the implementation, true takes the first row
		/// as column names, false treats it as data.
		/// </summary>
		bool? IsContentHeaderInFirstRow { set; }
		/// <summary>
		/// Prefix, Of and Suffix are text pieces for the progress message, for example "Row " + 5 +
		/// " of " + 100.
		/// </summary>
		string Prefix { get; set; }
		string Of { get; set; }
		string Suffix { get; set; }

		/// <summary>
		/// Must be set before ReadFirstSheet if progress is to be shown.
		/// </summary>
		IImportProgressBarPage ProgressBarProvider { get; set; }

		/// <summary>
		/// Метод чтения первой вкладки
		/// </summary>
		DataTable ReadFirstSheet();

	}
}
