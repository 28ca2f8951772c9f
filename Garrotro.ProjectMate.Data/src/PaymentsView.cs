/*
 * Shows the payments and cancelled payments parsed from a file in two grids, lets the user fix
 * payers, VAT and invoice links, and then saves the chosen payments. The Path setter runs the
 * parser and fills parsedDocuments, which both grids bind to in OnLoad, so Flag and then Path must
 * be set before the form is shown. Grid event handlers check each edit, mark changed rows and
 * recompute whether the import button is enabled. The import click first annuls the cancelled
 * payments marked for removal, then starts a one-shot timer whose DoSave saves each marked payment
 * one by one. DoSave shows progress, can be stopped through _stop, and reports failures at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate;
using Garrotro.ProjectMate.Data.Properties;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	///  ласс - представление того, что будет записыватьс€ в 1—.
	/// ƒл€ каждого плательщика будет генерытьс€ счет и ставитьс€ отметка о получении платежа.
	/// </summary>
	public class PaymentsView : ModalDialog
	{
		/// <summary>
		/// Null until Path is set; Payments and Removed read through it and throw before then.
		/// </summary>
		public ParsedDocument parsedDocuments;
		/// <summary>
		/// Set by the cancel handlers and read by the DoSave loop before each payment; the loop
		/// resets it when it stops.
		/// </summary>
		private bool _stop = false;

		private string _path;
		private int _flag;
		private Timer _timer;
		/// <summary>
		/// Count of annulled cancelled payments, set on the import click and used later in DoSave's
		/// summary message.
		/// </summary>
		private int annualCount;

		private ToolTip balloon;
		private DataGridViewTextBoxColumn payeeCompanyFileAsGridViewTextBoxColumn;
	
		/// <summary> Ќайденные платежи </summary>
		public IList<Payment> Payments
		{
			get { return parsedDocuments.Payments; }
			set { parsedDocuments.Payments = value; }
		}

		/// <summary> Ќайденные отмененные платежи </summary>
		public IList<RemovedPayment> Removed
		{
			get { return parsedDocuments.RemovedPayments; }
			set { parsedDocuments.RemovedPayments = value; }
		}

		public int Flag
		{
			get { return _flag; }
			set { _flag = value; }
		}

		/// <summary> —трока пути к файлу со счетами, по этому пути будет запуск парсера </summary>
		public string Path
		{
			set
			{
				_path = value;
				// Parses with the Flag value current at this moment, so Flag must be assigned
				// before Path.
				parsedDocuments = PaymentDataProvider.Instance.Parse(_path, this.Flag);
			}
			get { return _path; }
		}

		/// <summary> оличество компаний дл€ которых попробуем создать платежи </summary>
		public int PaymentCount
		{
			get { return this.Payments.Count; }
		}

		/// <summary>  ласс - представление того, что будет записыватьс€ в 1—. </summary>
		public PaymentsView()
		{
			//
			// The Windows Forms Designer requires this call.
			//
			
			InitializeComponent();
		}

		/// <summary> загрузка формы - поиск созданных платежей </summary>
		protected override void OnLoad(EventArgs e)
		{
			try
			{
				this.gridEX1.DataSource = this.Payments;

				// A null condition value means the rows still lacking a resolved payer company
				// show in red.
				GridEXFormatCondition exFormatCondition = new GridEXFormatCondition(
					this.gridEX1.RootTable.Columns["PayerCompanyId"], ConditionOperator.Equal, null);
				exFormatCondition.FormatStyle.ForeColor = Color.Red;
				this.gridEX1.RootTable.FormatConditions.Add(exFormatCondition);

				this.gridEX2.DataSource = this.Removed;

				// Red is applied only to the Status column, on rows where State is not 2.
				GridEXFormatCondition removeFormatCondition = new GridEXFormatCondition(
					this.gridEX2.RootTable.Columns["State"], ConditionOperator.NotEqual, 2);
				removeFormatCondition.TargetColumn = this.gridEX2.RootTable.Columns["Status"];
				removeFormatCondition.FormatStyle.ForeColor = Color.Red;
				this.gridEX2.RootTable.FormatConditions.Add(removeFormatCondition);

				this.gridEX2.Visible = (this.Removed.Count > 0);
				// The label is shown when InitializeFormView finds a row with CurrentState 3 or a
				// cancelled payment marked for removal.
				this.labelStatus.Visible = this.InitializeFormView();
				// From here on, closing asks for confirmation; DoSave removes this handler once
				// saving ends.
				this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);

				InitializeFormView();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			
			base.OnLoad (e);
		}

		/// <summary> ”становка значени€ VAT </summary>
		private void SetVatValue(bool withVat)
		{
			// The rate is applied as a fraction in the formula below.
			decimal valueVat = Adf.Data.GlobalSettings.VATRate;

			GridEXRow row = this.gridEX1.GetRow(this.gridEX1.Row);

			if (withVat)
			{
				// A linked invoice supplies its stored VAT; otherwise VAT is taken out of the
				// gross Value.
				if (row.Cells["InvoiceId"].Value != null)
				{
					Document document = App.DocumentManager.Documents["Pjm5.Invoice"];
					IDataItem invoice = document.GetByID(new object[] { row.Cells["InvoiceId"].Value });
                    row.Cells["VAT"].Value = invoice.DataSet.Tables[0].Rows[0]["VAT"];
				}
				else
				{
					// Gross-inclusive VAT rounded to cents, e.g. Value 100 with rate 0.2 gives
					// 100*0.2/1.2 = 16.666…, rounded to 16.67.
					row.Cells["VAT"].Value = Math.Round((decimal)row.Cells["Value"].Value *
						valueVat / (1 + valueVat), 2, MidpointRounding.AwayFromZero);
				}
			}
			else
			{
				row.Cells["VAT"].Value = 0;
			}

			SetModified(row);
		}


		/// <summary> ”станавлвиает признак того, что сбор требует сохранени€ </summary>
		private void gridEX1_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
		{
			try
			{
				GridEXRow row = this.gridEX1.GetRow(this.gridEX1.Row);
				// Both keys are treated as boolean cells, and the new value decides whether VAT is
				// filled or zeroed.
				if (e.Column.Key == "WithVAT" || e.Column.Key == "InvoiceNumber")
				{
					bool value = (bool)e.Value;

					this.SetVatValue(value);
				}
				else if (e.Column.Key == "VAT")
				{
					Rectangle rect = this.gridEX1.GetCellBounds(this.gridEX1.Row, e.Column);

					if (!(e.Value is decimal))
					{
						ShowError(rect);
						e.Cancel = true;
					}
					else
					{
						decimal? totalValue = (decimal?)row.Cells["Value"].Value;
						decimal vatValue = (decimal)e.Value;
						
						// Parsed as (VAT above a known total) or (VAT negative); e.g. total 100
						// rejects VAT 120 and -1, but accepts 15.
						if (totalValue < vatValue && totalValue != null || (decimal)e.Value < 0)
						{
							ShowError(rect);
							e.Cancel = true;
						}
						else if ((decimal)e.Value != 0)
						{
							row.Cells["WithVAT"].Value = true;
							this.SetModified(row);
						}
					}
				}
				else if (e.Column.Key == "Selected")
				{
					GridEXRow gridEXRow = this.gridEX1.GetRow(this.gridEX1.Row);
					// A row may not be selected for import until its payer is resolved, so
					// checking it is undone and a balloon points at the payer cell.
					if (gridEXRow.Cells["PayerCompanyId"].Value == null)
					{
						if ((bool)e.Value)
						{
							e.Value = e.InitialValue;
							Rectangle rect = this.gridEX1.GetCellBounds(this.gridEX1.Row,
								this.gridEX1.GetRow(this.gridEX1.Row).Cells["PayerCompanyFileAs"].Column.Position);
							
							Balloon.IsBalloon = true;
							ShowBaloon(Resources.PayerDidntFind, Resources.HaveToChoosePayer,
								this.gridEX1, (rect.Left + rect.Right) / 2, rect.Bottom);
						}
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary> ¬ыбор плательщика </summary>
		private void gridEX1_LinkClicked(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
				if (e.Column.Key == "PayerCompanyFileAs")
				{
					if (this.gridEX1.GetRow(this.gridEX1.Row).Cells["PayerCompanyId"].Value != null)
					{
						DocumentRecord company = App.DataManager.GetDocumentRecord("Adf.Company", (int)this.gridEX1.GetRow(this.gridEX1.Row).Cells["PayerCompanyId"].Value);
						App.WindowManager.Open(company, null);
					}
					else
					{
						// With no payer known the link opens the payer picker instead, seeded with
						// the text of cell 7.
						this.SelectPayerDialog(e, this.gridEX1.CurrentRow.Cells[7].Text);
					}
				}
				else if (e.Column.Key == "InvoiceNumber")
				{
					if (this.gridEX1.GetRow(this.gridEX1.Row).Cells["InvoiceId"].Value != null)
					{
						DocumentRecord invoice = App.DataManager.GetDocumentRecord("Pjm5.Invoice", (int)this.gridEX1.GetRow(this.gridEX1.Row).Cells["InvoiceID"].Value);
						App.WindowManager.Open(invoice, null);
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary> ѕроцесс создани€ платежей </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			try
			{
				// The annulment runs at once, before saving; its count goes into the final
				// message.
				annualCount = AnnualPayments();

				// The save then runs from the message loop after this click handler returns.
				_timer = new Timer();
				_timer.Interval = 10;
				_timer.Tick += new EventHandler(this.DoSave);
				_timer.Enabled = true;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary> ќсновной процесс создани€ платежей </summary>
		private void DoSave(object sender, EventArgs e)
		{
			try
			{
				using (WaitCursor wait = new WaitCursor())
				{
					// Detaching and disposing the timer makes DoSave run only once per click.
					_timer.Tick -= new EventHandler(this.DoSave);
					_timer.Dispose();

					// ѕерекрываем операции редактировани€
					this.gridEX1.RootTable.AllowEdit = InheritableBoolean.False;

					this.progressImport.Visible = true;
					this.buttonCancel.Visible = true;

					// ¬ычисл€ем общее количество сохран€емых платежей
					int count = 0;
					foreach (Payment payment in this.Payments)
					{
						// Every payment, imported or not, takes the invoice toggle's current
						// state.
						payment.AddInvoice = this.toolStripInvoice.Checked;
						
						// The progress maximum counts only payments marked Import.
						if (payment.Import == true)
							count++;
					}

					this.progressImport.Maximum = count;
					this.progressImport.Value = 0;

					// ”становка внешнего вида прогресс бара
					int step = 0;
					BindingSource errorPayment = new BindingSource();
					int andNot = 0;
					int success = 0;
					this.gridEX1.RootTable.CellToolTip = CellToolTip.UseToolTipText;
					foreach (Payment faktura in this.Payments)
					{
						if (faktura.Import == true)
						{
							// ѕроверка необходимости остановки импорта
							if (this._stop)
							{
								_stop = false;
								break;
							}

							try
							{
								this.progressImport.Value = ++step;

								// DoEvents lets a cancel click set _stop and the grid repaint
								// between payments; the sleep adds 250 ms per payment.
								System.Windows.Forms.Application.DoEvents();
								System.Threading.Thread.Sleep(250);
								faktura.Save();

								success++;
							}
							catch (Exception ex)
							{
								// A failed save is recorded by FileAs and the loop goes on with
								// the next payment.
								PaymentErrorInfo error = new PaymentErrorInfo(faktura.FileAs, ex);
								errorPayment.Add(error);
								andNot++;
							}

							this.gridEX1.Refetch();
						}
					}

					// After the loop, each failure's message becomes the tooltip of the
					// CurrentState cell on the first row found with the same FileAs.
					GridEXFilterCondition fileAsFilter = new GridEXFilterCondition();
					fileAsFilter.Column = this.gridEX1.RootTable.Columns["FileAs"];
					fileAsFilter.ConditionOperator = ConditionOperator.Equal;

					foreach (PaymentErrorInfo error in errorPayment.List)
					{
						fileAsFilter.Value1 = error.FileAs;
						if (this.gridEX1.Find(fileAsFilter, -1, 1))
						{
							this.gridEX1.CurrentRow.Cells["CurrentState"].ToolTipText = error.ExceptionText;
						}
					}

					this.progressImport.Visible = false;
					this.buttonCancel.Visible = false;
					this.gridEX1.RootTable.AllowEdit = InheritableBoolean.True;

					// Once saving ends, closing no longer asks for confirmation, and the main
					// window is refreshed to show the new records.
					this.Closing -= new System.ComponentModel.CancelEventHandler(this.OnClosing);
					((FrameWindowBase)App.WindowManager.MainWindow).DoRefresh();

					string message = string.Format(Resources.ImportComplete, success);
					if (annualCount > 0)
					{
						message += string.Format(Resources.RevokeComplete, annualCount);
					}
					
					// With failures the user may open the error list; with none the import button
					// and status are reevaluated.
					if (andNot != 0)
					{
						message += string.Format(Resources.DontImported, andNot);
						DialogResult dr = App.Question(message);
						if (dr == DialogResult.Yes)
						{
							this.ShowResults(errorPayment);
						}
					}
					else
					{
						App.ShowMessage(message);
						this.InitializeFormView();
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>  занульвание созданных платежей </summary>
		private int AnnualPayments()
		{
			int count = 0;
			foreach (RemovedPayment removedPayment in this.Removed)
			{
				if (removedPayment.Removed)
				{
					removedPayment.AnnulPayment();
					removedPayment.Refresh();
					count++;
				}
			}

			this.gridEX2.Refetch();
			System.Windows.Forms.Application.DoEvents();

			return count;
		}

		/// <summary> ¬ыводит текст ошибок </summary>
		private void ShowResults(BindingSource dataSource)
		{
			try
			{
				using (ImportPaymentResult form = new ImportPaymentResult(dataSource))
				{
					form.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void toolStripComments_Click(object sender, EventArgs e)
		{
			try
			{
				// The checked state of the toggle shows or hides the grid's preview row.
				this.gridEX1.RootTable.PreviewRow = this.toolStripComments.Checked;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// A Yes answer sets DialogResult to Cancel; any other answer sets it to None.
		/// </summary>
		protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				DialogResult result = App.Question(Resources.CloseForm);

				if (result == DialogResult.Yes)
					this.DialogResult = DialogResult.Cancel;
				else
					this.DialogResult = DialogResult.None;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

        #region Ballons
		/// <summary>
		/// Created on first use; the one instance is shared, so callers set IsBalloon each time
		/// before showing it.
		/// </summary>
		private ToolTip Balloon
		{
			get
			{
				if (balloon == null)
				{
					balloon = new System.Windows.Forms.ToolTip();
					balloon.UseFading = true;
					balloon.UseAnimation = true;
					balloon.ToolTipIcon = ToolTipIcon.Error;
				}
				return balloon;
			}
		}

		private void ShowBaloon(string title, string text, Control control, int x, int y)
		{
			Balloon.ToolTipTitle = title;
			// The tip stays for 5000 ms at the given point of the control.
			Balloon.Show(text, control, x, y, 5000);
		}
		#endregion Ballons

		/// <summary> ”становка признака модификации платежа </summary>
		protected void SetModified(GridEXRow row)
		{
			// Value 2 is the modified state; InitializeFormView checks records for value 3
			// instead.
			row.Cells["CurrentState"].Value = 2;
		}

		private void toolStripSplitButtonCancel_Click(object sender, EventArgs e)
		{
			try
			{
				// Same as buttonCancel_Click: a confirmed answer only raises the flag, which the
				// save loop checks before the next payment.
				if (App.Question(Resources.StopImport) == DialogResult.Yes)
				{
					_stop = true;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		
		}

		/// <summary>
		/// Enables import if any payment record is Selected or any cancelled payment is marked
		/// Removed, and returns whether any record has CurrentState 3 or any removal is marked.
		/// </summary>
		private bool InitializeFormView()
		{
			this.toolStripButtonImport.Enabled = false;
			bool withError = false;

			// Only rows two levels below the top rows are visited, and of these only data records.
			foreach (GridEXRow row in this.gridEX1.GetRows())
				foreach (GridEXRow childRow in row.GetChildRows())
					foreach (GridEXRow childRow2 in childRow.GetChildRows())
						if (childRow2.RowType == RowType.Record)
						{
							this.toolStripButtonImport.Enabled |= (bool)childRow2.Cells["Selected"].Value;
							withError |= (int)childRow2.Cells["CurrentState"].Value == 3;
						}

			foreach (GridEXRow row in this.gridEX2.GetRows())
			{
				this.toolStripButtonImport.Enabled |= (bool)row.Cells["Removed"].Value;
				withError |= (bool)row.Cells["Removed"].Value;
			}

			return withError;
		}

		private void gridEX1_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
				// VAT edits are skipped, since they do not affect selection or state.
				if (e.Column.Key != "VAT")
				{
					// Editing is switched off while the rows are scanned, then restored.
					this.gridEX1.RootTable.AllowEdit = InheritableBoolean.False;
					this.InitializeFormView();
					this.gridEX1.RootTable.AllowEdit = InheritableBoolean.True;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void ShowError(Rectangle rect)
		{
			Balloon.IsBalloon = false;
			ShowBaloon(Resources.InvalidValue, Resources.EnterNumericValue,
				this.gridEX1, (rect.Left + rect.Right) / 2, rect.Bottom);
		}

		/// <summary> ¬ыбор плательщика </summary>
		private void gridEX1_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
				if (e.Column.Key == "PayerCompanyFileAs")
				{
					// The payer cell's button opens the picker; any other button column unlinks
					// the invoice.
					this.SelectPayerDialog(e, this.gridEX1.CurrentRow.Cells[7].Text);
				}
				else
				{
					GridEXRow row = this.gridEX1.GetRow(this.gridEX1.Row);
					row.BeginEdit();
					try
					{
						// Only a linked invoice the user agrees to drop is cleared; VAT is then
						// recomputed from the row's own Value with the current WithVat flag.
						if (this.gridEX1.GetRow(this.gridEX1.Row).Cells["InvoiceId"].Value != null
							&& App.Question(Resources.DeleteInvoice) == DialogResult.Yes)
						{
							row.Cells["InvoiceId"].Value = null;
							this.SetVatValue((bool)row.Cells["WithVat"].Value);
							row.EndEdit();
						}
					}
					catch
					{
						// A failed change undoes the row edit before the error goes on to the
						// outer handler.
						row.CancelEdit();
						throw;
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Assigns the company picked in the dialog either to the current row alone or to every
		/// unresolved row sharing the same payer name.
		/// </summary>
		private void SelectPayerDialog(Janus.Windows.GridEX.ColumnActionEventArgs e, string companyName)
		{
			try
			{
				using (ProjectMate.UI.CompanySelectorDialog dlg = new ProjectMate.UI.CompanySelectorDialog(companyName))
				{
					dlg.Subset = Adf.UI.Dialogs.ContactSubset.Both;
					dlg.Text = Resources.SelectPayer;
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						DocumentRecord payerCompany = dlg.Selected;
						GridEXRow currentRow = this.gridEX1.GetRow(this.gridEX1.Row);
						string payerDidntFoundCompanyName = (string)currentRow.Cells["PayerCompanyFileAs"].Value;
						// When the row shows the not-found name, only this row is changed, because
						// other such rows can be different payers.
						if (payerDidntFoundCompanyName == Resources.NoPayerFind)
						{
							currentRow.BeginEdit();
							try
							{
								currentRow.Cells["PayerCompanyId"].Value = payerCompany.ID;
								currentRow.Cells["PayerCompanyFileAs"].Value = payerCompany.FileAs;
								this.SetModified(currentRow);
								currentRow.EndEdit();
							}
							catch
							{
								currentRow.CancelEdit();
								throw;
							}
						}
						else
						{
							// ƒл€ всех строчек с тем же самым плательщиком
							foreach (GridEXRow row in this.gridEX1.GetRows())
							{
								foreach (GridEXRow childRow in row.GetChildRows())
								{
									foreach (GridEXRow childRow2 in childRow.GetChildRows())
									{
										if (childRow2.RowType == RowType.Record)
										{
											// «амена можно делать только у плательщиков без менеджера
											if (childRow2.Cells["PayerCompanyId"].Value == null || childRow2 == currentRow)
											{
												// E.g. three unresolved rows named X all get the
												// picked company in one step; rows with the fixed
												// literal name are never matched.
												if ((string)childRow2.Cells["PayerCompanyFileAs"].Value == payerDidntFoundCompanyName && payerDidntFoundCompanyName != "(не указан)")
												{
													childRow2.BeginEdit();
													try
													{
														childRow2.Cells["PayerCompanyId"].Value = payerCompany.ID;
														childRow2.Cells["PayerCompanyFileAs"].Value = payerCompany.FileAs;
														this.SetModified(childRow2);
														childRow2.EndEdit();
													}
													catch
													{
														childRow2.CancelEdit();
														throw;
													}
												}
											}
										}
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

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			try
			{
				if (App.Question(Resources.StopImport) == DialogResult.Yes)
				{
					// Raises the flag that stops the save loop before its next payment.
					_stop = true;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void toolStripInvoice_Click(object sender, EventArgs e)
		{
			// The same checked state is copied into each payment's AddInvoice when saving.
			this.gridEX1.RootTable.Columns["InvoiceNumber"].Visible = this.toolStripInvoice.Checked;
		}

		private void gridEX2_LinkClicked(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
				// Payer and Number links open the company or payment record when its id is
				// present.
				if (e.Column.Key == "Payer")
				{
					if (this.gridEX2.GetRow(this.gridEX2.Row).Cells["PayerCompanyId"].Value != null)
					{
						DocumentRecord company = App.DataManager.GetDocumentRecord("Adf.Company", (int)this.gridEX2.GetRow(this.gridEX2.Row).Cells["PayerCompanyId"].Value);
						App.WindowManager.Open(company, null);
					}
				}
				else if (e.Column.Key == "Number")
				{
					if (this.gridEX2.GetRow(this.gridEX2.Row).Cells["PaymentID"].Value != null)
					{
						DocumentRecord payment = App.DataManager.GetDocumentRecord("Adf.Payment", (int)this.gridEX2.GetRow(this.gridEX2.Row).Cells["PaymentID"].Value);
						App.WindowManager.Open(payment, null);
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void gridEX2_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			if (e.Column.Key == "Removed")
			{
				GridEXRow row = this.gridEX2.GetRow(this.gridEX2.Row);
				Object state = row.Cells["State"].Value;

				// Marking a payment for removal is refused while its State is below 2; unmarking
				// is always allowed.
				if (!(bool)e.Value && (int)state < 2)
				{
					App.ShowMessage(Resources.CantRevoke);
					e.Cancel = true;
					return;
				}

				row.BeginEdit();
				// The value is toggled here and pushed to the data, and the edit is cancelled, so
				// one click flips the box without entering edit mode.
				row.Cells[e.Column].Value = !(bool)e.Value;
				this.gridEX2.UpdateData();
				row.EndEdit();
				e.Cancel = true;
			}
		}
		
		#region Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing explicitly.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary> ѕеременна€ дизайнера, необходима€ дл€ поддержки конструктора и их требуетс€. </summary>
		private System.ComponentModel.IContainer components;

        private ToolStrip toolStrip1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripComments;
		private ToolStripButton toolStripButtonImport;

		private GridEx gridEX1;
		private ImageList imageListState;
		private StatusStrip statusStripProgress;
		private Label labelStatus;
		private ProgressBarEx progressImport;
        private ButtonEx buttonCancel;
		private ToolStripButton toolStripInvoice;
		private GridEx gridEX2;

	#region Windows Form Designer generated code
		/// <summary> ћетод, необходимый дл€ поддержки дизайнера. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentsView));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.Common.Layouts.JanusLayoutReference gridEX1_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column13.ButtonImage");
            Janus.Windows.GridEX.GridEXLayout gridEX2_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();

            this.payeeCompanyFileAsGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripInvoice = new System.Windows.Forms.ToolStripButton();
            this.toolStripComments = new System.Windows.Forms.ToolStripButton();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.imageListState = new System.Windows.Forms.ImageList(this.components);
            this.statusStripProgress = new System.Windows.Forms.StatusStrip();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressImport = new Garrotro.Adf.UI.BasicControl.ProgressBarEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.gridEX2 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX2)).BeginInit();
            this.SuspendLayout();
            // 
            // payeeCompanyFileAsGridViewTextBoxColumn
            // 
            this.payeeCompanyFileAsGridViewTextBoxColumn.Name = "payeeCompanyFileAsGridViewTextBoxColumn";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonImport,
            this.toolStripSeparator1,
            this.toolStripInvoice,
            this.toolStripComments});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonImport, "toolStripButtonImport");
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripInvoice
            // 
            this.toolStripInvoice.Checked = true;
            this.toolStripInvoice.CheckOnClick = true;
            this.toolStripInvoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripInvoice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripInvoice, "toolStripInvoice");
            this.toolStripInvoice.Name = "toolStripInvoice";
            this.toolStripInvoice.Click += new System.EventHandler(this.toolStripInvoice_Click);
            // 
            // toolStripComments
            // 
            this.toolStripComments.Checked = true;
            this.toolStripComments.CheckOnClick = true;
            this.toolStripComments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripComments.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripComments.Image = global::Garrotro.ProjectMate.Data.Properties.Resources.autopreview;
            resources.ApplyResources(this.toolStripComments, "toolStripComments");
            this.toolStripComments.Name = "toolStripComments";
            this.toolStripComments.Click += new System.EventHandler(this.toolStripComments_Click);
            // 
            // gridEX1
            // 
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.ColumnAutoResize = true;
            this.gridEX1.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            gridEX1_DesignTimeLayout_Reference_0.Instance = resources.GetObject("gridEX1_DesignTimeLayout_Reference_0.Instance");
            gridEX1_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gridEX1_DesignTimeLayout_Reference_0});
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseControlStyle;
            this.gridEX1.GroupTotals = Janus.Windows.GridEX.GroupTotals.ExpandedGroup;
            this.gridEX1.ImageList = this.imageListState;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridEX1.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX1_ColumnButtonClick);
            this.gridEX1.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX1_CellValueChanged);
            this.gridEX1.LinkClicked += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX1_LinkClicked);
            this.gridEX1.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridEX1_UpdatingCell);
            // 
            // imageListState
            // 
            this.imageListState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListState.ImageStream")));
            this.imageListState.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListState.Images.SetKeyName(0, "CanImport");
            this.imageListState.Images.SetKeyName(1, "CanNotImport");
            this.imageListState.Images.SetKeyName(2, "Modified");
            this.imageListState.Images.SetKeyName(3, "Imported");
            this.imageListState.Images.SetKeyName(4, "NotImported");
            // 
            // statusStripProgress
            // 
            resources.ApplyResources(this.statusStripProgress, "statusStripProgress");
            this.statusStripProgress.Name = "statusStripProgress";
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.SystemColors.Highlight;
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelStatus.Name = "labelStatus";
            // 
            // progressImport
            // 
            resources.ApplyResources(this.progressImport, "progressImport");
            this.progressImport.Name = "progressImport";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // gridEX2
            // 
            this.gridEX2.ColumnAutoResize = true;
            resources.ApplyResources(this.gridEX2, "gridEX2");
            this.gridEX2.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gridEX2.GroupByBoxVisible = false;
            this.gridEX2.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseControlStyle;
            gridEX2_Layout_0.IsCurrentLayout = true;
            gridEX2_Layout_0.Key = "KeyOne";
            resources.ApplyResources(gridEX2_Layout_0, "gridEX2_Layout_0");
            this.gridEX2.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gridEX2_Layout_0});
            this.gridEX2.Name = "gridEX2";
            this.gridEX2.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridEX2.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEX2_EditingCell);
            this.gridEX2.LinkClicked += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX2_LinkClicked);
            // 
            // PaymentsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressImport);
            this.Controls.Add(this.gridEX1);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.gridEX2);
            this.Controls.Add(this.statusStripProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "PaymentsView";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code
        #endregion
    }
}
