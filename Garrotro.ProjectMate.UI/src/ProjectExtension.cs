/*
 * A user control that shows five links for project actions: create, create from a template, open,
 * import, and an activity-expense wizard. Most links run a command by ID through the parent frame,
 * while import drives the MsUI import flow directly. On load it clones two application-wide
 * commands into the frame's command manager, hides the import link when settings or permissions
 * require it, and then starts listening to Application.Idle. Each idle pass refreshes the links'
 * enabled state from the frame's commands, and Dispose stops that listening.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
	public class ProjectExtension : System.Windows.Forms.UserControl
	{
		private Garrotro.Adf.StyledControls.LinkLabelEx linkCreate;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkCreateUsingTemplate;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkOpen;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkImport;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkAEWizard;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProjectExtension()
		{
			InitializeComponent();
		}

		public ProjectExtension(Control owner)
		{
			InitializeComponent();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Application.Idle is static and keeps a reference to this handler, so without
				// this line the handler would keep running against a disposed control.
				Application.Idle -= new EventHandler(Application_Idle);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectExtension));
            this.linkCreate = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.linkCreateUsingTemplate = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.linkOpen = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.linkImport = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.linkAEWizard = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.SuspendLayout();
            // 
            // linkCreate
            // 
            this.linkCreate.AccessibleDescription = null;
            this.linkCreate.AccessibleName = null;
            resources.ApplyResources(this.linkCreate, "linkCreate");
            this.linkCreate.Font = null;
            this.linkCreate.Name = "linkCreate";
            this.linkCreate.TabStop = true;
            this.linkCreate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreate_LinkClicked);
            // 
            // linkCreateUsingTemplate
            // 
            this.linkCreateUsingTemplate.AccessibleDescription = null;
            this.linkCreateUsingTemplate.AccessibleName = null;
            resources.ApplyResources(this.linkCreateUsingTemplate, "linkCreateUsingTemplate");
            this.linkCreateUsingTemplate.Font = null;
            this.linkCreateUsingTemplate.Name = "linkCreateUsingTemplate";
            this.linkCreateUsingTemplate.TabStop = true;
            this.linkCreateUsingTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateUsingTemplate_LinkClicked);
            // 
            // linkOpen
            // 
            this.linkOpen.AccessibleDescription = null;
            this.linkOpen.AccessibleName = null;
            resources.ApplyResources(this.linkOpen, "linkOpen");
            this.linkOpen.Font = null;
            this.linkOpen.Name = "linkOpen";
            this.linkOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOpen_LinkClicked);
            // 
            // linkImport
            // 
            this.linkImport.AccessibleDescription = null;
            this.linkImport.AccessibleName = null;
            resources.ApplyResources(this.linkImport, "linkImport");
            this.linkImport.Font = null;
            this.linkImport.Name = "linkImport";
            this.linkImport.TabStop = true;
            this.linkImport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkImport_LinkClicked);
            // 
            // linkAEWizard
            // 
            this.linkAEWizard.AccessibleDescription = null;
            this.linkAEWizard.AccessibleName = null;
            resources.ApplyResources(this.linkAEWizard, "linkAEWizard");
            this.linkAEWizard.BackColor = System.Drawing.Color.Transparent;
            this.linkAEWizard.Font = null;
            this.linkAEWizard.Name = "linkAEWizard";
            this.linkAEWizard.TabStop = true;
            this.linkAEWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAEWizard_LinkClicked);
            // 
            // ProjectExtension
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.linkAEWizard);
            this.Controls.Add(this.linkImport);
            this.Controls.Add(this.linkOpen);
            this.Controls.Add(this.linkCreateUsingTemplate);
            this.Controls.Add(this.linkCreate);
            this.Name = "ProjectExtension";
            this.ResumeLayout(false);

		}
		#endregion


        protected override void OnLoad(EventArgs e)
        {
            // If templates are available, we need to let command manager manage the command state.
            Command command = ApplicationCommandCollection.Instance["Pjm5.CreateProjectUsingTemplate"];
            // A null lookup means the command is not registered, so nothing is attached and the
            // idle handler leaves the matching link disabled. The clone gives this frame's command
            // manager its own instance whose enabled state it can track.
            if (command != null)
            {
                // Clone the static command instance.
                command = command.Clone();

                // Attach it to command collection in order to make command 
                // manager respects the state of this command.
                this.ParentFrame.CommandManager.Commands.Attach(command);
            }

            command = ApplicationCommandCollection.Instance["Pjm5.InvokeActivityExpenseWizard"];
            if (command != null)
            {
                // Clone the static command instance.
                command = command.Clone();

                // Attach it to command collection in order to make command 
                // manager respects the state of this command.
                this.ParentFrame.CommandManager.Commands.Attach(command);
            }

            // Set mpp import and export options visible based on user preferences
            linkImport.Visible = Garrotro.Adf.App.Session.EnabledTasks.Value;

            // Set mpp import and export options visible based on user details
            if (!Garrotro.Adf.App.Session.User.HasAccess("MsProjectSync"))
            {
                // This check can only hide the link, never show it, so import is visible only when
                // both the session setting and the access right allow it.
                this.linkImport.Visible = false;
            }

            //Reset the locations of hyperlinks after checking visibility.
            if (!linkImport.Visible)
            {
                // The wizard link moves up into the gap left by the hidden import link. For
                // example, with the template link at Y=40, import at Y=60 and the wizard at Y=80,
                // diff is 20 and the wizard moves to (template X, 60).
                Point point = this.linkAEWizard.Location;
                int diff = point.Y - this.linkImport.Location.Y;
                   
                Point newPoint = new Point();
                newPoint.X = this.linkCreateUsingTemplate.Location.X;
                newPoint.Y = this.linkCreateUsingTemplate.Location.Y;
                newPoint.Y += diff;
                this.linkAEWizard.Location = newPoint;
              }
           
            // Subscribed at load, when ParentForm exists for the handler's ParentFrame cast, and
            // removed again in Dispose.
            Application.Idle += new EventHandler(Application_Idle);

            base.OnLoad (e);
        }

		#region Private Helper Properties

		/// <summary>
		/// The cast throws if the hosting form is not a FrameWindowBase and gives null when the
		/// control has no parent form.
		/// </summary>
		private FrameWindowBase ParentFrame
		{
			get { return (FrameWindowBase)this.ParentForm; }
		}

        #endregion

        #region Component Event Handlers

        /// <summary>
        /// Critical exceptions are rethrown, and any other error from the command is shown to the
        /// user instead of escaping the click event. The other command links follow the same
        /// pattern.
        /// </summary>
        private void linkCreate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.ParentFrame.ExecuteCommand("Pjm5.CreateProject");
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException()) throw;
                Garrotro.Adf.App.ShowError(ex);
            }
        }

        private void linkCreateUsingTemplate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.ParentFrame.ExecuteCommand("Pjm5.CreateProjectUsingTemplate");
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException()) throw;
                Garrotro.Adf.App.ShowError(ex);
            }
        }

        /// <summary>
        /// The getter always returns the localized resource string, so a value set through the
        /// setter reaches base.Text but is never read back here.
        /// </summary>
        public override string Text
        {
            get
            {
                return Resources.Actions;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Runs each time the message queue empties. Import follows the create command's state, and
        /// the wizard follows the EditAllProjects permission rather than its attached command. A
        /// non-critical exception is swallowed, leaving each link in its last state.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                CommandCollection commands = this.ParentFrame.CommandManager.Commands;

                Command cmdCreateUsingTemplate = commands["Pjm5.CreateProjectUsingTemplate"];
                linkCreateUsingTemplate.Enabled = ((cmdCreateUsingTemplate != null) && cmdCreateUsingTemplate.Enabled);

                Command cmdCreate = commands["Pjm5.CreateProject"];
                linkCreate.Enabled = ((cmdCreate != null) && cmdCreate.Enabled);
                linkImport.Enabled = linkCreate.Enabled;
                linkAEWizard.Enabled = Garrotro.Adf.App.Session.User.HasAccess("EditAllProjects");

                Command cmdOpen = commands[Garrotro.Adf.CommandBars.Commands.OpenID];
                linkOpen.Enabled = ((cmdOpen != null) && cmdOpen.Enabled);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException()) throw;
            }
        }

        private void linkOpen_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {   
                ParentFrame.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.OpenID);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException()) throw;
                Garrotro.Adf.App.ShowError(ex);
            }
        }

        #endregion

        /// <summary>
        /// Mode and Version are static on ProjectProvider, so they are set before the dialog opens.
        /// The import runs only when OpenFileDialog returns true, and the main window is refreshed
        /// afterwards unless an exception was thrown.
        /// </summary>
        private void linkImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Garrotro.ProjectMate.MspIntegration.Data.MsUI msUI;
                msUI = new Garrotro.ProjectMate.MspIntegration.Data.MsUI();
                Garrotro.ProjectMate.MspIntegration.ProjectProvider.OperationMode = Garrotro.ProjectMate.MspIntegration.OperationMode.Import;
                Garrotro.ProjectMate.MspIntegration.ProjectProvider.Version = Garrotro.ProjectMate.MspIntegration.DocumentVersion.Project2007;

                if (msUI.OpenFileDialog(true))
                {
                    msUI.Start();
                }

                Garrotro.Adf.App.WindowManager.MainWindow.DoRefresh();
            }
            catch (Exception ex)
            {
                Garrotro.Adf.App.ShowError(ex);
            }
            finally
            {
                // Runs whether or not the import throws, leaving Version at Project2007 for later
                // uses of ProjectProvider.
                Garrotro.ProjectMate.MspIntegration.ProjectProvider.Version = Garrotro.ProjectMate.MspIntegration.DocumentVersion.Project2007;
                
            }
            
        }

        private void linkAEWizard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ParentFrame.ExecuteCommand("Pjm5.InvokeActivityExpenseWizard");
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException()) throw;
                Garrotro.Adf.App.ShowError(ex);
            }
        }
	}
}
