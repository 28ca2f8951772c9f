using System.Data;

namespace Garrotro.Adf.StartupMaster.Interfaces
{
	/// <summary>
	/// Вспомогательный интерфейс для отдельно-открываемой таблицы
	/// </summary>
	interface IModalPage
	{
		/// <summary>
		/// Хранение результата
		/// </summary>
		DataTable Result { get; }

		/// <summary>
		/// Создать ли сразу новую запись в диеалоговом окне выбора
		/// </summary>
		bool SaveAndCreate { get; }

		/// <summary>
		/// Обновление таблицы с данными
		/// </summary>
		void Refresh();
	}
}
