namespace Garrotro.Adf.StartupMaster.Interfaces
{
	/// <summary>
	/// Страница с собственной проверкой введенных данных
	/// </summary>
	internal interface IVerifiablenPage
	{
		/// <summary>
		/// Проверка данных страницы
		/// </summary>
		/// <param name="message">Сообщение об ошибке</param>
		/// <returns>Успешность проверки</returns>
		bool IsValid(out string message);
	}
}
