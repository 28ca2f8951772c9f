/*
 * Builds a mail item from one data record and marks it with the Completed resource text as its
 * prefix, otherwise behaving exactly as MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof (MailItemEditor))]
    internal class TaskRequestCompletedItem : MailItem
    {
        public TaskRequestCompletedItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Fetched from the resource class on every get, so nothing is stored per item.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.Completed; }
        }

        #endregion
    }
}
