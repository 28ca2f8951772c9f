using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Config.Pages;
using System.Windows;
using Garrotro.Adf.StartupMaster.Core;
using System.Windows.Threading;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Interfaces;

namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Класс для хранения полей таблиц из XML-файла
	/// </summary>
	public interface IDataGridItemSource
	{
		/// <summary>
		/// Collection that this record belongs to; it can be set after the record is created.
		/// </summary>
		DataGridPageSources Owner { get; set; }

		/// <summary>
		/// Отслеживание состояния записи (в редактировании или нет)
		/// </summary>
		bool InEdit { get; }

		/// <summary>
		/// Установлен ли флаг ошибки
		/// </summary>
		/// <param name="propertyName">Название параметра</param>
		/// <returns></returns>
		bool HasPropertyError(string propertyName);

		/// <summary>
		/// Field values of the record, keyed by field name.
		/// </summary>
		Dictionary<string, string> GetItem();

		XElement ToXml();

		/// <summary>Вызов проверки для каждой таблицы</summary>
		/// <returns>Возвращает результат проверки каждой из таблиц</returns>
		ValidationResult Validate();

		bool HasError { get; }

		void TrimFields();

		/// <summary>
		/// Вся строка пустая
		/// </summary>
		bool? IsEmptyRow { get; }
	}

	
}
