/*
 * Wizard page that builds the participant list for a project created from a template. On
 * activation it loads the template's assignments through a stored procedure into a DataTable keyed
 * by AssignmentID and, on the first visit only, turns them into ProjectParticipant objects that an
 * unbound grid then shows. The user can add employees through a selector dialog, delete rows, or
 * map a template row to an employee through a column button in the grid. Each of these edits
 * recomputes continueState, which ValidatePage uses to hold the wizard on this page until every
 * row has an employee or a mapping. Apply then hands the list to the wizard's shared Data object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garrotro.Adf;
using static Garrotro.Adf.Common;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	public partial class ParticipantsList : InteriorWizardPage
	{
		/// <summary>
		/// Fixed identifier of this page: it prefixes the two settings keys that remember the
		/// "don't show again" choice and is passed to GetAndCheckAssignments.
		/// </summary>
		private static readonly Guid _guid = new Guid("F9197E01-05C8-42F4-A0B4-3D6E23AE8146");
		/// <summary>
		/// Master list that outlives activations, so edits survive leaving and returning to the
		/// page. Deleted template rows stay in it, flagged ToDelete; deleted wizard-added rows are
		/// removed outright.
		/// </summary>
		private List<ProjectParticipant> participants = new List<ProjectParticipant>();
		/// <summary>
		/// Recreated on every activation; its primary key on AssignmentID is what lets the delete
		/// handler call Rows.Contains and Rows.Find.
		/// </summary>
		private DataTable assignmentsFromTemplateTable;
		/// <summary>
		/// True when every participant has an employee, a mapping or the ToDelete flag; read by
		/// ValidatePage.
		/// </summary>
		private bool continueState;

		public ParticipantsList()
		{
			InitializeComponent();

			// The status column carries only the icons set by UpdateRowStateColor, so they are
			// centred in the cell.
			gridEx1.RootTable.Columns["ColumnStatusImage"].CellStyle.ImageHorizontalAlignment =
				ImageHorizontalAlignment.Center;
		}

		public Data Data
		{
			// Shared wizard state: TemplateID is read from it for queries, and ProjectParticipants
			// is written to it in Apply.
			get { return (Data)Wizard.StateData; }
		}

		public List<ProjectParticipant> Participants
		{
			get { return participants; }
		}

		protected override void OnActivate(ActionEventArgs e)
		{
			try
			{
				// A fresh table each time, so the query result replaces whatever the previous
				// activation loaded.
				assignmentsFromTemplateTable = new DataTable();

				FillAssignmentsFromTemplateTable();
				// Participants are built from the template only while the list is empty, so
				// returning to the page keeps deletions, additions and mappings.
				if (participants.Count == 0)
				{
					FillParticipants();
				}

				RefreshLists();
				UpdateContinueState();
			}

			catch (Exception ex)
			{
				// Errors are shown rather than rethrown, and base.OnActivate still runs after
				// them.
				App.ShowError(ex);
			}

			base.OnActivate(e);
		}

		private void FillParticipants()
		{
			// AssignmentID is read as a non-nullable int, while employee and qualification may be
			// null. Distinct on the anonymous type compares all five fields by value, so repeated
			// identical result rows become one participant.
			var assignments = (from dataRow in assignmentsFromTemplateTable.AsEnumerable()
								   let assignment = dataRow.Field<int>("AssignmentID")
								   let employee = dataRow.Field<int?>("EmployeeID")
								   let qual = dataRow.Field<int?>("QualificationID")
								   let fileas = dataRow.Field<string>("FileAs")
								   let qualName = dataRow.Field<string>("QualificationName")
								   select new { AssignmentID = assignment, EmployeeID = employee, QualificationID = qual, FileAs = fileas, QualificationName = qualName }).Distinct().ToList();

			foreach (var assignment in assignments)
			{
				participants.Add(new ProjectParticipant
									 {
										 AssignmentID = assignment.AssignmentID,
										 AssignmentFileAs = assignment.FileAs,
										 EmployeeID = assignment.EmployeeID,
										 QualificationID = assignment.QualificationID,
										 QualificationName = assignment.QualificationName
									 });
			}
		}

		private void FillAssignmentsFromTemplateTable()
		{
			try
			{
				assignmentsFromTemplateTable.Clear();
				using (AdfCommand cmd = App.DataManager.GetCommand("pjm7ProjectCreateByTemplateGetParticipantsList"))
				{
					using (AdfConnection cnn = App.Session.CreateConnection())
					{
						cnn.Open();
						cmd.Connection = cnn;

						cmd.Parameters["@StateSelector"].Value = 0;
						// The template's ID is passed as the project whose participants are
						// queried.
						cmd.Parameters["@ProjectID"].Value = Data.TemplateID;

						using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
						{
							adapter.Fill(assignmentsFromTemplateTable);
						}
					}
				}

                // The key is set after Fill; if anything above throws, the message is shown and
                // the table may stay empty, so FillParticipants adds nothing.
                assignmentsFromTemplateTable.PrimaryKey = new DataColumn[] { assignmentsFromTemplateTable.Columns["AssignmentID"] };
			}
			catch (Exception ex) { App.ShowError(ex.Message); }
		}

		/// <summary>
		/// Rebuilds the grid from the list, skipping ToDelete entries. Values go in column order:
		/// assignment, employee, qualification, an empty fourth slot, name, qualification name,
		/// mapping.
		/// </summary>
		protected void RefreshLists()
		{
			gridEx1.ClearItems();
			foreach (ProjectParticipant participant in participants)
			{
				if (!participant.ToDelete)
				{
					gridEx1.AddItem(participant.AssignmentID, participant.EmployeeID,
						participant.QualificationID, null,
						participant.AssignmentFileAs, participant.QualificationName, participant.MappedProjectParticipantID);
				}
			}

			gridEx1.Refresh();
		}

		void buttonDeleteSelected_Click(object sender, EventArgs e)
		{
			try
			{
				// Grid deletion is switched on only for this handler and switched off again at the
				// end, so gridEx1.Delete can remove the current row.
				gridEx1.AllowDelete = InheritableBoolean.True;
				// Uses the first selected item. With no selection the indexer throws and the catch
				// shows the error, which is why UpdateDeleteState disables the button then.
				GridEXRow row = gridEx1.GetRows()[gridEx1.SelectedItems[0].Position];

				ProjectParticipant participant;
				// A row with an AssignmentID came from the template: its participant is only
				// flagged ToDelete, so Apply still passes it on, and its source row leaves the
				// table.
				if (row.Cells["ColumnAssignmentID"].Value != null)
				{
					int assignmentId = Convert.ToInt32(row.Cells["ColumnAssignmentID"].Value);

					participant = participants.Where(participant1 => participant1.AssignmentID == assignmentId).
						FirstOrDefault();
					if (participant != null)
					{
						participant.ToDelete = true;
						gridEx1.Delete();
						gridEx1.Refresh();
					}

					if (assignmentsFromTemplateTable.Rows.Contains(assignmentId))
					{
						DataRow dr = assignmentsFromTemplateTable.Rows.Find(assignmentId);
						assignmentsFromTemplateTable.Rows.Remove(dr);
					}
				}
				else
				{
					// A row without an AssignmentID was added in the wizard, so it is found by
					// EmployeeID and dropped from the list.
					int employeeId = Convert.ToInt32(row.Cells["ColumnEmployeeID"].Value);
					participant = participants.Where(participant1 => participant1.EmployeeID == employeeId).
						FirstOrDefault();

					if (participant != null)
					{
						participants.Remove(participant);
						gridEx1.Delete();
						gridEx1.Refresh();
					}
				}
				gridEx1.AllowDelete = InheritableBoolean.False;
				gridEx1.Focus();
				UpdateDeleteState();
				UpdateContinueState();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void UpdateParticipantMapping()
		{
			// Commits the pending grid edit so the map cell just written by the column-button
			// handler can be read back.
			gridEx1.UpdateData();
			// Convert.ToInt32 turns a null cell into 0, which matches no participant, so a row
			// with no employee is found by its assignment alone.
			int currentAssignmentID = Convert.ToInt32(gridEx1.CurrentRow.Cells["ColumnAssignmentID"].Value);
			int currentEmployeeID = Convert.ToInt32(gridEx1.CurrentRow.Cells["ColumnEmployeeID"].Value);
			string employeeNewFileAs = GetEmployeeFileAsByID(gridEx1.CurrentRow.Cells["ColumnMapID"].Value);

			// The name cell changes only when a name was found, but the participant below takes
			// the looked-up value even when it is null.
			if (!string.IsNullOrEmpty(employeeNewFileAs))
			{
				gridEx1.CurrentRow.Cells["ColumnAssignmentFileAs"].Value = employeeNewFileAs;
			}

			// Takes the first participant that matches either ID. Example: template row
			// AssignmentID 12 with no employee, mapped to employee 40, gets
			// MappedProjectParticipantID 40 and that employee's name, so UpdateContinueState
			// counts it as filled.
			ProjectParticipant participant = participants.Where(
				participant1 => participant1.AssignmentID == currentAssignmentID || participant1.EmployeeID == currentEmployeeID).
				FirstOrDefault();
			if (participant != null)
			{
				participant.MappedProjectParticipantID = (int?) (gridEx1.CurrentRow.Cells["ColumnMapID"].Value);
				participant.AssignmentFileAs = employeeNewFileAs;
			}
			
			UpdateContinueState();
		}

		private void UpdateDeleteState()
		{
			buttonDeleteSelected.Enabled = gridEx1.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Returns null for a null or DBNull id, or when adfEmployeeGet returns no rows; otherwise
		/// returns FileAs from the first row.
		/// </summary>
		private string GetEmployeeFileAsByID(object id)
		{
			if (id == null || id == DBNull.Value) return null;
			DataSet ds = App.DataManager.ExecuteDataSet("adfEmployeeGet", id);

			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				return ds.Tables[0].Rows[0].Field<string>("FileAs");
			}
			return null;
		}

		private void GetEmployeeQualificationByID(object employeeID, out int? qualificationID, out string qualificationName)
		{
			// Both outputs start as null, so every early exit and every failed lookup leaves them
			// null.
			qualificationID = null;
			qualificationName = null;

			if (employeeID == null || employeeID == DBNull.Value) return;

			using (AdfConnection cnn = App.Session.CreateConnection())
			{
				cnn.Open();

				DataSet ds = App.DataManager.ExecuteDataSet("adfEmployeeGet", employeeID);
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					DataTable table = new DataTable();
					object id = ds.Tables[0].Rows[0].Field<object>("QualificationID");
					// Unboxes the employee's qualification; the name lookup that follows runs only
					// when a qualification exists.
					qualificationID = (id != DBNull.Value) ? (int?)id : null;

					if (id != null && id != DBNull.Value)
					{
						using (AdfCommand cmd = App.DataManager.GetCommand("pjm5QualificationGet"))
						{
							cmd.Connection= cnn;
							cmd.Parameters["@ID"].Value = id;
							using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
							{
								adapter.Fill(table);
							}
						}

						// The name is taken only when pjm5QualificationGet returns exactly one
						// row; a DBNull FileAs becomes null.
						if (table.Rows.Count == 1)
						{
							object name = table.Rows[0].Field<object>("FileAs");
							qualificationName = (name == DBNull.Value) ? null : (string)name;
						}
					}
				}
			}
		}

		void buttonAddParticipant_Click(object sender, EventArgs e)
		{
			try
			{
				// Defaults apply when a setting is missing or not a bool: show the duplicate
				// prompt, and stop on duplicates.
				bool showOption = true;
				bool option = false;
				String showOptionKey = _guid.ToString() + "_flagAssignmentExist_ShowOptionalMessage";
				String choiceKey = _guid.ToString() + "_flagAssignmentExist_ShowOptionalMessage_Choice";
				Object showOptionSetting = App.Settings[showOptionKey];
				Object choiceSetting = App.Settings[choiceKey];
				if (showOptionSetting != null && showOptionSetting is bool)
				{
					showOption = (Boolean)showOptionSetting;
				}
				if (choiceSetting != null && choiceSetting is bool)
				{
					option = (Boolean)choiceSetting;
				}

				using (TaskRequestEmployeeSelectorDialog selector = new TaskRequestEmployeeSelectorDialog())
				{
					// Only the first selector list is used here, so the second list and its button
					// are hidden.
					selector.Controls["buttonSelector2"].Visible = false;
					selector.Controls["listSelector2"].Visible = false;
					if (selector.ShowDialog() == DialogResult.OK && selector.Employees.Length > 0)
					{
						DataSet dataSet = new DataSet("Employee");

						CommandHandler.GetAndCheckAssignments(dataSet, Data.TemplateID, _guid,
							selector.Employees, true);

						if (dataSet.Tables["Assignments"].Rows.Count > 0)
						{
							foreach (DataRow row in dataSet.Tables["Assignments"].Rows)
							{
								// The first column of each row in the Assignments table filled by
								// GetAndCheckAssignments is taken as the employee ID.
								int employeeID = Convert.ToInt32(row[0]);
								string employeeFileAs = GetEmployeeFileAsByID(employeeID);

								// An employee counts as present when it is the employee of, or
								// mapped to, a participant that is not flagged ToDelete. So an
								// employee from a deleted template row can be added again as a new
								// wizard row.
								if (participants.Where(
									p =>
									((p.EmployeeID == employeeID) || (p.MappedProjectParticipantID == employeeID)) &&
									!p.ToDelete).Any())
								{
									if (showOption)
									{
										string msg = string.Format(Resources.PresentationForFromProjectAssignmentAlreadyExistContinue, employeeFileAs);
										MessageBoxParameters mbp = new MessageBoxParameters(msg, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
					
										mbp.OptionText = Resources.DontShowMessage;
										mbp.Checked = false;

										// With the "don't show" box ticked, both the answer and
										// the suppression are saved, and later duplicates reuse
										// the answer silently.
										DialogResult result = App.ShowMessage(mbp);
										if (result == DialogResult.No)
										{
											option = false;
											if (showOption == true)
											{
												showOption = !mbp.Checked;
												App.Settings[showOptionKey] = showOption;
												App.Settings[choiceKey] = option;
											}
										}
										if (result == DialogResult.Yes)
										{
											option = true;
											if (showOption == true)
											{
												showOption = !mbp.Checked;
												App.Settings[showOptionKey] = showOption;
												App.Settings[choiceKey] = option;
											}

										}
									}
									// No (or a stored No) stops the whole loop at the first
									// duplicate; Yes only skips this employee and continues with
									// the rest.
									if (!option)
									{
										break;
									}

								}
								else
								{
									int? qualificationID;
									string qualificationName;

									GetEmployeeQualificationByID(employeeID, out qualificationID,
										out qualificationName);

									ProjectParticipant participant = new ProjectParticipant
																		 {
																			 AssignmentID = null,
																			 AssignmentFileAs = employeeFileAs,
																			 EmployeeID = employeeID,
																			 MappedProjectParticipantID = null,
																			 QualificationID = qualificationID,
																			 QualificationName = qualificationName,
                                                                             ToDelete = false
																		 };

                                    // The participant is added only when Contains finds no equal
                                    // entry, then appended to the list with ToDelete false.
                                    if (!participants.Contains(participant))
                                    {
                                        participant.ToDelete = true;

                                        if (participants.Contains(participant))
                                            participants.Find(p => p == participant).ToDelete = false;
                                        else
                                        {
                                            participant.ToDelete = false;
                                            participants.Add(participant);
                                        }

                                        // Appended straight to the grid rather than through
                                        // RefreshLists, so existing rows keep their order and
                                        // state.
                                        gridEx1.AddItem(participant.AssignmentID, participant.EmployeeID,
                                                                                        participant.QualificationID, null,
                                                                                        participant.AssignmentFileAs, participant.QualificationName,
                                                                                        participant.MappedProjectParticipantID);
                                        gridEx1.Refresh();
                                    }
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Example: A has EmployeeID 5; B has AssignmentID 9 and neither employee nor mapping, so B
		/// fails and the result is false. Mapping or deleting B makes it true; an empty list also
		/// gives true.
		/// </summary>
		private void UpdateContinueState()
		{
			continueState = !participants.Where(projectParticipant => !(projectParticipant.EmployeeID.HasValue ||
				projectParticipant.MappedProjectParticipantID.HasValue || projectParticipant.ToDelete)).
				Any();
		}

		protected override bool ValidatePage()
		{
			// Returning false keeps the wizard on this page after telling the user every
			// assignment needs an employee.
			if (!continueState)
			{
				App.ShowMessage(Resources.WizardProjectTemplateFillAllAssignmentsMessage);
			}
			return continueState;
		}

		protected override void Apply()
		{
			// Passes this same list instance, ToDelete entries included, before the base class
			// completes the page.
			Data.ProjectParticipants = participants;
			base.Apply();
		}

		/// <summary>
		/// Sets each row's status icon while the grid formats it.
		/// </summary>
		private void gridEx1_FormattingRow(object sender, RowLoadEventArgs e)
		{
			UpdateRowStateColor(e.Row);
		}

		/// <summary>
		/// Picks the icon from which of the assignment, employee and map cells are set. Only a
		/// template qualification with neither employee nor mapping gets the error icon. The two
		/// cases with neither assignment nor employee match no branch and leave the cell unchanged.
		/// </summary>
		private static void UpdateRowStateColor(GridEXRow r)
		{
			//Qual without employee
			if ((r.Cells["ColumnAssignmentID"].Value != null) && (r.Cells["ColumnEmployeeID"].Value == null) &&
				(r.Cells["ColumnMapID"].Value == null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateError;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateQualNoEmployee;
			}

			//Qual with employee
			if ((r.Cells["ColumnAssignmentID"].Value != null) && (r.Cells["ColumnEmployeeID"].Value == null) &&
				(r.Cells["ColumnMapID"].Value != null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateOK;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateQualWithEmployee;
			}

			//Employee from template
			if ((r.Cells["ColumnAssignmentID"].Value != null) && (r.Cells["ColumnEmployeeID"].Value != null) &&
				(r.Cells["ColumnMapID"].Value == null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateOK;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateEmployeeFromTemplate;
			}

			// employee from wizard
			if ((r.Cells["ColumnAssignmentID"].Value == null) && (r.Cells["ColumnEmployeeID"].Value != null) &&
				(r.Cells["ColumnMapID"].Value == null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateOK;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateEmployeeFromWizard;
			}

			// employee from template with mapping
			if ((r.Cells["ColumnAssignmentID"].Value != null) && (r.Cells["ColumnEmployeeID"].Value != null) &&
				(r.Cells["ColumnMapID"].Value != null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateOK;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateEmployeeReplacer;
			}

			// employee from wizard with mapping
			if ((r.Cells["ColumnAssignmentID"].Value == null) && (r.Cells["ColumnEmployeeID"].Value != null) &&
				(r.Cells["ColumnMapID"].Value != null))
			{
				r.Cells["ColumnStatusImage"].Image = Resources.StateOK;
				r.Cells["ColumnStatusImage"].ToolTipText = Resources.WizardProjectTemplateEmployeeReplacer;
			}
		}

		private void gridEx1_ColumnButtonClick(object sender, ColumnActionEventArgs e)
		{
			using (EmployeeSingleSelectorDialog selector = new EmployeeSingleSelectorDialog())
			{
				// -1 marks a row without a qualification; otherwise the selector is limited to
				// that qualification.
				int qualValue = gridEx1.CurrentRow.Cells["ColumnQualificationID"].Value == null
									? (-1)
									: (int)gridEx1.CurrentRow.Cells["ColumnQualificationID"].Value;

				if (qualValue != (-1))
				{
					selector.QualificationId = qualValue;
				}

				selector.UseAllContactsSource = false;
				selector.UseEmployeeByProjectSource = false;

				if ((selector.ShowDialog() == DialogResult.OK) && (selector.SelectedItem != null))
				{
					DataSet dataSet = new DataSet("Employee");

					CommandHandler.GetAndCheckAssignments(dataSet, Data.TemplateID, _guid,
						new[] { selector.SelectedItem }, true);
					// Goes on only when the check returns exactly one row, whose first column is
					// the employee ID.
					if (dataSet.Tables["Assignments"].Rows.Count == 1)
					{
						int employeeID = Convert.ToInt32(dataSet.Tables["Assignments"].Rows[0][0]);
						string employeeFileAs = GetEmployeeFileAsByID(employeeID);

						// Applies the same duplicate rule as the add button, but here a duplicate
						// is simply refused with a message.
						if (participants.Where(
							p =>
							((p.EmployeeID == employeeID) || (p.MappedProjectParticipantID == employeeID)) &&
							!p.ToDelete).Any())
						{
							App.ShowMessageFormat(Resources.WizardProjectTemplateSelectedEmployeeExists, employeeFileAs);
						}
						else
						{
							// The map cell is written first because UpdateParticipantMapping reads
							// it back; the icon is then redrawn for the new state.
							gridEx1.CurrentRow.Cells["ColumnMapID"].Value = selector.SelectedItem.ID;

							UpdateParticipantMapping();
							UpdateRowStateColor(gridEx1.CurrentRow);
						}
					}
				}
			}
		}

		private void gridEx1_SelectionChanged(object sender, EventArgs e)
		{
			// Keeps the delete button enabled only while a row is selected.
			UpdateDeleteState();
		}
	}
}
