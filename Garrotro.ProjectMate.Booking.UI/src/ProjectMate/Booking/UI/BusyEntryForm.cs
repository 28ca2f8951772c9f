/*
 * A modal dialog books an employee's assignment on a task over a range of dates. The full
 * constructor stores the IDs, limits the activity types, then calls Initialize. Initialize loads
 * the task and its assignment, computes a proposed duration and fills the read-only employee,
 * project and task references and the editable fields. On OK, Save turns the current control
 * values into a BusyEntry XML fragment through GetXml and WriteXml and runs it with the data
 * manager's "pjm5BusyEntryUpdate" command. If saving fails, the dialog stays open.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using System.Xml;
using Garrotro.ProjectMate.Booking.Data;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Форма для указания дополнительных действий при загрузке сотрудника на задачу
	/// </summary>
	public class BusyEntryForm : Garrotro.Adf.UI.ModalDialog
	{
		/// <summary>
		/// taskID and assignmentID are written unchanged into the saved XML, while projectID is
		/// replaced in Initialize by the task's own project.
		/// </summary>
		private int projectID;
		private int taskID;
		private int assignmentID;
		private DateTime date;
		/// <summary>
		/// Proposed minutes, used only as the starting value of durationLogged; the saved duration
		/// is read back from that control.
		/// </summary>
		private int planned;
		private bool overtime;
		/// <summary>
		/// Both are loaded in Initialize and only feed the initial control values.
		/// </summary>
		private Garrotro.ProjectMate.Booking.Data.Task task;
		private Garrotro.ProjectMate.Booking.Data.TaskAssignment taskAssignment;
		private System.ComponentModel.IContainer components;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		protected System.Windows.Forms.Label labelName;
		protected Garrotro.Adf.UI.BasicControl.TextBoxEx textFileAs;
		protected Garrotro.Adf.UI.DropDownList comboType;
		protected System.Windows.Forms.Label labelType;
		protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkOvertime;
		protected System.Windows.Forms.Label labelDuration;
		protected Garrotro.Adf.UI.DurationControl durationLogged;
		private System.Windows.Forms.Label labelLabel;
		private Garrotro.Adf.UI.ColorComboBox comboLabel;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelStart;
		private Garrotro.Adf.UI.CalendarCombo calendarStartDate;
		private Garrotro.Adf.UI.DocumentReference listTask;
		private Garrotro.Adf.UI.DocumentReference listProject;
		private Garrotro.Adf.UI.DocumentReference listEmployee;
		private System.Windows.Forms.Label labelEnd;
		private Garrotro.Adf.UI.CalendarCombo calendarEndDate;
		protected Garrotro.Adf.UI.Separator separatorDataSection;
		protected Garrotro.Adf.UI.Separator separator1;

		/// <summary>
		/// These starting values, together with overtime, are read only in Initialize; nothing in
		/// this class assigns them afterwards.
		/// </summary>
		private object activityTypeID = DBNull.Value;
		private object color = DBNull.Value;
		private string subject = string.Empty;

		/// <summary>
		/// Only builds the controls: Initialize is not called, the IDs stay zero and the end date
		/// stays hidden.
		/// </summary>
		public BusyEntryForm() 
		{
			InitializeComponent();
		}
		/// <summary>
		/// Создать экзенмпляр класса
		/// </summary>
		/// <param name="projectID">Идентификатор проекта</param>
		/// <param name="taskID">Идентификатор задачи</param>
		/// <param name="assignmentID">Идентификатор сотрудника</param>
		/// <param name="date">Дата начала загрузки</param>
		public BusyEntryForm(int projectID, int taskID, int assignmentID, DateTime date) 
		{
			// Must run first, because the following lines set properties on the controls it
			// creates.
			InitializeComponent();
			// Switches the layout from a single date to a range by showing the end-date controls
			// that the designer hides.
			labelStart.Text = "С даты:";
			labelEnd.Visible = true;
			calendarEndDate.Visible = true;

			this.projectID = projectID;
			this.taskID = taskID;
			this.assignmentID = assignmentID;
			this.date = date;

			// Only activity types with State 1 that belong to this project are offered.
			comboType.RowFilter = string.Format("[State]=1 AND [ProjectID]={0}", this.projectID);

			// Runs last because it reads taskID and assignmentID, which are set just above.
			Initialize();
		}
		private void Initialize()
		{
			comboLabel.FillWithStandardValues();

			task = new Garrotro.ProjectMate.Booking.Data.Task(taskID);
			// The assignment is looked up in the task's collection by a new Assignment object
			// built from assignmentID.
			taskAssignment = task.Assignments[new Garrotro.ProjectMate.Booking.Data.Assignment(assignmentID)];

			// Overwrites the projectID passed to the constructor with the task's own project, so
			// the listProject field and the task shown always agree. The comboType row filter was
			// already built from the constructor value and is not rebuilt.
			projectID = task.Project.ID;

			// Фиксированные значения

			// Приблизительная длительность
			planned = (int)Convert.ToDecimal(decimal.Floor((60 *
				task.Calendar.WorkingHours *
				taskAssignment.Units)));

			// The employee field shows the assignment taken from the task, not the assignmentID
			// argument directly.
			listEmployee.Value = taskAssignment.Assignment.ID;
			// Uses the overwritten projectID, so it shows the task's project.
			listProject.Value = projectID;
			listTask.Value = taskID;

			// The proposed duration in minutes is whole calendar working hours times the
			// employee's units, with the fraction dropped. For example 8 hours at 0.75 units gives
			// 60 * 8 * 0.75 = 360.
			durationLogged.Value = planned;

			// Начальные данные
			calendarStartDate.Value = date;
			// The end date starts equal to the start date, so saving without changes books a
			// single day.
			calendarEndDate.Value = date;
			// The subject, label, activity type and overtime fields always start from their
			// defaults: empty text, DBNull and false.
			textFileAs.Text = subject;
			comboLabel.Value = color;
			comboType.Value = activityTypeID;
			checkOvertime.Checked = overtime;
		}

		private void Save()
		{
			// Exceptions are not caught here; they reach buttonOk_Click.
			Adf.App.DataManager.Execute("pjm5BusyEntryUpdate", GetXml());
		}

		/// <summary>
		/// buttonOk has DialogResult OK, but the dialog stays open when saving fails.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				Save();
			}
			catch (Exception ex)
			{
				// Critical exceptions are rethrown, and any other error is shown to the user.
				if (Adf.Common.IsCriticalException(ex))
					throw;
				Adf.App.ShowError(ex);
				// Clearing DialogResult cancels the close that buttonOk's DialogResult OK would
				// otherwise cause.
				this.DialogResult = DialogResult.None;
			}
		}

		#region Xml
		/// <summary>
		/// XmlTextWriter writes to the StringBuilder, which must be read only after the writer is
		/// closed so buffered output is flushed.
		/// </summary>
		private string GetXml()
		{
			StringBuilder sb = new StringBuilder();
			System.IO.StringWriter sw = new System.IO.StringWriter(sb);
			XmlTextWriter writer = new XmlTextWriter(sw);
			WriteXml(writer);
			writer.Close();
			sw.Close();
			return sb.ToString();
		}

		private void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("BusyEntry");
			// Both IDs come from the fields, not from the read-only reference controls.
			writer.WriteElementString("TaskID", XmlConvert.ToString(taskID));
			writer.WriteElementString("AssignmentID", XmlConvert.ToString(assignmentID));
			// Only the date part of the chosen start and end dates is written, serialized as local
			// time; the entry is booked on each day from the one to the other.
			writer.WriteElementString("Date",
				XmlConvert.ToString(calendarStartDate.Value.Date, XmlDateTimeSerializationMode.Local));
			writer.WriteElementString("EndDate",
				XmlConvert.ToString(calendarEndDate.Value.Date, XmlDateTimeSerializationMode.Local));
			// The duration saved is whatever the user left in durationLogged, which may differ
			// from planned.
			writer.WriteElementString("Planned",
				XmlConvert.ToString((int)durationLogged.Value));
			// Activity type, colour and subject are left out of the XML when not set, while
			// Overtime is always written.
			if (comboType.Value != DBNull.Value)
				writer.WriteElementString("ActivityTypeID",
					XmlConvert.ToString((int)comboType.Value));
			if (comboLabel.Value != DBNull.Value)
				writer.WriteElementString("Color",
					XmlConvert.ToString((int)comboLabel.Value));
			// A subject of blanks only counts as empty, and a saved subject is trimmed.
			if (!String.IsNullOrEmpty(textFileAs.Text.Trim()))
				writer.WriteElementString("Subject",
					textFileAs.Text.Trim());
			// XmlConvert writes the flag as "true" or "false".
			writer.WriteElementString("Overtime",
				XmlConvert.ToString(checkOvertime.Checked));
			// Closes the BusyEntry element opened at the top.
			writer.WriteEndElement();
		}
		#endregion Xml

		#region Component Designer generated code
		/// <summary>
		/// Disposes the designer's component container when called with disposing true, then lets
		/// the base dialog release its own resources.
		/// </summary>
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
		/// <summary>
		/// The designer's calendar values are overwritten in Initialize by the full constructor,
		/// but they remain in place when the parameterless constructor is used.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.labelName = new System.Windows.Forms.Label();
			this.textFileAs = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.comboType = new Garrotro.Adf.UI.DropDownList();
			this.labelType = new System.Windows.Forms.Label();
			this.checkOvertime = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.labelDuration = new System.Windows.Forms.Label();
			this.durationLogged = new Garrotro.Adf.UI.DurationControl();
			this.labelLabel = new System.Windows.Forms.Label();
			this.comboLabel = new Garrotro.Adf.UI.ColorComboBox();
			this.listTask = new Garrotro.Adf.UI.DocumentReference();
			this.listProject = new Garrotro.Adf.UI.DocumentReference();
			this.listEmployee = new Garrotro.Adf.UI.DocumentReference();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelStart = new System.Windows.Forms.Label();
			this.calendarStartDate = new Garrotro.Adf.UI.CalendarCombo();
			this.labelEnd = new System.Windows.Forms.Label();
			this.calendarEndDate = new Garrotro.Adf.UI.CalendarCombo();
			this.separatorDataSection = new Garrotro.Adf.UI.Separator();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonOk.Location = new System.Drawing.Point(284, 276);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(92, 24);
			this.buttonOk.TabIndex = 158;
			this.buttonOk.Text = "ОК";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCancel.Location = new System.Drawing.Point(388, 276);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(92, 24);
			this.buttonCancel.TabIndex = 159;
			this.buttonCancel.Text = "Отмена";
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.BackColor = System.Drawing.Color.Transparent;
			this.labelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelName.Location = new System.Drawing.Point(8, 248);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(35, 13);
			this.labelName.TabIndex = 160;
			this.labelName.Text = "Тема:";
			// 
			// textFileAs
			// 
			this.textFileAs.Location = new System.Drawing.Point(116, 244);
			this.textFileAs.Name = "textFileAs";
			this.textFileAs.Size = new System.Drawing.Size(364, 21);
			this.textFileAs.TabIndex = 161;
			// 
			// comboType
			// 
			this.comboType.DisplayMember = "Name";
			this.comboType.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.comboType.ItemSource = "ProjectActivityType";
			this.comboType.Location = new System.Drawing.Point(116, 216);
			this.comboType.Name = "comboType";
			this.comboType.NullText = "(Не указан)";
			this.comboType.ShowOpenButton = false;
			this.comboType.Size = new System.Drawing.Size(364, 21);
			this.comboType.Sort = "Name ASC";
			this.comboType.TabIndex = 163;
			this.comboType.ValueMember = "ID";
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.BackColor = System.Drawing.Color.Transparent;
			this.labelType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelType.Location = new System.Drawing.Point(8, 220);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(105, 13);
			this.labelType.TabIndex = 162;
			this.labelType.Text = "Вид деятельности:";
			// 
			// checkOvertime
			// 
			this.checkOvertime.AutoSize = true;
			this.checkOvertime.BackColor = System.Drawing.Color.Transparent;
			this.checkOvertime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.checkOvertime.Location = new System.Drawing.Point(320, 140);
			this.checkOvertime.Name = "checkOvertime";
			this.checkOvertime.Size = new System.Drawing.Size(138, 17);
			this.checkOvertime.TabIndex = 165;
			this.checkOvertime.Text = "Сверхурочная работа";
			this.checkOvertime.UseVisualStyleBackColor = false;
			// 
			// labelDuration
			// 
			this.labelDuration.AutoSize = true;
			this.labelDuration.BackColor = System.Drawing.Color.Transparent;
			this.labelDuration.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelDuration.Location = new System.Drawing.Point(8, 144);
			this.labelDuration.Name = "labelDuration";
			this.labelDuration.Size = new System.Drawing.Size(84, 13);
			this.labelDuration.TabIndex = 164;
			this.labelDuration.Text = "Длительность:";
			// 
			// durationLogged
			// 
			this.durationLogged.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.durationLogged.Location = new System.Drawing.Point(116, 140);
			this.durationLogged.Name = "durationLogged";
			this.durationLogged.Size = new System.Drawing.Size(188, 21);
			this.durationLogged.TabIndex = 166;
			// 
			// labelLabel
			// 
			this.labelLabel.AutoSize = true;
			this.labelLabel.BackColor = System.Drawing.Color.Transparent;
			this.labelLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelLabel.Location = new System.Drawing.Point(8, 192);
			this.labelLabel.Name = "labelLabel";
			this.labelLabel.Size = new System.Drawing.Size(43, 13);
			this.labelLabel.TabIndex = 167;
			this.labelLabel.Text = "Метка:";
			// 
			// comboLabel
			// 
			this.comboLabel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.comboLabel.Location = new System.Drawing.Point(116, 188);
			this.comboLabel.MaxDropDownItems = 11;
			this.comboLabel.Name = "comboLabel";
			this.comboLabel.Size = new System.Drawing.Size(188, 22);
			this.comboLabel.TabIndex = 168;
			// 
			// listTask
			// 
			this.listTask.AutoCompleteList = "Task";
			this.listTask.AutoSize = true;
			this.listTask.BackColor = System.Drawing.Color.WhiteSmoke;
			this.listTask.DocumentClass = "Pjm5.Task";
			this.listTask.Location = new System.Drawing.Point(116, 64);
			this.listTask.Multiline = false;
			this.listTask.Name = "listTask";
			this.listTask.ReadOnly = true;
			this.listTask.Size = new System.Drawing.Size(364, 21);
			this.listTask.TabIndex = 174;
			// 
			// listProject
			// 
			this.listProject.AutoCompleteList = "Project";
			this.listProject.AutoSize = true;
			this.listProject.BackColor = System.Drawing.Color.WhiteSmoke;
			this.listProject.DocumentClass = "Pjm5.Project";
			this.listProject.Location = new System.Drawing.Point(116, 36);
			this.listProject.Multiline = false;
			this.listProject.Name = "listProject";
			this.listProject.ReadOnly = true;
			this.listProject.Size = new System.Drawing.Size(364, 21);
			this.listProject.TabIndex = 172;
			// 
			// listEmployee
			// 
			this.listEmployee.AutoCompleteList = "Assignment";
			this.listEmployee.AutoSize = true;
			this.listEmployee.BackColor = System.Drawing.Color.WhiteSmoke;
			this.listEmployee.DocumentClass = "Pjm5.Assignment";
			this.listEmployee.Location = new System.Drawing.Point(116, 8);
			this.listEmployee.Multiline = false;
			this.listEmployee.Name = "listEmployee";
			this.listEmployee.ReadOnly = true;
			this.listEmployee.Size = new System.Drawing.Size(364, 21);
			this.listEmployee.TabIndex = 170;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 13);
			this.label1.TabIndex = 175;
			this.label1.Text = "Сотрудник:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 13);
			this.label2.TabIndex = 176;
			this.label2.Text = "Проект:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 13);
			this.label3.TabIndex = 177;
			this.label3.Text = "Задача:";
			// 
			// labelStart
			// 
			this.labelStart.AutoSize = true;
			this.labelStart.BackColor = System.Drawing.Color.Transparent;
			this.labelStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStart.Location = new System.Drawing.Point(8, 116);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(37, 13);
			this.labelStart.TabIndex = 178;
			this.labelStart.Text = "Дата:";
			// 
			// calendarStartDate
			// 
			this.calendarStartDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStartDate.DropDownCalendar.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarStartDate.DropDownCalendar.HeaderFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarStartDate.DropDownCalendar.Name = "";
			this.calendarStartDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			this.calendarStartDate.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarStartDate.Location = new System.Drawing.Point(116, 112);
			this.calendarStartDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarStartDate.Name = "calendarStartDate";
			this.calendarStartDate.Nullable = true;
			this.calendarStartDate.NullButtonText = "Нет";
			this.calendarStartDate.Size = new System.Drawing.Size(104, 21);
			this.calendarStartDate.TabIndex = 179;
			this.calendarStartDate.TodayButtonText = "Сегодня";
			this.calendarStartDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
			// 
			// labelEnd
			// 
			this.labelEnd.AutoSize = true;
			this.labelEnd.BackColor = System.Drawing.Color.Transparent;
			this.labelEnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelEnd.Location = new System.Drawing.Point(260, 116);
			this.labelEnd.Name = "labelEnd";
			this.labelEnd.Size = new System.Drawing.Size(52, 13);
			this.labelEnd.TabIndex = 180;
			this.labelEnd.Text = "По дату:";
			this.labelEnd.Visible = false;
			// 
			// calendarEndDate
			// 
			this.calendarEndDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarEndDate.DropDownCalendar.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarEndDate.DropDownCalendar.HeaderFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarEndDate.DropDownCalendar.Name = "";
			this.calendarEndDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			this.calendarEndDate.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarEndDate.Location = new System.Drawing.Point(320, 112);
			this.calendarEndDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarEndDate.Name = "calendarEndDate";
			this.calendarEndDate.Nullable = true;
			this.calendarEndDate.NullButtonText = "Нет";
			this.calendarEndDate.Size = new System.Drawing.Size(104, 21);
			this.calendarEndDate.TabIndex = 181;
			this.calendarEndDate.TodayButtonText = "Сегодня";
			this.calendarEndDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
			this.calendarEndDate.Visible = false;
			// 
			// separatorDataSection
			// 
			this.separatorDataSection.Location = new System.Drawing.Point(8, 92);
			this.separatorDataSection.Name = "separatorDataSection";
			this.separatorDataSection.Size = new System.Drawing.Size(472, 14);
			this.separatorDataSection.TabIndex = 182;
			this.separatorDataSection.Text = "Дата и длительность";
			// 
			// separator1
			// 
			this.separator1.Location = new System.Drawing.Point(8, 168);
			this.separator1.Name = "separator1";
			this.separator1.Size = new System.Drawing.Size(472, 14);
			this.separator1.TabIndex = 183;
			this.separator1.Text = "Дополнительные параметры";
			// 
			// BusyEntryForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(485, 305);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.separatorDataSection);
			this.Controls.Add(this.labelEnd);
			this.Controls.Add(this.calendarEndDate);
			this.Controls.Add(this.labelStart);
			this.Controls.Add(this.calendarStartDate);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listTask);
			this.Controls.Add(this.listProject);
			this.Controls.Add(this.listEmployee);
			this.Controls.Add(this.labelLabel);
			this.Controls.Add(this.comboLabel);
			this.Controls.Add(this.durationLogged);
			this.Controls.Add(this.checkOvertime);
			this.Controls.Add(this.labelDuration);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textFileAs);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Name = "BusyEntryForm";
			this.Text = "Загрузка сотрудника";
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Component Designer generated code
	}
}
