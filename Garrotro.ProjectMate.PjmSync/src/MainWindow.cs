using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.ProjectMate.PjmSync.Properties;
using Microsoft.WindowsMobile.Status;

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Import screen: a label and a progress bar per kind, the Import / Cancel / Done soft key and a menu with Clear,
    /// Settings and About. Auto-import runs while the setting is on and the device sits in its cradle.
    /// </summary>
    public class MainWindow : Form, IImportForm
    {
        private MainMenu mainMenu1;
        private MenuItem menuItemAction;
        private MenuItem menuItemMenu;
        private MenuItem menuItemClear;
        private MenuItem menuItemSettings;
        private MenuItem menuItemAbout;
        private Label labelContactCaption;
        private Label labelContact;
        private ProgressBar progressBarContact;
        private Label labelTaskCaption;
        private Label labelTask;
        private ProgressBar progressBarTask;
        private Label labelCalendarCaption;
        private Label labelCalendar;
        private ProgressBar progressBarCalendar;

        private Mode _mode;
        private UIManager _manager;
        private AutoImport _autoImport;
        private SystemState _cradle;

        public MainWindow()
        {
            InitializeComponent();
            _manager = new UIManager(this);
            _autoImport = new AutoImport(_manager);
            SetMode(Mode.Import);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            this.mainMenu1 = new MainMenu();
            this.menuItemAction = new MenuItem();
            this.menuItemMenu = new MenuItem();
            this.menuItemClear = new MenuItem();
            this.menuItemSettings = new MenuItem();
            this.menuItemAbout = new MenuItem();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItemAction);
            this.mainMenu1.MenuItems.Add(this.menuItemMenu);
            this.menuItemAction.Click += new EventHandler(this.menuItemAction_Click);
            resources.ApplyResources(this.menuItemMenu, "menuItemMenu");
            this.menuItemMenu.MenuItems.Add(this.menuItemClear);
            this.menuItemMenu.MenuItems.Add(this.menuItemSettings);
            this.menuItemMenu.MenuItems.Add(this.menuItemAbout);
            resources.ApplyResources(this.menuItemClear, "menuItemClear");
            this.menuItemClear.Click += new EventHandler(this.menuItemClear_Click);
            resources.ApplyResources(this.menuItemSettings, "menuItemSettings");
            this.menuItemSettings.Click += new EventHandler(this.menuItemSettings_Click);
            resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
            this.menuItemAbout.Click += new EventHandler(this.menuItemAbout_Click);
            AddKind(resources, 8, "labelContactCaption", out this.labelContactCaption, out this.labelContact, out this.progressBarContact);
            AddKind(resources, 88, "labelTaskCaption", out this.labelTaskCaption, out this.labelTask, out this.progressBarTask);
            AddKind(resources, 168, "labelCalendarCaption", out this.labelCalendarCaption, out this.labelCalendar, out this.progressBarCalendar);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            resources.ApplyResources(this, "$this");
            this.Menu = this.mainMenu1;
            this.Name = "MainWindow";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One kind: its caption, its status label and its progress bar, from the given top down.
        /// </summary>
        private void AddKind(ComponentResourceManager resources, int top, string captionName, out Label caption, out Label label, out ProgressBar progressBar)
        {
            caption = new Label();
            caption.Name = captionName;
            caption.Font = new Font(this.Font, FontStyle.Bold);
            caption.Bounds = new Rectangle(8, top, 224, 20);
            resources.ApplyResources(caption, captionName);
            label = new Label();
            label.Bounds = new Rectangle(8, top + 22, 224, 20);
            progressBar = new ProgressBar();
            progressBar.Bounds = new Rectangle(8, top + 44, 224, 16);
            this.Controls.Add(caption);
            this.Controls.Add(label);
            this.Controls.Add(progressBar);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _cradle = new SystemState(SystemProperty.CradlePresent);
            _cradle.Changed += new ChangeEventHandler(this.cradle_Changed);
            _autoImport.CradlePresent = SystemState.CradlePresent;
            _autoImport.AutoImportOption = Settings.Instance.AutoImport;
            Program.LoadComplete = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Ends the auto-import thread, which would otherwise keep the program alive.
            _cradle.Dispose();
            _autoImport.Stop();
            base.OnClosed(e);
        }

        private void cradle_Changed(object sender, ChangeEventArgs args)
        {
            _autoImport.CradlePresent = SystemState.CradlePresent;
        }

        #region IImportForm Members

        public void SetMode(Mode mode)
        {
            _mode = mode;
            switch (mode)
            {
                case Mode.Import:
                    // A new run starts without the cancel of the last one.
                    _manager.Cancel = false;
                    menuItemAction.Text = Resources.Import;
                    break;
                case Mode.Cancel:
                    menuItemAction.Text = Resources.Cancel;
                    break;
                case Mode.Done:
                    menuItemAction.Text = Resources.Done;
                    break;
            }
            // While a run goes on, only Cancel is offered.
            menuItemMenu.Enabled = mode != Mode.Cancel;
        }

        public Mode GetMode()
        {
            return _mode;
        }

        /// <summary>
        /// The label of the kind just processed tells when it had nothing.
        /// </summary>
        public void NoItemsMessage(int count)
        {
            if (count == 0)
            {
                _manager.Label.Text = Resources.NoItems;
            }
        }

        public Label LabelContact
        {
            get { return labelContact; }
        }

        public ProgressBar ProgressBarContact
        {
            get { return progressBarContact; }
        }

        public Label LabelTask
        {
            get { return labelTask; }
        }

        public ProgressBar ProgressBarTask
        {
            get { return progressBarTask; }
        }

        public Label LabelCalendar
        {
            get { return labelCalendar; }
        }

        public ProgressBar ProgressBarCalendar
        {
            get { return progressBarCalendar; }
        }

        #endregion

        private void menuItemAction_Click(object sender, EventArgs e)
        {
            if (_mode == Mode.Import)
            {
                try
                {
                    _manager.DoImport();
                }
                catch (Exception ex)
                {
                    Common.ShowError(ex);
                }
            }
            else
            {
                _manager.DoCancel();
            }
        }

        private void menuItemClear_Click(object sender, EventArgs e)
        {
            try
            {
                _manager.Cancel = false;
                _manager.DoClear();
            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        private void menuItemSettings_Click(object sender, EventArgs e)
        {
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.ShowDialog();
            }
            _autoImport.AutoImportOption = Settings.Instance.AutoImport;
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            Common.Message(Resources.About + "\n\n" + Resources.Version + " " + Assembly.GetExecutingAssembly().GetName().Version + "\n" +
                Resources.Copyright + " " + Resources.CopyrightInfo);
        }
    }
}
