using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

// ReSharper disable once CheckNamespace
namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Переопределённый дефолтный репортВьювер.
    /// Добавляет функцию вывода контекстного меню из мастер-ноды в дочерние элементы.
    /// </summary>
    class AdvanceReportViewer : Microsoft.Reporting.WinForms.ReportViewer
    {
        /// <summary>
        /// Поиск в дочерних элементах.
        /// </summary>
        /// <param name="control"></param>
        private void FindContextMenu(System.Windows.Forms.Control control)
        {
            // Children are searched depth first. In each set of siblings only the first one with a
            // context menu has it replaced.
            foreach (var childControl in control.Controls.OfType<System.Windows.Forms.Control>())
            {
                if (childControl.ContextMenuStrip != null)
                {
                    childControl.ContextMenuStrip = this.ContextMenuStrip;
                    break;
                }
                FindContextMenu(childControl);
            }

        }
        /// <summary>
        /// OnLoad - поиск в дочерних элементах.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Menus are swapped before base.OnLoad runs, so the inner controls already carry the
            // viewer's own ContextMenuStrip.
            FindContextMenu(this);
            base.OnLoad(e);
        }
    }
}
