/*
 * Groups the reminders for one document class under a header made of an image and a separator
 * caption. The class-taking constructor turns on auto-size, stores the class and fills the header.
 * AddReminder builds each ReminderControl and stacks it below the previous one, to the right of
 * the image. ValidateReminder runs every reminder's interval check and stops at the first one that
 * throws.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification.Reminder
{
    public class ReminderDocumentControl : UserControl
    {
        private IContainer components;
        private Separator separatorDocument;
        private PictureBox pictureDocument;

        public short DocumentClass => _documentClass;

        /// <summary>
        /// Returns the internal list itself, so adding to it does not place a control on the panel;
        /// use AddReminder for that.
        /// </summary>
        public IList<ReminderControl> Reminders => _items;

        public sealed override bool AutoSize
        {
            get => base.AutoSize;
            set => base.AutoSize = value;
        }

        private readonly short _documentClass = -1;

        private readonly List<ReminderControl> _items = new List<ReminderControl>();

        public ReminderDocumentControl()
        {
            InitializeComponent();
        }

        public ReminderDocumentControl(short @class)
        {
            InitializeComponent();
            AutoSize = true;
            _documentClass = @class;
            Init();
        }

        private void Init()
        {
            // Only positive classes look up App.DocumentManager; the default -1 and 0 fall back to
            // the generic image and caption.
            if (_documentClass > 0)
            {
                pictureDocument.Image = App.DocumentManager.Documents[_documentClass].LargeImage;
                separatorDocument.Text = App.DocumentManager.Documents[_documentClass].Caption;
            }
            else
            {
                pictureDocument.Image = Resources.AlertWindowImage;
                separatorDocument.Text = Resources.GeneralCaption;
            }
        }

        public void AddReminder(string subtype, string description, bool interval, bool state, int reminderInterval)
        {
            // State and Interval are set after the constructor has fixed the mode, so the Interval
            // setter writes to the right picker.
            var reminder = new ReminderControl(subtype, description, interval)
            {
                State = state,
                Interval = reminderInterval
            };
            if (_items.Count > 0)
            {
                // The column starts 4 pixels right of the image: with the image at (3,5) and 32
                // wide, x = 39; the first reminder's y is 5, and after a 24-high reminder the next
                // y is 29.
                reminder.Location = new System.Drawing.Point(
                    pictureDocument.Location.X + pictureDocument.Width + 4,
                    _items[_items.Count - 1].Location.Y + _items[_items.Count - 1].Height);
            }
            else
            {
                reminder.Location
                    = new System.Drawing.Point(
                        pictureDocument.Location.X + pictureDocument.Width + 4,
                        pictureDocument.Location.Y);
            }
            reminder.AutoSize = true;
            _items.Add(reminder);
            Controls.Add(reminder);
        }

        public void ValidateReminder()
        {
            // An exception from any reminder leaves the rest unchecked.
            foreach (var control in _items)
            {
                control.CheckInterval();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReminderDocumentControl));
            separatorDocument = new Separator();
            pictureDocument = new PictureBox();
            ((ISupportInitialize)separatorDocument).BeginInit();
            ((ISupportInitialize)pictureDocument).BeginInit();
            SuspendLayout();
            // 
            // separatorDocument
            // 
            resources.ApplyResources(separatorDocument, "separatorDocument");
            separatorDocument.Name = "separatorDocument";
            // 
            // pictureDocument
            // 
            resources.ApplyResources(pictureDocument, "pictureDocument");
            pictureDocument.Name = "pictureDocument";
            pictureDocument.TabStop = false;
            // 
            // ReminderDocumentControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(separatorDocument);
            Controls.Add(pictureDocument);
            Name = "ReminderDocumentControl";
            ((ISupportInitialize)separatorDocument).EndInit();
            ((ISupportInitialize)pictureDocument).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
