/*
 * Lets the user pick frequently used projects for either the issue list or the calendar list,
 * using the two-list dialog base. OnLoad reads the chosen combo data source into the inherited
 * ProjectList, calls RefreshLists to fill both views, then widens the second column of each list
 * to fill the view; the resize handler repeats that sizing. OnOK sends the selected IDs as XML
 * through the data manager and resets the same data source. Only the exact value "issue" in
 * _projects picks the issue set; any other value picks the calendar set, including the null left
 * by the parameterless constructor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using System.ComponentModel;

namespace Garrotro.ProjectMate.UI {
    public class FrequentProjectSettingsDialog : ProjectSettingsDialogBase {
        private string _projects;
        private IContainer components;

        public FrequentProjectSettingsDialog() {
            InitializeComponent();

            // At 120 DPI the OK and Cancel buttons are shifted 2 and 1 pixels right and 5 down;
            // only this constructor does this.
            if (SystemParameters.DpiX == 120) {
                buttonOK.Location = new Point(buttonOK.Location.X + 2, buttonOK.Location.Y + 5);
                buttonCancel.Location = new Point(buttonCancel.Location.X + 1, buttonCancel.Location.Y + 5);
            }
        }

        public FrequentProjectSettingsDialog(string projects) {
            InitializeComponent();
            _projects = projects;
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Issue rows are limited to positive IDs; both branches sort by Code, so RefreshLists
            // shows each list in code order.
            if (_projects == "issue") {
                DataView source = App.ComboDataSources["IssueProjects"].GetDataView("[ID]>0", "[Code]");
                for (int i = 0; i < source.Count; i++) {
                    Project project = new Project(
                        (int)source[i]["ID"],
                        (string)source[i]["Code"],
                        (string)source[i]["Name"],
                        (bool)source[i]["Selected"]);

                    ProjectList.Add(project);
                }
            } else {
                DataView source = App.ComboDataSources["CalendarProjects"].GetDataView(string.Empty, "[Code]");
                for (int i = 0; i < source.Count; i++) {
                    Project project = new Project(
                        (int)source[i]["ID"],
                        (string)source[i]["Code"],
                        (string)source[i]["Name"],
                        (bool)source[i]["Selected"]);

                    ProjectList.Add(project);
                }
            }
            // Columns are sized after the lists are filled. The second column gets the view width
            // minus the first column and a margin of 35 pixels at 120 DPI or 30 otherwise, so a
            // 300-pixel view with an 80-pixel first column leaves 190.
            RefreshLists();
            if (listAvailable.Columns.Count > 1 && listSelected.Columns.Count > 1) {
                if (SystemParameters.DpiX == 120) {
                    listAvailable.Columns[1].Width = listAvailable.Width - listAvailable.Columns[0].Width - 35;
                    listSelected.Columns[1].Width = listSelected.Width - listSelected.Columns[0].Width - 35;
                } else {
                    listAvailable.Columns[1].Width = listAvailable.Width - listAvailable.Columns[0].Width - 30;
                    listSelected.Columns[1].Width = listSelected.Width - listSelected.Columns[0].Width - 30;
                }
            }
        }

        protected override void OnOK() {
            if (_projects == "issue") {
                // The XML from GetXmlData carries every selected ID, and the matching combo source
                // is reset only after the update call returns.
                App.DataManager.ExecuteNonQuery("pjm5IssueProjectUpdate", GetXmlData());
                App.ComboDataSources["IssueProjects"].Reset();
            } else {
                App.DataManager.ExecuteNonQuery("pjm5CalendarProjectUpdate", GetXmlData());
                App.ComboDataSources["CalendarProjects"].Reset();
            }
        }

        /// <summary>
        /// Repeats the OnLoad column sizing on every resize, so the second column keeps filling the
        /// width.
        /// </summary>
        private void FrequentProjectSettingsDialog_Resize(object sender, EventArgs e) {
            if (SystemParameters.DpiX != 120) {
                listAvailable.Columns[1].Width = listAvailable.Width - listAvailable.Columns[0].Width - 30;
                listSelected.Columns[1].Width = listSelected.Width - listSelected.Columns[0].Width - 30;
            }
            if (SystemParameters.DpiX == 120) {
                listAvailable.Columns[1].Width = listAvailable.Width - listAvailable.Columns[0].Width - 35;
                listSelected.Columns[1].Width = listSelected.Width - listSelected.Columns[0].Width - 35;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrequentProjectSettingsDialog));
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // FrequentProjectSettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "FrequentProjectSettingsDialog";
            this.Resize += new System.EventHandler(this.FrequentProjectSettingsDialog_Resize);
            this.ResumeLayout(false);

        }
    }
}
