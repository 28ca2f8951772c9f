/*
 * Modal dialog frame that shows one presentation, created from the first link, inside a panel
 * above OK and Cancel buttons. The window is sized once, when the presentation control is first
 * created, from the presentation's width and height, the toolbar and the buttons. OK runs the
 * registered Save command and keeps the dialog open if saving fails. Cancel clears the editor's
 * dirty flag before the dialog closes.
 */
using System;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	public class ModalFrame : FrameWindowBase
    {
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private System.Windows.Forms.Panel panelPresentation;
        
        private System.ComponentModel.Container components = null;

        public ModalFrame()
		{
			InitializeComponent();
            ModalDialog.ScaleForm(this);
        }

        public ModalFrame(WindowClass wc, IContext context, IDataItem dataItem) 
            : base(wc, context, dataItem)
        {
            InitializeComponent();
            // The context constructor registers a Save command, which buttonOK_Click looks up by
            // SaveID.
            CommandManager.Commands.Add(CommandBars.Command.CreateInstance("Save"));
            ModalDialog.ScaleForm(this);
		}

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModalFrame));
            this.panelPresentation = new System.Windows.Forms.Panel();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.SuspendLayout();
            // 
            // panelPresentation
            // 
            resources.ApplyResources(this.panelPresentation, "panelPresentation");
            this.panelPresentation.BackColor = System.Drawing.Color.Transparent;
            this.panelPresentation.Name = "panelPresentation";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ModalFrame
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelPresentation);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModalFrame";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this.panelPresentation, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The control receives the active presentation and the frame's DataItem only if it
        /// implements the matching interface.
        /// </summary>
        protected override void OnAttachPresentation(EventArgs e)
        {
            base.OnAttachPresentation(e);

            // presentation
            IPresentationControl presentationControl = this.PresentationControl as IPresentationControl;
            if (presentationControl != null)
            {
                presentationControl.Presentation = this.ActivePresentation;
            }

            // editor
            IEditor editor = this.PresentationControl as IEditor;
            if (editor != null)
            {
                editor.DataSource = this.DataItem;
            }
        }  
              
        protected override void InitializeFrameWindow()
        {
            base.InitializeFrameWindow();

            // Subscribed before ActivePresentation is assigned, so the one-shot sizing handler is
            // in place when the control is created.
            this.PresentationControlCreated += new EventHandler(ModalFrame_PresentationControlCreated);

            this.ActivePresentation = Presentation.CreateInstance(this.LinkManager.Links[0]);
        }

        private void ModalFrame_PresentationControlCreated(object sender, EventArgs e)
        {
            // Detaches itself, so only the first created control sizes the window and goes into
            // the panel.
            PresentationControlCreated -= new EventHandler(ModalFrame_PresentationControlCreated);

            System.Drawing.Size size = this.PresentationControl.Size;
            // A width or height of -1 keeps the control's own size in that dimension.
            if (this.ActivePresentation.Width != -1)
            {
                size.Width = this.ActivePresentation.Width;
            }

            if (this.ActivePresentation.Height != -1)
            {
                size.Height = this.ActivePresentation.Height;
            }

            int toolBarHeight = 0;
            if (this.ToolBar != null)
            {            
                toolBarHeight = this.ToolBar.Height;
                this.panelPresentation.Top += toolBarHeight;
                this.panelPresentation.Height -= toolBarHeight;
            }

            // Example at scale 1: a 400x300 presentation, 25-pixel toolbar and 23-pixel OK button
            // give a client size of 416x372 (300+24+25+23).
            this.ClientSize = new System.Drawing.Size(size.Width + (int) (16 * Garrotro.Adf.SystemParameters.ScaleX),
                size.Height + (int) (24 * Garrotro.Adf.SystemParameters.ScaleY) + toolBarHeight + buttonOK.Height);


            this.panelPresentation.Controls.Add(this.PresentationControl);
        }        

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Command saveCommand = this.CommandManager.Commands[Commands.SaveID];
                // When Save is disabled nothing runs, and the button's OK result closes the dialog
                // unsaved.
                if (saveCommand.Enabled)
                {
                    if (!this.CommandManager.Commands[Commands.SaveID].Execute())
                    {
                        // DialogResult.None cancels the close that the OK button's DialogResult
                        // would otherwise cause.
                        this.DialogResult = DialogResult.None;
                    }
                }
            }
            catch (Exception exception)
            {
                // Critical exceptions propagate; any other is shown to the user and the dialog
                // stays open.
                if (Garrotro.Adf.Common.IsCriticalException(exception))
                {
                    throw;
                }
                Garrotro.Adf.App.ShowError(exception);
                this.DialogResult = DialogResult.None;
            }
        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            // Clears Dirty before the Cancel result closes the form; controls that are not
            // EditorControl are left alone.
            EditorControl editor = this.PresentationControl as EditorControl;
            if (editor != null)
                editor.Dirty = false;
        }

        public override bool IsModalDialog
        {
            get { return true; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Under visual styles the background is switched to the system window colour before
            // each paint.
            if (System.Windows.Forms.Application.RenderWithVisualStyles)
            {
                this.BackColor = System.Drawing.SystemColors.Window;
            }
            base.OnPaintBackground(e);
        }
    }
}
