/*
 * Edits a project's settings for two integrations: a block of consignor and exchange-contract
 * controls, and a block that links the project to a Microsoft Project file described by the first
 * row of the data source's "MsProject" table. The consignor block is shown only for project type 1
 * and only to users with the "1CIntegration" right, and saving is blocked while agency services
 * are checked but the consignor or its contract is missing. PostInitialize fills the file block
 * from that row, and OnUpdateUI shows and enables the sync and unlink commands. Those commands and
 * the file button's context menu both lead to the sync, check-in, check-out and unlink methods.
 * Sync, check-in and check-out set static ProjectProvider members (version, mode, error events),
 * run an MsUI dialog and Start, reset that provider state in finally, and refresh the parent
 * frame.
 */
using System;
using System.Data;
using Garrotro.Adf;
using static Garrotro.Adf.Common;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.MspIntegration.Data;
using MspIntegration=Garrotro.ProjectMate.MspIntegration;
#pragma warning disable 1591
namespace Garrotro.ProjectMate.UI
{
    public sealed partial class ProjectSync : EditorControl
    {
        public ProjectSync()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // This code calls initialize methods for properties initializations that can't be modify
            // throught designer.
            this.pictureButtonFile.ContextMenu = contextMenuFile;
           
            // Adds the items whose Name values ("Synchronization", "CheckOut", "CheckIn",
            // "Unlink") SetMsProperties, SetMSVisible and menuItem_Click look up later, so this
            // has to run before PostInitialize.
            InitializeFileButtonMenu();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Gets or sets the project type; it decides whether the 1C integration
        /// controls are displayed.
        /// </summary>
        public int ProjectTypeID
        {
            // Visibility is recomputed on every assignment, so changing the type after load shows
            // or hides the consignor block at once.
            set
            {
                projectTypeID = value;

                Set1CVisible();
            }
            get { return projectTypeID; }
        }
        /// <summary>
        /// Gets or sets the Consignor class.
        /// </summary>
        public object ConsignorClass
        {
            // Resolves the class object from the reference's class name, which the designer sets
            // to "Adf.BusinessCard"; an empty name falls back to "Adf.Employee".
            get { 
                if (!string.IsNullOrEmpty(this.consignorDocument.DocumentClass))
                {
                    return App.DocumentManager.GetClass(this.consignorDocument.DocumentClass);
                }
                return App.DocumentManager.GetClass("Adf.Employee"); 
            }
            // Only a boxed short is read as a class ID: (short)5 becomes GetClassName(5), while an
            // int 5, null or any other value sets "Adf.Employee". The control is marked dirty
            // either way.
            set
            {
                if (value is short)
                {
                    consignorDocument.DocumentClass = App.DocumentManager.GetClassName((short)value);
                }
                else
                {
                    consignorDocument.DocumentClass = "Adf.Employee";
                }
                Dirty = true;
            }
        }
        /// <summary>
        /// Gets or sets the Consignor ID.
        /// </summary>
        public object ConsignorID
        {
            get { return this.consignorDocument.Value; }
            // Marks the control dirty even when the same ID is assigned again.
            set
            {
                this.consignorDocument.Value = value;
                Dirty = true;
            }
        }

        /// <summary>
        /// Sets controls visibility, dependent on the access rights of the current user and the project type.
        /// </summary>
        void Set1CVisible()
        {
           // Both conditions are needed: a user with the right on a type-2 project, or a type-1
           // project without the right, hides the block.
           bool visible = (Garrotro.Adf.App.Session.User.HasAccess("1CIntegration") && this.ProjectTypeID == 1);
            // One chained assignment gives all eight consignor and exchange controls the same
            // visibility.
            this.consContractLabel.Visible = consignorButton.Visible = consignorDocument.Visible = contractConsignorTextBox.Visible =
                this.checkAgencyServices.Visible = this.separatorFin.Visible = this.textExchangeContract.Visible = this.labelContract.Visible = visible;
        }

