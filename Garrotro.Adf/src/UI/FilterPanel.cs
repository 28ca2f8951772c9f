/*
 * Hosts a filter editor for a view: a header with a caption, a scrollable inner panel holding a
 * filter control built from a presentation layout, and Apply and Reset buttons.
 * AttachFilterControl creates the control through ViewFilterFactory and loads the layout's stored
 * filter values into it. After that, any edit adds an asterisk to the caption. Apply copies the
 * control's data back into the layout's values and raises ApplyFilter, while Reset clears the
 * values, reloads the control and raises ResetFilter. Both read the layout that
 * AttachFilterControl stores and DetachFilterControl clears.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Layout;
using Janus.Windows.GridEX;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Panel that hosts the filter control of a view.
    /// </summary>
    public class FilterPanel : System.Windows.Forms.UserControl
    {
        private ButtonEx buttonApply;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonReset;
        private PanelHeader labelCaption;

        /// <summary>
        /// Keys into the inherited Events list, so the two events need no delegate fields; each key
        /// is a distinct object, compared by identity.
        /// </summary>
        private static readonly object ApplyFilterEvent = new object ();
        private static readonly object ResetFilterEvent = new object ();



        /// <summary>
        /// Set by AttachFilterControl only when the layout defines a filter control type; null
        /// before that and after DetachFilterControl.
        /// </summary>
        private Control filterControl;
        /// <summary>
        /// Kept even when no filter control was created, because OnApply and OnReset read its
        /// FilterValues.
        /// </summary>
        private Garrotro.Adf.UI.Layout.PresentationLayout layout;

        private Panel panel;
        /// <summary>
        /// Caption without the change marker; filterControl_Changed appends "*" to it, and OnApply
        /// and OnReset restore it.
        /// </summary>
        private string caption;

        /// <summary>
        /// 
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FilterPanel ()
        {
            // Repaints the whole control on resize, so the border drawn in OnPaint follows the new
            // size.
            this.SetStyle (ControlStyles.ResizeRedraw, true);
            InitializeComponent ();

            // Starts from the resource-applied header text, which stays in use when the view's
            // filter has no caption of its own.
            caption = labelCaption.Text;
            labelCaption.ButtonClick += new EventHandler (labelCaption_ButtonClick);
        }

        internal ScrollableControl Panel
        {
            get { return panel; }
        }

        /// <summary>
        /// When the layout has no filter or no control type, this only stores the layout and leaves
        /// the panel empty.
        /// </summary>
        public void AttachFilterControl (IContext context, PresentationLayout layout)
        {
            ViewFilter viewFilter = layout.Filter;
            if (viewFilter != null && viewFilter.ControlType != null)
            {
                ViewFilterValueCollection values = layout.FilterValues;

                // An empty or null filter caption keeps whatever caption is already shown.
                if (!String.IsNullOrEmpty (viewFilter.Caption))
                {
                    labelCaption.Text = viewFilter.Caption;
                    caption = viewFilter.Caption;
                }

                // create filter control
                IFilterControl control = ViewFilterFactory.CreateControl (layout);
                this.filterControl = (Control) control;
                this.filterControl.Location = new Point (4, 24);
                this.filterControl.Dock = DockStyle.Fill;
                this.filterControl.TabIndex = 0;
                // Scaling happens before AutoScrollMinSize is read, so the scroll threshold uses
                // the scaled size rather than the size after Fill docking stretches the control.
                SystemParameters.Scale (filterControl);
                this.Panel.AutoScrollMinSize = this.filterControl.Size;
                this.Panel.Controls.Add (this.filterControl);

                // Initialize runs after the control is in the panel and before any values are
                // loaded into it.
                control.Initialize (context);
                // Set pushes the stored values into the control; the Get that follows reads the
                // control back, so the values match the control's state right after loading.
                values.SetFilterControlData (filterControl);
                values.GetFilterControlData (filterControl);

                // Subscribed only after loading, so Changed events raised while the values are set
                // do not mark the caption as modified.
                control.Changed += new EventHandler (filterControl_Changed);
            }

            this.layout = layout;
        }


        public Control FilterControl
        {
            get { return this.filterControl; }
        }

        /// <summary>
        /// Calling this twice is harmless: after the first call filterControl is null and only the
        /// layout reference is cleared again.
        /// </summary>
        public void DetachFilterControl ()
        {
            if (this.filterControl != null)
            {
                // detach filter control
                IFilterControl filterControl = this.filterControl as IFilterControl;
                if (filterControl != null)
                {
                    // unsubscribe
                    filterControl.Changed -= new EventHandler (filterControl_Changed);
                }

                // cleanup filter pane
                if (Panel.Controls.Contains (this.filterControl))
                {
                    Panel.Controls.Remove (this.filterControl);
                }
                // The control is removed from the panel before it is disposed, and the field is
                // cleared so a later detach skips it.
                this.filterControl.Dispose ();
                this.filterControl = null;
            }

            this.layout = null;
        }

        private void filterControl_Changed (object sender, EventArgs e)
        {
            // Built from the stored caption, so repeated edits still show a single "*" rather than
            // stacking markers.
            this.labelCaption.Text = caption + "*";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (FilterPanel));
            this.buttonApply = new ButtonEx ();
            this.buttonReset = new Garrotro.Adf.UI.BasicControl.ButtonEx ();
            this.labelCaption = new Garrotro.Adf.UI.PanelHeader ();
            this.panel = new System.Windows.Forms.Panel ();
            this.SuspendLayout ();
            // 
            // buttonApply
            // 
            resources.ApplyResources (this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler (this.buttonApply_Click);
            // 
            // buttonReset
            // 
            resources.ApplyResources (this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Click += new System.EventHandler (this.buttonReset_Click);
            // 
            // labelCaption
            // 
            resources.ApplyResources (this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // panel
            // 
            resources.ApplyResources (this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // FilterPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add (this.panel);
            this.Controls.Add (this.labelCaption);
            this.Controls.Add (this.buttonReset);
            this.Controls.Add (this.buttonApply);
            resources.ApplyResources (this, "$this");
            this.Name = "FilterPanel";
            this.ResumeLayout (false);
        }
        #endregion


        #region Overrides

        /// <summary>
        /// While focus is anywhere inside this panel, Enter triggers Apply and Escape triggers
        /// Reset on the parent form.
        /// </summary>
        protected override void OnEnter (EventArgs e)
        {
            ParentForm.AcceptButton = buttonApply;
            ParentForm.CancelButton = buttonReset;

            base.OnEnter (e);
        }

        protected override void OnLeave (EventArgs e)
        {
            // Clears the form's accept and cancel buttons so those keys stop driving this panel
            // once focus leaves it.
            ParentForm.AcceptButton = null;
            ParentForm.CancelButton = null;

            base.OnLeave (e);
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            // Width and height are reduced by one because DrawRectangle covers one pixel beyond
            // the given size, which keeps the border inside the client area.
            using (Pen pen = new Pen (SchemaManager.GetColor (ColorIndex.ControlBorder)))
                e.Graphics.DrawRectangle (pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
        #endregion


        private void buttonApply_Click (object sender, System.EventArgs e)
        {
            OnApply (e);
        }

        private void buttonReset_Click (object sender, System.EventArgs e)
        {
            OnReset (e);
        }

        /// <summary>
        /// Does nothing unless the parent form is a FrameWindowBase; otherwise it runs that frame's
        /// filter pane command.
        /// </summary>
        protected virtual void OnHideFilter (EventArgs e)
        {
            FrameWindowBase frame = ParentForm as FrameWindowBase;
            if (frame != null)
                frame.ExecuteCommand (CommandBars.Commands.FilterPaneID);
        }

        /// <summary>
        /// Lets other code in the assembly run the same apply path as the Apply button, error
        /// handling included.
        /// </summary>
        internal void InvokeOnApply (EventArgs e)
        {
            this.OnApply (e);
        }

        internal void InvokeOnReset (EventArgs e)
        {
            this.OnReset (e);
        }

        /// <summary>
        /// Values are read before handlers run, so ApplyFilter subscribers see the edited filter.
        /// Exceptions from the read or from any handler are shown through App.ShowError and not
        /// rethrown.
        /// </summary>
        protected virtual void OnApply (EventArgs e)
        {
            try
            {
                layout.FilterValues.GetFilterControlData (this.filterControl);
                labelCaption.Text = caption;

                EventHandler handler = Events[ApplyFilterEvent] as EventHandler;
                if (handler != null)
                    handler (this, e);
            }
            catch (Exception ex)
            {
                App.ShowError (ex);
            }
        }

        /// <summary>
        /// Resets the values first and then writes them into the control, so the editor shows the
        /// defaults before ResetFilter handlers run.
        /// </summary>
        protected virtual void OnReset (EventArgs e)
        {
            try
            {
                layout.FilterValues.Reset ();
                layout.FilterValues.SetFilterControlData (this.filterControl);
                labelCaption.Text = caption;

                EventHandler handler = Events[ResetFilterEvent] as EventHandler;
                if (handler != null)
                    handler (this, e);
            }
            catch (Exception ex)
            {
                App.ShowError (ex);
            }
        }

        #region Events
        public event EventHandler ApplyFilter
        {
            add { Events.AddHandler (ApplyFilterEvent, value); }
            remove { Events.RemoveHandler (ApplyFilterEvent, value); }
        }

        public event EventHandler ResetFilter
        {
            add { Events.AddHandler (ResetFilterEvent, value); }
            remove { Events.RemoveHandler (ResetFilterEvent, value); }
        }
        #endregion

        /// <summary>
        /// Clicking the header's button routes to OnHideFilter, which subclasses can override.
        /// </summary>
        private void labelCaption_ButtonClick (object sender, System.EventArgs e)
        {
            OnHideFilter (EventArgs.Empty);
        }
    }
}
