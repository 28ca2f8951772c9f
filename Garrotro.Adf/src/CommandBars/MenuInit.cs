/*
 * Turns an XML menu description into command-bound menu items, either in a plain list or in a
 * Windows Forms Menu. Each node names a command, and each node the user may see becomes a MenuItem
 * whose command is attached to one of two command managers. The child menu-item nodes of each new
 * item are built recursively beneath it. The Menu path also hides a New item with at most one
 * child, and hides a MenuItem whose nodes produced nothing.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

using Garrotro.Adf.UI;
using Garrotro.Adf.Security;

namespace Garrotro.Adf.CommandBars
{
    #region MenuInit

    public sealed class MenuInit
    {
        // Insert Create commands here
        public static void InitializeMenuItems(
            CommandManager toplevel,
            CommandManager commandManager, ArrayList menuItems, XmlNodeList nodes)
        {
            foreach (XmlNode mnuItem in nodes)
            {
                // A node without a command attribute throws here, because Attributes returns null
                // for a missing name.
                string surrogateKey = mnuItem.Attributes["command"].Value;

                // The placeholder "..." inserts every create command at this point. The node then
                // goes through the steps below with "..." as its command name.
                if (surrogateKey == "...")
                {
                    AppendCreateCommands(toplevel, commandManager, menuItems);
                }

                bool bBeginGroup = false;
                XmlAttribute attrib = mnuItem.Attributes["begin-group"];
                if (attrib != null)
                {
                    // bool.Parse accepts only true or false; any other value throws
                    // FormatException and stops the whole build.
                    bBeginGroup = bool.Parse(attrib.Value);
                }

                bool isDefault = false;
                attrib = mnuItem.Attributes["default"];
                if (attrib != null)
                {
                    isDefault = bool.Parse(attrib.Value);
                }

                XmlNodeList requires = mnuItem.SelectNodes("requires");

                // Rights are combined with OR: a node with no requires children is always shown,
                // otherwise one granted right is enough. A requires node without a right attribute
                // grants nothing.
                bool allow = (requires.Count == 0) ? true : false;
                foreach (XmlNode require in requires)
                {
                    attrib = require.Attributes["right"];
                    if (attrib != null && User.Current.HasAccess(attrib.Value))
                    {
                        allow = true;
                        break;
                    }
                }

                if (allow)
                {
                    // A null result means the command could not be created, so the node and all
                    // its children are skipped.
                    MenuItem commandMenu = AppendMenuItem(surrogateKey, bBeginGroup, isDefault,
                        toplevel, commandManager, menuItems);

                    if (commandMenu != null)
                    {
                        // MenuItem derives from Menu, so nested nodes use the Menu overload and
                        // its hiding rules.
                        InitializeMenuItems(toplevel, commandManager, commandMenu,
                            mnuItem.SelectNodes("menu-item"));
                    }
                }
            }
        }

        private static MenuItem AppendMenuItem(string commandName, bool beginGroup, bool isDefault,
            CommandManager toplevel, CommandManager commandManager, IList items)
        {
            Command cmd = Command.CreateInstance(commandName);

            if (cmd != null)
            {
                // Support 2 command manager.... for popuplated items.
                if (toplevel != null && toplevel.Commands.ContainsKey(cmd.CommandID))
                {
                    // The manager's returned command replaces cmd. Commands already known to the
                    // top-level manager bind there; all others, including every command when
                    // toplevel is null, bind to commandManager.
                    cmd = toplevel.Commands.Attach(cmd);
                }
                else
                {
                    cmd = commandManager.Commands.Attach(cmd);
                }

                // A separator is added only after existing items: with 0 items none is added, and
                // with 2 items the separator takes index 2 and the new item index 3.
                if (beginGroup && items.Count > 0)
                    items.Add(MenuItem.Separator);
                MenuItem menuItem = new MenuItem(cmd);
                menuItem.DefaultItem = isDefault;
                items.Add(menuItem);
                return menuItem;
            }
            return null;
        }

        private static void AppendCreateCommands(CommandManager toplevel, CommandManager commandManager, IList items)
        {
            // Create commands get no separator and no default flag.
            foreach (string c in ApplicationCommandCollection.Instance.CreateCommands)
            {
                AppendMenuItem(c, false, false, toplevel, commandManager, items);
            }
        }

        public static void InitializeMenuItems(CommandManager toplevel,
            CommandManager commandManager, Menu menu, XmlNodeList nodes)
        {
            foreach (XmlNode mnuItem in nodes)
            {
                string surrogateKey = mnuItem.Attributes["command"].Value;
                if (surrogateKey == "...")
                {
                    AppendCreateCommands(toplevel, commandManager, menu.MenuItems);
                }

                bool bBeginGroup = false;
                XmlAttribute attrib = mnuItem.Attributes["begin-group"];
                if (attrib != null)
                {
                    bBeginGroup = bool.Parse(attrib.Value);
                }

                bool isDefault = false;
                attrib = mnuItem.Attributes["default"];
                if (attrib != null)
                {
                    isDefault = bool.Parse(attrib.Value);
                }

                XmlNodeList requires = mnuItem.SelectNodes("requires");

                bool allow = (requires.Count == 0) ? true : false;
                foreach (XmlNode require in requires)
                {
                    attrib = require.Attributes["right"];
                    if (attrib != null && User.Current.HasAccess(attrib.Value))
                    {
                        allow = true;
                        break;
                    }
                }

                if (allow)
                {
                    MenuItem commandMenu = AppendMenuItem(surrogateKey, bBeginGroup, isDefault,
                        toplevel, commandManager, menu.MenuItems);

                    if (commandMenu != null)
                    {
                        InitializeMenuItems(toplevel, commandManager, commandMenu, mnuItem.SelectNodes("menu-item"));

                        // A New item left with 0 or 1 children is hidden; with two children it
                        // stays shown.
                        if (commandMenu.Command.CommandID == Commands.NewID && commandMenu.MenuItems.Count <= 1)
                        {
                            commandMenu.Visible = false;
                        }
                    }
                }
            }

            // The MenuItems count also includes items that were there before this call. A MainMenu
            // or ContextMenu is never hidden here.
            if (nodes.Count > 0 && menu.MenuItems.Count == 0)
            {
                MenuItem mItem = menu as MenuItem;

                if (mItem != null)
                {
                    mItem.Visible = false;
                }
            }
        }

        public static void InitializeMenuItems(CommandManager commandManager, ArrayList menuItems, XmlNodeList nodes)
        {
            InitializeMenuItems(null, commandManager, menuItems, nodes);
        }

        public static void InitializeMenuItems(CommandManager commandManager, Menu menu, XmlNodeList nodes)
        {
            InitializeMenuItems(null, commandManager, menu, nodes);
        }
    }
    #endregion
}