        /// <summary>
        /// The selector is limited to employees. The class is assigned before the ID, and nothing
        /// changes when the dialog is cancelled. The using block disposes the dialog.
        /// </summary>
        private void consignorButton_Click(object sender, System.EventArgs e)
        {
            using (ContactSelectorDialog d = new ContactSelectorDialog())
            {
                d.Subset = ContactSubset.Employee;
                if (d.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.ConsignorClass = d.Selected.Class;
                    this.ConsignorID = d.Selected.ID;
                }
            }
        }

        /// <summary>
        /// Runs only when agency services are checked. The consignor must be other than DBNull and
        /// the contract text non-empty, otherwise a warning is shown, the save is cancelled, and
        /// base.OnSaving is skipped.
        /// </summary>
        protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
        {
            if (this.checkAgencyServices.Checked)
            {
                if(this.consignorDocument.Value==DBNull.Value || string.IsNullOrEmpty(this.contractConsignorTextBox.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Garrotro.ProjectMate.UI.Properties.Resources.ConsignorEmpty, "ProjectMate", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }
            }
            base.OnSaving(e);
        }

        /// <summary>
        /// The commands are visible only when the data state orders below Copied and at least one
        /// MsProject row exists. When they are hidden, their enabled state and the file button are
        /// left as they were.
        /// </summary>
        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();
            CommandManager cm = this.ParentFrame.CommandManager;
            bool enable = ((this.DataSource.State < DataState.Copied) && (this.DataSource.DataSet.Tables["MsProject"].Rows.Count>0));
         
            cm.VisibleCommand("Pjm6.MsProjectSync", enable);
            cm.VisibleCommand("Pjm6.MsProjectUnlink", enable);
            if (enable)
            {
                // Finds the employee whose UserID matches the session user, using a filter such as
                // "[UserID]=12". A result that is not an int (no such employee) disables sync,
                // unlink and the file button.
                object employeeProjectManagerID = App.ComboDataSources.LookUp("Employee", "ID", string.Format("[UserID]={0}", App.Session.User.ID));
                bool syncEnable = (employeeProjectManagerID is int) && employeeProjectManagerID.Equals(this.DataSource["ProjectManagerEmployeeID"]);
                cm.EnableCommand("Pjm6.MsProjectSync", syncEnable);
                cm.EnableCommand("Pjm6.MsProjectUnlink", syncEnable);
                this.pictureButtonFile.Enabled = syncEnable;

            }
        }

