using System.Windows.Forms;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Вторая страница визарда: документы, к которым относятся события; пустой выбор означает все
	/// документы.
	/// </summary>
	public class DocumentSelector : WizardPage
	{
		private CheckedListBox listDocuments = new CheckedListBox();

		public DocumentSelector(WizardController controller)
			: base(controller)
		{
			Title = Resources.DocumentSelectorTitle;
			listDocuments.Name = "listDocuments";
			listDocuments.Dock = DockStyle.Fill;
			listDocuments.CheckOnClick = true;
			listDocuments.DisplayMember = "Name";
			listDocuments.ItemCheck += new ItemCheckEventHandler(listDocuments_ItemCheck);
			Controls.Add(listDocuments);
		}

		public override void ActivatePage()
		{
			DocumentCollection selected = controller.Data.WizardRule.Documents;
			listDocuments.Items.Clear();
			foreach (Document document in controller.Data.EmployeeDocuments)
			{
				listDocuments.Items.Add(document, selected[document.Key] != null);
			}
			controller.SetWizardActions(WizardAction.Back | WizardAction.Next | WizardAction.Cancel);
		}

		/// <summary>
		/// Each check is written to the rule at once, because Finish does not call AcceptPage.
		/// </summary>
		private void listDocuments_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			Document document = (Document)listDocuments.Items[e.Index];
			DocumentCollection selected = controller.Data.WizardRule.Documents;
			if (e.NewValue == CheckState.Checked)
			{
				selected.Add(document);
			}
			else if (selected[document.Key] != null)
			{
				selected.Remove(selected[document.Key]);
			}
		}
	}
}
