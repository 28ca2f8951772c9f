/*
 * A dialog for editing a grid's conditional formatting rules. The rules are edited as copies. The
 * constructor clones the grid's rules into a working list and binds that list to the rules grid.
 * Selecting a row sets ActiveCondition, which loads that rule into the property panel; the panel's
 * handlers then write name, font, colours and filter straight back into the selected copy. The OK
 * click checks that names are unique and that every rule has a filter. Apply, the base dialog's
 * override, then replaces the grid's rules with the working list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Data;
using Janus.Windows.GridEX;

using Garrotro.Adf;
using Garrotro.Adf.UI.BasicControl;


namespace Garrotro.Adf.UI.Customize
{
	internal class GridFormatConditions : CustomizeDialog
    {
        private System.Windows.Forms.ImageList icons;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDelete;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonMoveUp;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonMoveDown;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.GridEx gridConditions;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
        private System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textName;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFont;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonConditions;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textFont;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The customizable object this dialog was opened for; its root table's FormatConditions is
        /// read once at start and rewritten by Apply.
        /// </summary>
        private Grid grid;
        /// <summary>
        /// The working list bound to gridConditions. Its order is the row order and the order Apply
        /// writes back.
        /// </summary>
        private ArrayList tempConditions;
        private System.Windows.Forms.Label labelCondition;
        private System.Windows.Forms.ColorDialog colorDialog;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonBackground;
        private System.Windows.Forms.PictureBox pictureBackground;
        /// <summary>
        /// The rule shown in the property panel, or null when no row is current; it is assigned
        /// only through the ActiveCondition setter.
        /// </summary>
        private Janus.Windows.GridEX.GridEXFormatCondition activeCondition;

		public GridFormatConditions(ICustomizable customizable) : base(customizable)
		{
			InitializeComponent();
			// The cast throws if the customizable object is not a Grid.
			grid = (Grid) CustomizableObject;
			// This runs after InitializeComponent because it binds to gridConditions, which must
			// already exist.
			PopulateConditionsList();
		}
        /// <summary>
        /// The components container owns the icons ImageList, so disposing it releases the images.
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

		#region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, this wires the grid and button handlers. The property-panel controls
        /// start disabled until a rule is selected, and labelCondition.Tag stores the placeholder
        /// text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garrotro.Adf.UI.Customize.GridFormatConditions));
            Janus.Windows.GridEX.GridEXLayout gridConditions_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.icons = new System.Windows.Forms.ImageList(this.components);
            this.gridConditions = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonMoveUp = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonMoveDown = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.pictureBackground = new System.Windows.Forms.PictureBox();
            this.buttonBackground = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.labelCondition = new System.Windows.Forms.Label();
            this.buttonConditions = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textFont = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.buttonFont = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gridConditions)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // colorDialog
            // 
            this.colorDialog.AnyColor = true;
            // 
            // icons
            // 
            this.icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons.ImageStream")));
            this.icons.TransparentColor = System.Drawing.Color.Transparent;
            this.icons.Images.SetKeyName(0, "");
            this.icons.Images.SetKeyName(1, "");
            this.icons.Images.SetKeyName(2, "");
            // 
            // gridConditions
            // 
            this.gridConditions.ColumnAutoResize = true;
            this.gridConditions.Cursor = System.Windows.Forms.Cursors.Default;
            gridConditions_DesignTimeLayout.LayoutString = resources.GetString("gridConditions_DesignTimeLayout.LayoutString");
            this.gridConditions.DesignTimeLayout = gridConditions_DesignTimeLayout;
            this.gridConditions.GroupByBoxVisible = false;
            this.gridConditions.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridConditions.ImageList = this.icons;
            this.gridConditions.Location = new System.Drawing.Point(8, 8);
            this.gridConditions.Name = "gridConditions";
            this.gridConditions.Size = new System.Drawing.Size(332, 160);
            this.gridConditions.TabIndex = 33;
            this.gridConditions.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.gridConditions_UpdatingRecord);
            this.gridConditions.LoadingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridConditions_LoadingRow);
            this.gridConditions.SelectionChanged += new System.EventHandler(this.gridConditions_SelectionChanged);
            this.gridConditions.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridConditions_FormattingRow);
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAdd.Location = new System.Drawing.Point(348, 8);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 24);
            this.buttonAdd.TabIndex = 37;
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDelete.Location = new System.Drawing.Point(348, 40);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(80, 24);
            this.buttonDelete.TabIndex = 35;
            this.buttonDelete.Text = "Удалить";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonMoveUp.Location = new System.Drawing.Point(348, 72);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(80, 24);
            this.buttonMoveUp.TabIndex = 34;
            this.buttonMoveUp.Text = "Вверх";
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonMoveDown.Location = new System.Drawing.Point(348, 104);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(80, 24);
            this.buttonMoveDown.TabIndex = 36;
            this.buttonMoveDown.Text = "Вниз";
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(348, 320);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 39;
            this.buttonCancel.Text = "Отмена";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(260, 320);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 38;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.pictureBackground);
            this.groupBox1.Controls.Add(this.buttonBackground);
            this.groupBox1.Controls.Add(this.labelCondition);
            this.groupBox1.Controls.Add(this.buttonConditions);
            this.groupBox1.Controls.Add(this.textFont);
            this.groupBox1.Controls.Add(this.buttonFont);
            this.groupBox1.Controls.Add(this.textName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 176);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 136);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Свойства выбранного правила";
            // 
            // pictureBackground
            // 
            this.pictureBackground.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBackground.Location = new System.Drawing.Point(112, 76);
            this.pictureBackground.Name = "pictureBackground";
            this.pictureBackground.Size = new System.Drawing.Size(44, 21);
            this.pictureBackground.TabIndex = 7;
            this.pictureBackground.TabStop = false;
            // 
            // buttonBackground
            // 
            this.buttonBackground.Enabled = false;
            this.buttonBackground.Location = new System.Drawing.Point(8, 76);
            this.buttonBackground.Name = "buttonBackground";
            this.buttonBackground.Size = new System.Drawing.Size(96, 22);
            this.buttonBackground.TabIndex = 6;
            this.buttonBackground.Text = "Цвет фона...";
            this.buttonBackground.Click += new System.EventHandler(this.buttonBackground_Click);
            // 
            // labelCondition
            // 
            this.labelCondition.Location = new System.Drawing.Point(116, 108);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.Size = new System.Drawing.Size(296, 16);
            this.labelCondition.TabIndex = 5;
            this.labelCondition.Tag = "(необходимо определить условие)";
            this.labelCondition.Text = "(необходимо определить условие)";
            // 
            // buttonConditions
            // 
            this.buttonConditions.Enabled = false;
            this.buttonConditions.Location = new System.Drawing.Point(8, 104);
            this.buttonConditions.Name = "buttonConditions";
            this.buttonConditions.Size = new System.Drawing.Size(96, 22);
            this.buttonConditions.TabIndex = 4;
            this.buttonConditions.Text = "Условие...";
            this.buttonConditions.Click += new System.EventHandler(this.buttonConditions_Click);
            // 
            // textFont
            // 
            this.textFont.BackColor = System.Drawing.SystemColors.Window;
            this.textFont.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textFont.Location = new System.Drawing.Point(112, 48);
            this.textFont.Name = "textFont";
            this.textFont.ReadOnly = true;
            this.textFont.Size = new System.Drawing.Size(300, 21);
            this.textFont.TabIndex = 3;
            // 
            // buttonFont
            // 
            this.buttonFont.Enabled = false;
            this.buttonFont.Location = new System.Drawing.Point(8, 48);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(96, 22);
            this.buttonFont.TabIndex = 2;
            this.buttonFont.Text = "Шрифт...";
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // textName
            // 
            this.textName.Enabled = false;
            this.textName.Location = new System.Drawing.Point(112, 20);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(300, 21);
            this.textName.TabIndex = 1;
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование:";
            // 
            // fontDialog
            // 
            this.fontDialog.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fontDialog.ShowColor = true;
            // 
            // GridFormatConditions
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(434, 352);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.gridConditions);
            this.Name = "GridFormatConditions";
            this.Text = "Условное форматирование";
            ((System.ComponentModel.ISupportInitialize)(this.gridConditions)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBackground)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region Event Handlers
		private void buttonFont_Click(object sender, System.EventArgs e)
		{
			// The font is cloned so that cancelling the dialog leaves textFont's font unchanged.
			fontDialog.Font = (Font) (textFont.Font.Clone());
			fontDialog.Color = textFont.ForeColor;

			if (fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				UpdateFont(fontDialog.Font, fontDialog.Color);

				if (activeCondition != null)
				{
					activeCondition.FormatStyle.Font = fontDialog.Font;
					activeCondition.FormatStyle.ForeColor = fontDialog.Color;
					gridConditions.Refresh();
				}
			}
		}

		/// <summary>
		/// textFont serves as the preview and as the starting point for the next font dialog, so
		/// its font and colour must stay in step with the selected rule.
		/// </summary>
		private void UpdateFont(Font font, Color color)
		    {
		        textFont.Text = GridAppearanceDialog.FontToString(grid, font);
		        textFont.Font = font;
		        textFont.ForeColor = color;
		    }

		private void PopulateConditionsList()
		{
			// The dialog edits clones rather than the grid's own rules, so Cancel leaves the grid
			// untouched and only Apply replaces them.
			tempConditions = new ArrayList();
			foreach (GridEXFormatCondition cond in grid.RootTable.FormatConditions)
			{
				tempConditions.Add(Clone(cond));
			}
			// An empty data member binds the list itself, so each record's DataRow is one
			// GridEXFormatCondition.
			gridConditions.SetDataBinding(tempConditions, String.Empty);

			UpdateButtonState();
		}

		/// <summary>
		/// Deep copy: the format style and the filter condition are rebuilt, so edits here never
		/// reach the grid's rule. The filter tree is copied at every level, including nested
		/// condition groups.
		/// </summary>
		private GridEXFormatCondition Clone(GridEXFormatCondition c)
		{
			GridEXFormatCondition cond = new GridEXFormatCondition(c.Column, c.ConditionOperator, c.Value1, c.Value2);
			if (c.FormatStyle != null)
			{
				cond.FormatStyle = new GridEXFormatStyle(c.FormatStyle);
			}
			cond.Key = c.Key;
			cond.Enabled = c.Enabled;

			if (c.FilterCondition != null)
			{
				// The top-level node is rebuilt from its column, operator and values, and each
				// child subtree goes through CloneFilter under its own logical operator.
				GridEXFilterCondition fc = new GridEXFilterCondition(
					c.FilterCondition.Column,
					c.FilterCondition.ConditionOperator,
					c.FilterCondition.Value1,
					c.FilterCondition.Value2);

				foreach (GridEXFilterCondition child in c.FilterCondition.Conditions)
				{
					fc.AddCondition(
						child.LogicalOperator, 
						CloneFilter(child));
				}
				cond.FilterCondition = fc;
			}

			return cond;
		}

		/// <summary>
		/// This recurses once per nesting level. For a group with children A and B, where B holds
		/// C, the result is a new group that holds copies of A and B, and the copy of B holds a
		/// copy of C.
		/// </summary>
		private GridEXFilterCondition CloneFilter(GridEXFilterCondition c)
		{
			GridEXFilterCondition fc = new GridEXFilterCondition(c.Column, c.ConditionOperator, c.Value1, c.Value2);
			foreach (GridEXFilterCondition child in c.Conditions)
			{
				fc.AddCondition(child.LogicalOperator, CloneFilter(child));
			}
			return fc;
		}
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// A new rule has no filter, so OK rejects it until Условие... has set one.
			GridEXFormatCondition cond = new GridEXFormatCondition();
			cond.Key = "Без имени";
			tempConditions.Add(cond);
			// ArrayList raises no change notifications, so the grid must refetch to show the added
			// item.
			gridConditions.Refetch();
			// The new rule is last in the list; selecting it loads it into the property panel.
			gridConditions.Row = gridConditions.RecordCount - 1;
			UpdateButtonState();
		}

		private void gridConditions_SelectionChanged(object sender, System.EventArgs e)
		{
			// A negative Row means no record is current, for example after the last rule is
			// deleted, which clears and disables the panel.
			if (gridConditions.Row >= 0)
			{
				ActiveCondition = gridConditions.GetRow().DataRow as GridEXFormatCondition;
			}
			else
			{
				ActiveCondition = null;
			}
			UpdateButtonState();
		}

		private GridEXFormatCondition ActiveCondition
		{
			get
			{
				return activeCondition;
			}
			set
			{
				// Assigning the field before OnActiveConditionChanged matters. Setting
				// textName.Text there raises TextChanged, which writes the name back into the new
				// condition, or into nothing when the selection is cleared.
				if (value != activeCondition)
				{
					activeCondition = value;
					OnActiveConditionChanged();
				}
			}
		}

		private void OnActiveConditionChanged()
		{
			if (activeCondition != null)
			{
				buttonFont.Enabled = true;
				buttonBackground.Enabled = true;
				buttonConditions.Enabled = true;
				textName.Enabled = true;

				// This raises textName_TextChanged, which writes the same key back and refreshes
				// the grid.
				textName.Text = activeCondition.Key;

				UpdateFont(activeCondition.FormatStyle.Font, activeCondition.FormatStyle.ForeColor);

				// Color.Empty means the rule sets no background, so the swatch shows the window
				// colour instead.
				if (activeCondition.FormatStyle.BackColor == Color.Empty)
				{
					pictureBackground.BackColor = SystemColors.Window;
				}
				else
				{
					pictureBackground.BackColor = activeCondition.FormatStyle.BackColor;
				}

				if (activeCondition.FilterCondition != null)
				{
					// The filter's ToString gives the readable summary shown beside the Условие...
					// button.
					labelCondition.Text = activeCondition.FilterCondition.ToString();
				}
				else
				{
					// Tag holds the placeholder text so it can be restored when there is no
					// condition.
					labelCondition.Text = (string) labelCondition.Tag;
				}
			}
			else
			{
				buttonFont.Enabled = false;
				buttonBackground.Enabled = false;
				buttonConditions.Enabled = false;
				textName.Enabled = false;

				textName.Text = string.Empty;

				labelCondition.Text = (string) labelCondition.Tag;

				pictureBackground.BackColor = SystemColors.Window;
			}
		}
		/// <summary>
		/// Each keystroke renames the rule at once; duplicate names are caught only when OK is
		/// clicked.
		/// </summary>
		private void textName_TextChanged(object sender, System.EventArgs e)
		{
			if (activeCondition != null)
			{
				activeCondition.Key = textName.Text;
				gridConditions.Refresh();
			}

		}
		/// <summary>
		/// Each row is drawn in its own rule's style, as a preview.
		/// </summary>
		private void gridConditions_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			if (e.Row.RowType == RowType.Record)
			{
				// A direct cast is used because every bound item is a GridEXFormatCondition. The
				// preview follows edits because font, colour and name changes call Refresh.
				e.Row.RowStyle = ((GridEXFormatCondition) e.Row.DataRow).FormatStyle;
			}
		}

		private void buttonConditions_Click(object sender, System.EventArgs e)
		{
			// The button is enabled only while a rule is selected, so ActiveCondition is not null
			// here. A new rule passes a null filter to the Conditions dialog.
			using (Conditions f = new Conditions(grid, ActiveCondition.FilterCondition))
			{
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					// The filter returned by the dialog replaces the rule's filter as a whole.
					ActiveCondition.FilterCondition = f.FilterCondition;
					labelCondition.Text = f.FilterCondition.ToString();
				}
			}
		}

		/// <summary>
		/// Rules are replaced wholesale, in list order, so the order set with the Up and Down
		/// buttons becomes the rules' order on the grid.
		/// </summary>
		protected override void Apply()
		{
			grid.RootTable.FormatConditions.Clear();
			foreach (GridEXFormatCondition cond in tempConditions)
			{
				grid.RootTable.FormatConditions.Add(cond);
			}
		}

		/// <summary>
		/// The checkbox column is not bound to Enabled. It is copied in here and copied out in
		/// LoadingRow.
		/// </summary>
		private void gridConditions_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
		    {
		        // This reads the current row, the one being committed, and stores its checkbox in
		        // the rule.
		        GridEXRow row = gridConditions.GetRow();
		        GridEXFormatCondition cond = row.DataRow as GridEXFormatCondition;
		        cond.Enabled = row.IsChecked;
		    }

		private void gridConditions_LoadingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		    {
		        if (e.Row.RowType == RowType.Record)
		        {
		            GridEXFormatCondition cond = e.Row.DataRow as GridEXFormatCondition;
		            e.Row.IsChecked = cond.Enabled;
		        }
		    }


		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Leaving edit mode commits a pending cell edit, such as an Enabled checkbox, before
			// the rules are checked.
			if (gridConditions.EditMode == EditMode.EditOn)
			{
				gridConditions.EditMode = EditMode.EditOff;
			}

			// The Hashtable serves as a set of keys already seen. For keys "A", "Без имени" and
			// "Без имени", the third is found in it and the dialog stays open.
			Hashtable map = new Hashtable();
			foreach (GridEXFormatCondition condition in tempConditions)
			{
				// Keys are compared as exact strings, so two rules left with the default name from
				// Add are rejected until one is renamed.
				if (map.ContainsKey(condition.Key))
				{
					// Resetting DialogResult keeps the dialog open after the OK button's preset
					// result.
					DialogResult = DialogResult.None;
					App.ShowMessage(SR.GetString("NamesShouldbeDifferent"));
					return;
				}
				else
				{
					map.Add(condition.Key, null);
				}

				// The checks run rule by rule in list order, so the first rule that fails decides
				// which message is shown.
				if (condition.FilterCondition == null)
				{
					DialogResult = DialogResult.None;
					App.ShowMessage(SR.GetString("NeedCondition"));
					return;
				}
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// Deleting is allowed only for this call, so rows are removed through this button
			// alone.
			gridConditions.AllowDelete = InheritableBoolean.True;
			// The current row is removed from the bound list. UpdateButtonState then recomputes
			// the buttons from the new count.
			gridConditions.Delete();
			gridConditions.AllowDelete = InheritableBoolean.False;
			UpdateButtonState();
		}

		/// <summary>
		/// The Down button is enabled only when Row &lt; RecordCount - 1, so idx + 1 stays in
		/// range. For example, idx 2 of 5 is removed and reinserted at 3.
		/// </summary>
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
            GridEXFormatCondition cond = gridConditions.GetRow().DataRow as GridEXFormatCondition;
			int idx = tempConditions.IndexOf(cond);
			tempConditions.RemoveAt(idx);
			tempConditions.Insert(idx + 1, cond);
			// Refetch shows the new order, and selecting idx + 1 keeps the moved rule current, so
			// repeated clicks keep moving the same rule.
			gridConditions.Refetch();
			gridConditions.Row = idx + 1;
		}

		/// <summary>
		/// The Up button is enabled only when Row &gt; 0, so idx - 1 is never negative.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
            // For example, idx 3 is removed and reinserted at 2, and Row follows it to 2.
            GridEXFormatCondition cond = gridConditions.GetRow().DataRow as GridEXFormatCondition;
			int idx = tempConditions.IndexOf(cond);
			tempConditions.RemoveAt(idx);
			tempConditions.Insert(idx - 1, cond);
			gridConditions.Refetch();
			gridConditions.Row = idx - 1;
		}

		private void UpdateButtonState()
		{
			// For example, with 4 records and Row 3, Delete and Up are enabled and Down is
			// disabled; with Row -1 only Delete stays enabled.
			buttonDelete.Enabled = gridConditions.RecordCount > 0;
			buttonMoveDown.Enabled = gridConditions.Row >= 0 && gridConditions.Row < gridConditions.RecordCount - 1;
			buttonMoveUp.Enabled = gridConditions.Row > 0;
		}

		private void buttonBackground_Click(object sender, System.EventArgs e)
		{
			// A rule with no background shows the window colour in the swatch, so the dialog
			// starts there and OK stores that colour as an explicit background.
			colorDialog.Color = pictureBackground.BackColor;
			if (colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				if (activeCondition != null) 
				{
					pictureBackground.BackColor = colorDialog.Color;
					activeCondition.FormatStyle.BackColor = colorDialog.Color;
					gridConditions.Refresh();
				}
			}
		}
		#endregion
	}
}