        /// <summary>
        /// Errors from both operations are shown instead of propagating, and the base handler still
        /// runs for every command, these two included.
        /// </summary>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.Name == "Pjm6.MsProjectSync")
            {
                try
                {
                    MsProjectSync();
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
            }
            if (e.Command.Name == "Pjm6.MsProjectUnlink")
            {
                try
                {
                    MsUnlinkProject();
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
            }
            base.OnCommandExecuted(e);
        }

        /// <summary>
        /// Unlink actual project from Microsoft project native file.
        /// </summary>
        void MsUnlinkProject()
        {
            // Requires both that the frame allows actions and a Yes answer. Button2 makes No the
            // default, so pressing Enter does not unlink.
            if (this.ParentFrame.CanExecuteAction() && App.Question(Garrotro.ProjectMate.UI.Properties.Resources.MsUnlinkWarning, 
                System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                MsProjectData.UnlinkProject((int)this.DataSource["ID"]);
                this.ParentFrame.DoRefresh();
            }

        }
        /// <summary>
        /// Synchronize project with Microsoft native project file.
        /// </summary>
        void MsProjectSync()
        {
            // There is no catch here, so exceptions reach the caller (OnCommandExecuted or
            // menuItem_Click), which shows them. The finally still unhooks the handlers and resets
            // the version.
            MsUI ui = new MsUI();
            try
            {
                // gets information about relation between project and microsoft project file
                DataTable msProjectTable  =  this.DataSource.DataSet.Tables["MsProject"];

                // set sync parameter for microsoft project synchronization
                ui.ProjectId = (int)this.DataSource["ID"];
                // The cast requires FileAs to hold a string; a DBNull value throws.
                ui.ProjectName = (String)this.DataSource["FileAs"];

                DataTable datatable = this.DataSource.DataSet.Tables["MsProject"];
                // The Guid is parsed from the column's string form, so a value that is not in a
                // Guid format throws FormatException.
                ui.DatabaseGuid = new Guid(datatable.Rows[0]["DatabaseGuid"].ToString());
                
                
                // Only the exact string "11.0" selects Project2003; any other text selects
                // Project2007. A DBNull FileVersion makes the string cast throw.
                MspIntegration.ProjectProvider.Version = ((string)datatable.Rows[0]["FileVersion"] == "11.0") ? 
                    MspIntegration.DocumentVersion.Project2003 : 
                    MspIntegration.DocumentVersion.Project2007;

                // These are static events, so each call subscribes its own MsUI and the finally
                // unsubscribes it. Removal with a new delegate works because delegates compare
                // equal by target and method.
                MspIntegration.ProjectProvider.NotifyProjectError+=new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_RootErrorHandling);
                MspIntegration.ProjectProvider.NotifyVersionError+=new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
               
                MspIntegration.ProjectProvider.OperationMode = MspIntegration.OperationMode.Synchronization;

                 
                // The locked-for-edit flag goes to both the dialog and Start. Start runs only if
                // the dialog returns true, but the frame is refreshed either way.
                if (ui.OpenFileDialog((int)msProjectTable.Rows[0]["DocumentItemState"] == Garrotro.ProjectMate.Folder.DocumentState.LockedForEdit))
                {
                    ui.Start((int)msProjectTable.Rows[0]["DocumentItemState"] == Garrotro.ProjectMate.Folder.DocumentState.LockedForEdit);
                }
                this.ParentFrame.DoRefresh();
            }
            finally
            {
                     // Without these removals, handlers from earlier calls would stay on the
                     // static events and keep their MsUI instances reachable.
                     MspIntegration.ProjectProvider.NotifyProjectError -= new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_RootErrorHandling);
                     MspIntegration.ProjectProvider.NotifyVersionError -= new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
                     MspIntegration.ProjectProvider.Version = MspIntegration.DocumentVersion.Unknown;
            }
        }
        /// <summary>
        /// The button shows the shell's large icon for ".mpp". Menu order is Synchronization,
        /// separator, CheckOut, CheckIn, separator, Unlink. Separators get no Name, so clicking one
        /// matches no case in menuItem_Click.
        /// </summary>
        void InitializeFileButtonMenu()
        {
            this.pictureButtonFile.Image = Shell.ShellIcon.GetShellIcon(".mpp", IconSize.Large).ToBitmap();
            MenuItem menuItem3 = new MenuItem(Garrotro.ProjectMate.UI.Properties.Resources.MsMenuSync);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            menuItem3.Name = "Synchronization";
            this.contextMenuFile.MenuItems.Add(menuItem3);
            menuItem3 = new MenuItem(Commands.SeparatorID);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            this.contextMenuFile.MenuItems.Add(menuItem3);
            menuItem3 = new MenuItem(Garrotro.ProjectMate.UI.Properties.Resources.MsMenuCheckOut);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            menuItem3.Name = "CheckOut";
            this.contextMenuFile.MenuItems.Add(menuItem3);
            menuItem3 = new MenuItem(Garrotro.ProjectMate.UI.Properties.Resources.MsMenuCheckIn);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            menuItem3.Name = "CheckIn";
            this.contextMenuFile.MenuItems.Add(menuItem3);
            menuItem3 = new MenuItem(Commands.SeparatorID);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            this.contextMenuFile.MenuItems.Add(menuItem3);
            menuItem3 = new MenuItem(Garrotro.ProjectMate.UI.Properties.Resources.MsMenuUnlink);
            menuItem3.Click += new EventHandler(this.menuItem_Click);
            menuItem3.Name = "Unlink";
            this.contextMenuFile.MenuItems.Add(menuItem3);

        }

