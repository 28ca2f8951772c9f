using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Text;

using Garrotro.Adf.UI;

namespace Garrotro.Adf.CommandBars
{
    /// <summary>
    /// Represents an item in a menu.
    /// </summary>
    public class MenuItem : System.Windows.Forms.MenuItem
    {
        /// <summary>
        /// Width of the item image.
        /// </summary>
        private const int IMAGE_WIDTH = 16;

        /// <summary>
        /// Height of the item image.
        /// </summary>
        private const int IMAGE_HEIGHT = 16;

        /// <summary>
        /// Always render as if we are owner drawn.
        /// </summary>
        private const bool OwnerDrawMode = true;

        #region Fields
        private Command command;
        private static readonly StringFormat stringFormat;
        private static readonly Bitmap CheckMarkBitmap;
        private static readonly SolidBrush GrayedBrush;
        #endregion

        #region Static Data
        /// <summary>
        /// Shared drawing resources are created once for all items. The checkmark bitmap's white
        /// pixels become transparent so it blends with the item background.
        /// </summary>
        static MenuItem()
        {
            MenuItem.stringFormat = new StringFormat(StringFormat.GenericDefault);
            MenuItem.CheckMarkBitmap = new Bitmap(typeof(MenuItem), "checkmark.bmp");
            MenuItem.GrayedBrush = (SolidBrush)SystemBrushes.FromSystemColor(SystemColors.GrayText);
            MenuItem.KeysConverter = TypeDescriptor.GetConverter(typeof(Keys));
            MenuItem.font = new Font("Tahoma", 8.5f);

            MenuItem.stringFormat.Alignment = StringAlignment.Near;
            MenuItem.stringFormat.LineAlignment = StringAlignment.Center;
            MenuItem.stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            MenuItem.stringFormat.HotkeyPrefix = HotkeyPrefix.Show;

            MenuItem.CheckMarkBitmap.MakeTransparent(Color.White);
        }
        #endregion

