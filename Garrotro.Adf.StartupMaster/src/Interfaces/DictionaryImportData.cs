using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Config.Pages;
using System.Windows;
using Garrotro.Adf.StartupMaster.Core;
using System.Windows.Threading;
using Garrotro.Adf.StartupMaster.Interfaces;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.StartupMaster.Interfaces
{
	internal interface IHelloDictionaryPage
	{
		/// <summary>
		/// Lets a page react when the MasterInfo table has no rows.
		/// </summary>
		bool IsMasterInfoEmpty { get; set; }
	}
}

namespace Garrotro.Adf.StartupMaster.Dictionaries
{
	/// <summary>
	/// Типы справочников
	/// </summary>
	internal enum DictionaryClass
	{
		/// <summary>
		/// Календарь
		/// </summary>
		Calendar,

		/// <summary>
		/// Должности
		/// </summary>
		Position,
		
		/// <summary>
		/// Квалификация
		/// </summary>
		Qualification,
		
		/// <summary>
		/// Квалификация
		/// </summary>
		QualificationCurrency,

		/// <summary>
		/// Табель учета рабочего времени
		/// </summary>
		ExpenseCode,

		/// <summary>
		/// Тип деятельности
		/// </summary>
		ActivityType
	}
}
