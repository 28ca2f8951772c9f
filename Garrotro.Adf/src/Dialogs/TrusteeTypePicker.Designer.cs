using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Dialogs;

namespace Garrotro.Adf.Dialogs
{
    partial class TrusteeTypePicker
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView listTrusteeType;
        private System.ComponentModel.IContainer components;

		#region Properties
		private TrusteeType available = TrusteeType.Role | TrusteeType.User;
		#endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of TrusteeTypePicker dialog
        /// </summary>
        public TrusteeTypePicker()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garrotro.Adf.Dialogs.TrusteeTypePicker));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.listTrusteeType = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// listTrusteeType
			// 
			this.listTrusteeType.CheckBoxes = true;
			this.listTrusteeType.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listTrusteeType.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listTrusteeType.HideSelection = false;
			resources.ApplyResources(this.listTrusteeType, "listTrusteeType");
			this.listTrusteeType.Name = "listTrusteeType";
			this.listTrusteeType.SmallImageList = this.imageList1;
			this.listTrusteeType.UseCompatibleStateImageBehavior = false;
			this.listTrusteeType.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "group_s.png");
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			// 
			// TrusteeTypePicker
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listTrusteeType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "TrusteeTypePicker";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

		#region Overrides
		/// <summary>
		/// Overrides <see cref="Control.OnLoad"/>
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Set appropriate icon size
			this.listTrusteeType.SmallImageList = Common.ScaleImageList(this.imageList1);

			// Setup UI
			RefreshListView();
		}//OnLoad
		#endregion

		#region Public properties
		/// <summary>
		/// Gets and Sets available trustee types
		/// </summary>
		public TrusteeType TrusteeTypes
		{
			get
			{
				return this.available;
			}//get
			set
			{
				if(this.available!=value)
				{
					this.available = value;
					OnTrusteeTypesChanged(EventArgs.Empty);
				}
			}//set
		}//TrusteeTypes
		#endregion

		#region Private methods
		/// <summary>
		/// Toggles item states
		/// </summary>
		private void RefreshListView()
		{
			// Temporarily remove event handler
			this.listTrusteeType.ItemCheck -= new ItemCheckEventHandler(this.listTrusteeType_ItemCheck);

			// Clear existing items
			this.listTrusteeType.Items.Clear();

			// Populate available items
			if((this.TrusteeTypes & TrusteeType.User)!=0)
			{
				this.userItem = new ListViewItem(Properties.Resources.TP_User, 1);
				this.listTrusteeType.Items.Add(this.userItem);
			}
			else
				this.userItem = null;

			if((this.TrusteeTypes & TrusteeType.Role)!=0)
			{
				this.roleItem = new ListViewItem(Properties.Resources.TP_Role, 0);
				this.listTrusteeType.Items.Add(this.roleItem);
			}
			else
				this.roleItem = null;

			if((this.TrusteeTypes & TrusteeType.Group)!=0)
			{
				this.groupItem = new ListViewItem(Properties.Resources.TP_Group, 2);
				this.listTrusteeType.Items.Add(this.groupItem);
			}
			else
				this.groupItem = null;

			// Set up initial selections
			if(this.roleItem!=null)	
				this.roleItem.Checked = (this.selected & TrusteeType.Role)!=0;
			if( this.userItem!=null )	
				this.userItem.Checked = (this.selected & TrusteeType.User)!=0;
			if( this.groupItem!=null )
				this.groupItem.Checked = (this.selected & TrusteeType.Group)!=0;

			// Restore event handler
			this.listTrusteeType.ItemCheck += new ItemCheckEventHandler(this.listTrusteeType_ItemCheck);

			// Refresh OK button state
			RefreshOKState();
		}//RefreshListView
		#endregion

		#region Public events
		/// <summary>
		/// Occurs when <see cref="TrusteeTypes"/> property value changes value.
		/// </summary>
		protected virtual void OnTrusteeTypesChanged(EventArgs e)
		{
			RefreshListView();
		}//OnTrusteeTypesChanged
		#endregion

		#region Private variables
		private TrusteeType selected=TrusteeType.None;
		private ListViewItem roleItem, userItem, groupItem;
        private System.Windows.Forms.ImageList imageList1;
		#endregion
		#region Public properties
		/// <summary>
		/// Gets or sets the selected Trustee Type(s)
		/// </summary>
		public TrusteeType Selected
		{
			get
			{
				return this.selected;
			}//get
			set
			{
				this.selected = value;

				// Refresh UI
				RefreshListView();
			}//set
		}//Selected
		#endregion

		#region UI Events
		private void listTrusteeType_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			ListViewItem item = this.listTrusteeType.Items[e.Index];
			if(item == this.roleItem)
			{
				//
				// Role selection changed
				//
				if(e.NewValue == CheckState.Checked)
					this.selected |= TrusteeType.Role;
				else
					this.selected &= ~TrusteeType.Role;
			}//if
			else if(item == this.userItem)
			{
				//
				// User selection changed
				//
				if(e.NewValue == CheckState.Checked)
					this.selected |= TrusteeType.User;
				else
					this.selected &= ~TrusteeType.User;
			}//else if
			else if(item == this.groupItem)
			{
				//
				// Group selection changed
				//
				if(e.NewValue == CheckState.Checked)
					this.selected |= TrusteeType.Group;
				else
					this.selected &= ~TrusteeType.Group;
			}//else if

			// Refresh UI
			RefreshOKState();
		}//listTrusteeType_ItemCheck

		private void RefreshOKState()
		{
			this.buttonOK.Enabled = (this.selected!=TrusteeType.None);
		}//RefreshOKState
		#endregion
	}//TrusteeTypePicker
}//Garrotro.Adf.Dialogs
