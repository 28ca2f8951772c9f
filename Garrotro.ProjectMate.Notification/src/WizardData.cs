using System;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Класс для хранения данных между нажатиями кнопок на визарде
	/// Хранит основные события и документы
	/// </summary>
	public class WizardData
	{
		#region Fields
		private Rule rule;
		private NotificationCollection employeeNotifications = null; // События сотрудника
		private DocumentCollection employeeDocuments = null; // Документы сотрудника
		private string wizardTitle = String.Empty; // Заголовок визарда
		
		#endregion

		#region Construction
		/// <summary>
		/// Holds the rule being edited along with the employee's events and documents the pages
		/// offer; none of them are checked for null.
		/// </summary>
		public WizardData(Rule rule, NotificationCollection n, DocumentCollection d, string title)
		{
			this.rule = rule;
			employeeNotifications = n;
			employeeDocuments = d;
			wizardTitle = title;
		} 
		#endregion

		#region Public Properties
		/// <summary>
		/// Правило подписки
		/// </summary>
		public Rule WizardRule
		{
			get { return rule; }
		}

		/// <summary>
		/// Документы сотрудника
		/// </summary>
		public DocumentCollection EmployeeDocuments
		{
			get { return employeeDocuments; }
		}

		/// <summary>
		/// События сотрудника
		/// </summary>
		public NotificationCollection EmployeeNotifications
		{
			get { return employeeNotifications; }
		}

		/// <summary>
		/// Заголовок дtалога
		/// </summary>
		public string WizardTitle
		{
			get { return wizardTitle ; }
		} 
		#endregion
	}
}
