/*
 * A WinForms user control that lets the user pick one of four project filter modes, each a radio
 * button, plus an active project from a drop-down list. The constructor caches two access rights
 * of the current user and hides the manager and assistant radios for any right that is missing. It
 * then shifts the remaining controls and its own height up to close the gaps. Value maps the
 * checked radio to a code from 0 to 3 and back, and turns codes for hidden options into the "all"
 * code. Because the radios do not share one container, four CheckedChanged handlers keep a single
 * selection by hand.
 */
namespace Garrotro.ProjectMate.UI {
    using System;
    using Janus.Windows.EditControls;
    using System.Drawing;
    using Garrotro.Adf;
    using Garrotro.Adf.Security;

    /// <summary>
    /// Wybór grupy projektów
    /// </summary>
    public class ProjectWithRightsCheckFilterControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Vertical step in pixels used by UpdateControlsPosition; zero until the constructor sets
        /// it.
        /// </summary>
        private int dy;
        /// <summary>
        /// These two rights are read once in the constructor and not refreshed, so
        /// SetControlsVisibility and the Value setter act on the rights the user had when the
        /// control was created.
        /// </summary>
        private bool hasManageProject;
        private bool hasCanBeProjectManagerAssistant;

        #region UI components definitions
        private System.ComponentModel.IContainer components;
        protected Garrotro.Adf.UI.BasicControl.GroupBoxEx gbProject;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx rbProjectsWhereIAmManager;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx rbProjectsWhereIAmAssistant;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx rbProjectsAll;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx rbProjectsFromList;
        protected Garrotro.Adf.UI.DropDownList comboActiveProjectID;
        #endregion UI components definitions

        #region Constructor
        public ProjectWithRightsCheckFilterControl()
            : base() {
            InitializeComponent();
            // One radio-button height. Each hidden right-dependent option pulls everything below
            // it up by this much. It is read after InitializeComponent so the designer size is in
            // place.
            dy = this.rbProjectsWhereIAmManager.Height;

            // Rights must be read before visibility is set, and visibility before positions,
            // because UpdateControlsPosition tests Visible.
            GetRights();
            // The designer checks the manager radio by default, so without this a hidden radio
            // would stay selected. Checking rbProjectsAll fires its handler, which unchecks the
            // manager radio.
            if (!hasManageProject && this.rbProjectsWhereIAmManager.Checked) {
                this.rbProjectsAll.Checked = true;
            }
            SetControlsVisibility();
            UpdateControlsPosition();
        }
        #endregion Constructor

        private void SetControlsVisibility() {
            this.rbProjectsWhereIAmManager.Visible = hasManageProject;
            this.rbProjectsWhereIAmAssistant.Visible = hasCanBeProjectManagerAssistant;
        }

        private void GetRights() {
            // Each right is looked up on User.Current by its name string; the results decide
            // visibility, layout and which codes Value accepts.
            hasManageProject = User.Current.HasAccess("ManageProject");
            hasCanBeProjectManagerAssistant = User.Current.HasAccess("CanBeProjectManagerAssistant");
        }

        /// <summary>
        /// The two blocks add up. With neither right, the remaining radios, the combo and the
        /// control all move up by 2 * dy, e.g. 34 pixels when dy is 17. It is called only from the
        /// constructor, and each call shifts again.
        /// </summary>
        private void UpdateControlsPosition() {
            if (!this.rbProjectsWhereIAmManager.Visible) {
                this.rbProjectsWhereIAmAssistant.Location = new Point(this.rbProjectsWhereIAmAssistant.Location.X,
                    this.rbProjectsWhereIAmAssistant.Location.Y - dy);
                this.rbProjectsAll.Location = new Point(this.rbProjectsAll.Location.X,
                    this.rbProjectsAll.Location.Y - dy);
                this.rbProjectsFromList.Location = new Point(this.rbProjectsFromList.Location.X,
                    this.rbProjectsFromList.Location.Y - dy);
                this.comboActiveProjectID.Location = new Point(this.comboActiveProjectID.Location.X,
                    this.comboActiveProjectID.Location.Y - dy);
                this.Height -= dy;
            }

            // This block does not depend on the first one and moves only the controls below the
            // assistant radio. For example, if only the assistant right is missing, rbProjectsAll,
            // rbProjectsFromList and the combo move up by dy, while the manager radio stays in
            // place.
            if (!this.rbProjectsWhereIAmAssistant.Visible) {
                this.rbProjectsAll.Location = new Point(this.rbProjectsAll.Location.X,
                    this.rbProjectsAll.Location.Y - dy);
                this.rbProjectsFromList.Location = new Point(this.rbProjectsFromList.Location.X,
                    this.rbProjectsFromList.Location.Y - dy);
                this.comboActiveProjectID.Location = new Point(this.comboActiveProjectID.Location.X,
                    this.comboActiveProjectID.Location.Y - dy);
                this.Height -= dy;
            }
        }

