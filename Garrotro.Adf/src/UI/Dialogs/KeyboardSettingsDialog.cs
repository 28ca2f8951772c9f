/*
 * Lets the user view and edit keyboard shortcuts for application commands in a modal dialog.
 * OnLoad sorts every command from ApplicationCommandCollection into CommandGroup categories by the
 * GUID of its command ID. All document commands are merged under Guid.Empty, and unknown GUIDs are
 * left out. Picking a category fills the command list, and picking a command lists the keys
 * App.Shortcuts maps to it. The nested HotKeyTextBox captures a key combination that Assign binds
 * to the selected command, Delete unbinds a listed key, and OK saves the whole mapping through
 * AppContext.SaveShortcuts.
 */
namespace Garrotro.Adf.UI.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Garrotro.Adf.CommandBars;
    using Garrotro.Adf.Properties;
    using Garrotro.Adf.UI.BasicControl;

    public class KeyboardSettingsDialog : ModalDialog
    {
        #region Private Fields

        private IContainer components;
        private ButtonEx buttonCancel;
        private ButtonEx buttonOK;
        private ListBox listCategories;
        private Label label1;
        private Label label2;
        protected Separator separatorAddresses;
        protected Separator separator1;
        private Label label3;
        private ListBox listCurrentShortcuts;
        private Label label4;
        private HotKeyTextBox textShortcut;
        private ListView listCommands;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ButtonEx buttonAssign;
        private ButtonEx buttonDelete;
        /// <summary>
        /// Categories keyed by command GUID, with Guid.Empty holding the merged document group.
        /// Filled once in OnLoad.
        /// </summary>
        private Dictionary<Guid, CommandGroup> groups = new Dictionary<Guid, CommandGroup>();
        /// <summary>
        /// Turns Keys values into display text and back. Delete parses the listed strings with this
        /// same converter, so both directions must match.
        /// </summary>
        private TypeConverter converter = TypeDescriptor.GetConverter(typeof(Keys));

        #endregion Private Fields

        #region Public Constructors

        public KeyboardSettingsDialog()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Classifies a command GUID and returns the category caption through name. Guid.Empty, or
        /// any GUID the document manager knows as a document, counts as Document, and name is then
        /// replaced by the shared documents caption. The seven predefined groups map to their own
        /// captions and the user group to User. Anything else yields Ignore with a null name.
        /// </summary>
        private GuidType GetGuidType(Guid guid, out string name)
        {
            if (guid == Guid.Empty || App.DocumentManager.Documents.GetDocumentCaption(guid, out name))
            {
                name = Resources.KBD_Documents;
                return GuidType.Document;
            }
            
            if (guid == Commands.FileGroup)
            {
                name = Resources.KBD_File;
                return GuidType.Predefined;
            }

            if (guid == Commands.EditGroup)
            {
                name = Resources.KBD_Edit;
                return GuidType.Predefined;
            }

            if (guid == Commands.ViewGroup)
            {
                name = Resources.KBD_View;
                return GuidType.Predefined;
            }

            if (guid == Commands.ActionGroup)
            {
                name = Resources.KBD_Actions;
                return GuidType.Predefined;
            }

            if (guid == Commands.ToolsGroup)
            {
                name = Resources.KBD_Tools;
                return GuidType.Predefined;
            }

            if (guid == Commands.HelpGroup)
            {
                name = Resources.KBD_Help;
                return GuidType.Predefined;
            }

            if (guid == Commands.PrintPreviewGroup)
            {
                name = Resources.KBD_Print;
                return GuidType.Predefined;
            }

            if (guid == Commands.UserGroup)
            {
                name = Resources.KBD_UserDefined;
                return GuidType.User;
            }

            name = null;
            return GuidType.Ignore;
        }

        protected override void OnLoad(EventArgs e)
        {
            ApplicationCommandCollection Commands = ApplicationCommandCollection.Instance;

            Guid guid;
            string guidName;

            foreach (Command c in Commands)
            {
                guid = c.CommandID.Guid;
                GuidType gType = GetGuidType(guid, out guidName);
                if (gType != GuidType.Ignore)
                {
                    if (gType == GuidType.Document)
                    {
                        // all documents commands are put together, because the command group is not unique
                        guid = Guid.Empty;
                    }

                    CommandGroup g;

                    // A group's caption comes from whichever command first creates it; later
                    // commands with the same key only add to its dictionary.
                    if (!this.groups.TryGetValue(guid, out g))
                    {
                        g = new CommandGroup(guid, guidName);
                        this.groups.Add(guid, g);
                    }

                    // Only the first command of a given name is kept within one group. That
                    // includes the merged document group, where commands from several document
                    // GUIDs meet.
                    if (!g.Commands.ContainsKey(c.Name))
                    {
                        g.Commands.Add(c.Name, c);
                    }
                }
            }

            // Items are added unsorted; setting Sorted afterwards orders them by
            // CommandGroup.ToString, which is the caption.
            foreach (KeyValuePair<Guid, CommandGroup> kv in this.groups)
            {
                this.listCategories.Items.Add(kv.Value);
            }

            this.listCategories.Sorted = true;

            // Handlers must be attached before the next line, since selecting index 0 raises
            // SelectedIndexChanged, which fills the command list and selects its first row.
            this.listCategories.SelectedIndexChanged += this.listCategories_SelectedIndexChanged;
            this.listCommands.SelectedIndexChanged += this.listCommands_SelectedIndexChanged;

            this.listCategories.SelectedIndex = 0;

            // Selecting the first command raises listCommands.SelectedIndexChanged, which fills
            // the current-shortcuts list.
            this.SelectFirstCommand();

            base.OnLoad(e);
        }

        private void listCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.RefreshCurrentShortcuts();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        
        /// <summary>
        /// Rebuilds the list of keys bound to the selected command, one converter string per key
        /// such as "Ctrl+S". With no command selected the list is left empty.
        /// </summary>
        private void RefreshCurrentShortcuts()
        {
            this.listCurrentShortcuts.Items.Clear();
            Command cmd = this.SelectedCommand;
            if (cmd != null)
            {
                Keys[] keys = App.Shortcuts[cmd];

                if (keys.Length > 0) 
                {
                    for (int i = 0; i < keys.Length; i++)
                    {
                        string content = this.converter.ConvertToString(keys[i]);
                        this.listCurrentShortcuts.Items.Add(content);
                    }
                }
            }
        }

        /// <summary>
        /// A failed refill is reported, and the first remaining command is still selected
        /// afterwards.
        /// </summary>
        private void listCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.RefreshCommands();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            this.SelectFirstCommand();
        }

        /// <summary>
        /// Fills the two-column list with each command's name and its text minus '&amp;' mnemonic
        /// markers, keeping the Command in Tag for SelectedCommand. Sorting compares item text, so
        /// rows end up ordered by command name.
        /// </summary>
        private void RefreshCommands()
        {
            this.listCommands.Items.Clear();

            CommandGroup g = (CommandGroup)this.listCategories.SelectedItem;
            if (g != null)
            {
                ListViewItem i;

                foreach (Command c in g.Commands.Values)
                {
                    i = new ListViewItem(new string[] { c.Name, c.Text.Replace("&", "") });
                    this.listCommands.Items.Add(i);
                    i.Tag = c;
                }

                this.listCommands.Sorting = SortOrder.Ascending;
                this.listCommands.Sort();
            }
        }

        /// <summary>
        /// The command of the first selected row, or null when no row is selected.
        /// </summary>
        private Command SelectedCommand
        {
            get
            {
                if (this.listCommands.SelectedItems.Count > 0)
                {
                    ListViewItem i = this.listCommands.SelectedItems[0];
                    return (Command)i.Tag;
                }

                return null;
            }
        }

        /// <summary>
        /// Binds the captured key to the selected command through the App.Shortcuts indexer. It
        /// then refreshes the list and clears the box, which also disables Assign on the next UI
        /// update.
        /// </summary>
        private void buttonAssign_Click(object sender, EventArgs e)
        {
            try
            {
                App.Shortcuts[this.textShortcut.HotKey] = this.SelectedCommand;

                this.RefreshCurrentShortcuts();
                this.textShortcut.HotKey = Keys.None;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Parses the selected entry back into Keys, removes that binding and puts the key into the
        /// box so it can be reassigned at once. If the box already holds this key, the HotKey
        /// setter sees no change and keeps its earlier text.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string selected = (string)this.listCurrentShortcuts.SelectedItem;
                Keys key = (Keys)this.converter.ConvertFromString(selected);
                App.Shortcuts.Remove(key);

                this.RefreshCurrentShortcuts();
                this.textShortcut.HotKey = key;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Delete is enabled only while a current shortcut is selected, and Assign only while the
        /// box holds a key.
        /// </summary>
        protected override void OnUpdateUI(EventArgs e)
        {
            this.buttonDelete.Enabled = this.listCurrentShortcuts.SelectedIndex >= 0;
            this.buttonAssign.Enabled = this.textShortcut.HotKey != Keys.None;

            base.OnUpdateUI(e);
        }

        /// <summary>
        /// The OK button carries DialogResult.OK, so the form would close after this handler.
        /// Resetting it to None on a save failure keeps the dialog open with the edits intact.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Garrotro.Adf.AppContext.SaveShortcuts();
            }
            catch (Exception ex)
            {
                this.DialogResult = DialogResult.None;
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// While the box has focus, Enter presses Assign instead of OK; Leave restores OK.
        /// </summary>
        private void textShortcut_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = this.buttonAssign;
        }

        private void textShortcut_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = this.buttonOK;
        }

        /// <summary>
        /// Adds row 0 to the selection, raising SelectedIndexChanged; an empty list is left alone.
        /// </summary>
        private void SelectFirstCommand()
        {
            if (this.listCommands.Items.Count > 0)
            {
                this.listCommands.SelectedIndices.Add(0);
            }
        }
        
        #endregion Private Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        /// <summary>
        /// The shortcut box is read-only, so typed characters never enter its text; keys reach it
        /// only through HotKeyTextBox.OnKeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KeyboardSettingsDialog));
            this.buttonCancel = new ButtonEx();
            this.buttonOK = new ButtonEx();
            this.listCategories = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.separatorAddresses = new Separator();
            this.separator1 = new Separator();
            this.label3 = new Label();
            this.listCurrentShortcuts = new ListBox();
            this.label4 = new Label();
            this.textShortcut = new HotKeyTextBox();
            this.listCommands = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.buttonAssign = new ButtonEx();
            this.buttonDelete = new ButtonEx();
            ((ISupportInitialize)this.separatorAddresses).BeginInit();
            ((ISupportInitialize)this.separator1).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // listCategories
            // 
            resources.ApplyResources(this.listCategories, "listCategories");
            this.listCategories.FormattingEnabled = true;
            this.listCategories.Name = "listCategories";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = Color.Transparent;
            this.label2.Name = "label2";
            // 
            // separatorAddresses
            // 
            resources.ApplyResources(this.separatorAddresses, "separatorAddresses");
            this.separatorAddresses.Name = "separatorAddresses";
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.Transparent;
            this.label3.Name = "label3";
            // 
            // listCurrentShortcuts
            // 
            resources.ApplyResources(this.listCurrentShortcuts, "listCurrentShortcuts");
            this.listCurrentShortcuts.FormattingEnabled = true;
            this.listCurrentShortcuts.Name = "listCurrentShortcuts";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = Color.Transparent;
            this.label4.Name = "label4";
            // 
            // textShortcut
            // 
            resources.ApplyResources(this.textShortcut, "textShortcut");
            this.textShortcut.MinimumSize = new Size(0, 21);
            this.textShortcut.Name = "textShortcut";
            this.textShortcut.ReadOnly = true;
            this.textShortcut.Enter += new EventHandler(this.textShortcut_Enter);
            this.textShortcut.Leave += new EventHandler(this.textShortcut_Leave);
            // 
            // listCommands
            // 
            resources.ApplyResources(this.listCommands, "listCommands");
            this.listCommands.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.listCommands.FullRowSelect = true;
            this.listCommands.HideSelection = false;
            this.listCommands.Name = "listCommands";
            this.listCommands.UseCompatibleStateImageBehavior = false;
            this.listCommands.View = View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // buttonAssign
            // 
            resources.ApplyResources(this.buttonAssign, "buttonAssign");
            this.buttonAssign.Name = "buttonAssign";
            this.buttonAssign.Click += new EventHandler(this.buttonAssign_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // KeyboardSettingsDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAssign);
            this.Controls.Add(this.listCommands);
            this.Controls.Add(this.listCurrentShortcuts);
            this.Controls.Add(this.listCategories);
            this.Controls.Add(this.textShortcut);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.separatorAddresses);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "KeyboardSettingsDialog";
            ((ISupportInitialize)this.separatorAddresses).EndInit();
            ((ISupportInitialize)this.separator1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Internal Classes

        /// <summary>
        /// Read-only text box that records the last key combination pressed while it has focus and
        /// shows it, marking keys already bound to a command.
        /// </summary>
        private class HotKeyTextBox : TextBoxEx
        {
            #region Private Fields

            private static readonly object HotKeyEventKey = new object();
            private Keys hotKey;
            private TypeConverter converter = TypeDescriptor.GetConverter(typeof(Keys));

            #endregion Private Fields

            #region Public Constructors

            public HotKeyTextBox()
            {
                // Read-only text boxes otherwise take the control colour; the window colour keeps
                // this one looking like an input field.
                this.ReadOnly = true;
                this.BackColor = SystemColors.Window;
            }

            #endregion Public Constructors

            #region Protected Methods

            protected override void OnKeyDown(KeyEventArgs e)
            {
                // A lone Shift, Ctrl or Alt press (Menu is Alt) is ignored, so the value changes
                // only once a non-modifier key arrives. KeyData includes the held modifiers, so
                // Ctrl+Shift+S is stored as S|Control|Shift.
                if (e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu)
                {
                    this.HotKey = e.KeyData;
                }

                base.OnKeyDown(e);
            }

            #endregion Protected Methods

            #region Public Properties

            [DefaultValue(Keys.None)]
            public Keys HotKey
            {
                get { return this.hotKey; }

                set
                {
                    // Only a real change rewrites the text and raises HotKeyChanged. None clears
                    // the box. Any other key shows its converter string, or the KBD_Used format
                    // filled with that string and the name of the command App.Shortcuts already
                    // binds it to.
                    if (this.hotKey != value)
                    {
                        this.hotKey = value;
                        if (this.hotKey == Keys.None)
                        {
                            this.Text = string.Empty;
                        }
                        else
                        {
                            Command cmd = App.Shortcuts[this.hotKey];
                            string content = this.converter.ConvertToString(this.hotKey);

                            if (cmd == null)
                            {
                                this.Text = content;
                            }
                            else
                            {
                                this.Text = string.Format(Resources.KBD_Used, content, cmd.Name);
                            }
                        }

                        this.OnHotKeyChanged(EventArgs.Empty);
                    }
                }
            }

            #endregion Public Properties

            #region Public Events

            /// <summary>
            /// Handlers live in the component's Events list under a static key shared by all
            /// instances.
            /// </summary>
            public event EventHandler HotKeyChanged
            {
                add { this.Events.AddHandler(HotKeyEventKey, value); }
                remove { this.Events.RemoveHandler(HotKeyEventKey, value); }
            }

            #endregion Public Events

            #region Protected Events

            protected virtual void OnHotKeyChanged(EventArgs e)
            {
                EventHandler handler = this.Events[HotKeyEventKey] as EventHandler;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            #endregion Protected Events
        }

        /// <summary>
        /// Result of GetGuidType; Ignore keeps a command out of every category.
        /// </summary>
        private enum GuidType
        {
            Ignore,
            Document,
            Predefined,
            User
        }

        /// <summary>
        /// One category in the list: a GUID, a caption and its commands keyed by name, so each name
        /// appears once per group.
        /// </summary>
        private class CommandGroup
        {
            #region Private Fields

            private Guid guid;
            private string name;
            private Dictionary<string, Command> commands;

            #endregion Private Fields

            #region Public Constructors

            public CommandGroup(Guid guid, string name)
            {
                this.guid = guid;
                this.name = name;
            }

            #endregion Public Constructors

            #region Public Properties

            public Guid Guid
            {
                get { return this.guid; }
            }

            /// <summary>
            /// Created on first access, so callers never see null here.
            /// </summary>
            public Dictionary<string, Command> Commands
            {
                get
                {
                    if (this.commands == null)
                    {
                        this.commands = new Dictionary<string, Command>();
                    }

                    return this.commands;
                }
            }

            public string Name
            {
                get { return this.name; }
            }
            #endregion Public Properties

            #region Public Methods

            /// <summary>
            /// ListBox shows and sorts items by this text.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }

            #endregion Public Methods
        }

        #endregion Internal Classes
    }
}
