/*
 * Shows a financial document's lines in an accounting grid and lets the user add, edit, open and
 * delete them. The grid's append, edit and delete events act only when the matching context-menu
 * item is enabled, and OnUpdateUI sets those items from CanEdit, the document state and the
 * selected row. Adding and editing go through a modal DocumentLineForm, while deleting runs a
 * stored command directly. Each successful change refreshes the parent frame. PreInitialize sets
 * the period for new documents, applies the scale and binds the Line table before the base
 * initialization runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.ProjectMate.UI.Word;
using Garrotro.ProjectMate.Notification;
using Janus.Windows.GridEX;




namespace Garrotro.ProjectMate.UI
{
	public class FinanceBase : ContractedCurrencyDocument
	{

		/// <summary>
		/// Creates the lines grid, places it below the header fields and wires its delete, append
		/// and edit events to the handlers further down.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridLines = new AccountingGrid();
			this.SuspendLayout();
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(206, 32);
			this.labelDate.TabIndex = 5;
			// 
			// calendarDate
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.calendarDate.DropDownCalendar.HeaderFont = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.calendarDate.DropDownCalendar.Name = "";
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this.calendarDate.TabIndex = 6;
			// 
			// textNumber
			// 
			this.textNumber.Size = new System.Drawing.Size(108, 21);
			// 
			// labelName
			// 
			this.labelName.Size = new System.Drawing.Size(84, 13);
			this.labelName.TabIndex = 8;
			this.labelName.Text = "Наименование:";
			// 
			// textComments
			// 
			this.textComments.TabIndex = 15;
			// 
			// textFileAs
			// 
			this.textFileAs.TabIndex = 7;
			// 
			// listContacts
			// 
			this.listContacts.TabIndex = 17;
			// 
			// listCategories
			// 
			this.listCategories.TabIndex = 19;
			// 
			// buttonCategories
			// 
			this.buttonCategories.TabIndex = 18;
			// 
			// buttonContacts
			// 
			this.buttonContacts.TabIndex = 16;
			// 
			// gridLines
			// 
			this.gridLines.ContextMenu = this.contextMenu1;
			this.gridLines.DataSource = null;
			this.gridLines.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gridLines.Location = new System.Drawing.Point(0, 84);
			this.gridLines.Name = "gridLines";
			this.gridLines.Size = new System.Drawing.Size(668, 172);
			this.gridLines.TabIndex = 20;
			this.gridLines.DeleteRow += new System.EventHandler(this.gridLines_DeleteRow);
			this.gridLines.AppendRow += new System.EventHandler(this.gridLines_AppendRow);
			this.gridLines.EditRow += new System.EventHandler(this.gridLines_EditRow);
			// 
			// FinanceBase
			// 
			this.Controls.Add(this.gridLines);
			this.Name = "FinanceBase";
			this.Controls.SetChildIndex(this.gridLines, 0);
			this.Controls.SetChildIndex(this.pictureButton2, 0);
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.documentCustomer, 0);
			this.Controls.SetChildIndex(this.documentSupplier, 0);
			this.Controls.SetChildIndex(this.dropContract, 0);
			this.Controls.SetChildIndex(this.labelContract, 0);
			this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}



		#region fields
		private IContainer components;
		protected AccountingGrid gridLines;
		protected string documentName = ProjectMate.UI.Properties.Resources.Statement;
		#endregion



		public FinanceBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region overrides

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		protected override void OnUpdateUI() 
		{
			base.OnUpdateUI ();

			bool allowEdit = CanEdit();
			// Item 0 (append) stays available on a new document even when CanEdit is false.
			contextMenu1.MenuItems[0].Enabled =(allowEdit || DataSource.State == DocumentState.New);
			if (gridLines.SelectedDataRow != null )
			{
				// Item 3 is enabled only when the selected line carries a DocumentClass, because
				// OpenRow needs one.
				bool allowOpen = ((gridLines.SelectedDataRow["DocumentClass"] != DBNull.Value));
				contextMenu1.MenuItems[1].Enabled = true;
				// Item 1 is enabled whenever a row is selected; only its caption changes, to
				// change when editable and to open otherwise.
				contextMenu1.MenuItems[1].Text = (allowEdit ? ProjectMate.UI.Properties.Resources.ChangeMenuButton : ProjectMate.UI.Properties.Resources.OpenMenuButton);
				
				contextMenu1.MenuItems[3].Enabled = allowOpen;
				contextMenu1.MenuItems[5].Enabled = allowEdit;
			}
			else
			{
				contextMenu1.MenuItems[1].Enabled = false;
				contextMenu1.MenuItems[3].Enabled = false;
				contextMenu1.MenuItems[5].Enabled = false;
			}

			
		

			// Customer, supplier and contract lock as soon as the document has any line. For
			// example, with 2 rows in Line, allowLineEdit is false even when CanEdit is true.
			bool allowLineEdit = (allowEdit && DataSource.DataSet.Tables["Line"].Rows.Count == 0);
			this.buttonCustomer.Enabled = this.buttonSupplier.Enabled = allowLineEdit;
			this.documentCustomer.ReadOnly = this.documentSupplier.ReadOnly = !allowLineEdit;
			this.dropContract.ReadOnly = !allowLineEdit;
			

		}

		protected override void OnLoad(System.EventArgs e) 
		{
			base.OnLoad(e);
			gridLines.SetNextRow(0);		
		}

		protected override void PreInitialize() 
		{
			this.InitializePeriod();
			// The period is filled before the lines are bound, and the base initialization runs
			// last.
			gridLines.SetScale(DataSource["Scale"]);
			BrowseLines();
			base.PreInitialize();
		
		}

		#endregion
		private string GetProjectClass()
		{
			string projectClass = "Pjm5.Project";
			DocumentRecord docProject = App.DataManager.GetDocumentRecord(projectClass, (int)DataSource["ProjectID"]);
			// Template and new-template projects map to the template class name instead of the
			// project class.
			if (docProject.State == DocumentState.Template || docProject.State == DocumentState.NewTemplate)
				projectClass = "Pjm5.ProjectTemplate";
			return projectClass;
		}


		#region private methods
		private void InitializePeriod()
		{
			// Определяем периоды
			if (DataSource.State == DocumentState.New)
			{
				// Falls back to today when Date is empty. A date of 15 March gives a PeriodStart
				// of 1 March and a PeriodEnd of 31 March, which is 1 April minus one day. Each
				// field is written only if the data source has it.
				DateTime statementDate = (DataSource["Date"] != DBNull.Value ? (DateTime)DataSource["Date"] : DateTime.Today);
				DateTime periodStart = new DateTime(statementDate.Year, statementDate.Month, 1);
				if (DataSource.Contains("PeriodStart"))
					DataSource["PeriodStart"] = periodStart;
				if (DataSource.Contains("PeriodEnd"))
					DataSource["PeriodEnd"] = periodStart.AddMonths(1).AddDays(-1);
			}
		}
		#endregion
		#region protected methods

		protected override void OnContractChange()
		{
			base.OnContractChange();
		}

		protected override void OnDocumentCurrencyChange()
		{
			base.OnDocumentCurrencyChange();
		}

		#endregion

		private void gridLines_AppendRow(object sender, EventArgs e)
		{
			// Gating on the menu item makes grid requests follow the same rules that OnUpdateUI
			// applies to the menu.
			if (contextMenu1.MenuItems[0].Enabled)
			{
				this.AppendRow();

			}
		}

		private void gridLines_EditRow(object sender, EventArgs e)
		{
			if (contextMenu1.MenuItems[1].Enabled)
			{
				this.EditRow();
			}

		}

		#region browse documents
		private void BrowseLines()
		{
			// A new document is not bound, so its grid stays empty.
			if (DataSource.State != DocumentState.New)
			{
				// Remembers the current row, or 0 for an empty grid. Clearing DataSource before
				// re-assigning it makes the grid re-read the table, and the position is restored
				// afterwards.
				int rowIndex = (gridLines.RowCount > 0 ? gridLines.Row : 0);
				DataSet dataSet = DataSource.DataSet;
				this.gridLines.DataSource = null;
				this.gridLines.DataSource = dataSet.Tables["Line"];
				this.gridLines.Refresh();
				this.gridLines.SetNextRow(rowIndex);
			}			
		}
		#endregion


		protected override void OpenRow()
		{
			DataRowView row = gridLines.SelectedDataRow;
			// Both the class and the ID are required; the short class code is mapped to a GUID to
			// find the document collection.
			if (row != null && row["DocumentClass"] != DBNull.Value && row["DocumentID"] != DBNull.Value)
			{
				Guid classKey = App.DocumentManager.GetClassGuid((short)row["DocumentClass"]);
				IDataItem document = App.DocumentManager.Documents[classKey].GetByID(row["DocumentID"]);
				App.WindowManager.Open(document, this.Context);

			}		
		}


		protected override bool AppendRow()
		{
			// Declining the save prompt in ReadyToOperation aborts the operation before any dialog
			// opens. A null row makes the dialog create a new line.
			if (!ReadyToOperation(ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeAppend, 
					ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeAppend, "Append")) return false;
			using (DocumentLineForm dialog = new DocumentLineForm((IDataItem)DataSource,this.ProjectInfo,null))
			{
				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					
					this.ParentFrame.DoRefresh();
					return true;
				}
			}
			return false;
		}

		protected override bool EditRow()
		{
			if (!ReadyToOperation(ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeEdit, 
				ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeEdit, "Edit")) return false;

			
		   
			DataRowView row = gridLines.SelectedDataRow;
			if (row != null)
			{
				// Passing the selected row makes the dialog edit that line instead of adding one.
				using (DocumentLineForm dialog = new DocumentLineForm((IDataItem)DataSource, this.ProjectInfo, row))
				{
					DialogResult result = dialog.ShowDialog();
					if (result == DialogResult.OK)
						{
						this.ParentFrame.DoRefresh();
						return true;
					}
				}
			}
			return false;
		}

		private bool ConfirmDelete(object name)
		{
			// The key includes the active presentation's GUID, so the "don't ask again" choice is
			// kept per presentation. When no setting exists, the prompt is shown.
			string optionKey = this.ParentFrame.ActivePresentation.Guid.ToString() + "DeleteRowShowOptionalMessage";
			object optionValue = App.Settings[optionKey];
			bool showOptionalMessage = true;
			if (optionValue != null) showOptionalMessage = (bool)optionValue;
			if (showOptionalMessage)
			{
				string text = string.Format(ProjectMate.UI.Properties.Resources.ConfirmDocumentLineDelete, name);
				MessageBoxParameters parameters = new MessageBoxParameters();
				parameters.Text = text;
				parameters.Caption = ProjectMate.UI.Properties.Resources.EditDocument;
				parameters.OptionText = ProjectMate.UI.Properties.Resources.AlwaysDeleteWithoutConfirmation;
				parameters.Checked = false;
				parameters.Icon = MessageBoxIcon.Asterisk;
				parameters.Buttons = MessageBoxButtons.YesNo;
				DialogResult result = App.ShowMessage(parameters);
				if (result == DialogResult.Yes)
				{
					// Stores the inverse of the checkbox: ticking "always delete without
					// confirmation" saves false, so later deletes skip the prompt. Answering No
					// saves nothing and cancels.
					App.Settings[optionKey] = !parameters.Checked;
				}
				else return false;
			}
			return true;
		}

		protected override bool DeleteRow()
		{
			DataRowView row = gridLines.SelectedDataRow;
			if (row != null)
			{
				
				
				
				// These values are taken from the selected row before the save prompt and are
				// later used for the confirmation text and the @ID parameter.
				object name = row["Description"];
				object docID = row["ID"];
				
				if (!ReadyToOperation(ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeDelete, 
					ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeDelete, "Remove")) return false;

				if (!ConfirmDelete(name)) return false;

		
				// Invoices use the invoice line-delete command; every other class uses the
				// statement one.
				String cmd = ((short)DataSource["Class"] == App.DocumentManager.GetClass("Pjm5.Invoice")) ? "pjm5InvoiceLineDelete" : "pjm5StatementLineDelete";
				using (AdfCommand command = App.DataManager.GetCommand(cmd))
				{
					command.Parameters["@ID"].Value = docID;
					using (AdfConnection connection = App.Session.CreateConnection())
					{
						connection.Open();
						command.Connection = connection;
						command.ExecuteNonQuery();
						connection.Close();
					}
				}
				// Обновляем все отчеты и формы

				this.ParentFrame.DoRefresh();
				return true;
			}
			return false;
		}

		private void gridLines_DeleteRow(object sender, EventArgs e)
		{
			bool enable = false;
			// Deletion proceeds only if some menu item tagged DELETE (case-insensitive) is
			// enabled; otherwise the event does nothing.
			foreach (Garrotro.Adf.CommandBars.MenuItem item in contextMenu1.MenuItems)
			{
				if (item.Tag != null && item.Tag.ToString().ToUpper() == "DELETE" && item.Enabled)
				{
					enable = true;
					break;
				}
			}

			if (enable && this.DeleteRow())
			{

				// Others are notified only after DeleteRow reports a completed delete.
				App.OnDocumentOperationCompleted(
					ParentFrame, (IDataItem)this.DataSource, Operation.Remove);

			}
		}
	}
}
