/*
 * Turns a data record into a mail item whose prefix is the SupervisorDismissed resource text,
 * inheriting all other behaviour from MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof(MailItemEditor))]
    internal class TaskRequestSupervisorDismissedItem : MailItem
    {
        public TaskRequestSupervisorDismissedItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Fetched from resources on each access and identical for every instance of this type.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.SupervisorDismissed; }
        }

        #endregion
    }
}
