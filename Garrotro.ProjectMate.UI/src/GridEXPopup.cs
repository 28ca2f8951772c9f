using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI;
using Janus.Windows.GridEX.EditControls;




namespace Garrotro.ProjectMate.UI 
{ 
    public class GridEXPopup : GridEx 
    { 
        #region TrackMouseEvent Definition 
 
        [StructLayout(LayoutKind.Sequential)] 
        private struct TRACKMOUSEEVENT 
        { 
            public int cbSize; 
            public int dwFlags; 
            public IntPtr hwndTrack; 
            public int dwHoverTime; 
        } 
 
        private const int HOVER_DEFAULT = -1; 
        private const int TME_HOVER = 1; 
        private const int TME_LEAVE = 2; 
        private const int TME_QUERY = 0x40000000; 
        private const int TME_CANCEL = unchecked((int)0x80000000); 
 
        [DllImport("user32.dll")] 
        private static extern bool TrackMouseEvent(ref TRACKMOUSEEVENT lpEventTrack); 
 
        #endregion

        #region Variables
 
        private GridEXRow hoverRow; 
        private GridEXRow mouseRow;

        #endregion

        #region Tooltip

        private CustomPopupWindow tooltip = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates and initializes a new instance of the GridEXPopup class.
        /// </summary>
        public GridEXPopup() 
            : base() 
        { 
            InitializeComponent(); 
 
            // Track the row under the mouse and request a hover event. 
            this.MouseMove +=new MouseEventHandler(GridEXPopup_MouseMove); 
            // Show the tooltip for the hovered row. 
            this.MouseHover +=new EventHandler(GridEXPopup_MouseHover); 
            // Hide the tooltip. 
            this.MouseLeave +=new EventHandler(GridEXPopup_MouseLeave); 
        }

        #endregion

        #region Control Resources

        private System.ComponentModel.IContainer components;
        #endregion

        #region Control Properties

        /// <summary>
        /// Gets or sets window of tooltip
        /// </summary>
        public CustomPopupWindow Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; }
        }

        #endregion

        #region Control Methods

        /// <summary> 
        /// Shows the tooltip for the row under the mouse when it changes. 
        /// </summary> 
        /// <param name="e">An EventArgs that contains the event data.</param> 
        private void OnMouseHoverInternal(EventArgs e)
        {
            // Hover fires again without movement; showing only when the row changed keeps the
            // popup from flickering.
            if (!object.ReferenceEquals(mouseRow, hoverRow))
            {
                hoverRow = mouseRow;
                if (hoverRow != null  )
                {
                    // Cast fails if the grid is bound to rows that are not DataRowView.
                    DataRowView rowView = (DataRowView)hoverRow.DataRow;
                    if(rowView != null)
                    ShowToolTip(rowView);                    
                }
            }
        }


        /// <summary>
        /// Shows tooltip in the specified location
        /// </summary>
        /// <param name="row"></param>
        private void ShowToolTip(DataRowView row)
        {
            // Only shows while the grid's form is active, so a background window never pops up
            // details.
            if (ParentForm != Form.ActiveForm)
                return;

            if (tooltip == null)
            {
                return;
            }

            // if tooltip is visible, hide it    
            if (tooltip.Visible)
                tooltip.Hide();

            // Row must be set before positioning and showing so the popup displays the new row.
            tooltip.DataRow = row;
            // adjust tooltip location
            AdjustLocation(tooltip);

            tooltip.ShowToolTip();
        }

        /// <summary>
        /// Adjusts ToolTip location depending on curent mouse poistion
        /// </summary>
        /// <param name="form">Child form that represents ToolTip</param> 
        private void AdjustLocation(Form form)
        {
            Point pt = Cursor.Position;
            Monitor monitor = Monitor.FromControl(this);

            Rectangle workingArea;
            // Falls back to the whole desktop working area when no monitor is found for the
            // control.
            if (monitor != null)
            {
                workingArea = monitor.WorkingArea;
            }
            else
            {
                // Simply use the working area of the entire desktop.
                workingArea = SystemInformation.WorkingArea;
            }

            // offset by 32 pixels from mouse top,
            // if form bottom is out of screen area, then show above mouse pointer
            if ((pt.Y + 32 + form.Height) < workingArea.Bottom)
            {
                form.Location = new Point(pt.X, pt.Y + 32);
            }
            else
            {
                form.Location = new Point(pt.X, pt.Y - form.Height);
            }

            // Right edge is clamped after vertical placement; a form wider than the working area
            // would start left of it.
            if (form.Right > workingArea.Right)
            {
                form.Left = workingArea.Right - form.Width;
            }
        }

        /// <summary> 
        /// Updates the row under the mouse and restarts hover tracking.
        /// </summary> 
        private void OnMouseMoveInternal(System.Windows.Forms.MouseEventArgs e)
        {
            #region Update mouseRow field

            // Get the position of the row under the mouse in the control.
            int position = RowPositionFromPoint();

            GridEXRow currRow;

            // Get the actual row under the mouse.
            if (position >= 0 && position < RowCount)
            {
                currRow = GetRow(position);
            }
            else
            {
                currRow = null;
            }

            // Null when the cursor is over no data row, such as headers or empty space.
            mouseRow = currRow;

            #endregion

            #region Remove ToolTip if we are not over a valid row

            // Clearing hoverRow lets the same row show its popup again when the mouse returns to
            // it.
            if (mouseRow == null && tooltip != null)
            {
                hoverRow = null;
                // hide tooltip
                tooltip.Hide();
            }

            #endregion

            // Create new TRACKMOUSEEVENT structure.
            TRACKMOUSEEVENT me = new TRACKMOUSEEVENT();

            // We stop tracking current mouse event.
            me.cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT));
            // Cancelling first resets the hover timer, so MouseHover fires only after the mouse
            // rests again.
            me.dwFlags = TME_CANCEL;
            // HOVER_DEFAULT uses the system hover time.
            me.dwHoverTime = HOVER_DEFAULT;
            me.hwndTrack = this.Handle;

            // user32 is missing where the grid runs without Windows (Mono): hover then comes from the
            // control's own MouseHover.
            try
            {
                // Call function.
                TrackMouseEvent(ref me);

                // Now, we track our mouse event again.
                me.dwFlags = TME_HOVER | TME_LEAVE;

                // Call function.
                TrackMouseEvent(ref me);
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (DllNotFoundException)
            {
            }
        }

        #endregion

        #region Control Events

        private void GridEXPopup_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoveInternal(e);
        }

        private void GridEXPopup_MouseLeave(object sender, EventArgs e)
        {
            if (tooltip != null)
            {
                tooltip.Hide();
            }

        }

        private void GridEXPopup_MouseHover(object sender, EventArgs e)
        {
            OnMouseHoverInternal(e);
        }

        #endregion

        #region Generated Control Code

        /// <summary>
        /// Releases the unmanaged resources used by the GridEXPopup and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion 
     }
}
