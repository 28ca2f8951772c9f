/*
 * A read-only summary form for one task request, where the user adds comments and sends a response
 * of the response type the form was given. The two-argument constructor stores the request and
 * type, then Initialize fills every display field from the request's columns and lookup sources.
 * The Send button, or Ctrl+Enter, copies the comment text into _comments, calls SendResponse and
 * closes the form. SendResponse and SendNoResponse both pass the request's SendResponse call the
 * stored type and then raise a Changed notification for the request.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Janus.Windows.GridEX;
	using Garrotro.Adf;
	using Garrotro.Adf.UI;
	using Garrotro.Adf.Data;

	public class TaskRequestChangeResponse : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private Garrotro.ProjectMate.Data.TaskRequest _taskRequest;
		private Garrotro.ProjectMate.Data.TaskRequestResponseType _responseType;
		private string _caption;
		private string _comments;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton buttonSend;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textComments;
		private System.Windows.Forms.Label label3;
		protected Garrotro.Adf.UI.Separator separatorDataSection;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textSubject;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelTo;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textTo;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textStartTime;
		private System.Windows.Forms.Label labelDue;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textDueDate;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textPriority;
		private System.Windows.Forms.Label label5;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textComplete;
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		private RowDefinition rowDefinition6;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private RowDefinition rowDefinition7;
		private RowDefinition rowDefinition8;

		/// <summary>
		/// Skips Initialize, so no request or response type is stored and the fields keep their
		/// designer values.
		/// </summary>
		public TaskRequestChangeResponse()
		{
			this.InitializeComponent();

			this.toolStrip1.Renderer = new Garrotro.Adf.UI.ToolStripRenderer();
		}

		public TaskRequestChangeResponse(Garrotro.ProjectMate.Data.TaskRequest taskRequest, Garrotro.ProjectMate.Data.TaskRequestResponseType responseType)
		{
			this.InitializeComponent();
			this.toolStrip1.Renderer = new Garrotro.Adf.UI.ToolStripRenderer();

			_taskRequest = taskRequest;
			_responseType = responseType;
			
			Initialize();
		}

		private void Initialize()
		{
			// The response prefix is the resource string named after the enum value, so a Decline
			// response with FileAs "Budget" shows "<text of resource Decline>: Budget".
			this.textSubject.Text = string.Format("{0}: {1}", Garrotro.ProjectMate.UI.Properties.Resources.ResourceManager.GetString(_responseType.ToString()),
				_taskRequest["FileAs"]);

			// The DBNull check must come before the cast, since casting DBNull.Value to DateTime
			// throws; "{0:f}" gives the long date with short time in the current culture.
			if(_taskRequest["StartTime"] != System.DBNull.Value)
			{
				DateTime date = (DateTime)_taskRequest["StartTime"];
				this.textStartTime.Text = string.Format("{0:f}", date); 
			}
			else
			{
				this.textStartTime.Text = ""; 
			}

			if(_taskRequest["DueTime"] != System.DBNull.Value)
			{
				DateTime date = (DateTime)_taskRequest["DueTime"];
				this.textDueDate.Text = string.Format("{0:f}", date); 
			}
			else
			{
				this.textDueDate.Text = ""; 
			}

			this.textComplete.Text = _taskRequest["PercentComplete"].ToString();

			// Builds a filter such as "[ID]=3" for PriorityID 3 and shows the matching Name from
			// the "Priority" source.
			string filter = string.Format("[ID]={0}", _taskRequest["PriorityID"]);
			this.textPriority.Text = Garrotro.Adf.App.ComboDataSources.LookUp("Priority", "Name", filter).ToString();

			// The To field shows the employee whose UserID matches the request's CreatedBy.
			filter = string.Format("[UserID]={0}", _taskRequest["CreatedBy"]);
			this.textTo.Text = Garrotro.Adf.App.ComboDataSources.LookUp("Employee", "Name", filter).ToString();

			// Keeps the designer caption so the title reads "subject - caption".
			this._caption = this.Text;
			this.Text = string.Format("{0} - {1}", this.textSubject.Text, _caption);

			// Any response type other than these three leaves labelStatus with its designer text.
			switch(_responseType)
			{
				case Garrotro.ProjectMate.Data.TaskRequestResponseType.Accept:
					this.labelStatus.Text = Garrotro.ProjectMate.UI.Properties.Resources.Accept_Response;
					break;

				case Garrotro.ProjectMate.Data.TaskRequestResponseType.Decline:
					this.labelStatus.Text = Garrotro.ProjectMate.UI.Properties.Resources.Decline_Response;
					break;

				case Garrotro.ProjectMate.Data.TaskRequestResponseType.Tentative:
					this.labelStatus.Text = Garrotro.ProjectMate.UI.Properties.Resources.Tentative_Response;
					break;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// After Initialize the subject holds at least ": ", so focus goes to the comments box.
			if(this.textSubject.Text.Length > 0)
			{
				// focus on the coment field
				this.ActiveControl = textComments;
			}

			base.OnLoad (e);
		}

		// On 'Ctrl+Enter' perform send
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true marks the key as handled, so the focused control never receives this
			// Ctrl+Enter.
			if(keyData == (Keys.Control | Keys.Enter))
			{
				buttonSend.PerformClick();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		#region << Event Handlers >>

		#region << Toolbar Button Press Handlers >>

		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Must run before SendResponse, which reads _comments.
				this._comments = this.textComments.Text;

				this.SendResponse();

				// Reached only if sending succeeded; on an exception the form stays open with the
				// typed comments.
				this.Close();
			}
			catch(Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

		#endregion

		#endregion

		public void SendResponse()
		{
			this._taskRequest.SendResponse(_responseType, _taskRequest["FileAs"].ToString(), _comments);

			Garrotro.Adf.App.OnDocumentOperationCompleted(null, this._taskRequest, Operation.Changed);
		}

		/// <summary>
		/// Sends the same response type with null for both the subject text and the comments,
		/// ignoring anything typed.
		/// </summary>
		public void SendNoResponse()
		{
			this._taskRequest.SendResponse(_responseType, null, null);
			Garrotro.Adf.App.OnDocumentOperationCompleted(null, this._taskRequest, Operation.Changed);
		}

		#region << Windows Form Designer generated code >>

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestChangeResponse));
			this.textComplete = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label5 = new System.Windows.Forms.Label();
			this.textPriority = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.textDueDate = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelDue = new System.Windows.Forms.Label();
			this.textStartTime = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.textTo = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelTo = new System.Windows.Forms.Label();
			this.textComments = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label3 = new System.Windows.Forms.Label();
			this.separatorDataSection = new Garrotro.Adf.UI.Separator();
			this.textSubject = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.buttonSend = new System.Windows.Forms.ToolStripButton();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).BeginInit();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// textComplete
			// 
			this.gridLayoutManager1.SetAlignment(this.textComplete, System.Drawing.ContentAlignment.MiddleLeft);
			this.textComplete.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gridLayoutManager1.SetColumnKey(this.textComplete, "columnDefinition4");
			resources.ApplyResources(this.textComplete, "textComplete");
			this.textComplete.Name = "textComplete";
			this.textComplete.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textComplete, "rowDefinition7");
			// 
			// label5
			// 
			this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition3");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition7");
			// 
			// textPriority
			// 
			this.textPriority.AcceptsReturn = true;
			this.gridLayoutManager1.SetAlignment(this.textPriority, System.Drawing.ContentAlignment.MiddleLeft);
			this.textPriority.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gridLayoutManager1.SetColumnKey(this.textPriority, "columnDefinition4");
			resources.ApplyResources(this.textPriority, "textPriority");
			this.textPriority.Name = "textPriority";
			this.textPriority.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textPriority, "rowDefinition6");
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition3");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition6");
			// 
			// textDueDate
			// 
			this.gridLayoutManager1.SetAlignment(this.textDueDate, System.Drawing.ContentAlignment.MiddleLeft);
			this.textDueDate.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gridLayoutManager1.SetColumnKey(this.textDueDate, "columnDefinition2");
			resources.ApplyResources(this.textDueDate, "textDueDate");
			this.textDueDate.Name = "textDueDate";
			this.textDueDate.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textDueDate, "rowDefinition7");
			// 
			// labelDue
			// 
			this.gridLayoutManager1.SetAlignment(this.labelDue, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelDue, "labelDue");
			this.gridLayoutManager1.SetColumnKey(this.labelDue, "columnDefinition1");
			this.labelDue.Name = "labelDue";
			this.gridLayoutManager1.SetRowKey(this.labelDue, "rowDefinition7");
			// 
			// textStartTime
			// 
			this.gridLayoutManager1.SetAlignment(this.textStartTime, System.Drawing.ContentAlignment.MiddleLeft);
			this.textStartTime.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gridLayoutManager1.SetColumnKey(this.textStartTime, "columnDefinition2");
			resources.ApplyResources(this.textStartTime, "textStartTime");
			this.textStartTime.Name = "textStartTime";
			this.textStartTime.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textStartTime, "rowDefinition6");
			// 
			// textTo
			// 
			this.gridLayoutManager1.SetColumnKey(this.textTo, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textTo, 3);
			resources.ApplyResources(this.textTo, "textTo");
			this.textTo.Name = "textTo";
			this.textTo.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textTo, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.textTo, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelTo
			// 
			this.gridLayoutManager1.SetAlignment(this.labelTo, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelTo, "labelTo");
			this.gridLayoutManager1.SetColumnKey(this.labelTo, "columnDefinition1");
			this.labelTo.Name = "labelTo";
			this.gridLayoutManager1.SetRowKey(this.labelTo, "rowDefinition3");
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 4);
			resources.ApplyResources(this.textComments, "textComments");
			this.textComments.Name = "textComments";
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
			// 
			// label3
			// 
			this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label3, "label3");
			this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
			this.label3.Name = "label3";
			this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition6");
			// 
			// separatorDataSection
			// 
			this.gridLayoutManager1.SetColumnKey(this.separatorDataSection, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorDataSection, 4);
			resources.ApplyResources(this.separatorDataSection, "separatorDataSection");
			this.separatorDataSection.Name = "separatorDataSection";
			this.gridLayoutManager1.SetRowKey(this.separatorDataSection, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.separatorDataSection, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// textSubject
			// 
			this.gridLayoutManager1.SetColumnKey(this.textSubject, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textSubject, 3);
			resources.ApplyResources(this.textSubject, "textSubject");
			this.textSubject.Name = "textSubject";
			this.textSubject.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.textSubject, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.textSubject, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition4");
			// 
			// labelStatus
			// 
			this.gridLayoutManager1.SetAlignment(this.labelStatus, System.Drawing.ContentAlignment.MiddleLeft);
			this.labelStatus.BackColor = System.Drawing.SystemColors.ControlDark;
			this.gridLayoutManager1.SetColumnKey(this.labelStatus, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.labelStatus, 4);
			resources.ApplyResources(this.labelStatus, "labelStatus");
			this.labelStatus.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelStatus.Name = "labelStatus";
			this.gridLayoutManager1.SetRowKey(this.labelStatus, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.labelStatus, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// toolStrip1
			// 
			this.gridLayoutManager1.SetAlignment(this.toolStrip1, System.Drawing.ContentAlignment.MiddleLeft);
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSend});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			this.gridLayoutManager1.SetStretch(this.toolStrip1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonSend
			// 
			resources.ApplyResources(this.buttonSend, "buttonSend");
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.Margin = new Garrotro.Adf.UI.Thickness(4);
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(70, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(250, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(85, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Height = new Garrotro.Adf.UI.GridLength(28, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// rowDefinition4
			// 
			this.rowDefinition4.Key = "rowDefinition4";
			// 
			// rowDefinition5
			// 
			this.rowDefinition5.Key = "rowDefinition5";
			// 
			// rowDefinition6
			// 
			this.rowDefinition6.Height = new Garrotro.Adf.UI.GridLength(25, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.rowDefinition6.Key = "rowDefinition6";
			// 
			// rowDefinition7
			// 
			this.rowDefinition7.Height = new Garrotro.Adf.UI.GridLength(25, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.rowDefinition7.Key = "rowDefinition7";
			// 
			// rowDefinition8
			// 
			this.rowDefinition8.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition8.Key = "rowDefinition8";
			// 
			// TaskRequestChangeResponse
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.textComplete);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textPriority);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textDueDate);
			this.Controls.Add(this.labelDue);
			this.Controls.Add(this.textStartTime);
			this.Controls.Add(this.textTo);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.textComments);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.separatorDataSection);
			this.Controls.Add(this.textSubject);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.toolStrip1);
			this.Name = "TaskRequestChangeResponse";
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
