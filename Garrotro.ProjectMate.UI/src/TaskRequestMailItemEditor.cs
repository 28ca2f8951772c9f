/*
 * Shows a task request mail item with its start and due times and lets the signed-in user accept
 * or decline the assignment. When the selected item changes, the request record is loaded by the
 * item's document reference id, and the record's state and the user's assignment row decide which
 * buttons are enabled. Accept and decline each run a named command with the request id, then close
 * the parent form, and any exception is passed to App.ShowError. TaskRequestAppointedItem is a
 * mail item type bound to this editor through an attribute.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	public partial class TaskRequestMailItemEditor : MailItemEditor
	{
        public TaskRequestMailItemEditor()
		{
			InitializeComponent();
		}

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            base.OnSelectedItemChanged(e);

            try
            {   
                // SelectedItem must be set here; any failure in this block goes to the catch,
                // leaving the buttons and text fields as they were.
                IDataItem req = App.DocumentManager.Documents["Pjm5.TaskRequest"]
                    .GetByID(SelectedItem.DocumentReference.Id);

                // A request that is not editable disables both accept and decline; the tentative
                // button is not touched.
                if (req.State != Garrotro.Adf.Data.RecordState.Editable)
                {
                    acceptToolStripButton.Enabled = false;
                    declineToolStripButton.Enabled = false;
                }
                else
                {
                    declineToolStripButton.Enabled = true;
                    // The user's employee id is built into the row filter, so employee 42 gives
                    // the filter "[EmployeeID]=42".
                    object empl = App.ComboDataSources.LookUp("Employee", "ID", 
                        "UserID=" + App.Session.User.ID);
                    DataView vd = new DataView(req.DataSet.Tables["TaskRequestAssignment"],
                        "[EmployeeID]=" + empl, string.Empty,
                        DataViewRowState.CurrentRows);

                    // Only the first matching row is checked: accept stays enabled only while that
                    // row is not yet Accepted, and with no row it is disabled.
                    if (vd.Count > 0)
                        acceptToolStripButton.Enabled = !(bool)vd[0]["Accepted"];
                    else acceptToolStripButton.Enabled = false;
                }

                this.textStart.Text = string.Format("{0:g}", ((IValueMap)req)["StartTime"]);
                // textDuration shows the DueTime value, formatted with the same "g" pattern as the
                // start time.
                this.textDuration.Text = string.Format("{0:g}", ((IValueMap)req)["DueTime"]);                
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }

        }

        /// <summary>
        /// The designer sets MergeAction.Insert with merge indexes 0 to 5 on these items, so a host
        /// can merge them into its own strip.
        /// </summary>
        public override ToolStrip ToolStrip
        {
            get { return toolStrip1; }
        }

        private void acceptToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                AcceptTaskRequest();
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        private void AcceptTaskRequest()
        {
            SendAcceptResponse();
            // The form closes only after the command succeeds; if it throws, the click handler
            // shows the error and the form stays open.
            ParentForm.Close();
        }

        private void declineToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                DeclineTaskRequest();
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        private void DeclineTaskRequest()
        {
            SendDeclineResponse();
            ParentForm.Close();

        }

        private void SendAcceptResponse()
        {
            SendResponse("pjm6TaskRequestAcceptAssignment");
        }

        private void SendDeclineResponse()
        {
            SendResponse("pjm6TaskRequestDeclineAssignment");
        }

        /// <summary>
        /// The connection and command are both disposed by their using blocks, even if
        /// ExecuteNonQuery throws.
        /// </summary>
        private void SendResponse(string proc)
        {
            using (AdfConnection sc = App.Session.CreateConnection())
            {
                sc.Open();
                using (AdfCommand cm = App.DataManager.GetCommand(proc))
                {
                    cm.Connection = sc;
                    cm.Parameters["@ID"].Value = SelectedItem.DocumentReference.Id;
                    cm.ExecuteNonQuery();
                }
                sc.Close();
            }
        }
    }

    /// <summary>
    /// This attribute ties the mail item type to TaskRequestMailItemEditor.
    /// </summary>
    [EditorAttribute(typeof(TaskRequestMailItemEditor))]
    class TaskRequestAppointedItem : MailItem
    {
        public TaskRequestAppointedItem(IDataRecord record) : base(record)
        {
            Initialize();
        }

        private void Initialize()
        {

        }

        public override string Prefix
        {
            get { return Properties.Resources.Appointed; }
        }
    }
}
