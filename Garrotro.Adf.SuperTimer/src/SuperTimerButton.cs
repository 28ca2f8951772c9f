/*
 * Shows one SuperTimer as an owner-drawn button. The button draws the timer's document or generic
 * image, its state and contact icons, its text, and its start or pause time with duration. Clicks,
 * the Space key, a context menu and drag-and-drop of document records change the timer. Button
 * state lives in a ButtonState bitmask that picks one of four styles for painting. The Timer
 * setter subscribes the button to the timer's StateChanged and PropertyChanged events, and Dispose
 * unsubscribes it. Clicks, menu handlers and drops use Timer without a null check, so a timer must
 * be assigned before the user interacts. SuperTimerCollection loads all timers from two result
 * sets and, whenever one timer starts, pauses another that is running.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.UI.Properties;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;
using ContextMenu = Garrotro.Adf.CommandBars.ContextMenu;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Paints everything itself and keeps its visual state in a private bitmask instead of the base
    /// Button's push state.
    /// </summary>
    internal class SuperTimerButton : Button
    {
        /// <summary>
        /// These are bit flags, so values combine. Normal is zero, meaning no bit is set.
        /// MouseEnter and MouseLeave set and clear Hot and MouseOver together, and MouseMove
        /// updates only MouseOver.
        /// </summary>
        private enum ButtonState
        {
            Normal = 0,
            Hot = 1,
            Pushed = 2,
            Checked = 4,
            MouseOver = 8,
            KeyPushed = 16,
        }

        private static readonly StringFormat stringFormat;
        /// <summary>
        /// Changed only through SetState, so every real change triggers a repaint.
        /// </summary>
        private ButtonState state;
        /// <summary>
        /// The four styles are chosen by CurrentStyle on each paint.
        /// </summary>
        private Style normalStyle;
        private Style hotStyle;
        private Style pushStyle;
        private Style checkStyle;
        private SuperTimer timer;
        private MenuItem menuTimerStart;
        private MenuItem menuTimerPause;
        private MenuItem menuTimerStop;
        private MenuItem menuTimerDelete;

        /// <summary>
        /// Builds one shared typographic format that draws on a single line, starts at the
        /// top-left, ends with an ellipsis when cut, and shows no hotkey prefix.
        /// </summary>
        static SuperTimerButton()
        {
            stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Near;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.HotkeyPrefix = HotkeyPrefix.None;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
        }

        public SuperTimerButton()
        {
            // UserPaint, Opaque and AllPaintingInWmPaint together mean OnPaint draws the whole
            // surface, background included. ResizeRedraw repaints after every size change.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.Opaque
                | ControlStyles.ResizeRedraw
                | ControlStyles.StandardDoubleClick
                | ControlStyles.AllPaintingInWmPaint, true);

            this.normalStyle = new Style();
            this.normalStyle.ForeColor = ColorIndex.ControlText;
            this.normalStyle.BackColor = ColorIndex.Control;
            this.normalStyle.GradientColor = ColorIndex.CaptionInactive;
            this.normalStyle.GradientStyle = GradientStyle.Vertical;
            this.normalStyle.BorderWidth = 1;
            this.normalStyle.BorderColor = ColorIndex.ButtonShadow;
            this.normalStyle.Font = SchemaManager.GetFont(FontIndex.MenuFont);

            // The hot, pushed and checked styles are built from normalStyle and change only the
            // two fill colors, so font and border stay the same in every state.
            this.hotStyle = new Style(this.normalStyle);
            this.hotStyle.BackColor = ColorIndex.ButtonHighlight;
            this.hotStyle.GradientColor = ColorIndex.GradientActiveCaption;

            this.pushStyle = new Style(this.normalStyle);
            this.pushStyle.BackColor = ColorIndex.ButtonShadow;
            this.pushStyle.GradientColor = ColorIndex.GradientInactiveCaption;

            this.checkStyle = new Style(this.normalStyle);
            this.checkStyle.BackColor = ColorIndex.InfoBack;
            this.checkStyle.GradientColor = ColorIndex.Control;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching from the timer's events keeps the timer from calling into a disposed
            // button.
            if (disposing)
            {
                if (this.timer != null)
                {
                    this.timer.StateChanged -= this.OnTimerStateChanged;
                    this.timer.PropertyChanged -= this.OnTimerPropertyChanged;
                }
            }

            base.Dispose(disposing);
        }

        protected override Size DefaultSize
        {
            // At 200 by 44 pixels there is room for two 16-pixel icon rows starting at y 6 and y
            // 22, as OnPaint lays them out.
            get { return new Size(200, 44); }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The menu is built only once a handle exists. A recreated handle runs OnLoad again
            // and replaces the menu.
            this.OnLoad(e);
        }

        /// <summary>
        /// Builds the context menu in this order: Open, separator, Start, Pause, Stop, separator,
        /// Delete, separator, Document, Contact. Only Start, Pause, Stop and Delete are kept in
        /// fields, because contextMenu_Popup must enable or disable them each time the menu opens.
        /// </summary>
        protected virtual void OnLoad(EventArgs e)
        {
            Command command;
            MenuItem menuOpen, separatorStates, separatorDelete, separatorLinks, menuContact;
            command = ApplicationCommandCollection.Instance["Open"];
            menuOpen = new MenuItem(command);
            menuOpen.Click += this.OnOpenTimer;
            separatorStates = new MenuItem("-");
            command = ApplicationCommandCollection.Instance["TimerStart"];
            this.menuTimerStart = new MenuItem(command);
            this.menuTimerStart.Click += this.OnTimerStart;
            command = ApplicationCommandCollection.Instance["TimerPause"];
            this.menuTimerPause = new MenuItem(command);
            this.menuTimerPause.Click += this.OnTimerPause;
            command = ApplicationCommandCollection.Instance["TimerStop"];
            this.menuTimerStop = new MenuItem(command);
            this.menuTimerStop.Click += this.OnTimerStop;
            separatorDelete = new MenuItem("-");
            // Delete gets a command made just for this menu through Command.CreateInstance, while
            // the other commands come from the shared application collection.
            command = Command.CreateInstance("Delete");
            this.menuTimerDelete = new MenuItem(command);
            this.menuTimerDelete.Click += this.OnTimerDelete;
            separatorLinks = new MenuItem("-");
            menuContact = new MenuItem(Resources.Contact);
            menuContact.Click += this.OnSelectContact;
            MenuItem menuDocument = new MenuItem(Resources.Document);
            menuDocument.Click += this.OnSelectDocument;

            this.ContextMenu = new ContextMenu(new MenuItem[] {
                menuOpen, separatorStates, this.menuTimerStart, this.menuTimerPause, this.menuTimerStop, separatorDelete, this.menuTimerDelete,
                separatorLinks, menuDocument, menuContact});
            // Popup fires before each display, so the enabled items always match the timer's
            // current state.
            this.ContextMenu.Popup += this.contextMenu_Popup;
        }

        /// <summary>
        /// Returns the small image of the linked document's class, the generic timer image when no
        /// document is linked, or null without a timer. OnPaint reads Width from it, so it must be
        /// non-null whenever a timer is set.
        /// </summary>
        public Image Picture
        {
            get
            {
                if (this.timer != null)
                {
                    if (this.timer.DocumentRecord != null)
                    {
                        short documentClass = this.timer.DocumentRecord.Class;
                        return App.DocumentManager.Documents[documentClass].SmallImage;
                    }
                    else
                        return Images.SupertimerImage;
                }
                else
                    return null;
            }
        }

        public SuperTimer Timer
        {
            get { return this.timer; }
            // Unsubscribes before subscribing, so setting the same timer again never leaves
            // duplicate handlers. The final call syncs Checked even when value is null.
            set
            {
                if (this.timer != null)
                {
                    this.timer.StateChanged -= this.OnTimerStateChanged;
                    this.timer.PropertyChanged -= this.OnTimerPropertyChanged;
                }

                this.timer = value;

                if (this.timer != null)
                {
                    this.timer.StateChanged += this.OnTimerStateChanged;
                    this.timer.PropertyChanged += this.OnTimerPropertyChanged;
                }

                this.SetButtonProperties();
            }
        }

        /// <summary>
        /// The caption always comes from the timer, and assigning Text throws. OnPaint draws this
        /// value.
        /// </summary>
        public override string Text
        {
            get
            {
                if (this.Timer != null)
                    return this.Timer.Text;
                else
                    return string.Empty;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Checked mirrors only the Started state. Paused and stopped timers both show unchecked.
        /// </summary>
        private void SetButtonProperties()
        {
            if (this.timer != null)
                this.Checked = (this.timer.State == SuperTimerState.Started);
            else
                this.Checked = false;
        }

        public bool Checked
        {
            get { return this.GetState(ButtonState.Checked); }
            set { this.SetState(ButtonState.Checked, value); }
        }

        private ButtonState State
        {
            get { return this.state; }
        }

        private Style CurrentStyle
        {
            get
            {
                bool mouseOver = (this.State & ButtonState.MouseOver) != 0;
                ButtonState state = (State & ~ButtonState.MouseOver);

                if (!mouseOver)
                    state &= ~ButtonState.Hot;

                if (state == ButtonState.KeyPushed)
                    state = ButtonState.Hot | ButtonState.Pushed;

                if (state == ButtonState.Hot)
                    return this.hotStyle;
                else if (state == ButtonState.Checked)
                    return this.checkStyle;
                else if (state == (ButtonState.Pushed | ButtonState.Checked) ||
                    state == (ButtonState.Hot | ButtonState.Pushed) ||
                    state == (ButtonState.Hot | ButtonState.Pushed | ButtonState.Checked))
                    return this.pushStyle;
                else
                    return this.normalStyle;
            }
        }

        /// <summary>
        /// Icons are placed at fixed offsets. The document or timer picture sits at (6,6), the
        /// contact icon at (6,22) and the state icon at (24,22). The text starts just right of the
        /// picture.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            this.PaintBackground(g);

            if (Timer != null)
            {
                // draw the same image as timer window
                g.DrawImageUnscaled(this.Picture, 6, 6);
                Image image;

                switch (Timer.State)
                {
                    case SuperTimerState.Started:
                        image = Images.SupertimerStartedImage;
                        break;
                    case SuperTimerState.Paused:
                        image = Images.SupertimerPausedImage;
                        break;
                    case SuperTimerState.Stopped:
                        image = Images.SupertimerStoppedImage;
                        break;
                    default:
                        image = null;
                        break;
                }

                // The contact icon is the small image of the contact record's document class. It
                // is skipped when that class has no image.
                if (Timer.Contact != null)
                {
                    Image contactImage = App.DocumentManager.Documents[Timer.Contact.Class].SmallImage;

                    if (contactImage != null)
                        g.DrawImageUnscaled(contactImage, 6, 22);
                }

                if (image != null)
                    g.DrawImageUnscaled(image, 24, 22);

                Rectangle clientRectangle = this.ClientRectangle;
                // The text area starts 9 pixels right of the left edge plus the picture width. It
                // also loses 12 pixels of width and height for margins. Example: with a 16-pixel
                // picture and a 200-pixel-wide button, it starts at x 25 and is 172 pixels wide.
                clientRectangle.X += 9 + this.Picture.Width;
                clientRectangle.Width -= 12 + this.Picture.Width;
                clientRectangle.Y = 6;
                clientRectangle.Height -= 12;

                TextRenderer.DrawText(g, this.Text, this.Font, clientRectangle, SystemColors.ControlText);

                string s = string.Empty;

                // A running timer shows its start time and a paused timer shows its end time. The
                // date is added only when that time is not today. A stopped timer gets no second
                // line, because s stays empty.
                if (Timer.IsStarted)
                {
                    DateTime dt = this.Timer.StartTime;

                    if (dt.Date != DateTime.Today)
                        s = string.Format("{0:d} {0:t}", dt);
                    else
                        s = string.Format("{0:t}", dt);

                    s = s + " (" + Common.FormatTimeSpan(Timer.Duration) + ")";
                }
                else if (this.Timer.IsPaused)
                {
                    DateTime dt = this.Timer.EndTime;

                    if (dt.Date != DateTime.Today)
                        s = string.Format("{0:d} {0:t}", dt);
                    else
                        s = string.Format("{0:t}", dt);

                    s = s + " (" + Common.FormatTimeSpan(Timer.Duration) + ")";
                }

                if (s.Length > 0)
                {
                    // The second line is drawn 16 pixels right of and 16 pixels below the caption,
                    // beside the state icon.
                    clientRectangle.Offset(16, 16);
                    TextRenderer.DrawText(g, s, this.Font, clientRectangle, SystemColors.ControlText);
                }
            }

            // Hands the finished graphics to Paint handlers, since base.OnPaint, which would draw
            // a standard button, is never called.
            this.RaisePaintEvent(this, e);
        }

        /// <summary>
        /// Text is derived from the timer, so this runs only when the base class raises
        /// TextChanged. It repaints with the current caption.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            this.Invalidate();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Fills the client area with a vertical gradient from the style's back color to its
        /// gradient color. It then draws the style border, plus a second border 2 pixels inside
        /// when the button or a child has focus.
        /// </summary>
        private void PaintBackground(Graphics g)
        {
            Style style = this.CurrentStyle;
            Rectangle bounds = this.ClientRectangle;

            using (Brush brush = new LinearGradientBrush(new Point(bounds.Left, bounds.Top - 1),
                new Point(bounds.Left, bounds.Bottom), SchemaManager.GetColor(
                style.BackColor), SchemaManager.GetColor(style.GradientColor)))
            {
                g.FillRectangle(brush, bounds);
            }

            // Every button but the first in its parent gets a border one pixel taller. Mono still
            // paints a button just taken off its panel (a stopped timer's), which has no Parent.
            if (Parent != null && Parent.Controls.IndexOf(this) > 0)
                bounds.Height += 1;

            style.DrawBorder(g, bounds);

            if (this.ContainsFocus)
            {
                bounds.Inflate(-2, -2);
                style.DrawBorder(g, bounds);
            }
        }

        /// <summary>
        /// Only the left button presses the button visually. Other buttons still reach the base
        /// handlers, so the right button can open the context menu.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                this.SetState(ButtonState.Pushed, true);

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                this.SetState(ButtonState.Pushed, false);

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Keeps MouseOver true only while the point is inside the client area. Hot stays set until
        /// MouseLeave, and CurrentStyle ignores Hot without MouseOver.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.SetState(ButtonState.MouseOver, this.ClientRectangle.Contains(e.X, e.Y));
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.SetState(ButtonState.MouseOver | ButtonState.Hot, true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.SetState(ButtonState.MouseOver | ButtonState.Hot, false);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            // Hovering takes focus, which draws the inner focus border and sends Space presses to
            // this button.
            if (!this.Focused)
                this.Focus();

            base.OnMouseHover(e);
        }

        /// <summary>
        /// True when any bit of the given mask is set. For a combined mask this is not a test that
        /// all bits are set.
        /// </summary>
        private bool GetState(ButtonState state)
        {
            return (this.state & state) != 0;
        }

        /// <summary>
        /// Sets or clears every bit in the mask at once. It raises OnStateChanged only on a real
        /// change. Example: from Hot|MouseOver, clearing MouseOver leaves Hot and repaints, and
        /// clearing it again does nothing.
        /// </summary>
        private void SetState(ButtonState state, bool value)
        {
            ButtonState old = this.state;

            if (value)
                this.state |= state;
            else
                this.state = (ButtonState)((int)this.state & ~(int)state);

            if (old != this.state)
                this.OnStateChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Subclasses can override this to react to visual state changes. Here it only schedules a
        /// repaint.
        /// </summary>
        protected virtual void OnStateChanged(EventArgs e)
        {
            this.Invalidate();
        }

        private void TimerClick()
        {
            this.ChangeTimerState();
        }

        /// <summary>
        /// Chooses the click action from the timer's state and the matching application setting. A
        /// stopped timer restarts with Restart. A started timer stops with Reset or pauses with
        /// Pause. A paused timer restarts with Restart or stops with Reset. Any other setting shows
        /// a state-specific message dialog instead. A state that is none of the three throws, and
        /// OnClick catches it.
        /// </summary>
        private void ChangeTimerState()
        {
            SuperTimerMessage message = null;

            if (this.Timer.IsStopped)
            {
                int operation = App.Settings.SuperTimerStoppedOperation;

                if (operation == (int)SuperTimerStoppedOperation.Restart)
                {
                    this.Timer.Start();
                }
                else
                {
                    message = new SuperTimerMessageStopped();
                }
            }
            else if (this.Timer.IsStarted)
            {
                int operation = App.Settings.SuperTimerStartedOperation;

                if (operation == (int)SuperTimerStartedOperation.Reset)
                {
                    this.Timer.Stop();
                }
                else if (operation == (int)SuperTimerStartedOperation.Pause)
                {
                    this.Timer.Pause();
                }
                else
                {
                    message = new SuperTimerMessageStarted();
                }
            }
            else if (this.Timer.IsPaused)
            {
                int operation = App.Settings.SuperTimerPausedOperation;

                if (operation == (int)SuperTimerPausedOperation.Restart)
                {
                    this.Timer.Start();
                }
                else if (operation == (int)SuperTimerPausedOperation.Reset)
                {
                    this.Timer.Stop();
                }
                else
                {
                    message = new SuperTimerMessagePaused();
                }
            }
            else
            {
                throw new InvalidOperationException();
            }

            // The dialog's action runs only when the user confirms with OK. The dialog is disposed
            // in both cases.
            if (message != null)
            {
                message.Timer = this.Timer;
                if (message.ShowDialog(this) == DialogResult.OK)
                    message.Method();
                message.Dispose();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space presses the button visually. CurrentStyle maps KeyPushed alone to the pushed
            // look until the key is released.
            if (e.KeyCode == Keys.Space)
                this.SetState(ButtonState.KeyPushed, true);

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
                this.SetState(ButtonState.KeyPushed, false);

            base.OnKeyUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Errors from the state change go to App.ShowError, so base.OnClick still raises Click
            // afterward.
            try
            {
                this.TimerClick();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            base.OnClick(e);
        }

        private void OnTimerStateChanged(object sender, EventArgs e)
        {
            try
            {
                // A deleted timer, or a stopped timer that is not persistent, takes its button off
                // the parent. From then on Parent is null, a case PaintBackground checks for.
                if (this.Timer.IsDeleted || (this.Timer.IsStopped && !this.Timer.Persistent))
                {
                    this.Parent.Controls.Remove(this);
                }
                else
                {
                    this.Checked = this.Timer.IsStarted;
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Edits this button's timer in a dialog owned by the main form. Save runs only when the
        /// dialog returns OK, so a cancelled edit is not saved.
        /// </summary>
        private void OnOpenTimer(object sender, EventArgs e)
        {
            try
            {
                using (SuperTimerEditDialog dialog = new SuperTimerEditDialog())
                {
                    dialog.Timer = this.timer;

                    if (dialog.ShowDialog(App.Context.MainForm) == DialogResult.OK)
                        this.timer.Save();
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The Start, Pause, Stop and Delete handlers each call one timer method and report errors
        /// through App.ShowError. The state changes come back through OnTimerStateChanged.
        /// </summary>
        private void OnTimerStart(object sender, EventArgs e)
        {
            try
            {
                this.Timer.Start();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void OnTimerPause(object sender, EventArgs e)
        {
            try
            {
                this.Timer.Pause();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void OnTimerStop(object sender, EventArgs e)
        {
            try
            {
                this.Timer.Stop();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void OnTimerDelete(object sender, EventArgs e)
        {
            try
            {
                this.Timer.Delete();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// A contact picked in the selector replaces the timer's contact. Cancelling leaves it
        /// unchanged.
        /// </summary>
        private void OnSelectContact(object sender, EventArgs e)
        {
            try
            {
                using (ContactSelectorDialog dialog = new ContactSelectorDialog())
                {
                    if (dialog.ShowDialog(App.Context.MainForm) == DialogResult.OK)
                        Timer.Contact = dialog.Selected;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// A document picked in the selector replaces the timer's linked document, even when one is
        /// already set. Drag-and-drop treats that case differently.
        /// </summary>
        private void OnSelectDocument(object sender, EventArgs e)
        {
            try
            {
                using (DocumentSelectorDialog dialog = new DocumentSelectorDialog())
                {
                    if (dialog.ShowDialog(App.Context.MainForm) == DialogResult.OK)
                        Timer.DocumentRecord = dialog.SelectedItem;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Offers a copy only when the dragged data holds a DocumentRecord. Every other payload is
        /// refused.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            try
            {
                if (drgevent.Data.GetDataPresent(typeof(DocumentRecord)))
                {
                    drgevent.Effect = DragDropEffects.Copy;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            try
            {
                if (drgevent.Data.GetDataPresent(typeof(DocumentRecord)))
                {
                    drgevent.Effect = DragDropEffects.Copy;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Employee and company records become the timer's contact. Any other record is linked as
        /// the timer's document. If a document is already linked, the record gets a new timer in
        /// the window instead of replacing the link.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            try
            {
                if (drgevent.Data.GetDataPresent(typeof(DocumentRecord)))
                {
                    DocumentRecord record = (DocumentRecord)drgevent.Data.GetData(typeof(DocumentRecord));
                    string className = App.DocumentManager.Documents[record.Class].ClassName;

                    if (className == "Adf.Employee" || className == "Adf.Company")
                    {
                        Timer.Contact = record;
                    }
                    else
                    {
                        if (Timer.DocumentRecord == null)
                        {
                            Timer.DocumentRecord = record;
                        }
                        else
                        {
                            //if the timer already has a document, create a separate timer with the new document
                            SuperTimerWindow currentWindow = (SuperTimerWindow)this.FindForm();
                            SuperTimer newTimer = currentWindow.Manager.CreateTimer(record);
                            currentWindow.AddTimerButton(newTimer);
                            currentWindow.Manager.Start(newTimer);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Any property change on the timer resyncs Checked and repaints, so the caption and times
        /// stay current.
        /// </summary>
        private void OnTimerPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.SetButtonProperties();
            this.Invalidate();
        }

        /// <summary>
        /// Start is enabled unless running, Pause only while running, Stop unless stopped, and
        /// Delete only when stopped. Example: a paused timer enables Start and Stop and disables
        /// Pause and Delete.
        /// </summary>
        private void contextMenu_Popup(object sender, EventArgs e)
        {
            this.menuTimerStop.Enabled = !this.Timer.IsStopped;
            this.menuTimerStart.Enabled = !this.Timer.IsStarted;
            this.menuTimerPause.Enabled = this.Timer.IsStarted;
            this.menuTimerDelete.Enabled = this.Timer.IsStopped;
        }
    }

    /// <summary>
    /// Holds the timers loaded from the database. The constructor loads them at once through
    /// Refresh.
    /// </summary>
    public class SuperTimerCollection : IEnumerable
    {
        private ArrayList items = new System.Collections.ArrayList();

        public SuperTimerCollection()
        {
            this.Refresh();
        }

        /// <summary>
        /// Does not check for duplicates. The same timer added twice is listed twice and has two
        /// StateChanged subscriptions.
        /// </summary>
        public void Add(SuperTimer item)
        {
            this.items.Add(item);
            item.StateChanged += this.OnTimerStateChanged;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool Contains(SuperTimer item)
        {
            return this.items.Contains(item);
        }

        /// <summary>
        /// Clears the list, then reads two result sets. The first has one row per timer and the
        /// second has that timer's time entries. A successful query clears App.Offline. On a
        /// SqlException the list keeps only the timers added before the failure.
        /// </summary>
        public void Refresh()
        {
            try
            {
                this.items.Clear();
                DataSet ds = App.DataManager.ExecuteDataSet("adfSuperTimerBrowse");
                App.Offline = false;

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    DocumentRecord document = null;
                    DocumentRecord businessCard = null;

                    // Null class columns mean no linked document or business card, and their ID
                    // columns are not read.
                    if (row["DocumentClass"] != DBNull.Value)
                        document = DocumentRecord.Load(
                            (short)row["DocumentClass"], (int)row["DocumentID"]);
                    if (row["BusinessCardClass"] != DBNull.Value)
                        businessCard = DocumentRecord.Load(
                            (short)row["BusinessCardClass"], (int)row["BusinessCardID"]);

                    SuperTimer timer = new SuperTimer((int)row["ID"],
                        (SuperTimerState)(int)row["State"],
                        row["FileAs"].ToString(), row["Comments"].ToString(),
                        document, businessCard, (bool)row["Persistent"],
                        row["ActivityTypeID"]);
                    this.Add(timer);
                }

                // An entry with an end time becomes a finished TimeEntry. An entry without one
                // only sets StartTime, which marks the timer as currently running.
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    // An entry whose SuperTimerID matches no loaded timer throws
                    // ArgumentOutOfRangeException. It is not a SqlException, so it leaves Refresh.
                    SuperTimer timer = this.GetByID((int)row["SuperTimerID"]);
                    DateTime startTime = (DateTime)row["StartTime"];

                    if (row["EndTime"] != DBNull.Value)
                        timer.Entries.Add(new TimeEntry(startTime, (DateTime)row["EndTime"]));
                    else
                        timer.StartTime = startTime;
                }
            }
            catch (SqlException)
            {
                // When not already offline, it tries to go online again, and it marks the
                // application offline only if that attempt fails.
                if (!App.Offline)
                    if (!App.TrySetOnline())
                        App.Offline = true;
            }
        }

        /// <summary>
        /// Linear search by ID. Callers get an exception instead of null when the ID is missing.
        /// </summary>
        private SuperTimer GetByID(int id)
        {
            foreach (SuperTimer item in this.items)
                if (item.ID == id)
                    return item;
            throw new ArgumentOutOfRangeException("id");
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// When a timer's State changes, some cleanup as required.
        /// </summary>
        private void OnTimerStateChanged(object sender, EventArgs e)
        {
            // Deleted timers, and stopped timers that are not persistent, are unsubscribed and
            // removed. Removing a timer that is not in the list does nothing, so a timer matching
            // both tests is handled safely.
            SuperTimer timer = (SuperTimer)sender;

            if (timer.IsDeleted)
            {
                timer.StateChanged -= this.OnTimerStateChanged;
                this.items.Remove(timer);
            }
            if (timer.IsStopped && !timer.Persistent)
            {
                timer.StateChanged -= this.OnTimerStateChanged;
                this.items.Remove(timer);
            }
            else if (timer.IsStarted)
            {
                foreach (SuperTimer item in this.items)
                {
                    if (item != timer)
                    {
                        if (item.IsStarted)
                        {
                            item.Pause();
                            break;
                        }
                    }
                }
            }
        }
    }
}
