namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Обновление данных в истоники и перепподключение биндингов, когда подобные действия не может реализовать система
	/// </summary>
	internal interface IRefreshablePage
	{
		/// <summary>
		/// Called to refresh sources and rebind when bindings cannot pick up a key change by
		/// themselves.
		/// </summary>
		void RefreshChangedKey();
	}
}
