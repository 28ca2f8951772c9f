/*
 * A modal dialog that lists the current user's notification rules from a NotificationDataSource
 * and lets the user add, edit and delete them. The constructor builds the controls, toolbar and
 * grid value lists, then loads the rules; OnLoad binds the grid to dataSource.Rules and starts
 * idle-time toolbar updates. Toolbar commands, grid double-clicks and clicks on constraints in the
 * description panel all change the selected rule the same way: they edit a clone and write it back
 * into Rules only when the wizard or editor confirms. After each change the grid is rebound or
 * refetched, and the description panel is rebuilt from the selected rule. The grid's current row
 * is used as the index into Rules throughout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Dialog for listing and editing the current user's rules; nothing reaches the database until
	/// OK or Apply.
	/// </summary>
	public class NotificationRules : ModalDialog
	{
		public NotificationRules()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeToolBar();
			// InitializeGridValues looks columns up by name on the grid's RootTable, so it depends
			// on gridEX1 and its layout already being created by InitializeComponent.
			InitializeGridValues();
			
			// Loading happens in the constructor, so a database error surfaces before the dialog
			// is shown.
			dataSource.LoadEmployeeRules();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Managed members are released only on an explicit Dispose, not when a finalizer calls
            // Dispose.
            if (disposing)
            {
                // Idle is a static event; without unhooking it the closed form would stay
                // referenced and keep being called.
                Application.Idle -= new EventHandler(Application_Idle);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationRules));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonApply = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.ruleDescription1 = new Garrotro.ProjectMate.Notification.RuleDescription(this.components);
            this.gridEX1 = new Garrotro.ProjectMate.Notification.GridRules();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // ruleDescription1
            // 
            resources.ApplyResources(this.ruleDescription1, "ruleDescription1");
            this.ruleDescription1.BackColor = System.Drawing.SystemColors.Window;
            this.ruleDescription1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ruleDescription1.Name = "ruleDescription1";
            // 
            // gridEX1
            // 
            this.gridEX1.AcceptsEscape = false;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.ColumnAutoResize = true;
            this.gridEX1.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Default;
            this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gridEX1.SelectionChanged += new System.EventHandler(this.gridEX1_SelectionChanged);
            this.gridEX1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridEX1_MouseDoubleClick);
            // 
            // NotificationRules
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ruleDescription1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.gridEX1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "NotificationRules";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		private void InitializeToolBar()
		{
			commManager = new CommandManager(this, true);
			// Each shared command is cloned before it is added, so this manager holds its own
			// command objects instead of the application-wide instances.
			commManager.Commands.Add(ApplicationCommandCollection.Instance["Pjm5.AddNotificationRule"].Clone());
			commManager.Commands.Add(ApplicationCommandCollection.Instance["Pjm5.EditNotificationRule"].Clone());
			commManager.Commands.Add(ApplicationCommandCollection.Instance["Pjm5.DeleteNotificationRule"].Clone());
						
			toolBar = new NotificationRuleToolBar(commManager);
			toolBar.Dock = DockStyle.Top;

			this.Controls.Add(toolBar);			
			// All three commands arrive at one handler, and OnCommandExecuted tells them apart by
			// name.
			this.commManager.Executed +=new CommandEventHandler(commManager_Executed);
		}

		private void InitializeGridValues()
		{
			this.gridEX1.GridImageList = Singleton<HelperService>.Instance.GridImages;

			// Value-list image indexes refer to positions in the image strip from HelperService: 0
			// for the rule icon, 1 to 3 for desktop states, 4 to 6 for e-mail states.
			this.gridEX1.RootTable.Columns["Image"].ValueList.Add(new GridEXValueListItem(0, string.Empty, 0));

			// Each state value maps to an image with empty text, so these columns show only an
			// icon.
			this.gridEX1.RootTable.Columns["DesktopState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.Immediate, string.Empty, 1));
			this.gridEX1.RootTable.Columns["DesktopState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.NotExists, string.Empty, 2));
			this.gridEX1.RootTable.Columns["DesktopState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.Recurrence, string.Empty, 3));

			this.gridEX1.RootTable.Columns["EmailState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.Immediate, string.Empty, 4));
			this.gridEX1.RootTable.Columns["EmailState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.NotExists, string.Empty, 5));
			this.gridEX1.RootTable.Columns["EmailState"].ValueList.Add(new GridEXValueListItem(RuleNotificationWayState.Recurrence, string.Empty, 6));
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
            // Binding happens here rather than in the constructor, after LoadEmployeeRules has
            // filled Rules.
            this.gridEX1.DataSource = this.dataSource.Rules;
			this.ruleDescription1.ConstraintClicked += new ConstraintClickedEventHandler(ruleDescription1_ConstraintClicked);            
            // Toolbar enablement is recomputed on every idle pass instead of on each selection
            // event.
            Application.Idle += new EventHandler(Application_Idle);
		}

        /// <summary>
        /// Runs on every idle pass for as long as the form is loaded, until Dispose unhooks it.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            UpdateToolBar();
        }

		private void ruleDescription1_ConstraintClicked(object sender, ConstraintClickedEventArgs e)
		{
			// With no rows there is no rule to edit, so the click is ignored.
			if(this.SelectedRulePosition == -1)
				return;

			try
			{
				DoEditConstraint(e.Constraint);
                // The grid is refetched so that it shows the rule the editor put back into Rules,
                // and the panel is then rebuilt from that rule.
                this.gridEX1.Refetch();
				RefreshDescription();
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void DoEditConstraint(IConstraint constraint)
		{
            // Notification and document constraints open the wizard at the clicked constraint, the
            // two notification-way constraints open the way editor, and any other constraint type
            // does nothing.
            if (constraint.Type == ConstraintType.Notifications || constraint.Type == ConstraintType.Documents)
            {
                this.ExecuteWizardFrame(constraint);
            }
            else if (constraint.Type == ConstraintType.DesktopNotificationWay || constraint.Type == ConstraintType.EmailNotificationWay)
            {
                this.ExecuteNotificationWayEditor();
            }
		}

		private void ExecuteNotificationWayEditor()
		{
			// The editor works on a clone; the stored rule is replaced only on OK, so a cancelled
			// edit leaves it untouched.
			Rule rule = (Rule)this.dataSource.Rules[this.SelectedRulePosition].Clone();
			NotificationWayEditor editor = new NotificationWayEditor(rule);

			if(editor.ShowDialog() == DialogResult.OK)
			{
				this.dataSource.Rules[this.SelectedRulePosition] = rule;
			}
		}

		private void ExecuteWizardFrame(IConstraint constraint)
		{
			// Same clone-then-replace pattern as the way editor; passing the constraint lets the
			// wizard frame open on the part that was clicked.
			Rule rule = (Rule)this.dataSource.Rules[this.SelectedRulePosition].Clone();
			WizardData data = new WizardData(rule, this.dataSource.EmployeeNotifications, this.dataSource.EmployeeDocuments, string.Empty);

			WizardController controller = new WizardController();
			if(controller.ShowModalFrame(data, constraint))
			{
				this.dataSource.Rules[this.SelectedRulePosition] = rule;
			}
		}

		private void UpdateToolBar()
		{			
            // Only Edit and Delete depend on the selection; Add is never disabled here.
            bool enabled = this.gridEX1.SelectedItems.Count > 0;

            commManager.EnableCommand("Pjm5.EditNotificationRule", enabled);
            commManager.EnableCommand("Pjm5.DeleteNotificationRule", enabled);
		}

		private void commManager_Executed(object sender, CommandEventArgs e)
		{
			try
			{
				OnCommandExecuted(e);
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void OnCommandExecuted(CommandEventArgs e)
		{
			// The names match those registered in InitializeToolBar; an unmatched command still
			// falls through to the rebind below.
			if(e.Command.Name == "Pjm5.AddNotificationRule")
			{
				AddNewRule();
			}
			else if(e.Command.Name == "Pjm5.EditNotificationRule")
			{
				EditRule(this.SelectedRulePosition);
			}
			else if(e.Command.Name == "Pjm5.DeleteNotificationRule")
			{
				DeleteRule(this.SelectedRulePosition);
			}

            // Setting null before rebinding forces the grid to pick up added, replaced or removed
            // rules.
            this.gridEX1.DataSource = null;
            this.gridEX1.DataSource = this.dataSource.Rules;
			RefreshDescription();

			// Marks the command as processed by this dialog.
			e.Handled = true;
		}


        private void gridEX1_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                RefreshDescription();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        	
		private GridRules gridEX1;


		/// <summary>
		/// Returns -1 when the grid is empty; otherwise the grid's current row is used directly as
		/// an index into Rules.
		/// </summary>
		private int SelectedRulePosition
		{
			get 
			{
                // For example, with three rules and the second row current this returns 1, which
                // is then read as Rules[1].
                if (this.gridEX1.RowCount > 0)
                {
                    return this.gridEX1.Row;
                }
                else
                {
                    return -1;
                }
			}
		}

		private bool ExecuteWizard(Rule rule, string title)
		{
			WizardData data = new WizardData(rule, this.dataSource.EmployeeNotifications, this.dataSource.EmployeeDocuments, title);

			WizardController controller = new WizardController();
			// The result is true when the user completes the wizard; callers store the rule only
			// in that case.
			return controller.ExecuteWizard(data);
		}

		private string DefaultRuleName
		{
			get { return Resources.DefaultNotificationRuleName; }
		}

		/// <summary>
		/// Picks the first free name, for example the default name, then "name (1)", "name (2)", by
		/// exact comparison.
		/// </summary>
		private string GetNewRuleName()
		{
			string targetName = DefaultRuleName;

			int sequence = 1;
			// Example: if the default name and "name (1)" both exist, the loop rejects both and
			// returns "name (2)".
			while(CheckRuleName(targetName))
			{
				targetName = String.Format("{0} ({1})", DefaultRuleName, sequence);
				sequence++;
			}
			return targetName;
		}

		private bool CheckRuleName(string name)
		{
			foreach(Rule rule in this.dataSource.Rules)
			{
				// The == comparison is ordinal and case-sensitive, so names differing only in case
				// are both allowed.
				if(rule.Name == name)
					return true;
			}

			return false;
		}

        private void AddNewRule()
        {
            // The new rule is added to Rules only if the wizard completes; cancelling discards it.
            Rule rule = new Rule(GetNewRuleName());
            if (this.ExecuteWizard(rule, Resources.CreateRuleWizardTitle))
            {
                this.dataSource.Rules.Add(rule);
            }
        }

        private void EditRule(int position)
        {
            // Editing a clone means a cancelled wizard leaves the stored rule unchanged.
            Rule rule = (Rule)this.dataSource.Rules[position].Clone();
            if (this.ExecuteWizard(rule, Resources.EditRuleWizardTitle))
            {
                this.dataSource.Rules[position] = rule;
            }
        }

        private void DeleteRule(int position)
        {
            // The rule name is placed between the two resource texts through the {0} placeholder.
            string message = Resources.DeleteRuleConfirmation + "  \"{0}\".\r\n\r\n" + Resources.DeleteRuleConfirmationAdvice;
            // The position must be a valid index; from the toolbar, Delete is enabled only while
            // the grid has a selection.
            string text = string.Format(message, this.dataSource.Rules[position].Name);

            MessageBoxParameters parameters = new MessageBoxParameters(text, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (App.ShowMessage(parameters) == DialogResult.Yes)
            {
                // Only the in-memory list shrinks; the rebind in OnCommandExecuted then drops the
                // row from the grid.
                this.dataSource.Rules.RemoveAt(position);
            }
        }

		private void RefreshDescription()
		{
			try
			{
				if(this.SelectedRulePosition >= 0)
				{
					Rule rule = this.dataSource.Rules[this.SelectedRulePosition];

					// The panel receives the four constraints in a fixed order: notifications,
					// documents, desktop way, then e-mail way.
					ruleDescription1.AddConstraint(rule.Notifications);
					ruleDescription1.AddConstraint(rule.Documents);
					ruleDescription1.AddConstraint(rule.DesktopNotification);
					ruleDescription1.AddConstraint(rule.EmailNotification);
				}
				else
				{
					// An empty grid leaves nothing to describe, so the panel is cleared.
					ruleDescription1.ClearConstraints();
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}			
		}
		
		private void SaveDataSource()
		{
			try
			{
				this.dataSource.SaveEmployeeRules();
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}			
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// Apply saves without closing the dialog, because its button sets no DialogResult;
			// errors are shown inside SaveDataSource.
			SaveDataSource();									
		}

		/// <summary>
		/// OK both saves and closes, because its DialogResult is OK; a failed save shows the
		/// error through App.ShowError and keeps the dialog open.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				this.dataSource.SaveEmployeeRules();
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
				// Resetting DialogResult cancels the close that the OK button's DialogResult would
				// otherwise trigger, so the unsaved edits stay available.
				this.DialogResult = DialogResult.None;
			}
		}

		private void gridEX1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
            // Right-button double-clicks are ignored.
            if (e.Button == MouseButtons.Right)
                return;

			try
			{
				// A double-click on empty grid space adds a rule, while one on a row edits the
				// selected rule.
				GridArea area = this.gridEX1.HitTest();
                if (area == GridArea.ContentArea)
                {
                    AddNewRule();
                }
                else
                {
                    // Any other area, the column headers included, edits the selected rule, but
                    // only when the grid has rows.
                    if (this.SelectedRulePosition != -1)
                    {
                        EditRule(this.SelectedRulePosition);
                    }
                }
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

        /// <summary>
        /// The field initializer creates the data source before the constructor body runs, so
        /// LoadEmployeeRules can be called there.
        /// </summary>
        private NotificationDataSource dataSource = new NotificationDataSource();
		
        private System.ComponentModel.IContainer components;
        private ButtonEx buttonOK;
		private ButtonEx buttonCancel;
		private ButtonEx buttonApply;
		private System.Windows.Forms.Label label1;
		private CommandManager commManager;
		private RuleDescription ruleDescription1;
		private NotificationRuleToolBar toolBar;
	}
}
