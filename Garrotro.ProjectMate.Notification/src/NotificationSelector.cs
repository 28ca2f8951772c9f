using System.Windows.Forms;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Первая страница визарда: события, о которых оповещает правило; без событий дальше не пройти.
	/// </summary>
	public class NotificationSelector : WizardPage
	{
		private CheckedListBox listNotifications = new CheckedListBox();

		public NotificationSelector(WizardController controller)
			: base(controller)
		{
			Title = Resources.NotificationSelectorTitle;
			listNotifications.Name = "listNotifications";
			listNotifications.Dock = DockStyle.Fill;
			listNotifications.CheckOnClick = true;
			listNotifications.DisplayMember = "Name";
			listNotifications.ItemCheck += new ItemCheckEventHandler(listNotifications_ItemCheck);
			Controls.Add(listNotifications);
		}

		public override void ActivatePage()
		{
			NotificationCollection selected = controller.Data.WizardRule.Notifications;
			listNotifications.Items.Clear();
			foreach (Notification notification in controller.Data.EmployeeNotifications)
			{
				listNotifications.Items.Add(notification, selected[notification.Key] != null);
			}
			SetActions(selected.Count);
		}

		/// <summary>
		/// Each check is written to the rule at once, because Finish does not call AcceptPage.
		/// </summary>
		private void listNotifications_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			Notification notification = (Notification)listNotifications.Items[e.Index];
			NotificationCollection selected = controller.Data.WizardRule.Notifications;
			if (e.NewValue == CheckState.Checked)
			{
				selected.Add(notification);
			}
			else if (selected[notification.Key] != null)
			{
				selected.Remove(selected[notification.Key]);
			}
			SetActions(selected.Count);
		}

		private void SetActions(int count)
		{
			WizardAction actions = WizardAction.Cancel;
			if (count > 0)
			{
				actions |= WizardAction.Next;
			}
			controller.SetWizardActions(actions);
		}
	}
}
