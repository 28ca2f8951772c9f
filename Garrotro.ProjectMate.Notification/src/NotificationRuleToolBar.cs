/*
 * Builds the toolbar for the notification rules tab: three buttons bound to the add, edit and
 * delete rule commands, all showing their text.
 */
using System.Collections.Generic;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.ToolBar;
using Garrotro.Adf.CommandBars;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// NotificationRuleToolBar
	/// Панель инструментов на закладке Правила оповещения
	/// </summary>
	public class NotificationRuleToolBar : ToolBar
	{
		#region Fields
		private ToolBarButton buttonAddRule;
		private ToolBarButton buttonEditRule;
		private ToolBarButton buttonDeleteRule;
		#endregion

		#region Construction
		public NotificationRuleToolBar(CommandManager commandManager)
		{
			// Each button takes its command from the manager's command table by name, so the
			// commands must already be registered under these names when the toolbar is built.
			buttonAddRule = new ToolBarButton(commandManager.Commands["Pjm5.AddNotificationRule"]);
			buttonAddRule.ShowText = true;

			buttonEditRule = new ToolBarButton(commandManager.Commands["Pjm5.EditNotificationRule"]);
			buttonEditRule.ShowText = true;

			buttonDeleteRule = new ToolBarButton(commandManager.Commands["Pjm5.DeleteNotificationRule"]);
			buttonDeleteRule.ShowText = true;
			
			// The buttons appear in this order: add, edit, delete.
			this.Buttons.AddRange(new ToolBarButton[] { buttonAddRule, buttonEditRule, buttonDeleteRule });
		} 
		#endregion
	}
}