        /// <summary>
        /// gets or sets value
        /// </summary>
        public int Value {
            // Codes are 0 manager, 1 assistant, 2 all and 3 from list. A code whose radio is
            // hidden for lack of the right falls back to 2, so a hidden option is never selected.
            // Any code outside 0..3 throws ArgumentOutOfRangeException.
            set {
                // Example: Value = 0 for a user without ManageProject checks rbProjectsAll, so the
                // getter then returns 2, not 0. Both operands of the non-short-circuit & are plain
                // field or value tests, so evaluating both has no effect.
                if (value == 0 & !hasManageProject) {
                    this.rbProjectsAll.Checked = true;
                    return;
                }
                if (value == 1 & !hasCanBeProjectManagerAssistant) {
                    this.rbProjectsAll.Checked = true;
                    return;
                }
                // Setting Checked here fires that radio's handler, which clears the other three,
                // so the previous selection is cleared without extra code.
                switch (value) {
                    case 0:
                        this.rbProjectsWhereIAmManager.Checked = true;
                        break;
                    case 1:
                        this.rbProjectsWhereIAmAssistant.Checked = true;
                        break;
                    case 2:
                        this.rbProjectsAll.Checked = true;
                        break;
                    case 3:
                        this.rbProjectsFromList.Checked = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("value");
                }
            }
            get {
                // The tests run in code order, so if two radios were ever checked together, the
                // lower code would be returned.
                if (rbProjectsWhereIAmManager.Checked) {
                    return 0;
                }
                if (rbProjectsWhereIAmAssistant.Checked) {
                    return 1;
                }
                if (rbProjectsAll.Checked) {
                    return 2;
                }
                if (rbProjectsFromList.Checked) {
                    return 3;
                }
                // -1 only when no radio is checked.
                return -1;
            }
        }

        /// <summary>
        /// TYMCZASOWA wlasciwosc
        /// </summary>
        public object ActiveProject {
            set {
                // Null leaves the current selection in place rather than clearing it.
                if (value != null) {
                    // The combo lists Project rows filtered on [State]=2 and sorted by Name, with
                    // ID as its value member. The value passed in is assigned to the combo's
                    // Value, which is keyed by ID.
                    comboActiveProjectID.Value = value;
                }
            }
            // The getter ignores the radios, so it returns the combo's value even when Value is
            // not 3.
            get { return comboActiveProjectID.Value; }
        }



