/*
 * Creates a mail item from a data record whose prefix is the Postponed resource text, leaving all
 * other behaviour to MailItem.
 */
using System.ComponentModel;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof(MailItemEditor))]
    internal class TaskRequestPostponedItem : MailItem
    {
        public TaskRequestPostponedItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        #region IEditableItem Members

        /// <summary>
        /// Served from the resource class on each get, shared by every instance.
        /// </summary>
        public override string Prefix
        {
            get { return Properties.Resources.Postponed; }
        }

        #endregion
    }
}
