using System;
using System.ComponentModel;
using System.Data;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Стандартный интерфейс для объекта, работающего с выделенным набором данных
	/// </summary>
	public interface IDataItem : IValueMap, IDisposable
	{
		/// <summary>
		/// Возвращает уникальный идентификатор загруженных данных (нового объекта).
		/// </summary>
		Guid Guid { get; }

		/// <summary>
		/// МАССИВ [7] значений, идентифицирующих текущий объект по ключу первичной таблицы: <br/>
		/// [KND][INS][RGN][ZPM][NUM][NUM_ADD][GUID]
		/// </summary>
		object[] ID { get; }

		/// <summary>
		/// Возвращает текущее состояние объекта.
		/// Состояния меняются с помощью методов, вызывающих сценарии БД.
		/// </summary><remarks>
		/// Состояния с 0 по 10 - присвоены в хранимом процессе сценария выборки.
		/// Состояния с 11 по 30 - присвоены в хранимом процессе сценария бликовки / разблокировки.
		/// Состояния с 31 по 40 - присвоены в хранимом процессе сценария изменения состояния.
		/// Состояния с 41 .. - присвоены в клиентском коде, определяют расширенные состояния данных.
		/// При DiffGram-запросах формирование состояния рекомендуется выполнять через сценарий бликовки.
		/// Для регистрации в блокирующих сценариях добавляет себя как "грязная" строка с отрицательным кодом результата бликовки.
		/// При клиентских запросах формирование состояния выполнять в пределах метода выполнении запроса.
		/// Для регистрации в блокирующих сценариях добавляет себя в соответствующую таблицу как "новое/грязное" без блокировки.
		/// Рекомендуется выполнять проверку состояния перед проверкой возможности выполнения операций.
		/// В любом случае рекомендуется обрабатывать интегрированные исключения при попытке выполнения
		/// операций, отклоненных т.к. это находилось в противоречии с состоянием данных.
		/// </remarks>
		int State { get; }

		/// <summary>
		/// Audit fields describing the loaded record. Their values come from the current data set,
		/// so they can change after Requery or Save.
		/// </summary>
		string Name { get; }
		DateTime Created { get; }
		string CreatedBy { get; }
		DateTime Modified { get; }
		string ModifiedBy { get; }
		string Comments { get; }

		/// <summary>
		/// Undo reverts local changes. Save writes them, where forced presumably skips the usual
		/// checks; the bool reports whether the write took place. Requery reloads from the source.
		/// </summary>
		void Undo();
		bool Save(bool forced);
		void Requery();

		/// <summary>
		/// Saving is cancelable, so a handler that sets Cancel stops the save. Saved fires only
		/// after a save goes through.
		/// </summary>
		event CancelEventHandler Saving;
		event EventHandler Saved;
		/// <summary>
		/// Raised when a reload finishes. Fields read before it may still hold the old values.
		/// </summary>
		event EventHandler RequeryCompleted;
		DataSet DataSet { get; }
	}

}
