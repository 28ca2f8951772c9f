using Garrotro.Adf.StartupMaster.Dictionaries;
using System.ComponentModel;

namespace Garrotro.Adf.StartupMaster.Config.Pages
{
	/// <summary>
	/// Progress interface that import pages implement so that a background task can report to them.
	/// </summary>
	public interface IImportProgressBarPage
	{
		/// <summary>
		/// Установить текущий статус задания
		/// </summary>
		/// <param name="progress"></param>
		void SetTaskProgress(int progress);

		/// <summary>
		/// Установить имя задачи в Label
		/// </summary>
		/// <param name="taskProgress"></param>
		void SetTaskName(string taskProgress);

		/// <summary>
		/// Установка максимального значения прогрессбара
		/// </summary>
		/// <param name="maxProgressValue"></param>
		void SetTaskProgressMax(int maxProgressValue);

		/// <summary>
		/// Увеличение индикации прогрессбара на count * PerformStep
		/// </summary>
		/// <param name="count"></param>
		void TaskProgressPerformStep(int count = 1);


		/// <summary>
		/// Доступ к текущему фоновоу потоку
		/// </summary>
		BackgroundWorker BackgroundThread { get; }
	}

	public enum ProgressStyle
	{
		Normal,

		Indeterminate
	}
}
