using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Интерфейс получения/передачи полей 
	/// </summary>
	public interface IDataItemSimple
	{
		// Поля возвращают состояние объекта
		int State { get; }

		/// <summary>
		/// Поля первичной (выделенной таблицы)
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="fieldName">Имя поля</param>
		/// <exception cref="NullReferenceException">Attempted to write to a field, 
		/// but the data item does not have a data row (Insert, Update.Copy)</exception>		
		T? GetFieldSimpleType<T>(string fieldName)
			where T : struct;

		/// <summary>
		/// Поля первичной (выделенной таблицы)
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="fieldName">Имя поля</param>
		/// <exception cref="NullReferenceException">Attempted to write to a field, 
		/// but the data item does not have a data row (Insert, Update.Copy)</exception>		
		T GetField<T>(string fieldName) where T : class;

		/// <summary>
		/// Поля первичной (выделенной таблицы)
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="fieldName">Имя поля</param>
		/// <exception cref="NullReferenceException">Attempted to write to a field, 
		/// but the data item does not have a data row (Insert, Update.Copy)</exception>		
		void SetField<T>(string fieldName, T newValue);

		/// <summary>
		/// Поля указанной таблицы, содержащейся в базе данных
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="fieldName">Имя поля</param>
		/// <exception cref="NullReferenceException">Attempted to write to a field, 
		/// but the data item does not have a data row (Insert, Update.Copy)</exception>		
		T? GetFieldSimpleTypeFromTable<T>(string tableName, string fieldName)
			where T : struct;

		/// <summary>
		/// Reference-type counterpart of GetFieldSimpleTypeFromTable. It reads the first row of the
		/// named table.
		/// </summary>
		T GetFieldFromTable<T>(string tableName, string fieldName)
			where T : class;

		/// <summary>
		/// rowIndex defaults to 0, so leaving it out writes to the first row. An index past the row
		/// count has no row to write to.
		/// </summary>
		void SetFieldInTable<T>(string tableName, string fieldName, T newValue, int rowIndex = 0);


		/// <summary>
		/// Поля указанной таблицы, содержащейся в базе данных
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="fieldName">Имя поля</param>
		/// <param name="rowIndex">Номер записи таблицы в коллекции записей</param>
		T? GetFieldSimpleTypeFromTable<T>(string tableName, string fieldName, int rowIndex)
			where T : struct;

		/// <summary>
		/// Возвращает размер коллекции данных указанной таблицы
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		int GetTableRowsCount(string tableName);

		/// <summary>
		/// Удаляет все записи указанной таблицы
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		void ClearTable(string tableName);

		/// <summary>
		/// Добавляет запись в указанную таблицу с указанными значениями полей записи
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="cellValues">Массив значений полей записи для добавления</param>
		void AddRow(string tableName, params object[] cellValues);

		/// <summary>
		/// Поля указанной таблицы, содержащейся в базе данных
		/// </summary>
		/// <typeparam name="T">Типа данных поля</typeparam>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="fieldName">Имя поля</param>
		/// <param name="rowIndex">Номер записи таблицы в коллекции записей</param>
		T GetFieldFromTable<T>(string tableName, string fieldName, int rowIndex)
			where T : class;

		/// <summary>
		/// Удаляет запись из указанной таблицы
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="rowFilterExpression">Критерии поиска записей для удаления</param>
		void RemoveRow(string tableName, string rowFilterExpression);

		/// <summary>
		/// Возвращает объект IDataItem
		/// </summary>
		IDataItem AsDataItem();

	}
}
