using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Страница визарда подписок: ActivatePage заполняет её из данных визарда, AcceptPage
	/// переносит выбор в правило; кнопки визарда страница задаёт через контроллер.
	/// </summary>
	public class WizardPage : UserControl
	{
		protected readonly WizardController controller;
		private string title = string.Empty;

		public WizardPage(WizardController controller)
		{
			this.controller = controller;
			this.BackColor = Color.Transparent;
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Заголовок страницы
		/// </summary>
		public string Title
		{
			get { return title; }
			protected set { title = value; }
		}

		public virtual void ActivatePage()
		{
		}

		public virtual void AcceptPage()
		{
		}
	}
}
