/*
 * Represents one data record as a mail item that reports the Excluded resource text as its prefix
 * and otherwise acts as MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof(MailItemEditor))]
    internal class TaskRequestExcludedItem : MailItem
    {
        public TaskRequestExcludedItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Looked up in resources on every read, independent of the record's contents.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.Excluded; }
        }

        #endregion
    }
}
