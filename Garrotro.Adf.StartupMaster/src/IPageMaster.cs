namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Интерфейс для страницы-работника
	/// </summary>
	public interface IPageMaster
	{
		/// <summary>
		/// Высвобождение ресурсов
		/// </summary>
		void Dispose();
		
		/// <summary>
		/// Откат изменений до состояния открытия мастера
		/// </summary>
		void UndoToPreviousState();

		/// <summary>
		/// Необходимость проверки измений на странице
		/// </summary>
		bool NeedCheckChanges { get; }
	}
}
