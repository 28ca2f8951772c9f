/*
 * Builds a menu bar from XML menu-item nodes, resolving each node's command name through
 * Command.CreateInstance and a CommandManager, and nesting items by recursing into child nodes.
 * Nodes are filtered by currency setting, access rights or file presence, and separators are
 * placed according to begin-group flags and the visibility of neighbouring commands. Each
 * TSMenuItem subscribes to its Command's PropertyChanged and mirrors text, state, image and
 * shortcut from then on. A leaf item runs its command on click. Items can later be looked up by
 * CommandID with a reverse, depth-first search.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI
{
    public class MainMenuStrip : MenuStrip
    {
        /// <summary>
        /// Separator tagged with a group Guid, so RemoveGroup can delete it and OnDropDownShow can
        /// hide it; the builder below adds plain ToolStripSeparator instances, which neither of
        /// those touches.
        /// </summary>
        public class TSSeparator : ToolStripSeparator
        {
            private System.Guid _group;

            public TSSeparator()
            {
            }

            public System.Guid Group
            {
                get { return _group; }
                set { _group = value; }
            }
        }

        /// <summary>
        /// Menu item bound to one Command for its lifetime; _alternate chooses between
        /// AlternateText and Text each time the text is refreshed.
        /// </summary>
        public class TSMenuItem : ToolStripMenuItem
        {
            private Command _command;
            private System.Guid _group;
            private bool _alternate;

            public TSMenuItem(Command command)
            {
                _command = command;
                AttachCommand(false);
            }

            public TSMenuItem(Command command, bool alternate)
            {
                _command = command;
                _alternate = alternate;
                AttachCommand(alternate);
            }

            public TSMenuItem FindMenuItem(CommandID commandID)
            {
                return MainMenuStrip.FindMenuItem(this.DropDownItems, commandID);
            }

            public System.Guid Group
            {
                get { return _group; }
                set { _group = value; }
            }

            /// <summary>
            /// Unsubscribes from the command and puts the item back to the visible, disabled
            /// placeholder state used for a null command.
            /// </summary>
            private void DetachCommand()
            {
                if (_command != null)
                {
                    _command.PropertyChanged -= 
                        new PropertyChangedEventHandler(OnCommandPropertyChanged);
                }

                this.Text = "#command is not defined#";
                this.Checked = false;
                this.Enabled = false;
                this.Visible = true;
                this.Image = null;
            }

            /// <summary>
            /// Subscribes first and then copies the command's current state, so changes raised
            /// after construction are mirrored. A shortcut the ToolStripManager rejects is not
            /// assigned and keeps the item's default; with a null command the item is a visible,
            /// disabled placeholder without a shortcut.
            /// </summary>
            private void AttachCommand(bool alternate)
            {
                if (_command != null)
                {
                    _command.PropertyChanged +=
                        new PropertyChangedEventHandler(OnCommandPropertyChanged);

                    // For "Create", later Text and ChainCommand updates use AlternateText (Text when it is empty). The
                    // text set just below still follows the alternate parameter.
                    if (_command.Name == "Create")
                        _alternate = true;

                    if (alternate && Command.AlternateText.Length > 0)
                        this.Text = Command.AlternateText;
                    else
                        this.Text = Command.Text;

                    this.Checked = Command.Checked;
                    this.Enabled = Command.Enabled;
                    this.Image = Command.Image;
                    this.Visible = Command.Visible;

                    if (ToolStripManager.IsValidShortcut(Command.Shortcut))
                        ShortcutKeys = Command.Shortcut;
                }
                else
                {
                    this.Text = "#command is not defined#";
                    this.Checked = false;
                    this.Enabled = false;
                    this.Visible = true;
                    this.Image = null;
                    ShortcutKeys = Keys.None;
                }
            }

            /// <summary>
            /// Walks backwards so that RemoveAt does not shift the indexes still to be visited;
            /// only TSSeparator and TSMenuItem entries are compared against the group.
            /// </summary>
            public void RemoveGroup(System.Guid group)
            {
                for (int i = this.DropDownItems.Count - 1; i >= 0; i--)
                {
                    ToolStripItem item = this.DropDownItems[i];
                    
                    if (item is TSSeparator)
                    {
                        TSSeparator separator = (TSSeparator)item;
                        if (separator.Group == group)
                            this.DropDownItems.RemoveAt(i);
                    }
                    else if (item is TSMenuItem)
                    {
                        TSMenuItem menuItem = (TSMenuItem)item;
                        if (menuItem.Group == group)
                            this.DropDownItems.RemoveAt(i);
                    }
                }
            }

            public Command Command
            {
                get { return _command; }
            }

            /// <summary>
            /// Property names that are not listed, Image alone for instance, are ignored; only
            /// "ChainCommand" refreshes the image, along with the text.
            /// </summary>
            private void OnCommandPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                switch (e.PropertyName)
                {
                    case "Text":
                        if (_alternate && _command.AlternateText.Length > 0)
                            this.Text = _command.AlternateText;
                        else
                            this.Text = _command.Text;
                        break;
                    case "Enabled":
                        this.Enabled = _command.Enabled;
                        break;
                    case "Checked":
                        this.Checked = _command.Checked;
                        break;
                    case "ChainCommand":
                        if (_alternate && _command.AlternateText.Length > 0)
                            this.Text = _command.AlternateText;
                        else
                            this.Text = _command.Text;
                        this.Image = _command.Image;
                        break;
                    case "Shortcut":
                        this.ShortcutKeys = ToolStripManager.IsValidShortcut(_command.Shortcut) ? _command.Shortcut : Keys.None;
                        break;
                    case "Visible":
                        this.Visible = _command.Visible;
                        break;
                }
            }

            /// <summary>
            /// Only a leaf item (no drop-down children) with a command executes it, so clicking a
            /// submenu header just opens the submenu.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                if ((this.DropDownItems.Count == 0) &&
                    (this.Command != null))
                {
                    this.Command.Execute();
                }
            }

            /// <summary>
            /// Скрывает разделители, за которыми нет доступных пунктов
            /// </summary>
            protected override void OnDropDownShow(EventArgs e)
            {
                // show all separators initially
                for (int i = 0; i < DropDownItems.Count; i++)
                    if (DropDownItems[i] is TSSeparator)
                        DropDownItems[i].Available = true;

                // show only separators that have at least one available menu item after them...
                for (int i = 0; i < DropDownItems.Count - 1; i++)
                {
                    // если текущий - разделитель
                    if (DropDownItems[i] is TSSeparator)
                    {
                        // Scans up to the next TSSeparator. Example: [Sep, X unavailable, Y
                        // available, Sep2, Z unavailable] hides Sep at X, shows it again at Y and
                        // jumps i to Y. The outer loop then reaches Sep2, which Z hides. A
                        // separator directly followed by another separator, or standing last,
                        // keeps the Available = true set in the first pass.
                        for (int j = i + 1; j < DropDownItems.Count && !(DropDownItems[j] is TSSeparator); j++)
                        {
                            // и есть какой-то доступный пункт, то текущий отображается
                            if (DropDownItems[j].Available)
                            {
                                DropDownItems[i].Available = true;
                                i = j; // начнем со следующего
                                break;
                            }
                            else
                                DropDownItems[i].Available = false;// hide it
                        }
                    }
                }

                base.OnDropDownShow(e);
            }
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read once when the type is initialized and defaults to "RUB" when the setting is absent;
        /// it gates the exchange-rates command below.
        /// </summary>
        static string nationalCurrency = App.Settings["NationalCurrency"] != null ? App.Settings["NationalCurrency"].ToString() : "RUB";

        public MainMenuStrip() 
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Top-level entry: no outer command manager and no owner item, and every node is added to
        /// this strip's Items.
        /// </summary>
        public void Initialize(CommandManager commandManager, XmlNodeList nodes)
        {
            InitializeMenuItems(null, commandManager, null, this.Items, nodes);
        }
        
        /// <summary>
        /// Every node must carry a "command" attribute, and "begin-group"/"default" must parse as
        /// bool, or an exception is thrown. After processing all nodes, a non-empty node list that
        /// produced no items hides the owner item.
        /// </summary>
        private static void InitializeMenuItems(
            CommandManager toplevel,
            CommandManager commandManager, 
            ToolStripItem owner,
            ToolStripItemCollection menuItems,
            XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                string name = node.Attributes["command"].Value;
                // The create commands are inserted here, and the node then continues down the
                // normal path under the name "...".
                if (name == "...")
                {
                    AppendCreateCommands(toplevel, commandManager, menuItems);
                }
                if (name == "Pjm5.GetExchangeRates")
                {
                    // The exchange-rates command is skipped unless the national currency is one of
                    // the four listed codes.
                    if (!(nationalCurrency == "RUB" || nationalCurrency == "BYR" || nationalCurrency == "KZT" || nationalCurrency == "KGS"))
                        continue;
                }
                bool beginGroup = false;
                XmlAttribute attribute = node.Attributes["begin-group"];
                if (attribute != null)
                    beginGroup = bool.Parse(attribute.Value);

                bool isDefault = false;
                attribute = node.Attributes["default"];
                if (attribute != null)
                    isDefault = bool.Parse(attribute.Value);

                if (name == "-")
                {
                    menuItems.Add(new ToolStripSeparator());
                }
                else
                {
                    XmlNodeList requires = node.SelectNodes("requires");
                    // With no "requires" children the item is included; otherwise one satisfied
                    // child is enough, either an access right the current user holds or a file
                    // that exists next to the executing assembly.
                    bool include = requires.Count == 0 ? true : false;
                    foreach (XmlNode require in requires)
                    {
                        attribute = require.Attributes["right"];
                        if ((attribute != null) && App.Session.User.HasAccess(attribute.Value))
                        {
                            include = true;
                            break;
                        }

                        attribute = require.Attributes["fileExists"];
                        if (attribute != null)
                        {
                            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                            string specAsmPath = Path.Combine(Path.GetDirectoryName(asm.Location), attribute.Value);

                            if (File.Exists(specAsmPath))
                            {
                                include = true;
                                break;
                            }
                        }
                    }

                    if (include)
                    {
                        TSMenuItem menuItem = AppendMenuItem(name, beginGroup, isDefault, toplevel, commandManager, menuItems, false);
                        if (menuItem != null)
                        {
                            InitializeMenuItems(toplevel, commandManager, menuItem, menuItem.DropDownItems,
                                node.SelectNodes("menu-item"));

                            // A "New" item whose submenu ended up with at most one entry is
                            // hidden.
                            if ((menuItem.Command.CommandID == Commands.NewID) &&
                                (menuItem.DropDownItems.Count <= 1))
                            {
                                menuItem.Visible = false;
                            }
                        }
                    }
                }
            }
            // Along with the empty owner, the last entry in commandManager.Commands is marked
            // invisible.
            if (nodes.Count > 0 && menuItems.Count == 0)
            {
                TSMenuItem me = owner as TSMenuItem;
                if (me != null)
                {
                    me.Visible = false;
                    int n = commandManager.Commands.Count - 1;
                    commandManager.Commands[n].Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns null, adding nothing, when the name yields no command. A command whose ID is
        /// already known to toplevel is attached there; otherwise it goes to commandManager.
        /// </summary>
        private static TSMenuItem AppendMenuItem(
            string commandName,
            bool beginGroup, 
            bool isDefault,
            CommandManager toplevel,
            CommandManager commandManager,
            IList items,
            bool alternate)
        {

            Command command = Command.CreateInstance(commandName);

            if (command != null)
            {
                if (toplevel != null && toplevel.Commands.ContainsKey(command.CommandID))
                    command = toplevel.Commands.Attach(command);
                  else
                    command = commandManager.Commands.Attach(command);

                int count = commandManager.Commands.Count;
                
                command.BeginGroup = beginGroup;

                bool visible = false;
                // Index count-2 is the entry before the last one in commandManager.Commands.
                // Example: 5 commands gives index 3; if that entry begins a group, its Visible
                // decides whether the separator is added, and otherwise the separator is allowed.
                // Fewer than two commands also allows it.
                if ((count -= 2) < 0)
                    visible = true;
                else if (commandManager.Commands[count].BeginGroup)
                    visible = commandManager.Commands[count].Visible;
                else
                    visible = true;
                
                // No separator is added as the first entry of a list, even when the item begins a
                // group.
                if (beginGroup && items.Count > 0)
                {
                    if (visible)
                        items.Add(new ToolStripSeparator());
                }
                
                TSMenuItem menuItem = new TSMenuItem(command, alternate);
                items.Add(menuItem);
                return menuItem;
            }
            return null;
        }

        /// <summary>
        /// Items added here are created with alternate = true, so they show AlternateText when it
        /// is non-empty; "-" in the list becomes a separator.
        /// </summary>
        private static void AppendCreateCommands(CommandManager toplevel, CommandManager commandManager, IList items)
        {
            foreach (string createCommandName in ApplicationCommandCollection.Instance.CreateCommands)
            {
                if (createCommandName == "-")
                {
                    items.Add(new ToolStripSeparator());
                }
                else
                {
                    AppendMenuItem(createCommandName, false, false, toplevel, commandManager, items, true);
                }
            }
        }

        /// <summary>
        /// Searches from the last item to the first, checking each item before its children, so the
        /// first match in that order is returned; items without a command are only descended into.
        /// </summary>
        public static TSMenuItem FindMenuItem(ToolStripItemCollection items, CommandID commandID)
        {
            int i = items.Count;
            while (--i >= 0)
            {
                ToolStripItem item = items[i];
                if (item is TSMenuItem)
                {
                    TSMenuItem menuItem = (TSMenuItem)item;
                    if ((menuItem.Command != null) && menuItem.Command.CommandID.Equals(commandID))
                        return menuItem;

                    TSMenuItem found = FindMenuItem(menuItem.DropDownItems, commandID);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public TSMenuItem FindMenuItem(CommandID commandID)
        {
            return FindMenuItem(this.Items, commandID);
        }

        #region Component Designer generated code

        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) ) 
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
