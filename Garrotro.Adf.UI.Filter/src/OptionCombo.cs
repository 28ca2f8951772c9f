/*
 * Builds an option whose value is picked from a DropDownList bound to a named data list that XML
 * attributes describe. The constructor reads the binding attributes and pushes them into the list
 * in one step. Focusing the list selects the option, and a value change in the list is raised
 * again as the option's ValueChanged. Only slot 0 holds a value.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using Janus;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	/// <summary>
	/// Summary description for OptionCombo.
	/// </summary>
	public class OptionCombo : OptionControlBase
	{
		private DropDownList comboValue;
		private string dataList;
		private string rowFilter;
		private string valueMember;
		private string displayMember;
		private string nullText;
		private string defaultText;
		private bool showOpenButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionCombo(XmlNode root, Type valueType)
			: base(root, valueType)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a "data-list" attribute the list stays unbound and every other binding
			// attribute is skipped.
			XmlAttribute attr = root.Attributes["data-list"];
			if (attr != null)
			{
				dataList = attr.Value;
				// value-member and display-member are read without null checks, so they must be
				// present whenever data-list is.
				valueMember = root.Attributes["value-member"].Value;
				displayMember = root.Attributes["display-member"].Value;
				if (root.Attributes["row-filter"] != null)
				{
					rowFilter = root.Attributes["row-filter"].Value;
				}

				string strNullText = Common.GetNodeUIValue(root, "null-text");
				if (strNullText != null)
				{
					nullText = strNullText;
				}

				string strDefaultText = Common.GetNodeUIValue(root, "default-text");
				if (strDefaultText != null)
				{
					defaultText = strDefaultText;
				}

				if (root.Attributes["show-open"] != null)
				{
					// bool.Parse accepts only "true" or "false", in any case; any other text
					// throws out of the constructor.
					showOpenButton = bool.Parse(root.Attributes["show-open"].Value);
				}

				BindComboBox();
			}
		}

		private void BindComboBox()
		{
			comboValue.ItemSource = dataList;
			comboValue.ValueMember = valueMember; 
			comboValue.DisplayMember = displayMember;
			comboValue.RowFilter = rowFilter;
			comboValue.NullText = nullText;
			comboValue.DefaultText = defaultText;
			comboValue.ShowOpenButton = showOpenButton;
			// Rows are sorted by the display column.
			comboValue.Sort = displayMember;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.comboValue = new DropDownList();
            this.SuspendLayout();
            // 
            // radioButton
            // 
            this.radioButton.Name = "radioButton";
            this.radioButton.Size = new System.Drawing.Size(172, 20);
            // 
            // comboValue
            // 
            this.comboValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboValue.Location = new System.Drawing.Point(16, 20);
            this.comboValue.Name = "comboValue";
            this.comboValue.Size = new System.Drawing.Size(156, 21);
            this.comboValue.TabIndex = 1;
            this.comboValue.TabStop = false;
            this.comboValue.Enter += new System.EventHandler(this.comboValue_Enter);
            this.comboValue.ValueChanged += new System.EventHandler(this.comboValue_SelectedIndexChanged);
            // 
            // OptionCombo
            // 
            this.Controls.Add(this.comboValue);
            this.Name = "OptionCombo";
            this.Size = new System.Drawing.Size(172, 41);
            this.Controls.SetChildIndex(this.radioButton, 0);
            this.Controls.SetChildIndex(this.comboValue, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#region GetValue/SetValue
		/// <summary>
		/// Slot 0 is the list's value; any other index returns DBNull.Value.
		/// </summary>
		public override object GetValue(int index)
		{
			if (index == 0)
			{
				return comboValue.Value;
			}
			return DBNull.Value;
		}

		/// <summary>
		/// Writes to any other index are ignored.
		/// </summary>
		public override void SetValue(int index, object value)
		{
			if (index == 0)
			{
				comboValue.Value = value;
			}
		}
		#endregion

		private void comboValue_Enter(object sender, System.EventArgs e)
		{
			// Focusing the list selects this option, and the base auto-update then deselects its
			// siblings.
			Selected = true;
		}

		protected override void OnSelectedChanged(EventArgs e)
		{
			// The list is a tab stop only while the option is selected; this is set before the
			// base call so it is in place when SelectedChanged handlers run.
			comboValue.TabStop = radioButton.Checked;
			base.OnSelectedChanged (e);
		}

		private void comboValue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnValueChanged(e);
		}
	}
}