        #region MenuItem Overrides
        /// <summary>
        /// Gets a menu item separator.
        /// </summary>
        public static MenuItem Separator
        {
            // Each call returns a new item, because a menu item can belong to only one menu. The
            // "Separator" command is expected to have "-" as its text, since drawing keys on that
            // text.
            get
            {
                MenuItem item = new MenuItem(
                    Garrotro.Adf.CommandBars.Command.CreateInstance("Separator"));
                item.OwnerDraw = true;
                return item;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItem"/> class.
        /// </summary>
        public MenuItem()
        {
            OwnerDraw = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItem"/> class.
        /// </summary>
        /// <param name="text">Text of menu item.</param>
        public MenuItem(string text)
            : base(text)
        {
            OwnerDraw = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItem"/> class.
        /// </summary>
        /// <param name="command">Command that represents this menu item.</param>
        public MenuItem(Garrotro.Adf.CommandBars.Command command)
        {
            this.command = command;
            AttachCommand();
            OwnerDraw = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItem"/> class.
        /// </summary>
        /// <param name="commandID">CommandID that represents this menu item.</param>
        public MenuItem(CommandID commandID)
        {
            // The command is cloned so this item's state changes do not affect the shared
            // registered command. An unregistered ID throws.
            command = ApplicationCommandCollection.Instance[commandID].Clone();
            AttachCommand();
            OwnerDraw = true;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the unmanaged resources used, and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Unhooking the command handler stops the command from keeping this disposed item
            // alive and stops it from updating the item later.
            if (disposing)
            {
                this.DetachCommand();
                this.command = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        private Guid group = Guid.Empty;

        /// <summary>
        /// Gets and sets the guid the represents the group this items belongs too.
        /// </summary>
        public Guid Group
        {
            get { return this.group; }
            set { this.group = value; }
        }

        /// <summary>
        /// Gets or sets this MenuItem's command.
        /// </summary>
        public Garrotro.Adf.CommandBars.Command Command
        {
            get { return this.command; }
            set
            {
                // The old handler is removed before the new one is added, so at most one command
                // drives this item.
                if (command != value)
                {
                    DetachCommand();
                    command = value;
                    AttachCommand();
                }
            }
        }

        /// <summary>
        /// Gets the image from the command object.
        /// </summary>
        public Image Image
        {
            get
            {
                if (command != null)
                {
                    return command.Image;
                }

                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Performs a depth first search for the MenuItem given a commandID
        /// </summary>
        /// <param name="menuItems">Menu items to search</param>
        /// <param name="commandID">Command id to look for</param>
        /// <returns>An instance of the menu item or null if not found.</returns>
        public static MenuItem FindMenuItem(System.Windows.Forms.Menu.MenuItemCollection menuItems, CommandID commandID)
        {
            // Searches from last to first, so when an ID occurs more than once, the last match at
            // each level wins. Every item in the collection must be this MenuItem type, or the
            // cast throws.
            for (int i = menuItems.Count; (--i) >= 0; )
            {
                MenuItem item = (MenuItem)menuItems[i];

                if (item.Command != null && item.Command.CommandID.Equals(commandID))
                {
                    return item;
                }

                MenuItem searchItem = FindMenuItem(item.MenuItems, commandID);

                if (searchItem != null)
                {
                    return searchItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Performs a depth first search for the MenuItem given a commandID
        /// </summary>
        /// <param name="commandID">Command id to look for</param>
        /// <returns>An instance of the menu item or null if not found.</returns>
        public MenuItem FindMenuItem(CommandID commandID)
        {
            return FindMenuItem(this.MenuItems, commandID);
        }

        /// <summary>
        /// Detaches the current command and the menu from.
        /// </summary>
        private void DetachCommand()
        {
            // The placeholder text and disabled state stay until a new command is attached.
            if (command != null)
            {
                command.PropertyChanged -= new PropertyChangedEventHandler(command_PropertyChanged);
            }

            Text = "#command is not defined#";
            Checked = false;
            Enabled = false;
            Visible = true;
        }

        /// <summary>
        /// Attaches the current command to listen to the current changes.
        /// </summary>
        private void AttachCommand()
        {
            if (command != null)
            {
                command.PropertyChanged += new PropertyChangedEventHandler(command_PropertyChanged);
                Text = command.Text;
                Checked = command.Checked;
                Enabled = command.Enabled;
                Visible = command.Visible;
            }
            else
            {
                Text = "#command is not defined#";
                Checked = false;
                Enabled = false;
            }
        }

        /// <summary>
        /// Updates the menuitem text when a command has changed.
        /// </summary>
        /// <param name="sender">PDCommand instance.</param>
        /// <param name="e">Event args of the event.</param>
        private void command_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Enabled":
                    Enabled = command.Enabled;
                    break;
                case "Checked":
                    Checked = command.Checked;
                    break;
                case "Text":
                    Text = command.Text;
                    break;
                case "Visible":
                    Visible = command.Visible;
                    break;
            }
        }

        #endregion // Methods

        #region MenuItem Events
        /// <summary>
        /// Called when clicked.
        /// </summary>
        /// <param name="e">Event arguments for the function.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (command != null)
            {
                command.Execute();
            }
        }

        private string ShortcutText
        {
            get
            {
                // Context menus never show shortcut text.
                if (Parent is ContextMenu)
                    return string.Empty;
                if (command != null)
                {
                    // Only the first mapped key combination is displayed.
                    Keys[] keys = ShortcutMap.Instance[command];

                    if (keys.Length > 0)
                    {
                        return KeysConverter.ConvertToString(keys[0]);
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Called when the menu item has to be measured.
        /// </summary>
        /// <param name="e">Event arugments that contain all the information to measure the menu item.</param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Sizes use the fixed Tahoma 8.5 font, while drawing uses a font half a point smaller,
            // so measured widths leave some slack.
            base.OnMeasureItem(e);

            Graphics g = e.Graphics;

            // must calculate if this item is the root menu item ...
            string text = GetText();
            // Top-level bar items get 8 px of padding around the text. Height is at least 23 px,
            // which is 7 plus the 16 px image height.
            if (Parent is MainMenu)
            {
                Size prefixSize = new Size(8, 7);
                SizeF stringSize = g.MeasureString(text, MenuItem.font, SizeF.Empty, stringFormat);

                e.ItemWidth = prefixSize.Width + (int)stringSize.Width;
                e.ItemHeight =
                    Math.Max(
                    prefixSize.Height + IMAGE_HEIGHT,
                    MenuItem.font.Height + 7);
            }
            else
            {
                // Separators are detected by the text "-". They are 3 px tall with flat menus and
                // 4 px otherwise, to fit one or two drawn lines.
                if (text == "-")
                {
                    e.ItemWidth = 50;
                    if (IsFlatMenu)
                        e.ItemHeight = 3;
                    else
                        e.ItemHeight = 4;
                }
                else
                {
                    Size prefixSize = new Size(50, 7);

                    string shortcutText = this.ShortcutText;

                    SizeF textStringSize = g.MeasureString(text, MenuItem.font, SizeF.Empty, stringFormat);

                    SizeF shortcutStringSize = g.MeasureString(shortcutText, MenuItem.font, SizeF.Empty, stringFormat);

                    // Width is a 50 px image and padding column, plus the text, a 3 px gap, the
                    // shortcut and 1 px. For example, 60 px of text and a 40 px shortcut give 154.
                    e.ItemWidth = prefixSize.Width + (int)textStringSize.Width + 3 + (int)shortcutStringSize.Width + 1;
                    e.ItemHeight = Math.Max(prefixSize.Height + IMAGE_HEIGHT,
                        MenuItem.font.Height + 7);
                }
            }
        }

        /// <summary>
        /// True when the item sits under the New command, or in a context menu opened from a
        /// toolbar.
        /// </summary>
        private bool IsCreateMenuItem()
        {
            MenuItem parentItem = this.Parent as MenuItem;

            if (parentItem != null)
            {
                if (parentItem.Command != null)
                {
                    if (parentItem.Command.CommandID == Commands.NewID)
                    {
                        return true;
                    }
                }
            }
            else
            {
                ContextMenu parentContextMenu = this.Parent as ContextMenu;

                if (parentContextMenu != null)
                {
                    if (parentItem != null)
                    {
                        if (parentItem.Command.CommandID == Commands.NewID)
                        {
                            return true;
                        }
                    }
                    else if (parentContextMenu != null)
                    {
                        if (parentContextMenu.SourceControl is IToolBar)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private string GetText()
        {
            // Create items may show a shorter alternate label. Items without a command use their
            // own text.
            if (IsCreateMenuItem() && this.Command != null && this.Command.AlternateText.Length > 0)
            {
                return this.Command.AlternateText;
            }
            else
            {
                return this.Text;
            }
        }

        /// <summary>
        /// Called to draw the item.
        /// </summary>
        /// <param name="e">Event arguments that contain all the information to draw the menu item.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            Graphics g = e.Graphics;
            System.Drawing.Rectangle bounds = e.Bounds;

            bool selected = (e.State & DrawItemState.Selected) != 0;
            bool grayed = (e.State & DrawItemState.Disabled) != 0;
            bool checkMark = (e.State & DrawItemState.Checked) != 0;

            SolidBrush textBrush = (SolidBrush)SystemBrushes.ControlText;

            // The font is created per draw and disposed after the using block.
            using (Font font = new Font(MenuItem.font.FontFamily, MenuItem.font.SizeInPoints-.5f))
            {
                string text = GetText();

                if (grayed)
                {
                    textBrush = MenuItem.GrayedBrush;
                }

                TextFormatFlags flags = TextFormatFlags.VerticalCenter;

                // Accelerator underlines are hidden when the system says keyboard cues are off.
                if ((e.State & DrawItemState.NoAccelerator) != 0)
                    flags |= TextFormatFlags.HidePrefix;

                // need to check if we are a MenuItem ... otherwise this will fail on context menus
                // (also happens to be XP specific menu drawing shiz)
                if ((Parent is MainMenu))
                {
                    bool hot = (e.State & DrawItemState.HotLight) != 0;
                    if (hot || selected)
                    {
                        XPTheme.DrawBackground(g, bounds, true, false);
                    }
                    else
                    {
                        g.FillRectangle(SystemBrushes.Control, bounds);
                    }

                    TextRenderer.DrawText(g,
                        text,
                        font,
                        e.Bounds,
                        textBrush.Color,
                        flags | TextFormatFlags.HorizontalCenter);
                }
                else
                {
                    if (text == "-")
                    {
                        // The flat separator is one themed line. The classic separator is a dark
                        // line over a light one, for an etched look. Both start at x+30, past the
                        // image column.
                        if (IsFlatMenu)
                        {
                            XPTheme.DrawBackground(g, bounds, false, true);
                            using (Pen pen = new Pen(SchemaManager.GetColor(ColorIndex.Line)))
                            {
                                g.DrawLine(pen,
                                    bounds.X + 30,
                                    bounds.Y + 1,
                                    bounds.Right,
                                    bounds.Y + 1);
                            }
                        }
                        else
                        {
                            XPTheme.DrawBackground(g, bounds, false, true);

                            g.DrawLine(SystemPens.ControlDark,
                                bounds.X + 30,
                                bounds.Y + 1,
                                bounds.Right - 1,
                                bounds.Y + 1);
                            g.DrawLine(SystemPens.ControlLightLight,
                                bounds.X + 30,
                                bounds.Y + 2,
                                bounds.Right - 1,
                                bounds.Y + 2);
                        }
                        // Separators draw no image or text.
                        return;
                    }
                    else
                    {
                        XPTheme.DrawBackground(g, bounds, selected, grayed);

                        Image image = this.Image;
                        // The checkmark shows only when the command has no image. Otherwise
                        // DrawImage receives the checked state.
                        if (image == null)
                        {
                            if (checkMark)
                            {
                                image = MenuItem.CheckMarkBitmap;
                            }
                        }

                        if (image != null)
                        {
                            XPTheme.DrawImage(g,
                                image,
                                bounds.X + 3,
                                bounds.Y + (bounds.Height - MenuItem.IMAGE_HEIGHT) / 2,
                                selected,
                                grayed,
                                checkMark);
                        }

                        // Text starts at x+30, after the image column, and stops 20 px from the
                        // right edge. The shortcut is right-aligned in the same rectangle.
                        Rectangle stringBounds = Rectangle.FromLTRB(bounds.X + 30, bounds.Y, bounds.Right - 20, bounds.Bottom);

                        if (text != string.Empty)
                        {
                            TextRenderer.DrawText(g,
                                text,
                                font,
                                stringBounds,
                                textBrush.Color,
                                flags);
                        }

                        string shortcutText = this.ShortcutText;

                        if (shortcutText != string.Empty)
                        {
                            TextRenderer.DrawText(g,
                                shortcutText,
                                font,
                                stringBounds,
                                textBrush.Color,
                                flags | TextFormatFlags.Right);
                        }
                    }

                }
            }

            
        }

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern int SystemParametersInfo(int nAction, int nParam, ref int value, int ignore);

        const int SPI_GETFLATMENU = 0x1022;

        /// <summary>
        /// Gets a value noting if the system flat menu settings is enabled or not.
        /// </summary>
        private static bool IsFlatMenu
        {
            get
            {
                // Flat menus exist only from Windows XP (5.1) onward. Earlier versions report
                // false without calling the API.
                if (Environment.OSVersion.Version < new Version(5, 1, 0, 0))
                    return false;
                int state = 0;

                // The API result is ignored. If the call fails, state stays 0 and the menu is
                // treated as not flat; without user32 (Mono) it throws and the menu is not flat.
                try { SystemParametersInfo(SPI_GETFLATMENU, 0, ref state, 0); }
                catch (EntryPointNotFoundException) { }

                return state != 0;
            }
        }

        static TypeConverter KeysConverter;
        static Font font;

        #endregion
    }
}
