/*
 * Command entry points that open the notification rules and notification templates dialogs
 * modally, then mark the triggering command as handled. The instance ICommandHandler members have
 * empty bodies, so the work is done by the static methods, which get the context and event
 * arguments directly.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Notification
{
    public class CommandHandler : ICommandHandler
    {
        public CommandHandler()
        {
        }

        public void OnCommandExecuted(CommandEventArgs e)
        {
        }

        public void OnUpdateUI()
        {
        }

        void ICommandHandler.OnQueryCommandText(Garrotro.Adf.CommandBars.QueryCommandTextEventArgs e)
        {
        }
        public static void ShowNotificationRules(IContext context, CommandEventArgs e, string argument)
        {
            NotificationRules view = new NotificationRules();
            view.ShowDialog();
            e.Handled = true;
        }

        public static void ShowNotificationTemplates(IContext context, CommandEventArgs e, string argument)
        {
            try
            {
                object projectPk = null;

                // The project key is taken only when an item is selected and its class guid
                // matches the project class; otherwise the templates dialog gets null.
                if (context.SelectedItem != null)
                    if (context.SelectedItem.Guid == App.DocumentManager.GetClassGuid("Pjm5.Project"))
                        projectPk = (context.SelectedItem)["ID"];

                NotificationTemplates view = new NotificationTemplates(projectPk);
                view.ShowDialog();
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
            e.Handled = true;
        }
    }
}
