/*
 * Edits up to four grouping levels of a Janus TimeLine, plus whether its groups show expanded or
 * collapsed. Each level has a field combo and an ascending/descending radio pair, and index i
 * means the same level in all three collections. Initialize fills each combo with a "none" entry
 * followed by the timeline's fields and then loads the current groups. The selection handler keeps
 * the levels chained, so a level can only be set once the level above it has a field. Apply
 * rebuilds the timeline's Groups from the combos in order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.TimeLine;

namespace Garrotro.Adf.UI.Customize
{
	/// <summary>
	/// Summary description for TimeLineGroupByDialog.
	/// </summary>
	internal class TimeLineGroupByDialog : Garrotro.Adf.UI.Customize.CustomizeDialog
	{
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox2;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox3;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox4;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonClear;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboExpandCollapse;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDescending0;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioAscending0;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboColumn0;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDescending1;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioAscending1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboColumn1;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDescending2;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioAscending2;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboColumn2;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDescending3;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioAscending3;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboColumn3;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Garrotro.Adf.UI.BasicControl.RadioButtonEx[] radioAscending;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx[] radioDescending;
		private System.Collections.ArrayList comboColumn = new ArrayList();
		/// <summary>
		/// The control being edited; Initialize reads its Fields, Groups and GroupMode, and Apply
		/// replaces its Groups and GroupMode.
		/// </summary>
		private TimeLine timeLine;

		/// <summary>
		/// Builds the controls only: the level collections stay empty and timeLine stays null,
		/// which the other constructor fills in.
		/// </summary>
		public TimeLineGroupByDialog()
		{
			InitializeComponent();
		}

		public TimeLineGroupByDialog(ICustomizable customizable):base(customizable)
		{
			InitializeComponent();

			// The cast throws InvalidCastException if the customized object is not a TimeLine.
			timeLine = (TimeLine) CustomizableObject;

			// The order 0 to 3 matters: the handler reaches the next level through i+1, and Apply
			// stops at the first empty level.
			comboColumn.AddRange(new Garrotro.Adf.UI.BasicControl.ComboBoxEx[]{comboColumn0,comboColumn1,comboColumn2,comboColumn3});
			radioAscending = new Garrotro.Adf.UI.BasicControl.RadioButtonEx[]{radioAscending0,radioAscending1,radioAscending2,radioAscending3};
			radioDescending = new Garrotro.Adf.UI.BasicControl.RadioButtonEx[]{radioDescending0,radioDescending1,radioDescending2,radioDescending3};

			Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeLineGroupByDialog));
			this.buttonClear = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.comboExpandCollapse = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.radioDescending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn0 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.radioDescending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox3 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.radioDescending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn2 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox4 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.radioDescending3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn3 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonClear
			// 
			resources.ApplyResources(this.buttonClear, "buttonClear");
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			// 
			// comboExpandCollapse
			// 
			this.comboExpandCollapse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboExpandCollapse.Items.AddRange(new object[] {
            resources.GetString("comboExpandCollapse.Items"),
            resources.GetString("comboExpandCollapse.Items1")});
			resources.ApplyResources(this.comboExpandCollapse, "comboExpandCollapse");
			this.comboExpandCollapse.Name = "comboExpandCollapse";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.radioDescending0);
			this.groupBox1.Controls.Add(this.radioAscending0);
			this.groupBox1.Controls.Add(this.comboColumn0);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// radioDescending0
			// 
			resources.ApplyResources(this.radioDescending0, "radioDescending0");
			this.radioDescending0.Name = "radioDescending0";
			// 
			// radioAscending0
			// 
			resources.ApplyResources(this.radioAscending0, "radioAscending0");
			this.radioAscending0.Checked = true;
			this.radioAscending0.Name = "radioAscending0";
			this.radioAscending0.TabStop = true;
			// 
			// comboColumn0
			// 
			this.comboColumn0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboColumn0.Items.AddRange(new object[] {
            resources.GetString("comboColumn0.Items")});
			resources.ApplyResources(this.comboColumn0, "comboColumn0");
			this.comboColumn0.Name = "comboColumn0";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.radioDescending1);
			this.groupBox2.Controls.Add(this.radioAscending1);
			this.groupBox2.Controls.Add(this.comboColumn1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// radioDescending1
			// 
			resources.ApplyResources(this.radioDescending1, "radioDescending1");
			this.radioDescending1.Name = "radioDescending1";
			// 
			// radioAscending1
			// 
			resources.ApplyResources(this.radioAscending1, "radioAscending1");
			this.radioAscending1.Checked = true;
			this.radioAscending1.Name = "radioAscending1";
			this.radioAscending1.TabStop = true;
			// 
			// comboColumn1
			// 
			this.comboColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboColumn1, "comboColumn1");
			this.comboColumn1.Items.AddRange(new object[] {
            resources.GetString("comboColumn1.Items")});
			this.comboColumn1.Name = "comboColumn1";
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.radioDescending2);
			this.groupBox3.Controls.Add(this.radioAscending2);
			this.groupBox3.Controls.Add(this.comboColumn2);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// radioDescending2
			// 
			resources.ApplyResources(this.radioDescending2, "radioDescending2");
			this.radioDescending2.Name = "radioDescending2";
			// 
			// radioAscending2
			// 
			resources.ApplyResources(this.radioAscending2, "radioAscending2");
			this.radioAscending2.Checked = true;
			this.radioAscending2.Name = "radioAscending2";
			this.radioAscending2.TabStop = true;
			// 
			// comboColumn2
			// 
			this.comboColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboColumn2, "comboColumn2");
			this.comboColumn2.Items.AddRange(new object[] {
            resources.GetString("comboColumn2.Items")});
			this.comboColumn2.Name = "comboColumn2";
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.radioDescending3);
			this.groupBox4.Controls.Add(this.radioAscending3);
			this.groupBox4.Controls.Add(this.comboColumn3);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// radioDescending3
			// 
			resources.ApplyResources(this.radioDescending3, "radioDescending3");
			this.radioDescending3.Name = "radioDescending3";
			// 
			// radioAscending3
			// 
			resources.ApplyResources(this.radioAscending3, "radioAscending3");
			this.radioAscending3.Checked = true;
			this.radioAscending3.Name = "radioAscending3";
			this.radioAscending3.TabStop = true;
			// 
			// comboColumn3
			// 
			this.comboColumn3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboColumn3, "comboColumn3");
			this.comboColumn3.Items.AddRange(new object[] {
            resources.GetString("comboColumn3.Items")});
			this.comboColumn3.Name = "comboColumn3";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// TimeLineGroupByDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboExpandCollapse);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.Name = "TimeLineGroupByDialog";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Initialize()
		{
			foreach(Garrotro.Adf.UI.BasicControl.ComboBoxEx c in comboColumn)
			{
				c.Items.Clear();
				// A wrapper around null sits at index 0, and everywhere else SelectedIndex 0 means
				// "no grouping at this level".
				c.Items.Add(new TimeLineFieldInfo(null));

				foreach (Janus.Windows.TimeLine.TimeLineField f in timeLine.Fields)
				{
					c.Items.Add(new TimeLineFieldInfo(f));
				}

				// The handler is attached only after index 0 is set, so this initial selection
				// starts no cascade.
				c.SelectedIndex = 0;
				c.SelectedIndexChanged +=new EventHandler(comboColumn_SelectedIndexChanged);

			}
			// Every level starts cleared: the levels after the first and each level's sort order stay off until the
			// level above has a field, as loading the groups below gives them.
			buttonClear_Click(this, EventArgs.Empty);

			int i = 0;
			foreach(Janus.Windows.TimeLine.TimeLineGroup g in timeLine.Groups)
			{
				Garrotro.Adf.UI.BasicControl.ComboBoxEx combo = (Garrotro.Adf.UI.BasicControl.ComboBoxEx) comboColumn[i];
				// On a DropDownList combo, setting Text selects the item whose display string,
				// here the field key, matches. That raises the handler, which enables the next
				// level and this level's radios.
				combo.Text = g.Field.Key;
				if (g.SortOrder == Janus.Windows.TimeLine.SortOrder.Descending)
				{
					((RadioButton) radioDescending[i]).Checked = true;
				}
				else
				{
					((RadioButton) radioAscending[i]).Checked = true;
				}
				i++;

			}

			// Index 1 of comboExpandCollapse stands for Expand and index 0 for Collapse; Apply
			// uses the same mapping.
			if (timeLine.GroupMode == Janus.Windows.TimeLine.GroupMode.Expand)
			{
				comboExpandCollapse.SelectedIndex = 1;
			}
			else
			{
				comboExpandCollapse.SelectedIndex = 0;
			}
			
		}

		protected override void Apply()
		{
			int i = 0;
			// The groups are cleared first so Apply replaces the grouping instead of appending to
			// it.
			timeLine.Groups.Clear();

			if (comboExpandCollapse.SelectedIndex == 0)
			{
				timeLine.GroupMode = Janus.Windows.TimeLine.GroupMode.Collapse;
			}
			else
			{
				timeLine.GroupMode = Janus.Windows.TimeLine.GroupMode.Expand;
			}

			foreach(Garrotro.Adf.UI.BasicControl.ComboBoxEx c in comboColumn)
			{
				// Levels after the first empty one are ignored, so with fields chosen at levels 0
				// and 1 exactly two groups are added.
				if (c.SelectedIndex == 0)
					break;

				TimeLineFieldInfo f = (TimeLineFieldInfo)c.SelectedItem;

				Janus.Windows.TimeLine.TimeLineGroup g = new Janus.Windows.TimeLine.TimeLineGroup(f.Field, 
					(((RadioButton)radioAscending[i]).Checked)? Janus.Windows.TimeLine.SortOrder.Ascending
					 : Janus.Windows.TimeLine.SortOrder.Descending);

				// For a field keyed "Owner", the group prefix becomes "Owner: ".
				g.GroupPrefix = f.Field.Key + ": ";

				timeLine.Groups.Add(g);
				i++;

			}

		}

		private void comboColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			Garrotro.Adf.UI.BasicControl.ComboBoxEx combo = sender as Garrotro.Adf.UI.BasicControl.ComboBoxEx;
			if (combo != null)
			{
				int i = comboColumn.IndexOf(combo);
				bool f = !(combo.SelectedIndex == 0);

				// When the new value differs, setting the next combo to 0 raises this handler for
				// that level too. Clearing level 0 therefore clears and disables levels 1, 2 and 3
				// in turn.
				if (combo.SelectedIndex == 0)
				{
					// Level 3 is the last one, so there is no following combo to touch.
					if (i < 3)
					{
						Garrotro.Adf.UI.BasicControl.ComboBoxEx c = (Garrotro.Adf.UI.BasicControl.ComboBoxEx) comboColumn[i+1];
						c.SelectedIndex = 0;
						c.Enabled = false;

					}

					((RadioButton) radioAscending[i]).Checked = true;
					((RadioButton) radioDescending[i]).Checked = false;

				}
				else
				{
					if (i < 3)
					{
						Garrotro.Adf.UI.BasicControl.ComboBoxEx c = (Garrotro.Adf.UI.BasicControl.ComboBoxEx) comboColumn[i+1];
						c.Enabled = true;
					}
				}

				((RadioButton) radioAscending[i]).Enabled = f;
				((RadioButton) radioDescending[i]).Enabled = f;
			}
		}

		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			foreach(Garrotro.Adf.UI.BasicControl.ComboBoxEx c in comboColumn)
			{
				// The handler is detached here because Initialize calls this method after
				// attaching it. This loop does the disabling itself, level by level, instead of
				// through the cascade.
				c.SelectedIndexChanged -=new EventHandler(comboColumn_SelectedIndexChanged);
				c.SelectedIndex = 0;
				c.SelectedIndexChanged +=new EventHandler(comboColumn_SelectedIndexChanged);

				int i = comboColumn.IndexOf(c);
				// Level 0 stays enabled so that a first field can always be picked.
				if (i > 0)
				{
					c.Enabled = false;

				}

				((RadioButton) radioAscending[i]).Checked = true;
				((RadioButton) radioAscending[i]).Enabled = false;
				((RadioButton) radioDescending[i]).Enabled = false;
			}
		}

		/// <summary>
		/// Wraps a field so the combos display its key; a null field shows the resource text None.
		/// </summary>
		private class TimeLineFieldInfo
		{
			private Janus.Windows.TimeLine.TimeLineField field;
			
			public TimeLineFieldInfo(Janus.Windows.TimeLine.TimeLineField field)
			{
				this.field = field;
			}

			public Janus.Windows.TimeLine.TimeLineField Field
			{
				get {return field;}
			}

			public override string ToString()
			{
				if (field == null)
				{
					return Garrotro.Adf.Properties.Resources.None;
				}
				else
				{
					return field.Key;
				}
			}
		}


	}
}
