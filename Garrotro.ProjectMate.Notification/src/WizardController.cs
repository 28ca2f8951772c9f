using System;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Контроллер визарда определений подписок
	/// </summary>
	public class WizardController
	{
		#region Construction
		private WizardActionChangeEventHandler wizardActionHandler;
		private WizardData data;
		/// <summary>
		/// Page order: events, documents, then the rule page. currentIndex -1 means no page is
		/// shown yet.
		/// </summary>
		private System.Collections.ArrayList pages = new System.Collections.ArrayList();
		/// <summary>
		/// The index is never reset, so a second ExecuteWizard on the same controller starts from
		/// the page where the first one stopped.
		/// </summary>
		private int currentIndex = -1;

		public WizardController()
		{
			InitPages();
		} 
		#endregion

		#region Private functions
		private void InitPages()
		{
			NotificationSelector ns = new NotificationSelector(this);
			pages.Add(ns);

			DocumentSelector ds = new DocumentSelector(this);
			pages.Add(ds);

			// Этот всегда последний
			NotificationRuleSelector nrs = new NotificationRuleSelector(this);
			pages.Add(nrs);
		} 
		#endregion

		#region Public functions + WizardData property
		/// <summary>
		/// Фунция для вызова визарда
		/// </summary>
		/// <param name="data">данные визарда</param>
		/// <returns>результат</returns>
		public bool ExecuteWizard(WizardData data)
		{
			// The data is kept in the controller so that pages can read it through Data while the
			// dialog is open.
			if (data == null) throw new ArgumentNullException();

			this.data = data;
			WizardBase wiz = new WizardBase(this);

			System.Windows.Forms.DialogResult result = wiz.ShowDialog();

			return (result == System.Windows.Forms.DialogResult.OK);
		}

		/// <summary>
		/// Вызывaет окно для редактирования описания подписки
		/// </summary>
		/// <param name="data">данные</param>
		/// <param name="constraint">описание подписки</param>
		/// <returns>результат</returns>
		public bool ShowModalFrame(WizardData data, IConstraint constraint)
		{
			if (data == null) throw new ArgumentNullException();

			this.data = data;
			// The editor frame is given the clicked constraint; GetEditorPage chooses a page only
			// for Notifications and Documents.
			RuleEditorFrame result = new RuleEditorFrame(this, constraint);

			System.Windows.Forms.DialogResult dialogResult = result.ShowDialog();

			return (dialogResult == System.Windows.Forms.DialogResult.OK);
		}
		
		/// <summary>
		/// Выдєляет контрол, соответствующий типу подписки
		/// </summary>
		/// <param name="constraint">описание подписки</param>
		/// <returns>Страница визарда</returns>
		public WizardPage GetEditorPage(IConstraint constraint)
		{
			WizardPage page = null;
			if (constraint.Type == ConstraintType.Notifications)
			{
				page = new NotificationSelector(this);
			}
			if (constraint.Type == ConstraintType.Documents)
			{
				page = new DocumentSelector(this);
			}
			// Way constraints and Unknown have no editor page here and throw.
			if (page == null) throw new InvalidOperationException();
			return page;
		}

		/// <summary>
		/// Данные визарда
		/// </summary>
		public WizardData Data
		{
			get { return data; }
		} 
		#endregion

		#region GetNextPage(), GetPrevPage()
		/// <summary>
		/// Получить следующую страницу визарда
		/// </summary>
		/// <returns>Страница визарда</returns>
		public WizardPage GetNextPage()
		{
			if (pages.Count == 0)
				throw new InvalidOperationException();
			// Calling this on the last page throws; the first call moves from -1 to page 0.
			if (currentIndex + 1 >= pages.Count)
				throw new InvalidOperationException();

			currentIndex++;
			return (WizardPage)pages[currentIndex];
		}

		/// <summary>
		/// Получить предыдущую страницу визарда
		/// </summary>
		/// <returns>Страница визарда</returns>
		public WizardPage GetPrevPage()
		{
			if (pages.Count == 0)
				throw new InvalidOperationException();
			// Calling this on the first page, or before the first page was shown, throws.
			if (currentIndex - 1 < 0)
				throw new InvalidOperationException();

			currentIndex--;
			return (WizardPage)pages[currentIndex];
		} 
		#endregion

		#region Wizard terminate functions
		public void CancelWizard()
		{
		}

		public void FinishWizard()
		{
		} 
		#endregion

		#region WizardActionChange event + helpers
		public event WizardActionChangeEventHandler WizardActionChange
		{
			add { wizardActionHandler += value; }
			remove { wizardActionHandler -= value; }
		}

		/// <summary>
		/// Послать контроллеру сообщение о том, какие кнокпи нажимать на форме визарда
		/// </summary>
		/// <param name="actions"></param>
		public void SetWizardActions(WizardAction actions)
		{
			// With no subscriber, the requested button state is dropped without any notice.
			if (wizardActionHandler != null)
			{
				wizardActionHandler(this, new WizardActionChangeEventArgs(actions));
			}
		} 
		#endregion

	}
}
