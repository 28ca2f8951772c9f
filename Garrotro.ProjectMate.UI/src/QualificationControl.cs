/*
 * Lets the user pick a qualification filter: any qualification, none entered, or one chosen from a
 * drop-down list. Three radio buttons in one group box set the mode, which QualificationSelector
 * exposes as 0, 1 or 2. The CheckedChanged handler on radioFromList enables the list only while
 * that mode is selected. QualificationID reads and writes the list's selected value, and both
 * NullText properties pass through the list's placeholder text. The designer starts the control in
 * mode 0.
 */
namespace Garrotro.ProjectMate.UI {
    using System;
    using System.Windows.Forms;
    using Adf.UI;

    /// <summary>
    /// Cotrol do wybrania kwalifikacji
    /// </summary>
    public class QualificationControl : UserControl {

        #region UI components definitions
        private System.ComponentModel.IContainer components;
        protected Garrotro.Adf.UI.BasicControl.GroupBoxEx groupQualification;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioFromList;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioNotEntered;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioNoMatter;
        protected Adf.UI.DropDownList comboQualification;
        #endregion UI components definitions

        #region Constructor
        public QualificationControl() {
            InitializeComponent();
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Czy ma być widoczna opcja "Nie określone".
        /// </summary>
        public bool NotSelectedVisible {
            get {
                return this.radioNotEntered.Visible;
            }
            // Hiding the option moves radioFromList up 20 pixels and shrinks both the group box
            // and the control by 20 to close the gap. Showing it again changes only visibility.
            set {
                this.radioNotEntered.Visible = value;
                if (!value) {
                    this.radioFromList.Top -= 20;
                    this.groupQualification.Height -= 20;
                    this.Height -= 20;
                }
            }
        }
        	public string NullText {
		get { return comboQualification.NullText;}
		set {
        		// Null is turned into an empty string before it reaches the list.
        		if (string.IsNullOrEmpty(value)){
        			value = string.Empty;
        		}
        		comboQualification.NullText = value; }
	}

        /// <summary>
		/// Ustawienia/Pobiera wartość "NullText" dla pola wybory kwalifikacji.
		/// </summary>
		public string NullTextQualification{
			get{ return this.comboQualification.NullText; }
			set{
        			// Behaves the same as NullText, and both write the same list property.
        			if (string.IsNullOrEmpty(value)){
        				value = string.Empty;
        			}
        			this.comboQualification.NullText=value; 
        		}
		}		

        /// <summary>
        /// Ustawienia/Pobiera opcje wyboru kwalifikacji
        /// </summary>
        public int QualificationSelector {
            set {
                // Checking a button here fires radioFromList's CheckedChanged when its state
                // changes, which updates whether the list is enabled.
                switch (value) {
                    case 0:
                        this.radioNoMatter.Checked = true;
                        break;
                    case 1:
                        this.radioNotEntered.Checked = true;
                        break;
                    case 2:
                        this.radioFromList.Checked = true;
                        break;
                    default:
                        // Only 0, 1 and 2 are accepted, and any other number throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            get {
                if (this.radioNoMatter.Checked) {
                    return 0;
                } else if (this.radioNotEntered.Checked) {
                    return 1;
                }
                // Returns 2 whenever neither of the first two buttons is checked.
                return 2;
            }
        }

        /// <summary>
        /// Ustawienie i pobieranie ID kwalifikacji
        /// </summary>
        public object QualificationID {
            set {
                // Null is ignored, so assigning null keeps the current selection.
                if (value != null) {
                    this.comboQualification.Value = value;
                }
            }
            get { return this.comboQualification.Value; }
        }
        #endregion Properties

        #region Methods
        private void radioFromList_CheckedChanged(object sender, EventArgs e) {
            // Runs on both checking and unchecking, so choosing another mode disables the list
            // again.
            this.comboQualification.Enabled = this.radioFromList.Checked;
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
        #endregion Methods

        #region Component Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QualificationControl));
            this.groupQualification = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioFromList = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioNotEntered = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioNoMatter = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboQualification = new Adf.UI.DropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.groupQualification)).BeginInit();
            this.groupQualification.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupQualification
            // 
            resources.ApplyResources(this.groupQualification, "groupQualification");
            this.groupQualification.Controls.Add(this.radioFromList);
            this.groupQualification.Controls.Add(this.radioNotEntered);
            this.groupQualification.Controls.Add(this.radioNoMatter);
            this.groupQualification.Controls.Add(this.comboQualification);
            this.groupQualification.Name = "groupQualification";
            // 
            // radioFromList
            // 
            resources.ApplyResources(this.radioFromList, "radioFromList");
            this.radioFromList.Name = "radioFromList";
            this.radioFromList.UseVisualStyleBackColor = true;
            this.radioFromList.CheckedChanged += new EventHandler(this.radioFromList_CheckedChanged);
            // 
            // radioNotEntered
            // 
            resources.ApplyResources(this.radioNotEntered, "radioNotEntered");
            this.radioNotEntered.Name = "radioNotEntered";
            this.radioNotEntered.UseVisualStyleBackColor = true;
            // 
            // radioNoMatter
            // 
            resources.ApplyResources(this.radioNoMatter, "radioNoMatter");
            this.radioNoMatter.Checked = true;
            this.radioNoMatter.Name = "radioNoMatter";
            this.radioNoMatter.TabStop = true;
            this.radioNoMatter.UseVisualStyleBackColor = true;
            // 
            // comboQualification
            // 
            resources.ApplyResources(this.comboQualification, "comboQualification");
            this.comboQualification.DisplayMember = "Name";
            this.comboQualification.ItemSource = "Qualification";
            this.comboQualification.Name = "comboQualification";
            this.comboQualification.SelectedIndex = -1;
            this.comboQualification.Sort = "Name";
            this.comboQualification.ValueMember = "ID";
            // 
            // QualificationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.groupQualification);
            this.Name = "QualificationControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupQualification)).EndInit();
            this.groupQualification.ResumeLayout(false);
            this.groupQualification.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
