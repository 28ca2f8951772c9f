/*
 * A popup window that holds a DataRowView and, by default, simply shows itself when ShowToolTip is
 * called.
 */
using System.Windows.Forms;

using System.Windows;
using System.Data;

using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public class CustomPopupWindow : PopupWindow
    {
        public virtual DataRowView DataRow { get; set; }

        public virtual void ShowToolTip()
        {
            Show();
        }
    }
}
