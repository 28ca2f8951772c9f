using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Linq;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using ContextMenu = Garrotro.Adf.CommandBars.ContextMenu;
using Garrotro.Adf.UI.RichText;

namespace Garrotro.Adf.UI
{
    public class CommentsTextBox : Garrotro.Adf.UI.RichText.RichTextBox, ISpellCheckerTarget
    {
        /// <summary>
        /// Indexes of the edit commands in the contextMenu array, counting the separators at 1 and
        /// 6. OnMenuPopup reads items by these indexes, so reordering the array means updating
        /// them.
        /// </summary>
        private const int UndoCommand = 0;
        private const int CutCommand = 2;
        private const int CopyCommand = 3;
        private const int PasteCommand = 4;
        private const int DeleteCommand = 5;
        private const int SelectAllCommand = 7;

        private CommentsTextBoxMode _mode;

        private AcceleratorCollection acc;

        /// <summary>
        /// Set on the first attach so the Popup handler and the accelerator items are added only
        /// once.
        /// </summary>
        private bool accelsAdded;

        /// <summary>
        /// Suffixes that PreparationHyperLinks shields from decoding when they follow '%'. Matching
        /// is case-sensitive, so only these exact spellings are kept.
        /// </summary>
        private string[] unicodeServiceSymbols = new string[] { "25", "21", "23", "24", "20", "26", "27", "2a",
            "2b", "2c", "3a", "3b", "3d", "3f", "5b", "5d", "5c", "5e", "7b", "7c", "7d", "60" };

        private ContextMenu contextMenu = new ContextMenu(new System.Windows.Forms.MenuItem[]{
			new Garrotro.Adf.CommandBars.MenuItem (Commands.UndoID),
			new Garrotro.Adf.CommandBars.MenuItem ("-"),
			new Garrotro.Adf.CommandBars.MenuItem (Commands.CutID),
			new Garrotro.Adf.CommandBars.MenuItem (Commands.CopyID),
			new Garrotro.Adf.CommandBars.MenuItem (Commands.PasteID),
			new Garrotro.Adf.CommandBars.MenuItem (Commands.DeleteID),
			new Garrotro.Adf.CommandBars.MenuItem ("-"),
			new Garrotro.Adf.CommandBars.MenuItem (Commands.SelectAllID)});
        
        public CommentsTextBox ()
            : base()
        {
            // acc stays null otherwise, and the menu paths use it without a null check, so they
            // need App.IsCreated to have been true here.
            if (App.IsCreated)
                acc = new AcceleratorCollection();
        }

        TextDataFormat ISpellCheckerTarget.TextDataFormat
        {
            get { return TextDataFormat.UnicodeText; }
        }

        string ISpellCheckerTarget.TextData
        {
            get { return Text; }
            set { Text = value; }
        }

        [Browsable(true)]
        [DefaultValue(CommentsTextBoxMode.Text)]
        public CommentsTextBoxMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// A right-click attaches the menu if needed and shows it at the pointer, converted to
        /// client coordinates.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                AttachContextMenu();
                ShowContextMenu(PointToClient(Control.MousePosition));
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The first call attaches the menu and appends the accelerator items; later calls only
        /// refresh which accelerators are visible.
        /// </summary>
        private void AttachContextMenu()
        {
            if (!accelsAdded)
            {
                contextMenu.Popup += new EventHandler(OnMenuPopup);
                this.ContextMenu = contextMenu;
                AddAccelsToContextMenu();
            }
            else
                acc.SetAcceleratorsVisibility();
        }

        /// <summary>
        /// Appends acc's items after the edit commands and hooks OnMenuItemClick onto every
        /// top-level item and its direct children. Each handler is removed before it is added, so a
        /// click never fires twice. The foreach casts each top-level item to the command-bar
        /// MenuItem, so acc.GetAllItems must return that type.
        /// </summary>
        private void AddAccelsToContextMenu()
        {
            if (this.ContextMenu != null)
            {
                this.ContextMenu.MenuItems.AddRange(acc.GetAllItems());
                acc.SetAcceleratorsVisibility();
                acc.AdditionalAcceleratorsUpdated += new AdditionalAcceleratorsUpdatedEventHandler(acc_AdditionalAcceleratorsUpdated);
                foreach (Garrotro.Adf.CommandBars.MenuItem item in this.ContextMenu.MenuItems)
                {
                    item.Click -= new EventHandler(OnMenuItemClick);
                    item.Click += new EventHandler(OnMenuItemClick);
                    if (item.MenuItems.Count > 0)
                        foreach (System.Windows.Forms.MenuItem it in item.MenuItems)
                        {
                            it.Click -= new EventHandler(OnMenuItemClick);
                            it.Click += new EventHandler(OnMenuItemClick);
                        }
                }
            }

            // ProcessCmdKey acts only while Focused, so taking focus here lets shortcuts work once
            // the menu has been opened.
            if (!this.Focused)
                this.Focus();

            accelsAdded = true;
        }

