/*
 * Turns one data record into a mail item whose prefix is the CompletionRate resource text,
 * inheriting every other member from MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof(MailItemEditor))]
    internal class TaskRequestCompletionRateItem : MailItem
    {
        public TaskRequestCompletionRateItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Read from resources on each access rather than copied from the record.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.CompletionRate; }
        }

        #endregion
    }
}
