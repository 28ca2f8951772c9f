/*
 * Shows the projects marked as selected in the "IssueProjects" combo data source as a column of
 * radio buttons, ordered by code, and uses the checked one to filter the owning grid. Each
 * button's Tag holds a project ID. Checking a button saves that ID as the stored default, writes
 * it to the grid's @ProjectID browse parameter and requeries the grid. NotifyDataRequest copies
 * the current selection into that same parameter. An Application.Idle handler keeps the
 * create-issue link enabled in step with the frame's command, and the settings link rebuilds the
 * buttons after the dialog is confirmed.
 */
namespace Garrotro.ProjectMate.UI
{
	public class IssueExtension : System.Windows.Forms.UserControl, Garrotro.Adf.UI.IExtensionControl
	{
		public IssueExtension() => this.InitializeComponent();
		/// <summary>
		/// The cast requires the owner to be a Grid. That grid supplies the browse command and the
		/// Requery call that the selection handlers use.
		/// </summary>
		public IssueExtension(System.Windows.Forms.Control owner)
		{
			this.owner = (Garrotro.Adf.UI.Grid)owner;
			this.InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Application.Idle is a static event, so without this line the handler would keep
				// this control reachable and keep running after disposal.
				System.Windows.Forms.Application.Idle -= new System.EventHandler(this.Application_Idle);
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IssueExtension));
			this.panelRadio = new System.Windows.Forms.Panel();
			this.linkCreateIssue = new Garrotro.Adf.StyledControls.LinkLabelEx();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.linkLabelSettings = new Garrotro.Adf.StyledControls.LinkLabelEx();
			this.SuspendLayout();
			// 
			// panelRadio
			// 
			resources.ApplyResources(this.panelRadio, "panelRadio");
			this.panelRadio.Name = "panelRadio";
			// 
			// linkCreateIssue
			// 
			resources.ApplyResources(this.linkCreateIssue, "linkCreateIssue");
			this.linkCreateIssue.Name = "linkCreateIssue";
			this.linkCreateIssue.TabStop = true;
			this.linkCreateIssue.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateIssue_LinkClicked);
			// 
			// linkLabelSettings
			// 
			resources.ApplyResources(this.linkLabelSettings, "linkLabelSettings");
			this.linkLabelSettings.Name = "linkLabelSettings";
			this.linkLabelSettings.TabStop = true;
			this.linkLabelSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSettings_LinkClicked);
			// 
			// IssueExtension
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.linkLabelSettings);
			this.Controls.Add(this.linkCreateIssue);
			this.Controls.Add(this.panelRadio);
			resources.ApplyResources(this, "$this");
			this.Name = "IssueExtension";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		protected override void OnLoad(System.EventArgs e)
		{
			// Buttons are built before the Idle hook is added. Because of the initialized flag, a
			// repeated load does not rebuild them.
			this.InitializeButtons();
			System.Windows.Forms.Application.Idle += new System.EventHandler(this.Application_Idle);
			base.OnLoad(e);
		}
		private void ClearButtons()
		{
			if (this.buttons != null)
				for (int i = 0; i < this.buttons.Length; i++)
				{
					this.panelRadio.Controls.Remove(this.buttons[i]);
					this.buttons[i].Dispose();
				}
			// Clearing the flag makes the next InitializeButtons call rebuild the buttons. The
			// array still refers to the disposed buttons until then.
			this.initialized = false;
		}
		private void InitializeButtons()
		{
			if (this.initialized)
				return;

			object value = Garrotro.ProjectMate.Data.Settings.GetDefaultProject(this.GetType());
			// DBNull means no default was saved. int.MinValue then matches no project, so
			// defaultButton stays 0 and the first project is chosen.
			int defaultProject = (value == System.DBNull.Value) ? int.MinValue : (int)value;

			System.Data.DataView dataView = Garrotro.Adf.App.ComboDataSources["IssueProjects"].GetDataView("[Selected]=1", "[Code]");
			this.buttons = new Garrotro.Adf.UI.BasicControl.RadioButtonEx[dataView.Count];
			int defaultButton = 0;

			for (int i = 0; i < dataView.Count; i++)
			{
				this.buttons[i] = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
				int projectID = (int)dataView[i]["ID"];
				if (projectID == defaultProject)
					defaultButton = i;
				// Projects with negative IDs are drawn in blue italics and get no tooltip. Other
				// projects show their Name as the tooltip.
				if (projectID < 0)
				{
					this.buttons[i].ForeColor = System.Drawing.Color.Blue;
					this.buttons[i].Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Italic);
				}
				else
					this.toolTip.SetToolTip(this.buttons[i], dataView[i]["Name"].ToString());
				this.buttons[i].AutoEllipsis = true;
				this.buttons[i].Tag = projectID;
				this.buttons[i].Text = dataView[i]["Code"].ToString();
				// Buttons are stacked 20 px apart, so index 3 sits at y=60. The width follows the
				// panel and the right anchor keeps it there.
				this.buttons[i].SetBounds(6, i * 20, this.panelRadio.ClientSize.Width - 10, 20);
				this.buttons[i].Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				this.buttons[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.buttons[i].TabIndex = i;
				this.buttons[i].CheckedChanged += new System.EventHandler(this.OnProjectSelectorChanged);
				this.panelRadio.Controls.Add(this.buttons[i]);
			}
			this.linkCreateIssue.TabIndex = dataView.Count;
			if (this.buttons.Length > 0)
			{
				// The chosen ID is saved first, so a saved project that is no longer listed is
				// replaced by the first one. Setting Checked then raises OnProjectSelectorChanged.
				Garrotro.ProjectMate.Data.Settings.SetDefaultProject(this.GetType(), this.buttons[defaultButton].Tag);
				this.buttons[defaultButton].Checked = true;
			}
			this.initialized = true;
		}
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx[] Buttons
		{
			get
			{
				if (this.buttons == null)
					this.InitializeButtons();
				return this.buttons;
			}
		}
		private Garrotro.Adf.UI.FrameWindowBase ParentFrame
		{
			get { return (Garrotro.Adf.UI.FrameWindowBase)this.ParentForm; }
		}
		private void linkCreateIssue_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				this.ParentFrame.ExecuteCommand("Pjm5.CreateIssue");
			}
			catch (System.Exception ex)
			{
				if (Garrotro.Adf.Common.IsCriticalException(ex))
					throw;
				Garrotro.Adf.App.ShowError(ex);
			}
		}
		public override string Text
		{
			// The caption always comes from the Projects resource, whatever value was set.
			get { return Garrotro.ProjectMate.UI.Properties.Resources.Projects; }
			set { base.Text = value; }
		}
		private void OnProjectSelectorChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing happens until the grid has a parent. The unchecked event from the
				// previously selected button is also ignored, so each switch saves and requeries
				// once.
				if (this.owner.Parent != null)
				{
					Garrotro.Adf.UI.BasicControl.RadioButtonEx radio = (Garrotro.Adf.UI.BasicControl.RadioButtonEx)sender;
					if (radio.Checked)
					{
						int projectID = (int)radio.Tag;
						Garrotro.ProjectMate.Data.Settings.SetDefaultProject(this.GetType(), projectID);
						this.owner.DataBrowseCommand.Parameters["@ProjectID"].Value = projectID;
						this.owner.Requery();
					}
				}
			}
			catch (System.Exception ex)
			{
				if (Garrotro.Adf.Common.IsCriticalException(ex))
					throw;
				Garrotro.Adf.App.ShowError(ex);
			}
		}
		public int SelectedProject
		{
			get
			{
				foreach (Garrotro.Adf.UI.BasicControl.RadioButtonEx radio in this.Buttons)
					if (radio.Checked)
						return (int)radio.Tag;
				// Returns -1 when no button is checked, for example when the project list is
				// empty.
				return -1;
			}
		}
		public void NotifyDataRequest()
		{
			this.owner.DataBrowseCommand.Parameters["@ProjectID"].Value = this.SelectedProject;
		}
		private void Application_Idle(object sender, System.EventArgs e)
		{
			try
			{
				Garrotro.Adf.CommandBars.Command command = this.ParentFrame.CommandManager.Commands["Pjm5.CreateIssue"];
				// The link is disabled when the command is missing or disabled. Non-critical
				// errors are dropped without a message because this runs on every idle pass.
				this.linkCreateIssue.Enabled = (command != null) && command.Enabled;
			}
			catch (System.Exception ex)
			{
				if (Garrotro.Adf.Common.IsCriticalException(ex))
					throw;
			}
		}
		private void linkLabelSettings_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				using (Garrotro.ProjectMate.UI.IssueProjectSettingsDialog dialog = new Garrotro.ProjectMate.UI.IssueProjectSettingsDialog())
					if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						this.ClearButtons();
						this.InitializeButtons();
						// With no buttons, no check event fires to requery the grid, so the
						// parameter is cleared to DBNull and the grid is requeried here instead.
						if (this.buttons.Length == 0)
						{
							this.owner.DataBrowseCommand.Parameters["@ProjectID"].Value = System.DBNull.Value;
							this.owner.Requery();
						}
					}
			}
			catch (System.Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelRadio;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkCreateIssue;
		private System.Windows.Forms.ToolTip toolTip;
		private Garrotro.Adf.StyledControls.LinkLabelEx linkLabelSettings;
		private Garrotro.Adf.UI.Grid owner = null;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx[] buttons = null;
		private bool initialized = false;
	}
}