        private void ShowContextMenu(Point pt)
        {
           contextMenu.Show(this, pt);
        }

        /// <summary>
        /// When acc rebuilds its additional submenu, the new children need OnMenuItemClick again.
        /// Find checks only top-level items by name and takes the first match.
        /// </summary>
        private void acc_AdditionalAcceleratorsUpdated(object sender, EventArgs e)
        {
            if (contextMenu.MenuItems.Contains(acc.AdditionalMenuItem))
            {
                System.Windows.Forms.MenuItem topMenuItem = contextMenu.MenuItems.Find(acc.AdditionalMenuItem.Name, false)[0];
                foreach (System.Windows.Forms.MenuItem mi in topMenuItem.MenuItems)
                {
                    mi.Click -= new EventHandler(OnMenuItemClick);
                    mi.Click += new EventHandler(OnMenuItemClick);
                }
            } 
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Each handled key returns true so the base RichTextBox does not also run its own
            // clipboard action. On an exception, the error is shown and the key falls through to
            // the base.
            if (this.Focused)
            {
                try
                {
                    if (keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.Insert))
                    {
                        Copy();
                        return true;
                    }
                    if (keyData == (Keys.Control | Keys.X) || keyData == (Keys.Shift | Keys.Delete))
                    {
                        // A disabled or read-only box ignores Cut, but the key is still consumed.
                        if (Enabled && !ReadOnly)
                            Cut();
                        return true;
                    }
                    if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
                    {
                        PasteInternal();
                        return true;
                    }
                    if (keyData == Keys.Apps)
                    {
                        AttachContextMenu();
                        ShowContextMenu(new Point(0, 0));
                        return true;
                    }
                }
                catch (Exception e)
                {
                    App.ShowError(e);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // Accelerator commands see the selected text, or the whole text when nothing is
            // selected.
            acc.TextToSearch = !string.IsNullOrEmpty(SelectedText) ? SelectedText : Text;
            Garrotro.Adf.CommandBars.MenuItem menuItem = sender as Garrotro.Adf.CommandBars.MenuItem;
            if (menuItem != null && menuItem.Command != null)
            {
                Garrotro.Adf.CommandID id = menuItem.Command.CommandID;
                if (id == Garrotro.Adf.CommandBars.Commands.UndoID)
                    Undo();
                else if (id == Garrotro.Adf.CommandBars.Commands.CutID)
                    Cut();
                else if (id == Garrotro.Adf.CommandBars.Commands.CopyID)
                    Copy();
                else if (id == Garrotro.Adf.CommandBars.Commands.DeleteID)
                    Delete();
                else if (id == Garrotro.Adf.CommandBars.Commands.PasteID)
                    PasteInternal();
                else if (id == Garrotro.Adf.CommandBars.Commands.SelectAllID)
                    SelectAll();
                else if (acc.CommandIDs.Contains(id))
                    acc.OnAcceleratorClick(id);
            }
        }

        /// <summary>
        /// In HyperLink mode the clipboard text is rewritten by PreparationHyperLinks and stays
        /// rewritten after the paste. The paste uses the plain text format, so rich formatting is
        /// dropped; other modes use the base Paste().
        /// </summary>
        private void PasteInternal()
        {
            string data;
            switch (Mode)
            {
                case CommentsTextBoxMode.HyperLink:
                    data = Clipboard.GetText();
                    string preparedData = PreparationHyperLinks(data);
                    // Trimming alone counts as a change, so text with surrounding whitespace is
                    // always put back on the clipboard.
                    if (preparedData != data)
                    {
                        Clipboard.Clear();
                        Clipboard.SetText(preparedData);
                    }
                    Paste(DataFormats.GetFormat(DataFormats.Text));
                    break;
                default:
                    Paste();
                    break;
            }
        }

        private string PreparationHyperLinks(string str)
        {
            str = str.Trim();
            int startIndex = 0;
            int urlIndex;
            while (startIndex != -1)
            {
                urlIndex = GetUrlIndex(str, startIndex);
                if (urlIndex != -1)
                {
                    string temp;
                    startIndex = str.IndexOf(' ', urlIndex);
                    string subStr = startIndex == -1 ? str.Substring(urlIndex) : str.Substring(urlIndex, startIndex - urlIndex);
                    temp = System.Web.HttpUtility.UrlDecode(ReplaceTagsServiceSymbols(subStr, "%", "_!$@"));
                    temp = ReplaceTagsServiceSymbols(temp, "_!$@", "%").Replace(' ', '+');
                    str = str.Replace(subStr, temp);
                    // Searched again because decoding can shorten the run, which makes the earlier
                    // space position stale.
                    startIndex = str.IndexOf(' ', urlIndex);
                    continue;
                }
                break;
            }

            return str;
        }

        private int GetUrlIndex(string str, int startIndex)
        {
            return str.ToLower().IndexOf("http://", startIndex);
        }

        /// <summary>
        /// Swaps prefix a for b before each listed suffix. It is called to hide these sequences
        /// before decoding and to restore them after.
        /// </summary>
        private string ReplaceTagsServiceSymbols(string uri, string a, string b)
        {
            for (int i = 0; i < unicodeServiceSymbols.Count(); i++)
                if (uri.Contains(a + unicodeServiceSymbols[i]))
                    uri = uri.Replace(a + unicodeServiceSymbols[i], b + unicodeServiceSymbols[i]);
            return uri;
        }

        private void Cut()
        {
            Copy();
            Delete();
        }

        private void Copy()
        {
            switch (Mode)
            {
                case CommentsTextBoxMode.HyperLink:
                    // HyperLink mode copies only the plain selected text, which stays on the
                    // clipboard after the program exits. An empty selection leaves the clipboard
                    // as it was.
                    if (SelectedText.Length > 0)
                        System.Windows.Forms.Clipboard.SetDataObject(SelectedText, true);
                    break;
                default:
                    base.Copy();
                    break;
            }
        }

        private void Delete()
        {
            // Assigning empty text removes the selection; with nothing selected there is no
            // change.
            if (SelectedText.Length > 0)
                SelectedText = string.Empty;
        }

        /// <summary>
        /// Runs each time the menu opens. Select All needs text and Copy needs a selection. Cut,
        /// Delete and Undo also need an enabled, writable box, and Undo needs CanUndo. Paste needs
        /// string data on the clipboard plus an enabled, writable box.
        /// </summary>
        private void OnMenuPopup(object sender, EventArgs e)
        {
            bool mayEdit = Enabled && !ReadOnly;
            Garrotro.Adf.CommandBars.MenuItem menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[SelectAllCommand];
            menuItem.Command.Enabled = (Text.Length > 0);

            menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[CutCommand];
            menuItem.Command.Enabled = (SelectionLength > 0) && mayEdit;

            menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[CopyCommand];
            menuItem.Command.Enabled = (SelectionLength > 0);

            menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[DeleteCommand];
            menuItem.Command.Enabled = (SelectionLength > 0) && mayEdit;

            menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[PasteCommand];
            IDataObject iData = Clipboard.GetDataObject();
            menuItem.Command.Enabled = iData.GetDataPresent(typeof(string)) && mayEdit;

            menuItem = (Garrotro.Adf.CommandBars.MenuItem)contextMenu.MenuItems[UndoCommand];
            menuItem.Command.Enabled = CanUndo && mayEdit;
        }
        /// <summary>
        /// Only web and mail links are started. Non-critical errors are shown rather than thrown,
        /// and base.OnLinkClicked runs in finally so LinkClicked subscribers are notified either
        /// way.
        /// </summary>
        protected override void OnLinkClicked(LinkClickedEventArgs e)
        {
            try
            {
                if (IsWebLink(e.LinkText))
                    Process.Start(e.LinkText);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            finally
            {
                base.OnLinkClicked(e);
            }
        }

        /// <summary>
        /// The trimmed text must parse as an absolute http, https, ftp or mailto URI; null or empty
        /// text returns false.
        /// </summary>
        private static bool IsWebLink(string linkText)
        {
            Uri uri;
            if (string.IsNullOrEmpty(linkText) || !Uri.TryCreate(linkText.Trim(), UriKind.Absolute, out uri))
                return false;
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeMailto;
        }
    }

}