        /// <summary>
        /// The manager radio sits inside gbProject while the other three are direct children of
        /// this control, so WinForms does not group them. These four handlers keep exactly one
        /// checked. Unchecking the others raises their handlers, which do nothing when unchecked.
        /// </summary>
        private void rbProjectsWhereIAmManager_CheckedChanged(object sender, EventArgs e) {
            if (rbProjectsWhereIAmManager.Checked) {
                rbProjectsWhereIAmAssistant.Checked = false;
                rbProjectsAll.Checked = false;
                rbProjectsFromList.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern as the manager handler; setting Checked = false on the others fires their
        /// handlers, but those do nothing because their radio is then unchecked.
        /// </summary>
        private void rbProjectsWhereIAmAssistant_CheckedChanged(object sender, EventArgs e) {
            if (rbProjectsWhereIAmAssistant.Checked) {
                rbProjectsWhereIAmManager.Checked = false;
                rbProjectsAll.Checked = false;
                rbProjectsFromList.Checked = false;
            }
        }

        private void rbProjectsAll_CheckedChanged(object sender, EventArgs e) {
            if (rbProjectsAll.Checked) {
                rbProjectsWhereIAmManager.Checked = false;
                rbProjectsWhereIAmAssistant.Checked = false;
                rbProjectsFromList.Checked = false;
            }
        }

        private void rbProjectsFromList_CheckedChanged(object sender, EventArgs e) {
            if (rbProjectsFromList.Checked) {
                rbProjectsWhereIAmManager.Checked = false;
                rbProjectsWhereIAmAssistant.Checked = false;
                rbProjectsAll.Checked = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // base.Dispose also disposes the child controls in Controls; components covers only
            // designer-registered components.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Positions, sizes and texts come from the resource file through ApplyResources, so the dy
        /// offsets start from those positions. Only the manager radio is added to gbProject; the
        /// other three radios and the combo are added to this control directly, which is why
        /// WinForms does not group the radios.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectWithRightsCheckFilterControl));
            this.gbProject = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.rbProjectsWhereIAmManager = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.rbProjectsWhereIAmAssistant = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.rbProjectsAll = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.rbProjectsFromList = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboActiveProjectID = new Garrotro.Adf.UI.DropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.gbProject)).BeginInit();
            this.gbProject.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbProject
            // 
            this.gbProject.Controls.Add(this.rbProjectsWhereIAmManager);
            resources.ApplyResources(this.gbProject, "gbProject");
            this.gbProject.Name = "gbProject";
            // 
            // rbProjectsWhereIAmManager
            // 
            resources.ApplyResources(this.rbProjectsWhereIAmManager, "rbProjectsWhereIAmManager");
            this.rbProjectsWhereIAmManager.Checked = true;
            this.rbProjectsWhereIAmManager.Name = "rbProjectsWhereIAmManager";
            this.rbProjectsWhereIAmManager.TabStop = true;
            this.rbProjectsWhereIAmManager.UseVisualStyleBackColor = true;
            this.rbProjectsWhereIAmManager.CheckedChanged += new EventHandler(this.rbProjectsWhereIAmManager_CheckedChanged);
            // 
            // rbProjectsWhereIAmAssistant
            // 
            resources.ApplyResources(this.rbProjectsWhereIAmAssistant, "rbProjectsWhereIAmAssistant");
            this.rbProjectsWhereIAmAssistant.Name = "rbProjectsWhereIAmAssistant";
            this.rbProjectsWhereIAmAssistant.UseVisualStyleBackColor = true;
            this.rbProjectsWhereIAmAssistant.CheckedChanged += new EventHandler(this.rbProjectsWhereIAmAssistant_CheckedChanged);
            // 
            // rbProjectsAll
            // 
            resources.ApplyResources(this.rbProjectsAll, "rbProjectsAll");
            this.rbProjectsAll.Name = "rbProjectsAll";
            this.rbProjectsAll.UseVisualStyleBackColor = true;
            this.rbProjectsAll.CheckedChanged += new EventHandler(this.rbProjectsAll_CheckedChanged);
            // 
            // rbProjectsFromList
            // 
            resources.ApplyResources(this.rbProjectsFromList, "rbProjectsFromList");
            this.rbProjectsFromList.Name = "rbProjectsFromList";
            this.rbProjectsFromList.UseVisualStyleBackColor = true;
            this.rbProjectsFromList.CheckedChanged += new EventHandler(this.rbProjectsFromList_CheckedChanged);
            // 
            // comboActiveProjectID
            // 
            resources.ApplyResources(this.comboActiveProjectID, "comboActiveProjectID");
            this.comboActiveProjectID.DisplayMember = "Name";
            this.comboActiveProjectID.ItemSource = "Project";
            this.comboActiveProjectID.Name = "comboActiveProjectID";
            this.comboActiveProjectID.RowFilter = "[State]=2";
            this.comboActiveProjectID.SelectedIndex = -1;
            this.comboActiveProjectID.ShowOpenButton = false;
            this.comboActiveProjectID.Sort = "Name";
            this.comboActiveProjectID.ValueMember = "ID";
            // 
            // ProjectWithRightsCheckFilterControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.comboActiveProjectID);
            this.Controls.Add(this.rbProjectsFromList);
            this.Controls.Add(this.rbProjectsAll);
            this.Controls.Add(this.rbProjectsWhereIAmAssistant);
            this.Controls.Add(this.gbProject);
            this.Name = "ProjectWithRightsCheckFilterControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gbProject)).EndInit();
            this.gbProject.ResumeLayout(false);
            this.gbProject.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
