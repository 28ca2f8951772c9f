/*
 * Wraps a data record as a mail item labelled with the Declined resource text as prefix, with
 * remaining behaviour taken from MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof (MailItemEditor))]
    internal class TaskRequestDeclinedItem : MailItem
    {
        public TaskRequestDeclinedItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Comes from the resource class each time and is the same for all instances.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.Declined; }
        }

        #endregion
    }
}
