using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents an option control that displays a number of options and allows multiple selection.
	/// </summary>
	public class OptionList : OptionControlBase
	{
		private System.Windows.Forms.ColumnHeader columnHeader;
		private System.Windows.Forms.ListView listView;

		/// <summary>
		/// Component designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Collections.ArrayList items = new ArrayList();
		private bool frozen = false;

		/// <summary>
		/// Intializes the control.
		/// </summary>
		/// <param name="root">An XML element that represents the option control.</param>
		/// <param name="valueType">Type of options' value.</param>
		public OptionList(XmlNode root, Type valueType) : base(root, valueType)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Called after controls has been created.
		/// </summary>
		/// <param name="root"></param>
		public override void PostInitialize(System.Xml.XmlNode root)
		{
			this.SetConditionOperator(ConditionOperator.In);

			OptionValue[] ovs = this.OptionValues;
			for(int n = 0; n < ovs.Length; ++n)
			{
				ListViewItem item = new ListViewItem(ovs[n].Text);
				items.Add(item);
				// Property ValueN maps to zero-based index N - 1.
				this.AddProperty("Value" + (n+1).ToString(), n);
			}
			base.PostInitialize(root);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Add items.
			ListViewItem[] all = new ListViewItem[items.Count];
			items.CopyTo(all);
			// Clearing first keeps a repeated load from adding the items twice.
			listView.Items.Clear();
			listView.Items.AddRange(all);
			
			// Handlers are attached after the items are added, so filling the list does not run
			// them.
			listView.Enter += new EventHandler(listView_Enter);
			listView.ItemCheck += new ItemCheckEventHandler(listView_ItemCheck);
		}
		
		/// <summary>
		/// Cleans up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// super
			// 
			this.radioButton.Name = "radioButton";
			this.radioButton.Size = new System.Drawing.Size(268, 20);
			// 
			// listView
			// 
			this.listView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.listView.CheckBoxes = true;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader});
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView.Location = new System.Drawing.Point(16, 20);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(252, 72);
			this.listView.TabIndex = 1;
			this.listView.TabStop = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader
			// 
			this.columnHeader.Text = "Text";
			this.columnHeader.Width = 240;
			// 
			// OptionList
			// 
			this.Controls.Add(this.listView);
			this.Name = "OptionList";
			this.Size = new System.Drawing.Size(268, 92);
			this.Controls.SetChildIndex(this.radioButton, 0);
			this.Controls.SetChildIndex(this.listView, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Retrieves the size that this option control uses.
		/// </summary>
		/// <param name="proposedSize">The proposed size of this control.</param>
		/// <returns>The size of this control.</returns>
		public override Size GetPreferredSize(Size proposedSize)
		{
			int count = items.Count;
			if(count > 8) count = 8;
			// At most 8 rows are counted, then 20 for the radio row, 18 per row and 4 extra. For
			// example, 3 items give 78, and 12 items are capped to give 168.
			return new Size(268, 20 + count * 18 + 4);
		}

		/// <summary>
		/// Sets the specified value to this control.
		/// </summary>
		/// <param name="index">Specify which value to return, start at zero.</param>
		/// <param name="value">The value to apply to this control. </param>
		public override void SetValue(int index, object value)
		{
			// While frozen, checking an item from code does not select this option. ValueChanged
			// is still raised.
			frozen = true;

			ListViewItem item = (ListViewItem)items[index];
			item.Checked = (value != null && value != DBNull.Value);

			frozen = false;
		}

		/// <summary>
		/// Retrieves the specified value from this control.
		/// </summary>
		/// <param name="index">Specify which value to return, start at zero.</param>
		/// <returns>The value of this control. If this control dose not have any value, returns a DBNull value.</returns>
		public override object GetValue(int index)
		{
			// Items and OptionValues share the order built in PostInitialize. An unchecked item
			// yields DBNull.
			ListViewItem item = (ListViewItem)items[index];
			if(item.Checked == false)
				return DBNull.Value;
			else
				return this.OptionValues[index].Value;
		}
		
		/// <summary>
		/// Raises the SelectedChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedChanged(System.EventArgs e)
		{
			listView.TabStop = this.Selected;
			base.OnSelectedChanged(e);
		}

		private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if(frozen == false)
				Selected = true;
			// ItemCheck fires before the checked state changes. A ValueChanged listener that reads
			// GetValue still sees the old state of that item.
			OnValueChanged(e);
		}

		private void listView_Enter(object sender, System.EventArgs e)
		{
			Selected = true;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			using(Graphics g = this.CreateGraphics())
			{
				// Adjust column width to the maximum text width.
				float maxWidth = 0;
				foreach(ListViewItem item in items)
				{
					SizeF size = g.MeasureString(item.Text, this.Font);
					if(maxWidth < size.Width)
						maxWidth = size.Width;
				}
				listView.Columns[0].Width = (int)maxWidth + 32;
			}
		}
	}
}
