using System;
using System.ComponentModel;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
    /// <summary>
    /// Interface for info panel control
    /// </summary>
    public interface IInfoPanel
    {
        /// <summary>
        /// Info panel text
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        string InfoText
        {
            get;
            set;
        }

        /// <summary>
        /// Use INFO code
        /// </summary>
        bool UseInfoPanel
        {
            get;
            set;
        }

        /// <summary>
        /// Number of image to show
        /// </summary>
        int InfoImage
        {
            get;
            set;
        }

        /// <summary>
        /// Whether clicks on the info panel are handled.
        /// </summary>
        bool ClickableInfoPanel
        {
            get;
            set;
        }

        /// <summary>
        /// Новое событие на обновление корректного UpdateInfoPanel
        /// </summary>
        event EventHandler<RefreshInfoPanelEvent> NewUpdateInfoPanelEvent;

        /// <summary>
        /// Handles a click on the info panel
        /// </summary>
        void InfoPanelClick(object sender, EventArgs e);

    }
}
