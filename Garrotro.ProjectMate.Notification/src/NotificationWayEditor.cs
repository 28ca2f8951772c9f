/*
 * Lets the user turn desktop and email notification on or off for one Rule, writing each change
 * straight into that rule. On Load the link texts come from the rule's notification objects and
 * the check boxes from its states. Each CheckedChanged handler maps its box to Immediate or
 * NotExists, enables the matching link, then calls UpdateButtons. Load and the handlers read rule,
 * which only the Rule constructor sets.
 */
using System;
using System.Windows.Forms;

using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Диалоговое окно для выбора способов уведомления.
    /// </summary>
    public partial class NotificationWayEditor : Garrotro.Adf.UI.ModalDialog
    {
        /// <summary>
        /// Правило.
        /// </summary>
        private Rule rule = null;
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public NotificationWayEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Конструктор с параметрами.
        /// </summary>
        /// <param name="rule">Правило.</param>
        public NotificationWayEditor(Rule rule)
        {
            if (rule == null) { throw new System.ArgumentNullException(); }

            this.rule = rule;
            InitializeComponent();
        }
        /// <summary>
        /// Изменение настройки уведомления рабочего стола. 
        /// </summary>
        private void checkDesktop_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecked maps to NotExists with the link disabled; checked maps to Immediate with
            // the link enabled.
            RuleNotificationWayState value = RuleNotificationWayState.NotExists;
            linkDesktop.Enabled = false;
            if (checkDesktop.Checked)
            {
                value = RuleNotificationWayState.Immediate;
                linkDesktop.Enabled = true;
            }
            
            // The rule is changed at once, before OK or Cancel is pressed.
            rule.DesktopState = value;
            UpdateButtons();
        }
        /// <summary>
        /// Изменение настройки уведомления почтой. 
        /// </summary>
        private void checkEmail_CheckedChanged(object sender, EventArgs e)
        {
            RuleNotificationWayState value = RuleNotificationWayState.NotExists;
            linkEmail.Enabled = false;
            if (checkEmail.Checked)
            {
                value = RuleNotificationWayState.Immediate;
                linkEmail.Enabled = true;
            }

            rule.EmailState = value;
            UpdateButtons();
        }
        /// <summary>
        /// Загрузка окна.
        /// </summary>
        private void NotificationWayEditor_Load(object sender, EventArgs e)
        {
            linkDesktop.Text = rule.DesktopNotification.LinkText;
            linkEmail.Text = rule.EmailNotification.LinkText;

            if (rule.DesktopState != RuleNotificationWayState.NotExists) 
            { 
                // When this changes Checked, checkDesktop_CheckedChanged runs, stores Immediate in
                // rule.DesktopState and enables the link.
                checkDesktop.Checked = true; 
            }
            else
            {
                checkDesktop.Checked = false;
                // If the box is already unchecked, no CheckedChanged fires, so the link is
                // disabled here directly.
                linkDesktop.Enabled = false;
            }
            if (rule.EmailState != RuleNotificationWayState.NotExists)
            {
                checkEmail.Checked = true;
            }
            else
            {
                checkEmail.Checked = false;
                // Same reason as for the desktop link: an unchanged Checked value raises no event.
                linkEmail.Enabled = false;
            }
            UpdateButtons();
        }
        /// <summary>
        /// Обновление состояния кнопок.
        /// </summary>
        private void UpdateButtons()
        {
            // OK is disabled when neither box is checked, so the dialog cannot be accepted with no
            // notification way.
            buttonOK.Enabled = false;

            if (checkDesktop.Checked || checkEmail.Checked)
            {
                buttonOK.Enabled = true;
            }
        }
    }
}
