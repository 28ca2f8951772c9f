using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;

namespace Garrotro.Adf.Dialogs
{
    partial class TrusteePicker
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.UI.Tab.UITabPage tabPage1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private Garrotro.Adf.UI.BasicControl.UITabEx tabParameters;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboDescription;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textDescription;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboName;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textName;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textTrusteeType;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonSelectType;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textDatabase;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFind;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		
		#region Properties
		private TrusteeType trusteeTypes = TrusteeType.Role|TrusteeType.User| TrusteeType.Group;
		#endregion


        #region Constructor

        /// <summary>
        /// Creates a new instance of TrusteePicker dialog
        /// </summary>
        public TrusteePicker()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garrotro.Adf.Dialogs.TrusteePicker));
			this.tabParameters = new Garrotro.Adf.UI.BasicControl.UITabEx();
			this.tabPage1 = new Janus.Windows.UI.Tab.UITabPage();
			this.comboDescription = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.textDescription = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label4 = new System.Windows.Forms.Label();
			this.comboName = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textTrusteeType = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.buttonSelectType = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.textDatabase = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonFind = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listObjects = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.tabParameters)).BeginInit();
			this.tabParameters.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabParameters
			// 
			this.tabParameters.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.tabParameters, "tabParameters");
			this.tabParameters.Name = "tabParameters";
			this.tabParameters.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
			this.tabParameters.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabPage1});
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.comboDescription);
			this.tabPage1.Controls.Add(this.textDescription);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.comboName);
			this.tabPage1.Controls.Add(this.textName);
			this.tabPage1.Controls.Add(this.label3);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.TabStop = true;
			// 
			// comboDescription
			// 
			this.comboDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDescription.DropDownWidth = 98;
			this.comboDescription.Items.AddRange(new object[] {
            resources.GetString("comboDescription.Items"),
            resources.GetString("comboDescription.Items1"),
            resources.GetString("comboDescription.Items2")});
			resources.ApplyResources(this.comboDescription, "comboDescription");
			this.comboDescription.Name = "comboDescription";
			this.comboDescription.SelectedText = null;
			// 
			// textDescription
			// 
			resources.ApplyResources(this.textDescription, "textDescription");
			this.textDescription.MinimumSize = new System.Drawing.Size(0, 21);
			this.textDescription.Name = "textDescription";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// comboName
			// 
			this.comboName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboName.DropDownWidth = 98;
			this.comboName.Items.AddRange(new object[] {
            resources.GetString("comboName.Items"),
            resources.GetString("comboName.Items1"),
            resources.GetString("comboName.Items2")});
			resources.ApplyResources(this.comboName, "comboName");
			this.comboName.Name = "comboName";
			this.comboName.SelectedText = null;
			// 
			// textName
			// 
			resources.ApplyResources(this.textName, "textName");
			this.textName.MinimumSize = new System.Drawing.Size(0, 21);
			this.textName.Name = "textName";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// textTrusteeType
			// 
			resources.ApplyResources(this.textTrusteeType, "textTrusteeType");
			this.textTrusteeType.MinimumSize = new System.Drawing.Size(0, 21);
			this.textTrusteeType.Name = "textTrusteeType";
			this.textTrusteeType.ReadOnly = true;
			// 
			// buttonSelectType
			// 
			resources.ApplyResources(this.buttonSelectType, "buttonSelectType");
			this.buttonSelectType.Name = "buttonSelectType";
			this.buttonSelectType.Click += new System.EventHandler(this.buttonSelectType_Click);
			// 
			// textDatabase
			// 
			resources.ApplyResources(this.textDatabase, "textDatabase");
			this.textDatabase.MinimumSize = new System.Drawing.Size(0, 21);
			this.textDatabase.Name = "textDatabase";
			this.textDatabase.ReadOnly = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// buttonFind
			// 
			resources.ApplyResources(this.buttonFind, "buttonFind");
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// listObjects
			// 
			resources.ApplyResources(this.listObjects, "listObjects");
			this.listObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader2});
			this.listObjects.HideSelection = false;
			this.listObjects.Name = "listObjects";
			this.listObjects.SmallImageList = this.imageList1;
			this.listObjects.UseCompatibleStateImageBehavior = false;
			this.listObjects.View = System.Windows.Forms.View.Details;
			this.listObjects.DoubleClick += new System.EventHandler(this.listObjects_DoubleClick);
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "group_s.png");
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
			this.flowLayoutPanel1.Controls.Add(this.tabParameters);
			this.flowLayoutPanel1.Controls.Add(this.buttonFind);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// TrusteePicker
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listObjects);
			this.Controls.Add(this.textDatabase);
			this.Controls.Add(this.textTrusteeType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonSelectType);
			this.Controls.Add(this.label1);
			this.Name = "TrusteePicker";
			((System.ComponentModel.ISupportInitialize)(this.tabParameters)).EndInit();
			this.tabParameters.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

		#region Public properties
		/// <summary>
		/// Gets and Sets available trustee types
		/// </summary>
		public TrusteeType TrusteeTypes
		{
			get
			{
				return this.trusteeTypes;
			}//get
			set
			{
				if(this.trusteeTypes!=value)
				{
					this.trusteeTypes = value;
					OnTrusteeTypesChanged(EventArgs.Empty);
				}
			}//set
		}//TrusteeTypes
		#endregion

		#region Private methods
		private string TrusteeTypeToString(TrusteeType t)
		{
			switch(t)
			{
				case TrusteeType.User:
					return Properties.Resources.TP_User;
				case TrusteeType.Role:
					return Properties.Resources.TP_Role;
				case TrusteeType.Group:
					return Properties.Resources.TP_Group;
				case TrusteeType.User|TrusteeType.Group:
					return String.Join(", ", new string[]{Properties.Resources.TP_User, Properties.Resources.TP_Group});
				case TrusteeType.Role|TrusteeType.User:
					return String.Join(", ", new string[]{Properties.Resources.TP_User, Properties.Resources.TP_Role});
				case TrusteeType.Role|TrusteeType.Group:
					return String.Join(", ", new string[]{Properties.Resources.TP_Role, Properties.Resources.TP_Group});
				case TrusteeType.Role|TrusteeType.User|TrusteeType.Group:
					return String.Join(", ", new string[]{Properties.Resources.TP_User, Properties.Resources.TP_Role, Properties.Resources.TP_Group});
				default:
					throw new ArgumentOutOfRangeException();
			}
		}//TrusteeTypeToString

		#endregion
		#region Public events

		/// <summary>
		/// Occurs when <see cref="TrusteeTypes"/> property value changes
		/// </summary>
		protected virtual void OnTrusteeTypesChanged(EventArgs e)
		{
			// Display available trustee type(s) in UI
			textTrusteeType.Text = TrusteeTypeToString(this.TrusteeTypes);
		}//OnTrusteeTypesChanged
		#endregion

		#region UI Events
		private TrusteeType current=TrusteeType.None;

		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Handles click event of TrusteeTypesSelect button
		/// </summary>
		private void buttonSelectType_Click(object sender, System.EventArgs e)
		{
			using(TrusteeTypePicker picker = new TrusteeTypePicker())
			{
				// Setup available Trustee types
				picker.TrusteeTypes = this.TrusteeTypes;

				// Setup default selection
				if(this.current==TrusteeType.None)
					picker.Selected = this.trusteeTypes;
				else
					picker.Selected = this.current;

				// Pick
				if(picker.ShowDialog(this)==DialogResult.OK)
				{
					this.current = picker.Selected;

					// Update UI
					this.textTrusteeType.Text = TrusteeTypeToString(this.current);
					return;
				}
			}//using
		}//buttonSelectType_Click

		/// <summary>
		/// Overrides <see cref="Control.OnLoad"/>
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Setup UI
			textTrusteeType.Text = TrusteeTypeToString(this.TrusteeTypes);
			textDatabase.Text = App.Session.Database;
			comboName.SelectedIndex = 2;
			comboDescription.SelectedIndex = 2;
			base.OnLoad (e);
		}//OnLoad

		/// <summary>
		/// Handles click event of Start button
		/// </summary>
		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			DataTable dt = new DataTable();

			// Populate table
			using(AdfDataAdapter da = new AdfDataAdapter(App.DataManager.GetCommand("adfTrusteeBrowse")))
			{
				da.Fill(dt);
			}//using

			// Construct view
			DataView dv = new DataView(dt, this.BuildRowFilter(), "[DisplayName] ASC", DataViewRowState.CurrentRows);
			
			// Display result
			RefreshList(dv);
		}//buttonFind_Click
		#endregion

		#region Search
		// Contructs row filter based on provided UI input
		private string BuildRowFilter()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();

			TrusteeType selected = this.current;
			if(selected==TrusteeType.None)
				selected = this.TrusteeTypes;

			switch(selected)
			{
				case TrusteeType.Role:
					buffer.Append("([Type]=1)");
					break;
				case TrusteeType.User:
					buffer.Append("([Type]=2)");
					break;
				case TrusteeType.Group:
					// Primitive group
					buffer.Append("([Type]=4)");
					break;
				case TrusteeType.User|TrusteeType.Group:
					// All user, group equivalents
					buffer.Append("([Type]=4 OR [Type]=2)");
					break;
				case TrusteeType.Role|TrusteeType.User:
					buffer.Append("([Type]=1 OR [Type]=2)");
					break;
				case TrusteeType.Role|TrusteeType.Group:
					buffer.Append("([Type]=1 OR [Type]=4)");
					break;
				case TrusteeType.Role|TrusteeType.User|TrusteeType.Group:
					buffer.Append("([Type]=1 OR [Type]=2 OR [Type]=4)");
					break;
			}//switch

			string cond = this.BuildLikeCriteria("DisplayName", this.textName.Text, this.comboName.SelectedIndex);
			if(cond.Length>0)
				buffer.AppendFormat(" AND ({0})", cond);

			cond = this.BuildLikeCriteria("Comments", this.textDescription.Text, this.comboDescription.SelectedIndex);
			if(cond.Length>0)
				buffer.AppendFormat(" AND ({0})", cond);

			return buffer.ToString();
		}//BuildRowFilter

		private string BuildLikeCriteria(string fieldName, string text, int index)
		{
			if(text.Length==0)
				return string.Empty;

			text = EscapeLikeValue(text);

			switch(index)
			{
				case 0:	// begins with
					return string.Format("[{1}] LIKE '{0}%'", text, fieldName);
				case 1:	// ends with
					return string.Format("[{1}] LIKE '%{0}'", text, fieldName);
				case 2:	// contains with
					return string.Format("[{1}] LIKE '%{0}%'", text, fieldName);
				default:
					throw new ArgumentException();
			}
		}//BuildLikeCriteria

		// Escapes quotes and wildcard characters for use inside a LIKE pattern
		private static string EscapeLikeValue(string value)
		{
			System.Text.StringBuilder escaped = new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='*' || c=='%' || c=='[' || c==']')
					escaped.Append('[').Append(c).Append(']');
				else if(c=='\'')
					escaped.Append("''");
				else
					escaped.Append(c);
			}
			return escaped.ToString();
		}//EscapeLikeValue
		#endregion

		#region Refresh List
		private System.Windows.Forms.ListView listObjects;
        private System.Data.DataView searchResults;

		private void RefreshList(DataView dv)
		{
			// Retain search results for later use
			this.searchResults = dv;

			// Clear existing list
			this.listObjects.Items.Clear();

			for(int i=0; i<dv.Count; i++)
			{
				DataRowView rowView = dv[i];

				DataRow dr = rowView.Row;

				if(dr["Locked"]!=System.DBNull.Value && ((bool)dr["Locked"]))
					// Account likely to be locked, do not display as an option
					continue;

				// Populate item
				string[] vals = new string[2];
				vals[0] = dr["DisplayName"].ToString();
				vals[1] = dr["Comments"].ToString();

				// Refresh icon
				int imageIndex = 0;
				switch((TrusteeType)((int)dr["Type"]))
				{
					case TrusteeType.User:
						imageIndex = 1;
						break;
					case TrusteeType.Role:
						imageIndex = 0;
						break;
					case TrusteeType.Group:
						imageIndex = 2;
						break;
				}//switch

				ListViewItem lvi = new ListViewItem( vals, imageIndex );
				// Tag item with row view index number, so that we can access the
				// actual object at a later point in time
				lvi.Tag = i;
				this.listObjects.Items.Add( lvi );
			}//for
		}//RefreshList

		/// <summary>
		/// Gets selected trustees
		/// </summary>
		public Trustee[] Selected
		{
			get
			{
				int n = this.listObjects.SelectedItems.Count;
				Trustee[] results = new Trustee[n];
				for(int i=0; i<n; i++)
				{
					// Get index number into search results
					int ix = (int)(this.listObjects.SelectedItems[i].Tag);
					// Access actual DataRow
					DataRow dr = this.searchResults[ix].Row;
					// Populated result
					results[i] = new Trustee(dr["ID"], (string)dr["Name"], (string)dr["DisplayName"], (TrusteeType)((int)dr["Type"]));
				}//for

				return results;
			}//get
		}//Selected

		#region Trustee
		/// <summary>
		/// Represents a single trustee entry;
		/// </summary>
		public class Trustee
		{
			private object id;
			private string name;
			private string displayName;
			private TrusteeType trusteeType;

			/// <summary>
			/// Creates a new instance of Trustee
			/// </summary>
			/// <param name="id">internal object identifier</param>
			/// <param name="name">object name</param>
			/// <param name="displayName">object diplay name</param>
			/// <param name="trusteeType">type of the object</param>
			public Trustee(object id, string name, string displayName, TrusteeType trusteeType)
			{
				this.id = id;
				this.name = name;
				this.trusteeType = trusteeType;
				this.displayName = displayName;
			}//Trustee

			/// <summary>
			/// Gets object with identifier
			/// </summary>
			public object ID { get{return this.id;} }

			/// <summary>
			/// Gets the name of the object
			/// </summary>
			public string Name { get{return this.name;} }

			/// <summary>
			/// Gets the display name of the object
			/// </summary>
			public string DisplayName { get{return this.displayName;} }

			/// <summary>
			/// Gets the type of the object
			/// </summary>
			public TrusteeType TrusteeType { get{return this.trusteeType;} }

			/// <summary>
			/// Overrides <see cref="object.ToString"/>
			/// </summary>
			public override string ToString()
			{
				return this.displayName;
			}//ToString
		}//Trustee
		#endregion

		#endregion

		#region List Events
		private void listObjects_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
			Point		cursor		= listObjects.PointToClient(Control.MousePosition);
			ListViewHitTestInfo itemAtPoint	= listObjects.HitTest(cursor);
			if(itemAtPoint.Item!=null)
				{
				listObjects.SelectedItems.Clear();
				itemAtPoint.Item.Selected = true;
                buttonOK.PerformClick();
				}//if
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}//listObjects_DoubleClick
		#endregion
	}//TrusteePicker
}//Garrotro.Adf.Dialogs