        /// <summary>
        /// Dispatches on the item's Name, not its localized text, so renaming the "Synchronization"
        /// text in SetMsProperties does not affect routing. Errors are shown here.
        /// </summary>
        void menuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
                switch (mi.Name)
                {
                    case "Synchronization":
                        MsProjectSync();
                        break;
                    case "CheckOut":
                        CheckOutProject();
                        break;
                    case "CheckIn":
                        CheckInProject();
                        break;
                    case "Unlink":
                        MsUnlinkProject();
                        break;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        /// <summary>
        /// Unlike MsProjectSync, this method catches and shows its own errors. It uses Import mode
        /// and calls Start without the lock flag.
        /// </summary>
        void CheckInProject()
        {
            MsUI ui = new MsUI();
            try
            {
                // make settings for Microsoft Project native file synchronization 
                ui.ProjectId = (int)this.DataSource["ID"];
                DataTable dataTable = this.DataSource.DataSet.Tables["MsProject"];
                ui.DatabaseGuid = new Guid(dataTable.Rows[0]["DatabaseGuid"].ToString());
                MspIntegration.ProjectProvider.NotifyProjectError += new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_RootErrorHandling);
                MspIntegration.ProjectProvider.NotifyVersionError += new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
                // Check-in works only on a checked-out file and uses the file dialog; check-out
                // (CheckOut) uses a folder dialog instead.
                MspIntegration.ProjectProvider.OperationMode = MspIntegration.OperationMode.Import;
                MspIntegration.ProjectProvider.Version = ((string)dataTable.Rows[0]["FileVersion"] == "11.0") ? MspIntegration.DocumentVersion.Project2003 : MspIntegration.DocumentVersion.Project2007;
                
                // check in
                if (ui.OpenFileDialog(true))
                {
                    ui.Start();
                }
                ParentFrame.DoRefresh();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                MspIntegration.ProjectProvider.NotifyProjectError -= new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_RootErrorHandling);
                MspIntegration.ProjectProvider.NotifyVersionError -= new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
                MspIntegration.ProjectProvider.Version = MspIntegration.DocumentVersion.Unknown;
            }
        }
        /// <summary>
        /// Only the version-error handler is attached here, no DatabaseGuid is set, and the user
        /// picks a folder rather than a file.
        /// </summary>
        void CheckOutProject()
        {
            MsUI ui = new MsUI();
            try
            {
                // make settings for Microsoft Project native file synchronization
                ui.ProjectId = (int)this.DataSource["ID"];
                MspIntegration.ProjectProvider.OperationMode = MspIntegration.OperationMode.CheckOut;
                DataTable dataTable = this.DataSource.DataSet.Tables["MsProject"];
                MspIntegration.ProjectProvider.Version = ((string)dataTable.Rows[0]["FileVersion"] == "11.0") ?  MspIntegration.DocumentVersion.Project2003 : MspIntegration.DocumentVersion.Project2007;    
                MspIntegration.ProjectProvider.NotifyVersionError += new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
                
                if (ui.OpenFolderDialog())
                {
                    ui.Start();
                }
                ParentFrame.DoRefresh();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                // Resets the static version and detaches the handler so the next operation starts
                // from Unknown.
                MspIntegration.ProjectProvider.Version = MspIntegration.DocumentVersion.Unknown;
                MspIntegration.ProjectProvider.NotifyVersionError -= new EventHandler<MspIntegration.NotifyErrorArgs>(ui.provider_VersionErrorHandling);
            }
        }

        /// <summary>
        /// The base initialization runs first, so the data source and its MsProject table exist
        /// when the file block is filled.
        /// </summary>
        protected override void PostInitialize()
        {
            base.PostInitialize();
            this.SetMsProperties();
        }

