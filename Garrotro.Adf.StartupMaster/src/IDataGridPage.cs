using System.Windows;
using System.Data;

namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Интерфейс для постраничной работы с таблицей
	/// </summary>
	public interface IDataGridPage
	{
		/// <summary>
		/// Объект с фильтрами
		/// </summary>
		DataGridCustomizer dataGridCustomizer { get; }

		/// <summary>
		/// Метод для построения таблицы и построения таблицы для отображения
		/// </summary>
		DataTable PrepareTable(DataTable table);
	}
}
