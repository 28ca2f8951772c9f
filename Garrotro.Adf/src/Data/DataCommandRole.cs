namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Роль сценария в источнике данных
	/// </summary>
	public enum DataCommandRole
	{
		/// <summary>
		/// неизветная роль
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// сценарий выборки (SELECT)
		/// </summary>
		Browse,
		/// <summary>
		/// сценарий получения полей новой записи
		/// </summary>
		Initialize,
		/// <summary>
		/// сценарий получения полей записи (указанной по ключу)
		/// </summary>
		Retrieve,
		/// <summary>
		/// сценарий вставки
		/// </summary>
		Insert,
		/// <summary>
		/// сценарий обновления
		/// </summary>
		Update,
		/// <summary>
		/// сценарий удаления
		/// </summary>
		Delete,
		/// <summary>
		/// сценарий изменения состояния за один шаг
		/// </summary>
		ChangeState,
		/// <summary>
		/// сценарий изменения поля-признака
		/// </summary>
		UpdateFlag,
		/// <summary>
		/// сценарий получения краткой информации об объекте
		/// </summary>
		Info,
		// Names the framework's callers use for the roles above.
		New = Initialize,
		Select = Retrieve,
		List = Browse,
		FlagUpdate = UpdateFlag,
		SetFlag = UpdateFlag,
		SetState = ChangeState
	}
}
