/*
 * A modal dialog for editing a grid's filter as a flat list of conditions. The constructor
 * flattens the passed condition into tempConditions, binds that list to gridConditions and fills
 * the column and operator combos. The Add and Remove buttons change that same list. OK rebuilds
 * one GridEXFilterCondition from it and stores the result in condition, which FilterCondition
 * returns. InitializeComponent must run before any of this, because it creates every control the
 * later steps use.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Janus.Windows.GridEX;
using Janus.Windows.EditControls;

using Garrotro.Adf;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Layout;

#endregion

namespace Garrotro.Adf.UI.Customize
{
	internal class Conditions : ModalDialog
	{
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private System.ComponentModel.IContainer components;

		//////////////////////////////////////////////////////////////////////////
		// Members
		//////////////////////////////////////////////////////////////////////////
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textValue2;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textValue1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboCondition;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboColumn;
		private Grid grid;
		private GridEXFilterCondition condition;

		/// <summary>
		/// Its value is null, so choosing it makes comboColumn.SelectedValue null and
		/// buttonAdd_Click returns without adding anything.
		/// </summary>
		private Garrotro.Adf.NamedObject empty = new NamedObject(null, "(нет)");
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
		private Garrotro.Adf.UI.BasicControl.GridEx gridConditions;
		/// <summary>
		/// The working list bound to gridConditions. Add and Remove change it, and OK treats entry
		/// 0 as the root.
		/// </summary>
		private System.Collections.ArrayList tempConditions;
		private System.Windows.Forms.ImageList icons;

        //////////////////////////////////////////////////////////////////////////
		// Constructor
		//////////////////////////////////////////////////////////////////////////
		public Conditions(Grid grid, GridEXFilterCondition condition)
		{
			// PopulateGrid binds gridConditions and the Fill methods set combo data sources, so
			// the controls must exist first.
			InitializeComponent();

			this.grid      = grid;
			// Keeping the original reference means FilterCondition still returns it if OK never
			// rebuilds.
			this.condition = condition;

			PopulateGrid();

			FillColumnCombo();
			FillConditionCombo();
		}

		private void FillColumnCombo()
		{
			// One extra slot for the "(нет)" entry at index 0.
			Adf.NamedObject[] columns = new Adf.NamedObject[grid.RootTable.Columns.Count+1];
			// Example: with 3 grid columns the array holds 4 slots, "(нет)" at 0 and the columns
			// at 1 to 3, and i ends at 4.
			int i = 0;

			columns[i++] = empty;

			foreach (GridEXColumn column in grid.RootTable.Columns)
			{
				// Every column's Tag must be a ViewColumn, or this cast throws.
				columns[i++] = new NamedObject(column, ((Adf.UI.Layout.ViewColumn)column.Tag).Caption);
			}
			
			// Members are set before DataSource so the binding uses them.
			this.comboColumn.ValueMember   = "Value";
			this.comboColumn.DisplayMember = "Name";

			this.comboColumn.DataSource    = columns;

			if ((condition != null) && (condition.Column != null))
			{
				// Preselects the root condition's column; the child conditions' columns are not
				// shown here.
				this.comboColumn.SelectedValue = condition.Column;
			}
			else
			{
			    // With no condition to edit, the dialog starts on "(нет)", so no column is chosen.
			    this.comboColumn.SelectedIndex = 0;
			}
		}

		private void FillConditionCombo()
		{
			// Enum.GetValues lists the ConditionOperator members in order of their underlying
			// values, so index 0 is the operator that Add resets to.
			this.comboCondition.DataSource = Enum.GetValues(typeof(ConditionOperator));
		}

		private void PopulateGrid()
		{
			tempConditions = new ArrayList();

			// A null condition leaves the list empty, and OK then refuses to close until something
			// is added.
			if (condition != null)
			{
				tempConditions.Add(condition);

				// The passed condition and its direct children are flattened into one list, root
				// first, which is the order OK rebuilds from.
				foreach (GridEXFilterCondition con in condition.Conditions)
				{
					tempConditions.Add(con);
				}
			}
			// An empty data member binds the list itself, one row per condition object.
			gridConditions.SetDataBinding(tempConditions, string.Empty);
		}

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
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridConditions_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Conditions));
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textValue2 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.textValue1 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.comboCondition = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboColumn = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.gridConditions = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.icons = new System.Windows.Forms.ImageList(this.components);
            this.buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridConditions)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.textValue2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textValue1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboCondition);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboColumn);
            this.groupBox1.Location = new System.Drawing.Point(8, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(428, 140);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Условия отбора";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(292, 108);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(124, 24);
            this.buttonAdd.TabIndex = 8;
            this.buttonAdd.Text = "Добавить к списку";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // textValue2
            // 
            this.textValue2.Location = new System.Drawing.Point(292, 80);
            this.textValue2.Name = "textValue2";
            this.textValue2.Size = new System.Drawing.Size(124, 21);
            this.textValue2.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(292, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Значение 2:";
            // 
            // textValue1
            // 
            this.textValue1.Location = new System.Drawing.Point(292, 36);
            this.textValue1.Name = "textValue1";
            this.textValue1.Size = new System.Drawing.Size(124, 21);
            this.textValue1.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(292, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Значение 1:";
            // 
            // comboCondition
            // 
            this.comboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCondition.Location = new System.Drawing.Point(156, 36);
            this.comboCondition.Name = "comboCondition";
            this.comboCondition.Size = new System.Drawing.Size(128, 21);
            this.comboCondition.TabIndex = 3;
            this.comboCondition.SelectedIndexChanged += new System.EventHandler(this.comboCondition_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(156, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Условие:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Поле:";
            // 
            // comboColumn
            // 
            this.comboColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboColumn.Location = new System.Drawing.Point(8, 36);
            this.comboColumn.Name = "comboColumn";
            this.comboColumn.Size = new System.Drawing.Size(140, 21);
            this.comboColumn.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(356, 292);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(268, 292);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // gridConditions
            // 
            this.gridConditions.AcceptsEscape = false;
            this.gridConditions.AllowColumnDrag = false;
            this.gridConditions.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridConditions.AutomaticSort = false;
            this.gridConditions.ColumnAutoResize = true;
            this.gridConditions.Cursor = System.Windows.Forms.Cursors.Default;
            gridConditions_DesignTimeLayout.LayoutString = resources.GetString("gridConditions_DesignTimeLayout.LayoutString");
            this.gridConditions.DesignTimeLayout = gridConditions_DesignTimeLayout;
            this.gridConditions.GroupByBoxVisible = false;
            this.gridConditions.ImageList = this.icons;
            this.gridConditions.Location = new System.Drawing.Point(8, 8);
            this.gridConditions.Name = "gridConditions";
            this.gridConditions.Size = new System.Drawing.Size(428, 100);
            this.gridConditions.TabIndex = 0;
            this.gridConditions.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gridConditions.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridConditions_FormattingRow);
            // 
            // icons
            // 
            this.icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons.ImageStream")));
            this.icons.TransparentColor = System.Drawing.Color.Transparent;
            this.icons.Images.SetKeyName(0, "");
            this.icons.Images.SetKeyName(1, "");
            this.icons.Images.SetKeyName(2, "");
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(356, 116);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(80, 24);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Удалить";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // Conditions
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(442, 324);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.gridConditions);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "Conditions";
            this.Text = "Отбор";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridConditions)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Only a non-empty list produces a new filter; the empty case is handled in the else
			// branch.
			if (tempConditions.Count > 0)
			{
				GridEXFilterCondition fc = (GridEXFilterCondition)tempConditions[0];

				// New objects are built from column, operator and values only, so the root's own
				// children are not carried over a second time.
				GridEXFilterCondition c = new GridEXFilterCondition(
					fc.Column,
					fc.ConditionOperator,
					fc.Value1,
					fc.Value2
					);
		
				// The first listed condition becomes the root and every later one is joined to it
				// with And, whatever operator linked them before.
				for (int i = 1; i < tempConditions.Count; i++)
				{
	                fc = (GridEXFilterCondition)tempConditions[i];

					c.AddCondition(LogicalOperator.And, new GridEXFilterCondition(
						fc.Column,
						fc.ConditionOperator,
						fc.Value1,
						fc.Value2));
				}

				// A new tree replaces the stored reference, and the passed-in condition object is
				// not modified.
				condition = c;
			}
			else
			{
				// The button's DialogResult is OK, so resetting it to None keeps the dialog open
				// until a condition is added.
				this.DialogResult = DialogResult.None;
				Garrotro.Adf.App.ShowMessage(Garrotro.Adf.SR.GetString("NeedCondition"));
			}
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedValue is the NamedObject's Value, meaning the GridEXColumn, or null for
				// "(нет)".
				GridEXColumn column = (GridEXColumn)this.comboColumn.SelectedValue;
				if (column == null)
				{
					return;
				}
				// Unboxes the enum value taken from the Enum.GetValues array bound to the combo.
				ConditionOperator operand = (ConditionOperator)this.comboCondition.SelectedValue;

				object value1 = null;
				object value2 = null;

				object dummy;

				// An empty box leaves the value null, which is what the no-value operators need.
				if (textValue1.Text.Length > 0)
				{
					// Text that cannot be converted to the column type throws here; the catch
					// shows the error and the list stays unchanged.
					dummy = Convert.ChangeType(textValue1.Text, column.Type);
					value1 = dummy;
				}
				if (textValue2.Text.Length > 0)
				{
					// The second value is converted to the same column type as the first, ready
					// for Between and NotBetween.
					dummy = Convert.ChangeType(textValue2.Text, column.Type);
					value2 = dummy;
				}

				GridEXFilterCondition con = new GridEXFilterCondition(
					column,
					operand,
					value1,
					value2
					);

				tempConditions.Add(con);
				// Refetch is needed for the grid to show the item added to the bound list.
				gridConditions.Refetch();

                // Index 0 is "(нет)", so the next Add does nothing until a column is picked again.
                this.comboColumn.SelectedIndex    = 0;
				// Resetting the index raises SelectedIndexChanged, which sets the value boxes for
				// the first operator.
				this.comboCondition.SelectedIndex = 0;
				textValue1.Text = string.Empty; 
				textValue2.Text = string.Empty;
			}
			catch (Exception ex)
			{
				// Covers both conversion errors and casts, and leaves the form open.
				App.ShowError(ex);
			}
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			// Есть причина!!!
			this.gridConditions.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			// AllowDelete is switched on only for this call and set back to False, so rows can be
			// removed through this button alone.
			gridConditions.Delete();
			// Delete removes the grid's current row, which is bound to an entry of tempConditions.
			this.gridConditions.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
		}

		private void gridConditions_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			// Only data rows carry a condition; other row types are left as they are.
			if (e.Row.RowType == Janus.Windows.GridEX.RowType.Record)
			{
				GridEXColumn column = (GridEXColumn)e.Row.Cells["Column"].Value;
				// The cell holds the GridEXColumn object itself, so its caption is shown in its
				// place.
				e.Row.Cells["Column"].Text = column.Caption;
			}
		}

		private void comboCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also runs while the combo is being bound or reset, and sets which value boxes accept
			// input.
			ConditionOperator cond = (ConditionOperator)comboCondition.SelectedValue;

			switch (cond)
			{
				case ConditionOperator.IsNull :
				case ConditionOperator.IsTrue :
				case ConditionOperator.IsNotNull :
				case ConditionOperator.IsFalse :
					
					// These operators take no value, so both boxes are cleared as well as
					// disabled, and Add then stores null values.
					this.textValue1.Text = string.Empty;
					this.textValue1.Enabled = false;
					this.textValue2.Text = string.Empty;
					this.textValue2.Enabled = false;
					break;
				// These operators take a range, so both boxes stay enabled and their text is kept.
				case ConditionOperator.Between :
				case ConditionOperator.NotBetween :
					
					this.textValue1.Enabled = true;
					this.textValue2.Enabled = true;
					break;
				default: // All other operands.
					this.textValue1.Enabled = true;
					// One-value operators clear the second box so stale text is not converted on
					// Add.
					this.textValue2.Text = string.Empty;
					this.textValue2.Enabled = false;
					break;
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// Properties
		//////////////////////////////////////////////////////////////////////////
		public GridEXFilterCondition FilterCondition
		{
			get
			{
				// Holds the rebuilt condition only after a successful OK; otherwise it is the one
				// passed in, possibly null.
				return condition;
			}
		}
	}
}
