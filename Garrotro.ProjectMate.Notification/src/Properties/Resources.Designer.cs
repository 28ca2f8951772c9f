namespace Garrotro.ProjectMate.Notification.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to the resources of Garrotro.ProjectMate.Notification (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Garrotro.ProjectMate.Notification.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap AlertWindowImage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("AlertWindowImage", resourceCulture); }
		}

		internal static string BeforeStart
		{
			get { return ResourceManager.GetString("BeforeStart", resourceCulture); }
		}

		internal static string CaptionEventForm
		{
			get { return ResourceManager.GetString("CaptionEventForm", resourceCulture); }
		}

		internal static string CreateRuleWizardTitle
		{
			get { return ResourceManager.GetString("CreateRuleWizardTitle", resourceCulture); }
		}

		internal static string DefaultAlertText
		{
			get { return ResourceManager.GetString("DefaultAlertText", resourceCulture); }
		}

		internal static string DefaultNotificationRuleName
		{
			get { return ResourceManager.GetString("DefaultNotificationRuleName", resourceCulture); }
		}

		internal static string DeleteRuleConfirmation
		{
			get { return ResourceManager.GetString("DeleteRuleConfirmation", resourceCulture); }
		}

		internal static string DeleteRuleConfirmationAdvice
		{
			get { return ResourceManager.GetString("DeleteRuleConfirmationAdvice", resourceCulture); }
		}

		internal static string DocumentSelectorTitle
		{
			get { return ResourceManager.GetString("DocumentSelectorTitle", resourceCulture); }
		}

		internal static string EditRuleWizardTitle
		{
			get { return ResourceManager.GetString("EditRuleWizardTitle", resourceCulture); }
		}

		internal static string GeneralCaption
		{
			get { return ResourceManager.GetString("GeneralCaption", resourceCulture); }
		}

		internal static string LabelAllDocument
		{
			get { return ResourceManager.GetString("LabelAllDocument", resourceCulture); }
		}

		internal static string LabelDocumentCollection
		{
			get { return ResourceManager.GetString("LabelDocumentCollection", resourceCulture); }
		}

		internal static string LabelNotificationCollection
		{
			get { return ResourceManager.GetString("LabelNotificationCollection", resourceCulture); }
		}

		internal static string LabelNotificationDesktop
		{
			get { return ResourceManager.GetString("LabelNotificationDesktop", resourceCulture); }
		}

		internal static string LabelNotificationEmail
		{
			get { return ResourceManager.GetString("LabelNotificationEmail", resourceCulture); }
		}

		internal static string LabelRuleName
		{
			get { return ResourceManager.GetString("LabelRuleName", resourceCulture); }
		}

		internal static string LabelRuleState
		{
			get { return ResourceManager.GetString("LabelRuleState", resourceCulture); }
		}

		internal static string NoneNotificationLabel
		{
			get { return ResourceManager.GetString("NoneNotificationLabel", resourceCulture); }
		}

		internal static string NotificationIconText
		{
			get { return ResourceManager.GetString("NotificationIconText", resourceCulture); }
		}

		internal static string NotificationImediatelyText
		{
			get { return ResourceManager.GetString("NotificationImediatelyText", resourceCulture); }
		}

		internal static string NotificationRuleSelectorTitle
		{
			get { return ResourceManager.GetString("NotificationRuleSelectorTitle", resourceCulture); }
		}

		internal static string NotificationSelectorTitle
		{
			get { return ResourceManager.GetString("NotificationSelectorTitle", resourceCulture); }
		}

		internal static string ReminderDescriptionBudget
		{
			get { return ResourceManager.GetString("ReminderDescriptionBudget", resourceCulture); }
		}

		internal static string ReminderDescriptionDueDate
		{
			get { return ResourceManager.GetString("ReminderDescriptionDueDate", resourceCulture); }
		}

		internal static string ReminderDescriptionEmployee
		{
			get { return ResourceManager.GetString("ReminderDescriptionEmployee", resourceCulture); }
		}

		internal static string ReminderDescriptionInvoicePay
		{
			get { return ResourceManager.GetString("ReminderDescriptionInvoicePay", resourceCulture); }
		}

		internal static string ReminderDescriptionInvoicePlan
		{
			get { return ResourceManager.GetString("ReminderDescriptionInvoicePlan", resourceCulture); }
		}

		internal static string ReminderDescriptionStatement
		{
			get { return ResourceManager.GetString("ReminderDescriptionStatement", resourceCulture); }
		}

		internal static string ReminderDescriptionTimeEntry
		{
			get { return ResourceManager.GetString("ReminderDescriptionTimeEntry", resourceCulture); }
		}

		internal static string RemindIn
		{
			get { return ResourceManager.GetString("RemindIn", resourceCulture); }
		}

		internal static string SnoozeIntervalParseError
		{
			get { return ResourceManager.GetString("SnoozeIntervalParseError", resourceCulture); }
		}

		internal static string UserReminder
		{
			get { return ResourceManager.GetString("UserReminder", resourceCulture); }
		}

		internal static string WrongReminderInterval
		{
			get { return ResourceManager.GetString("WrongReminderInterval", resourceCulture); }
		}
	}
}
