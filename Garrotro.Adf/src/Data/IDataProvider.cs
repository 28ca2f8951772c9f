namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Интерфейс источника данных, предоставляющего COMMAND объекты
	/// </summary>
	public interface IDataProvider
	{
		/// <summary>
		/// Возвращает COMMAND объект запрошенной роли.
		/// </summary>
		/// <param name="dataCommandRole">Роль COMMAND объекта</param>
		AdfCommand GetCommand(DataCommandRole dataCommandRole);
	}

}
