/*
 * Browser extension that casts the control to a Grid, registers a custom empty-group caption for
 * "Тип проекта" from a resource string, then refreshes the grid.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    class ActivityTypeGridExtension : IBrowserControlExtension
    {
        public void Initialize(IBrowserControl browserControl)
        {
            if (browserControl == null)
            {
                throw new ArgumentNullException("browserControl");
            }

            // The direct cast throws InvalidCastException for any browser control that is not a
            // Grid.
            var gdBrowser = (Grid)browserControl;

            gdBrowser.AddCustomEmptyGroupCaption("Тип проекта", Properties.Resources.ActivityTypeExtensionGroupName);
            gdBrowser.Refresh();
        }
    }
}
