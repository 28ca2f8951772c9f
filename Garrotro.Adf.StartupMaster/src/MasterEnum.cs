namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// SaveAndClose and Finish both save; they differ only in how the wizard was left.
	/// </summary>
	internal enum masterCloseType
	{
		/// <summary>
		/// Сохранить все изменения и закрыть мастер
		/// </summary>
		SaveAndClose,

		/// <summary>
		/// Закрыть мастер без сохранения
		/// </summary>
		Exit,

		/// <summary>
		/// Сохранить все изменения и закрыть мастер
		/// </summary>
		Finish
	}

	/// <summary>
	/// Все используемые в мастере файлы
	/// </summary>
	internal enum xmlFiles
	{
		/// <summary>
		/// XML-выгрузка из DataGrid-таблицы MasterInfo
		/// </summary>
		MasterInfo,

		/// <summary>
		/// XML-выгрузка из среды XAML
		/// </summary>
		PageContent
	}
}
