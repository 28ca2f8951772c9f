/*
 * Lets the user set up to four levels of grouping on a grid's root table and writes them back to
 * the grid. The constructor gathers each level's combo, sort radios and hide checkbox into
 * collections that share one level index, 0 to 3, then calls Initialize. Initialize fills each
 * combo with a "none" entry and the eligible columns, resets every level, and loads the grid's
 * existing groups and group mode. comboColumn_SelectedIndexChanged keeps the levels chained, so a
 * level is usable only when the one above has a column. Apply clears the root table's groups and
 * rebuilds them from the top level down.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Layout;

namespace Garrotro.Adf.UI.Customize
{
	/// <summary>
	/// Summary description for GroupByDialog.
	/// </summary>
	internal class GroupByDialog : CustomizeDialog
	{
		private GroupBoxEx groupBox2;
		private GroupBoxEx groupBox3;
		private GroupBoxEx groupBox4;
		private ButtonEx buttonOK;
		private ButtonEx buttonCancel;
		private System.Windows.Forms.Label label1;
		private ButtonEx buttonClear;
		private ComboBoxEx comboExpandCollapse;
		
		#region 层级0
		private CheckBoxEx checkBoxHideColumn0;
		private RadioButtonEx radioDescending0;
		private RadioButtonEx radioAscending0;
		private ComboBoxEx comboColumn0;
		#endregion
		#region 层级1
		private CheckBoxEx checkBoxHideColumn1;
		private RadioButtonEx radioDescending1;
		private RadioButtonEx radioAscending1;
		private ComboBoxEx comboColumn1;
		#endregion
		#region 层级2
		private CheckBoxEx checkBoxHideColumn2;
		private RadioButtonEx radioDescending2;
		private RadioButtonEx radioAscending2;
		private ComboBoxEx comboColumn2;
		#endregion
		#region 层级3
		private CheckBoxEx checkBoxHideColumn3;
		private RadioButtonEx radioDescending3;
		private RadioButtonEx radioAscending3;
		private ComboBoxEx comboColumn3;
		#endregion
		private GroupBoxEx groupBox1;
		private System.ComponentModel.Container components = null;
		
		
		/// <summary>
		/// An ArrayList, unlike the arrays below, offers IndexOf, which the handlers use to find a
		/// combo's level from its sender.
		/// </summary>
		private ArrayList comboColumn = new ArrayList();
		/// <summary>
		/// Element i of each of these arrays belongs to the combo at position i in comboColumn, so
		/// all four must keep the same order.
		/// </summary>
		private CheckBoxEx[] checkBoxHideColumn;
		private RadioButtonEx[] radioAscending;
		private RadioButtonEx[] radioDescending;
		private Grid grid;
		public GroupByDialog(ICustomizable customizable) : base (customizable)
		{
			InitializeComponent();
			// The customizable object must be a Grid, or this cast throws.
			this.grid=(Grid)this.CustomizableObject;
			// These collections must be filled before Initialize runs, because Initialize and the
			// handlers it triggers index into them.
			comboColumn.AddRange(new ComboBoxEx[] {this.comboColumn0,this.comboColumn1,this.comboColumn2,this.comboColumn3});
			this.checkBoxHideColumn=new CheckBoxEx[]{this.checkBoxHideColumn0,this.checkBoxHideColumn1,this.checkBoxHideColumn2,this.checkBoxHideColumn3};
			this.radioAscending=new RadioButtonEx[]{this.radioAscending0,this.radioAscending1,this.radioAscending2,this.radioAscending3};
			this.radioDescending=new RadioButtonEx[]{this.radioDescending0,this.radioDescending1,this.radioDescending2,this.radioDescending3};
			this.Initialize();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupByDialog));
			this.buttonClear = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.comboExpandCollapse = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxHideColumn0 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.radioDescending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn0 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxHideColumn1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.radioDescending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox3 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxHideColumn2 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.radioDescending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioAscending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboColumn2 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.groupBox4 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.checkBoxHideColumn3 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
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
			this.groupBox1.Controls.Add(this.checkBoxHideColumn0);
			this.groupBox1.Controls.Add(this.radioDescending0);
			this.groupBox1.Controls.Add(this.radioAscending0);
			this.groupBox1.Controls.Add(this.comboColumn0);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// checkBoxHideColumn0
			// 
			resources.ApplyResources(this.checkBoxHideColumn0, "checkBoxHideColumn0");
			this.checkBoxHideColumn0.Name = "checkBoxHideColumn0";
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
			this.groupBox2.Controls.Add(this.checkBoxHideColumn1);
			this.groupBox2.Controls.Add(this.radioDescending1);
			this.groupBox2.Controls.Add(this.radioAscending1);
			this.groupBox2.Controls.Add(this.comboColumn1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// checkBoxHideColumn1
			// 
			resources.ApplyResources(this.checkBoxHideColumn1, "checkBoxHideColumn1");
			this.checkBoxHideColumn1.Name = "checkBoxHideColumn1";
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
			this.groupBox3.Controls.Add(this.checkBoxHideColumn2);
			this.groupBox3.Controls.Add(this.radioDescending2);
			this.groupBox3.Controls.Add(this.radioAscending2);
			this.groupBox3.Controls.Add(this.comboColumn2);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// checkBoxHideColumn2
			// 
			resources.ApplyResources(this.checkBoxHideColumn2, "checkBoxHideColumn2");
			this.checkBoxHideColumn2.Name = "checkBoxHideColumn2";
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
			this.groupBox4.Controls.Add(this.checkBoxHideColumn3);
			this.groupBox4.Controls.Add(this.radioDescending3);
			this.groupBox4.Controls.Add(this.radioAscending3);
			this.groupBox4.Controls.Add(this.comboColumn3);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// checkBoxHideColumn3
			// 
			resources.ApplyResources(this.checkBoxHideColumn3, "checkBoxHideColumn3");
			this.checkBoxHideColumn3.Name = "checkBoxHideColumn3";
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
			// GroupByDialog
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
			this.Name = "GroupByDialog";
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
		/// <summary>
		/// Rebuilds the combo lists and the level controls from the grid's current state, so the
		/// dialog opens showing the grouping already in effect.
		/// </summary>
		private void Initialize()
		{
			foreach (ComboBoxEx item in this.comboColumn)
			{
				item.Items.Clear();
				// Item 0 is always the "none" entry; Apply and comboColumn_SelectedIndexChanged
				// treat SelectedIndex 0 as "no grouping at this level".
				item.Items.Add(new GridColumnInfo(null));
				foreach (GridEXColumn column in this.grid.RootTable.Columns)
				{
					// Every root column's Tag must be a ViewColumn, or this cast throws.
					ViewColumnStyle style=((ViewColumn)column.Tag).Style;
					if (column.ShowInFieldChooser)
					{
						// Only columns shown in the field chooser with Simple or List style can be
						// picked. A hidden column, or one of any other style, never appears in the
						// list.
						if (style == ViewColumnStyle.Simple || style == ViewColumnStyle.List)
						{
							item.Items.Add(new GridColumnInfo(column));
						}
					}
				}
				item.SelectedIndex = 0;
				// The handler is attached only after SelectedIndex is set to 0, so resetting each
				// combo does not disable its neighbours during setup.
				item.SelectedIndexChanged+=new EventHandler(this.comboColumn_SelectedIndexChanged);
			}
			// Every level starts cleared: the levels after the first and each level's options stay off until the
			// level above has a column, as loading the groups below gives them.
			this.buttonClear_Click(this, EventArgs.Empty);
			// index gives the level that the next existing group is loaded into.
			int index=0;
			foreach (GridEXGroup group in this.grid.RootTable.Groups)
			{
				// More than four existing groups would index past the four combos and throw.
				ComboBoxEx cet=(ComboBoxEx)this.comboColumn[index];
				GridEXColumn column=group.Column;
				// A group with no column is resolved by treating its header caption as the column
				// key.
				if(column==null)column=this.grid.RootTable.Columns[group.HeaderCaption];
				// Setting Text selects the matching caption and raises SelectedIndexChanged, which
				// enables this level's options and the next combo.
				cet.Text=column.Caption;
				if(group.SortOrder==Janus.Windows.GridEX.SortOrder.Descending)
				{
					this.radioDescending[index].Checked=true;
				}
				else
				{
					this.radioAscending[index].Checked=true;
				}
				// Default means the column inherits the grid-wide HideColumnsWhenGrouped setting.
				if(column.HideWhenGrouped==InheritableBoolean.Default)
				{
					// For example, with the grid's HideColumnsWhenGrouped set to True and the
					// column left at Default, the box starts checked.
					checkBoxHideColumn[index].Checked=this.grid.HideColumnsWhenGrouped==InheritableBoolean.True;

				}
				else
				{
					checkBoxHideColumn[index].Checked=column.HideWhenGrouped==InheritableBoolean.True;
				}
				index++;
			}
			// DefaultExpanded is shown as collapsed, and Apply then writes it back as Collapsed.
			if(this.grid.GroupMode==GroupMode.Collapsed||this.grid.GroupMode==GroupMode.DefaultExpanded)
			{
				this.comboExpandCollapse.SelectedIndex=1;
			}
			else
			{
				this.comboExpandCollapse.SelectedIndex=0;
			}
		}
		/// <summary>
		/// Builds the new grouping only from what the controls hold, so the grid sees no change
		/// until this runs.
		/// </summary>
		protected override void Apply()
		{
			int index=0;
			// Existing groups are cleared first, so Apply replaces the grouping and does not add
			// to it.
			this.grid.RootTable.Groups.Clear();
			// Position 0 of the expand/collapse combo means Expanded, and any other position means
			// Collapsed.
			if(this.comboExpandCollapse.SelectedIndex==0)
			{
				this.grid.GroupMode=GroupMode.Expanded;
			}
			else
			{
				this.grid.GroupMode=GroupMode.Collapsed;
			}
			foreach (ComboBoxEx cet in this.comboColumn)
			{
				// The first level left at "none" ends the loop, so later levels are ignored even
				// if set, and index stays equal to the combo's position.
				if(cet.SelectedIndex==0)
				{
					break;
				}
				// Entries after position 0 are always GridColumnInfo objects that wrap a real
				// column, so Column is not null here.
				GridColumnInfo column=(GridColumnInfo)cet.SelectedItem;
				GridEXGroup group=new GridEXGroup(column.Column,(this.radioAscending[index].Checked?Janus.Windows.GridEX.SortOrder.Ascending:Janus.Windows.GridEX.SortOrder.Descending));
				// Both the flag and Visible are set explicitly, so a column that was Default
				// before grouping is left as True or False afterwards.
				if(this.checkBoxHideColumn[index].Checked)
				{
					group.Column.HideWhenGrouped=InheritableBoolean.True;
					group.Column.Visible=false;
				}
				else
				{
					group.Column.HideWhenGrouped=InheritableBoolean.False;
					group.Column.Visible=true;
				}
				ViewColumn vc=((ViewColumn)column.Column.Tag);
				// Values are cast straight across, so ViewColumn's GroupInterval values must line
				// up with the grid's GroupInterval values.
				group.GroupInterval=(Janus.Windows.GridEX.GroupInterval)vc.GroupInterval;
				// For example, a column whose key is Region gets group headers that begin with
				// "Region: ".
				group.GroupPrefix=vc.Key+": ";
				this.grid.RootTable.Groups.Add(group);
				index++;
			}
		}

		/// <summary>
		/// Keeps each level's controls in step with its combo. Choosing a column enables that
		/// level's options and the next combo. Choosing "none" resets that level and turns off the
		/// levels below it.
		/// </summary>
		private void comboColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBoxEx cet=sender as ComboBoxEx;
			if(cet!=null)
			{
				int index=this.comboColumn.IndexOf(cet);
				//设置分级类型
				bool isenabel=!(cet.SelectedIndex==0);
				if( cet.SelectedIndex==0 )
				{
					// Level 3 is the last one and has no next combo to reset.
					if( index < 3 )
					{
						ComboBoxEx c = (ComboBoxEx)comboColumn[ index+1 ];
						// Resetting the next combo raises this handler again, so clearing one
						// level also clears and disables every level below it.
						c.SelectedIndex = 0;
						c.Enabled = false;
					}
					//如果选择项为无
					this.radioAscending[index].Checked=true;
					this.radioDescending[index].Checked=false;
					this.checkBoxHideColumn[index].Checked=false;
				}
				else if( index < 3 )
				{
					ComboBoxEx comboBox = (ComboBoxEx)comboColumn[ index+1 ];
					comboBox.Enabled=true;
				}

				this.radioAscending[index].Enabled=isenabel;
				this.radioDescending[index].Enabled=isenabel;
				this.checkBoxHideColumn[index].Enabled=isenabel;
			}
		}

		/// <summary>
		/// Clears all four levels to "none" and disables everything except the first combo.
		/// Initialize also calls it to reset the dialog before loading groups.
		/// </summary>
		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			foreach (ComboBoxEx cet in this.comboColumn)
			{
				// The handler is detached while resetting so it does not cascade through the other
				// levels; this method disables the controls itself instead.
				cet.SelectedIndexChanged-=new EventHandler(this.comboColumn_SelectedIndexChanged);
				cet.SelectedIndex = 0;
				// Removing and then adding the handler leaves exactly one subscription per combo,
				// the same as before the call.
				cet.SelectedIndexChanged+=new EventHandler(this.comboColumn_SelectedIndexChanged);
				int index=this.comboColumn.IndexOf(cet);
				// Level 0 stays enabled so a new grouping can still be started.
				if(index>0)
				{
					cet.Enabled=false;
				}
				// Ascending is checked even though it is disabled, so a level that is enabled
				// later defaults to ascending.
				this.radioAscending[index].Checked=true;
				this.radioAscending[index].Enabled=false;
				this.radioDescending[index].Enabled=false;
				this.checkBoxHideColumn[index].Enabled=false;
			}
			
		}
	}
}