        /// <summary>
        /// Only the first MsProject row is used. Critical exceptions are rethrown, and any others
        /// are shown to the user.
        /// </summary>
        void SetMsProperties()
        {
            try
            {
                DataTable datatable = this.DataSource.DataSet.Tables["MsProject"];
                if (datatable.Rows.Count > 0)
                {
                    // SetMSVisible is called with true only here, after the row count check,
                    // because it reads Rows[0].
                    this.SetMSVisible(true);
                    this.documentReferenceItemID.Text = datatable.Rows[0]["FullName"].ToString();
                    
                    // The branches below overwrite the CheckIn and CheckOut enabled states that
                    // SetMSVisible just set, so the lock state decides them whenever a row exists.
                    if ((int)datatable.Rows[0]["DocumentItemState"] == Garrotro.ProjectMate.Folder.DocumentState.LockedForEdit)
                    {
                        this.labelMsSyncText.Text = Garrotro.ProjectMate.UI.Properties.Resources.CheckedOut;
                        this.contextMenuFile.MenuItems["CheckOut"].Enabled = false;
                        this.contextMenuFile.MenuItems["CheckIn"].Enabled = true;
                        this.contextMenuFile.MenuItems["Synchronization"].Text = Garrotro.ProjectMate.UI.Properties.Resources.CheckInSync;
                    }
                    else
                    {
                        this.labelMsSyncText.Text = Garrotro.ProjectMate.UI.Properties.Resources.Synchronized;
                        this.contextMenuFile.MenuItems["CheckOut"].Enabled = true;
                        this.contextMenuFile.MenuItems["CheckIn"].Enabled = false;
                        this.contextMenuFile.MenuItems["Synchronization"].Text = Garrotro.ProjectMate.UI.Properties.Resources.MsMenuSync;

                    }
                        // Builds text such as "<user name>, <modified>". The user name is looked
                        // up with a filter built from ModifiedBy, e.g. "[ID]=7".
                        this.labelMsModified.Text = string.Format("{0}, {1}", 
                            App.ComboDataSources.LookUp("User", "Name", "[ID]=" + datatable.Rows[0]["ModifiedBy"]), 
                            datatable.Rows[0]["Modified"]);
                    
                    // Failures while setting the reference are only logged, so the rest of the
                    // file block stays shown.
                    try
                    {
                    
                        object obj = datatable.Rows[0]["DocumentItemID"];
                        // The value is cleared to DBNull first, so the following assignment is
                        // always a change from DBNull.
                        this.documentReferenceItemID.Value = DBNull.Value;
                        this.documentReferenceItemID.Value = obj;
                    }
                    catch(Exception ex)
                    {
                        App.LogError(ex);
                    }
                }
                else
                {
                    this.SetMSVisible(false);
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
                Garrotro.Adf.App.ShowError(ex);
            }
        }

        /// <summary>
        /// When shown, check-in and check-out are enabled only if the row has a DocumentItemID.
        /// When hidden, both are disabled. The == test works because DBNull.Value is a single
        /// shared instance.
        /// </summary>
        void SetMSVisible(bool visible)
        {
            bool itemIdVisible;
            if(visible)
            {
                itemIdVisible = !(this.DataSource.DataSet.Tables["MsProject"].Rows[0]["DocumentItemID"] == DBNull.Value);
            }
            else
            {
                itemIdVisible = visible;
            }
            this.contextMenuFile.MenuItems["CheckIn"].Enabled = itemIdVisible;
            this.contextMenuFile.MenuItems["CheckOut"].Enabled = itemIdVisible;
            this.pictureButtonFile.Visible = visible;
            this.documentReferenceItemID.Visible = visible;
            this.labelMsSyncText.Visible = visible;
            this.separatorMsInfo.Visible = visible;
            this.labelMsModified.Visible = visible;
        }

        /// <summary>
        /// The finally always cancels the default opening. A set Value opens the stored item
        /// through the folder handler. Otherwise the text is shell-executed only if it names an
        /// existing file, and in any other case nothing opens.
        /// </summary>
        private void documentReferenceItemID_ObjectOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if(documentReferenceItemID.Value!=DBNull.Value)
                {
                    IDataItem item = App.DocumentManager.Documents[this.documentReferenceItemID.DocumentClass].GetByID(this.documentReferenceItemID.Value);
                    Garrotro.ProjectMate.Folder.UI.CommandHandler.OpenFolderFile(item, true);
                    
                }
                else if(System.IO.File.Exists(this.documentReferenceItemID.Text))
                {
                    Shell.Execute(this.documentReferenceItemID.Text);
                }
            }
            catch (Exception ex)
            {
                Adf.App.ShowError(ex);
            }
            finally
            {
                e.Cancel = true;
            }
        }
    }
    #pragma warning restore 1591
}
