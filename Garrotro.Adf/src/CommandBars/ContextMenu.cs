using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Garrotro.Adf.CommandBars
{
    #region ContextMenu
    /// <summary>
    /// Represents the new ContextMenu component.
    /// </summary>
    public class ContextMenu : System.Windows.Forms.ContextMenu
    {
        #region API Functions/Constants
        /// <summary>
        /// The popup is tracked directly through user32 so that caller-chosen TPM_* flags reach
        /// Windows unchanged. lptpm is passed as zero, so no exclusion rectangle is used.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool TrackPopupMenuEx(
            HandleRef hMenu,
            int flags,
            int x,
            int y,
            HandleRef hWnd,
            IntPtr lptpm);
        /// <summary>
        /// These are Win32 TrackPopupMenuEx bit values. Show passes ContextMenuFlag as its integer
        /// value, so that enum's members must carry these same bits. The zero-valued constants are
        /// defaults and add no bits when combined.
        /// </summary>
        private const int TPM_LEFTBUTTON = 0x0000;
        private const int TPM_RIGHTBUTTON = 0x0002;

        private const int TPM_LEFTALIGN = 0x0000;
        private const int TPM_CENTERALIGN = 0x0004;
        private const int TPM_RIGHTALIGN = 0x0008;

        private const int TPM_TOPALIGN = 0x0000;
        private const int TPM_VCENTERALIGN = 0x0010;
        private const int TPM_BOTTOMALIGN = 0x0020;

        private const int TPM_HORIZONTAL = 0x0000;
        private const int TPM_VERTICAL = 0x0040;

        private const int TPM_NONOTIFY = 0x0080;
        private const int TPM_RETURNCMD = 0x0100;

        private const int TPM_RECURSE = 0x0001;
        private const int TPM_HORPOSANIMATION = 0x0400;
        private const int TPM_HORNEGANIMATION = 0x0800;
        private const int TPM_VERPOSANIMATION = 0x1000;
        private const int TPM_VERNEGANIMATION = 0x2000;
        private const int TPM_NOANIMATION = 0x4000;
        private const int TPM_LAYOUTRTL = 0x8000;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ContextMenu class.
        /// </summary>
        public ContextMenu() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the ContextMenu class with the specified collection of MenuItem objects.
        /// </summary>
        /// <param name="menuItems">An array of MenuItem objects to associate with the ContextMenu.</param>
        public ContextMenu(System.Windows.Forms.MenuItem[] menuItems) : base(menuItems)
        {
        }
        #endregion

        #region Methods
        /// <overloads>Shows the shortcut menu at the specified position.</overloads>
        /// <summary>
        /// Shows the shortcut menu at the specified position.
        /// </summary>
        /// <param name="control">The control for which the shortcut menu is to be displayed.</param>
        /// <param name="point">The location at which to display the shortcut menu.</param>
        /// <param name="flags">Tracking flags.</param>
        public void Show(Control control, Point point, ContextMenuFlag flags)
        {
            if( control == null )
            {
                throw new ArgumentException("Invalid argument", "control");
            }

            // Requiring an existing handle stops the Handle read below from creating one as a side
            // effect. A hidden owner window is refused.
            if( !control.IsHandleCreated || !control.Visible )
            {
                throw new ArgumentException("Invalid parent control", "control");
            }

            // The caller's point is in the control's client coordinates, but TrackPopupMenuEx
            // takes screen coordinates. For example, with the client origin at screen (100, 200),
            // the point (10, 5) becomes (110, 205).
            point = control.PointToScreen( new Point( point.X, point.Y ) );

            // Raised here by hand so that missing item texts are filled in before the native menu
            // is built and shown.
            OnPopup( EventArgs.Empty );

            // This blocks until the menu closes. Unless the flags say otherwise, the chosen item
            // is reported to the control's window as a command message. The return value is not
            // used.
            // Without user32 (Mono) the menu is shown by WinForms at the same place, without the
            // flags.
            try
            {
            TrackPopupMenuEx(
                new HandleRef( this, this.Handle ),
                (int)flags,
                point.X,
                point.Y,
                new HandleRef( control, control.Handle ),
                IntPtr.Zero );
            }
            catch (EntryPointNotFoundException)
            {
                base.Show( control, control.PointToClient( point ) );
            }
        }
        /// <summary>
        /// Shows the shortcut menu at the current mouse position.
        /// </summary>
        /// <param name="control">The control for which the shortcut menu is to be displayed.</param>
        /// <param name="flags">Tracking flags.</param>
        public void Show(Control control, ContextMenuFlag flags)
        {
            if( control == null )
            {
                throw new ArgumentException("Invalid argument", "control");
            }

            if( !control.IsHandleCreated || !control.Visible )
            {
                throw new ArgumentException("Invalid parent control", "control");
            }

            // The cursor is turned into client coordinates only for the other overload to turn it
            // back into screen coordinates, so the round trip leaves the position unchanged.
            this.Show( control, control.PointToClient( Control.MousePosition ), flags );
        }
        /// <summary>
        /// Shows the shortcut menu at the current mouse position.
        /// </summary>
        /// <param name="control">The control for which the shortcut menu is to be displayed.</param>
        public void Show(Control control)
        {
            // Left-button tracking is the default when no flags are given.
            this.Show( control, ContextMenuFlag.LeftButton );
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Raises the Popup event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnPopup(EventArgs e)
        {
			// foreach casts every entry to this namespace's MenuItem, so a plain WinForms MenuItem
			// in the collection throws InvalidCastException. Only top-level items are visited, not
			// submenus.
			foreach(MenuItem item in MenuItems)
			{
				Command command = item.Command;

				// Text is asked for only while the command's own text is empty and the command has
				// a parent to answer. The answer is stored on the menu item, not on the command,
				// so the query runs again on every popup.
				if(command != null && command.Text.Length == 0 && command.Parent != null)
				{
					QueryCommandTextEventArgs commandArgs = new QueryCommandTextEventArgs(command);
					command.Parent.InvokeQueryText(commandArgs);
					item.Text = commandArgs.Text;
				}
			}

            // The base call comes last so that Popup handlers already see the filled-in texts.
            base.OnPopup (e);
        }
        #endregion
    }
    #endregion
}
