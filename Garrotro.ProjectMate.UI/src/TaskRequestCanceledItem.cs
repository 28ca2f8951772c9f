/*
 * A mail item for a canceled task request. It is built from a data record through the MailItem
 * base and edited with MailItemEditor. Its Prefix comes from the Canceled resource string.
 */
using System.Data;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    [Editor(typeof(MailItemEditor))]
    internal class TaskRequestCanceledItem : MailItem
    {
        public TaskRequestCanceledItem(IDataRecord record)
            : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {

        }

        #region Properties

        public override string Prefix
        {
            get { return Resources.Canceled; }
        }

        #endregion
    }
}
