/*
 * Contact selector dialog that loads its list through a named data command. RefreshContacts runs
 * the command with an @Own flag taken from Subset, fills a DataTable over a new session
 * connection, maps the image column's values, and binds the grid through GetDataView. The
 * parameterless constructor keeps the default command name; the other one replaces it.
 */
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using Janus.Windows.GridEX;



using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;

using Garrotro.ProjectMate.Data;
namespace Garrotro.ProjectMate.UI
{
    public class ProjectManagerSelectorDialog : ContactSelectorDialog
    {
        private System.ComponentModel.IContainer components;

        private string _commandName = "pjm5EmployeeProjectManagerBrowse";

        public ProjectManagerSelectorDialog(string commandName)
        {
            _commandName = commandName;
        }

        public ProjectManagerSelectorDialog()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void RefreshContacts()
        {
            using (AdfCommand cmd = App.DataManager.GetCommand(_commandName))
            {
                // True only when Subset equals ContactSubset.Own; any other subset passes false.
                cmd.Parameters["@Own"].Value = Subset == ContactSubset.Own;

                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    // The adapter fills through this command, so the connection must be set before
                    // Fill runs.
                    cmd.Connection = conn;

                    using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);

                        GridEXColumn imageColumn = gridEX1.RootTable.Columns["ImageIndex"];
                        // ImageIndex value 1 shows image 2 and value 2 shows image 1, with empty
                        // display text for both.
                        imageColumn.ValueList.Add(new GridEXValueListItem(1, string.Empty, 2));
                        imageColumn.ValueList.Add(new GridEXValueListItem(2, string.Empty, 1));

                        // GetDataView wraps the filled table before it becomes the grid's data
                        // source.
                        gridEX1.DataSource = GetDataView(dt);
                    }
                }
            }
        }
    }
}
