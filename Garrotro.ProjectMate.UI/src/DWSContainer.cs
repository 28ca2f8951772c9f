using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;


namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Document Editor adapter for PM3 Document editor
	/// </summary>
	public class DWSContainer : EditorControl
	{
        /// <summary>
        /// Web Browser control to host document editor.
        /// </summary>
        private DWS panel1;
        /// <summary>
        /// Designer support.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Control constructor.
        /// </summary>
		public DWSContainer()
		{
			InitializeComponent();
		}

        /// <summary>
        /// When overridden in a derived class, releases the unmanaged
        /// resources used by the <see cref="T:Garrotro.Adf.UI.EditorControl"/> and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the browser panel is a child control
            // and is disposed through base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(typeof(DWSContainer));
            this.panel1 = new DWS();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Presentation = null;
            this.panel1.Size = new System.Drawing.Size(460, 340);
            this.panel1.TabIndex = 0;

            this.Controls.Add(this.panel1);

            this.Name = "DWSContainer";
            this.Size = new System.Drawing.Size(460, 340);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called by the infrastructure before initializing
        /// the control.
        /// </summary>
        protected override void PreInitialize()
        {
            // The library address comes from the "WSSDocumentsURL" entry of the data source; a
            // missing entry throws here before base initialization runs.
            this.panel1.Navigate(this.DataSource["WSSDocumentsURL"].ToString());
            base.PreInitialize();
        }

        #region Private Methods
        /// <summary>
        /// Called when a command is executed to determine if
        /// it should be handled.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:CommandEventArgs"/> event data.
        /// </param>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            // Marking the event handled tells the command infrastructure this editor consumed the
            // navigation; other command IDs pass through unhandled.
            if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.NavigateBackID)
            {
                this.panel1.GoBack();
                e.Handled = true;
            }
            else if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.NavigateForwardID)
            {
                this.panel1.GoForward();
                e.Handled = true;
            }
            // The base handler still runs for every command, including the navigation ones already
            // handled here.
            base.OnCommandExecuted(e);
        }

        /// <summary>
        /// Raised when the control should update the user interface.
        /// </summary>
        protected override void OnUpdateUI()
        {
            // Base update runs first so the navigation command states set below are applied after
            // it.
            base.OnUpdateUI();

            // Back and forward are enabled only while the browser history allows them, so commands
            // reaching OnCommandExecuted should have a page to move to.
            this.ParentFrame.CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.NavigateBackID, this.panel1.CanGoBack);
            this.ParentFrame.CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.NavigateForwardID, this.panel1.CanGoForward);
        }
        #endregion
	}
}
