/*
 * Shows three check boxes for chargeable, business and non-chargeable projects, and packs their
 * states into one integer bit field. The constructor builds the bit masks after
 * InitializeComponent. ProjectType copies the box states into a BitVector32 and back, and
 * ProjectTypeNullValue carries the same number as text. With the designer defaults all three boxes
 * start checked, so a fresh control reports 7.
 */
namespace Garrotro.ProjectMate.UI {
    using Janus.Windows.EditControls;
    using System.Windows.Forms;
    using System.Collections.Specialized;

    /// <summary>
    /// Elemet dla wyboru typu projektu.
    /// </summary>
    public class ProjectTypesControl : UserControl {
        #region UI components definitions
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupProjectType;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkChargeable;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkNonchargeable;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBusiness;
        #endregion UI components definitions

        #region Fields
        /// <summary>
        /// Backing bit field. The getter overwrites only the three mask bits, so other bits set
        /// through ProjectType survive. For example, setting 9 and then reading with the boxes
        /// untouched returns 9.
        /// </summary>
        private System.Collections.Specialized.BitVector32 _projectTypes = new System.Collections.Specialized.BitVector32(0);

        int _chargeable;
        int _business;
        int _nonchargeable;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTypesControl"/> class.
        /// </summary>
        public ProjectTypesControl() {
            InitializeComponent();
            // The chained CreateMask calls give chargeable 1, business 2 and nonchargeable 4, so
            // the masks must be built in this order.
            _chargeable = BitVector32.CreateMask();
            _business = BitVector32.CreateMask(_chargeable);
            _nonchargeable = BitVector32.CreateMask(_business);
        }

        /// <summary>
        /// Gets or sets the type of the project.
        /// </summary>
        /// <value>The type of the project.</value>
        public int ProjectType {
            get {
                // The check boxes are the source of truth. For example, chargeable and
                // nonchargeable checked gives 1 + 4 = 5.
                _projectTypes[_chargeable] = checkChargeable.Checked;
                _projectTypes[_business] = checkBusiness.Checked;
                _projectTypes[_nonchargeable] = checkNonchargeable.Checked;
                return _projectTypes.Data;
            }

            set {
                _projectTypes = new BitVector32(value);
                // Each box mirrors one bit. A value of 6 checks business and nonchargeable and
                // clears chargeable.
                checkBusiness.Checked = _projectTypes[_business];
                checkChargeable.Checked = _projectTypes[_chargeable];
                checkNonchargeable.Checked = _projectTypes[_nonchargeable];
            }
        }

        /// <summary>
        /// Gets or sets the project type null value.
        /// </summary>
        /// <value>The project type null value.</value>
        public string ProjectTypeNullValue {
            get {
                return ProjectType.ToString();
            }
            set {
                int newVal;
                // Text that does not parse as an integer, or null, leaves newVal at 0, which
                // unchecks all three boxes.
                int.TryParse(value, out newVal);
                ProjectType = newVal;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTypesControl));
            this.groupProjectType = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.checkChargeable = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkNonchargeable = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkBusiness = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.groupProjectType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupProjectType
            // 
            resources.ApplyResources(this.groupProjectType, "groupProjectType");
            this.groupProjectType.Controls.Add(this.checkChargeable);
            this.groupProjectType.Controls.Add(this.checkNonchargeable);
            this.groupProjectType.Controls.Add(this.checkBusiness);
            this.groupProjectType.Name = "groupProjectType";
            this.groupProjectType.TabStop = false;
            // 
            // checkChargeable
            // 
            resources.ApplyResources(this.checkChargeable, "checkChargeable");
            this.checkChargeable.Checked = true;
            this.checkChargeable.CheckState = CheckState.Checked;
            this.checkChargeable.Name = "checkChargeable";
            this.checkChargeable.UseVisualStyleBackColor = true;
            // 
            // checkNonchargeable
            // 
            resources.ApplyResources(this.checkNonchargeable, "checkNonchargeable");
            this.checkNonchargeable.Checked = true;
            this.checkNonchargeable.CheckState = CheckState.Checked;
            this.checkNonchargeable.Name = "checkNonchargeable";
            this.checkNonchargeable.UseVisualStyleBackColor = true;
            // 
            // checkBusiness
            // 
            resources.ApplyResources(this.checkBusiness, "checkBusiness");
            this.checkBusiness.Checked = true;
            this.checkBusiness.CheckState = CheckState.Checked;
            this.checkBusiness.Name = "checkBusiness";
            this.checkBusiness.UseVisualStyleBackColor = true;
            // 
            // ProjectTypesControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.groupProjectType);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectTypesControl";
            this.groupProjectType.ResumeLayout(false);
            this.groupProjectType.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
