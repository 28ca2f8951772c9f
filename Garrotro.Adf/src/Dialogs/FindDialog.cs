using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.UI.BasicControl;

using Janus.Windows.GridEX;


namespace Garrotro.Adf.Dialogs
{
	internal class FindDialog : ModalDialog
	{
		private System.Windows.Forms.Label label1;
		private ButtonEx buttonCancel;
		private ButtonEx buttonFindNext;
		private GroupBoxEx groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ComboBoxEx comboText;
		private ComboBoxEx comboField;
		private ComboBoxEx comboDirection;
		private Grid grid;
		private int startRow;
		private CheckBoxEx checkWholeField;
		private CheckBoxEx checkMatchCase;
		private int startCell;

		public FindDialog(Grid grid, string text)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.grid = grid;
			comboField.Items.Add("(Все)");
			foreach (GridEXColumn col in grid.RootTable.Columns)
			{
				ViewColumn viewCol = (ViewColumn) col.Tag;
				if (viewCol.Style != ViewColumnStyle.Image && col.Visible)
				{
					comboField.Items.Add(col.Key);
				}
			}
			comboField.SelectedIndex = 0;
			comboDirection.SelectedIndex = 2;
			comboText.Text = text;
			// No current row or column (negative) starts the search at 0.
			startRow = (grid.Row < 0) ? 0 : grid.Row;
			startCell = (grid.Col < 0) ? 0 : grid.Col;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.comboText = new ComboBoxEx();
			this.buttonCancel = new ButtonEx();
			this.buttonFindNext = new ButtonEx();
			this.groupBox1 = new GroupBoxEx();
			this.checkWholeField = new CheckBoxEx();
			this.checkMatchCase = new CheckBoxEx();
			this.comboField = new ComboBoxEx();
			this.label3 = new System.Windows.Forms.Label();
			this.comboDirection = new ComboBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// comboText
			// 
			resources.ApplyResources(this.comboText, "comboText");
			this.comboText.Name = "comboText";
			this.comboText.TextChanged += new System.EventHandler(this.comboText_TextChanged);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonFindNext
			// 
			resources.ApplyResources(this.buttonFindNext, "buttonFindNext");
			this.buttonFindNext.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonFindNext.Name = "buttonFindNext";
			this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkWholeField);
			this.groupBox1.Controls.Add(this.checkMatchCase);
			this.groupBox1.Controls.Add(this.comboField);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.comboDirection);
			this.groupBox1.Controls.Add(this.label2);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// checkWholeField
			// 
			resources.ApplyResources(this.checkWholeField, "checkWholeField");
			this.checkWholeField.Name = "checkWholeField";
			// 
			// checkMatchCase
			// 
			resources.ApplyResources(this.checkMatchCase, "checkMatchCase");
			this.checkMatchCase.Name = "checkMatchCase";
			// 
			// comboField
			// 
			this.comboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboField, "comboField");
			this.comboField.Name = "comboField";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// comboDirection
			// 
			this.comboDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboDirection, "comboDirection");
			this.comboDirection.Items.AddRange(new object[] {
							resources.GetString("comboDirection.Items"),
							resources.GetString("comboDirection.Items1"),
							resources.GetString("comboDirection.Items2")});
			this.comboDirection.Name = "comboDirection";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// FindDialog
			// 
			this.AcceptButton = this.buttonFindNext;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonFindNext);
			this.Controls.Add(this.comboText);
			this.Controls.Add(this.label1);
			this.Name = "FindDialog";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			// The dialog closes (Grid.Find disposes it anyway): a modal dialog only hidden leaves its owner disabled
			// under Mono, and then File -> Exit no longer closes the main window.
            this.Owner.BringToFront();
			this.Owner.Focus();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{			
            this.Close();
		}

		private void comboText_TextChanged(object sender, System.EventArgs e)
		{
			buttonFindNext.Enabled = (comboText.Text.Length != 0);
		}

		private bool ContainsText(GridEXRow row, string text, out int foundInCell)
		{
			bool matchCase = checkMatchCase.Checked;
			bool wholeField = checkWholeField.Checked;
			// The field combo's first item, (Все), looks in every visible column; another item only in the column of that key.
			string field = (comboField.SelectedIndex > 0) ? comboField.Text : null;
			for (int i = startCell; i < row.Cells.Count; i++)
			{
				GridEXCell cell = row.Cells[i];
				if (cell.Column.Visible && ((field == null) || (cell.Column.Key == field)) && IsEqual(cell.Text, text, matchCase, wholeField))
				{
					foundInCell = i;
					return true;
				}
			}
			// Index Cells.Count stands for the preview text. Because the caller then sets
			// startCell past it, the next search does not test the same row's preview again and
			// moves on to the next row. A chosen field leaves the preview out.
			if ((field == null) && (startCell < row.Cells.Count) && (row.Table.PreviewRow) && (IsEqual(row.PreviewRowText, text, matchCase, wholeField)))
			{
				foundInCell = row.Cells.Count;
				return true;
			}
			foundInCell = startCell;
			return false;
		}

		private void buttonFindNext_Click(object sender, System.EventArgs e)
		{
			// Up, the direction combo's first item, goes from the current row to the first one; Down and All to the last.
			int step = (comboDirection.SelectedIndex == 0) ? -1 : 1;
			for (;;)
			{
				string findText = comboText.Text;
				for (int i = startRow; (i >= 0) && (i < grid.RowCount); i += step)
				{
					GridEXRow row = grid.GetRow(i);
					if (row.RowType == RowType.GroupRow)
					{
						// Expanding a group row adds its children to RowCount, which the loop
						// re-reads, so searching down they are searched on later passes.
						row.Expanded = true;
						row.GetChildRows();
					}
					else
					{
                        int column;
                        if (row.RowType == RowType.Record && ContainsText(row, findText, out column))
						{
							grid.Row = i;
							grid.Col = column;
							// The next click resumes in the cell after the match, so repeated
							// clicks step through every match in the same row.
							startCell = column + 1;
							startRow = i;
							ValidateDialogLocation();
							return;
						}
					}					
					// After the first row, every row is scanned from its first cell.
					startCell = 0;
				}
				// A pass that began at the first row has covered the whole grid, so there is no
				// offer to start again from the top; nor is there after a pass up to the first row.
				if ((step < 0) || ((startCell == 0) && (startRow == 0)))
				{
					App.ShowMessage(SR.GetString("FindCompleted"));
					return;
				}
				DialogResult dlgResult = App.Question(SR.GetString("FindCompletedContinue"));
				if (dlgResult == DialogResult.Yes)
				{
					startRow = 0;
					startCell = 0;
				}
				else
				{
					break;
				}
			}
		}

		private void ValidateDialogLocation()
		{
			Rectangle rect = grid.GetCellBounds(grid.Row, grid.Col);
			rect = grid.RectangleToScreen(rect);
			// The match is widened to a full-width strip of the screen, so the dialog moves off
			// the row even when it does not cover the cell.
			rect.X = 0;
			rect.Width = 10000;
			Rectangle intersect = Rectangle.Intersect(this.Bounds, rect);
			if (!intersect.IsEmpty)
			{
				Point pt = this.Location;
				Rectangle newRect = new Rectangle(new Point(pt.X, rect.Bottom + 10), this.Size);
				if (SystemInformation.WorkingArea.Bottom >= newRect.Bottom)
				{
					this.Location = new Point(this.Location.X, rect.Bottom + 10);
				}
				else
				{
					// If there is no room below the row, the dialog goes above it instead.
					this.Location = new Point(this.Location.X, rect.Top - 10 - this.Size.Height);
				}
			}
		}

		private bool IsEqual(string text, string find, bool matchCase, bool wholeField)
		{
			if (wholeField)
			{
				return (string.Compare(text, find, !matchCase) == 0);
			}
			else if (matchCase)
			{
				return (text.IndexOf(find) >= 0);
			}
			else 
			{
				return (text.ToUpper().IndexOf(find.ToUpper()) >= 0);
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			comboText.Focus();
		}
	
	}
}
