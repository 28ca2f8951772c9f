using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Последняя страница визарда: имя правила, его состояние и способы оповещения. Готово, когда
	/// имя задано и выбран хотя бы один способ, как в NotificationWayEditor.
	/// </summary>
	public class NotificationRuleSelector : WizardPage
	{
		private Label labelName = new Label();
		private TextBoxEx textName = new TextBoxEx();
		private CheckBoxEx checkState = new CheckBoxEx();
		private CheckBoxEx checkDesktop = new CheckBoxEx();
		private CheckBoxEx checkEmail = new CheckBoxEx();
		private bool activating;

		public NotificationRuleSelector(WizardController controller)
			: base(controller)
		{
			Title = Resources.NotificationRuleSelectorTitle;
			textName.Name = "textName";
			checkState.Name = "checkState";
			checkDesktop.Name = "checkDesktop";
			checkEmail.Name = "checkEmail";
			labelName.Text = Resources.LabelRuleName;
			labelName.AutoSize = true;
			labelName.Location = new Point(8, 8);
			textName.Location = new Point(8, 26);
			textName.Width = 300;
			textName.TextChanged += new EventHandler(Page_Changed);
			checkState.Text = Resources.LabelRuleState;
			checkDesktop.Text = Resources.LabelNotificationDesktop;
			checkEmail.Text = Resources.LabelNotificationEmail;
			int top = 58;
			foreach (CheckBoxEx check in new CheckBoxEx[] { checkState, checkDesktop, checkEmail })
			{
				check.AutoSize = true;
				check.Location = new Point(8, top);
				check.CheckedChanged += new EventHandler(Page_Changed);
				top += 24;
			}
			Controls.AddRange(new Control[] { labelName, textName, checkState, checkDesktop, checkEmail });
		}

		public override void ActivatePage()
		{
			Rule rule = controller.Data.WizardRule;
			activating = true;
			textName.Text = rule.Name;
			checkState.Checked = rule.State;
			checkDesktop.Checked = rule.DesktopState != RuleNotificationWayState.NotExists;
			checkEmail.Checked = rule.EmailState != RuleNotificationWayState.NotExists;
			activating = false;
			SetActions();
		}

		public override void AcceptPage()
		{
			Rule rule = controller.Data.WizardRule;
			rule.Name = textName.Text.Trim();
			rule.State = checkState.Checked;
			// A way that already has a recurrence keeps it: the Rule setters turn Immediate into
			// Recurrence.
			rule.DesktopState = checkDesktop.Checked ? RuleNotificationWayState.Immediate : RuleNotificationWayState.NotExists;
			rule.EmailState = checkEmail.Checked ? RuleNotificationWayState.Immediate : RuleNotificationWayState.NotExists;
		}

		/// <summary>
		/// Finish closes the wizard without calling AcceptPage, so every change is written to the
		/// rule at once.
		/// </summary>
		private void Page_Changed(object sender, EventArgs e)
		{
			if (!activating)
			{
				AcceptPage();
				SetActions();
			}
		}

		private void SetActions()
		{
			WizardAction actions = WizardAction.Back | WizardAction.Cancel;
			if (textName.Text.Trim().Length > 0 && (checkDesktop.Checked || checkEmail.Checked))
			{
				actions |= WizardAction.Finish;
			}
			controller.SetWizardActions(actions);
		}
	}
}
