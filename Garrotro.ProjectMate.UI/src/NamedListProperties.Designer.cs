namespace Garrotro.ProjectMate.UI
{
    partial class NamedListProperties
    {
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label3;

        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboField1;

        private Garrotro.Adf.UI.BasicControl.TextBoxEx textField1;

        private Garrotro.Adf.UI.BasicControl.TextBoxEx textField2;

        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboField2;

        private Garrotro.Adf.UI.BasicControl.TextBoxEx textField3;

        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboField3;

        private Garrotro.Adf.UI.BasicControl.TextBoxEx textField4;

        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboField4;

        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;

        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;

        private System.Windows.Forms.Label label4;

        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboSortOrder;

        private Garrotro.Adf.UI.BasicControl.TextBoxEx textName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                System.Windows.Forms.Application.Idle -= new System.EventHandler(Application_Idle); 

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NamedListProperties));
            this.comboField1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textField4 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.comboField4 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.textField3 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.comboField3 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.textField2 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.comboField2 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.textField1 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.comboSortOrder = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label4 = new System.Windows.Forms.Label();
            this.textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboField1
            // 
            this.comboField1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField1.Items.AddRange(new object[] {
            resources.GetString("comboField1.Items"),
            resources.GetString("comboField1.Items1"),
            resources.GetString("comboField1.Items2"),
            resources.GetString("comboField1.Items3"),
            resources.GetString("comboField1.Items4")});
            resources.ApplyResources(this.comboField1, "comboField1");
            this.comboField1.Name = "comboField1";
            this.comboField1.EnabledChanged += new System.EventHandler(this.OnComboFieldEnbaledChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textField4);
            this.groupBox1.Controls.Add(this.comboField4);
            this.groupBox1.Controls.Add(this.textField3);
            this.groupBox1.Controls.Add(this.comboField3);
            this.groupBox1.Controls.Add(this.textField2);
            this.groupBox1.Controls.Add(this.comboField2);
            this.groupBox1.Controls.Add(this.textField1);
            this.groupBox1.Controls.Add(this.comboField1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textField4
            // 
            resources.ApplyResources(this.textField4, "textField4");
            this.textField4.Name = "textField4";
            // 
            // comboField4
            // 
            this.comboField4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboField4, "comboField4");
            this.comboField4.Items.AddRange(new object[] {
            resources.GetString("comboField4.Items"),
            resources.GetString("comboField4.Items1"),
            resources.GetString("comboField4.Items2"),
            resources.GetString("comboField4.Items3"),
            resources.GetString("comboField4.Items4")});
            this.comboField4.Name = "comboField4";
            this.comboField4.EnabledChanged += new System.EventHandler(this.OnComboFieldEnbaledChanged);
            // 
            // textField3
            // 
            resources.ApplyResources(this.textField3, "textField3");
            this.textField3.Name = "textField3";
            // 
            // comboField3
            // 
            this.comboField3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboField3, "comboField3");
            this.comboField3.Items.AddRange(new object[] {
            resources.GetString("comboField3.Items"),
            resources.GetString("comboField3.Items1"),
            resources.GetString("comboField3.Items2"),
            resources.GetString("comboField3.Items3"),
            resources.GetString("comboField3.Items4")});
            this.comboField3.Name = "comboField3";
            this.comboField3.EnabledChanged += new System.EventHandler(this.OnComboFieldEnbaledChanged);
            // 
            // textField2
            // 
            resources.ApplyResources(this.textField2, "textField2");
            this.textField2.Name = "textField2";
            // 
            // comboField2
            // 
            this.comboField2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboField2, "comboField2");
            this.comboField2.Items.AddRange(new object[] {
            resources.GetString("comboField2.Items"),
            resources.GetString("comboField2.Items1"),
            resources.GetString("comboField2.Items2"),
            resources.GetString("comboField2.Items3"),
            resources.GetString("comboField2.Items4")});
            this.comboField2.Name = "comboField2";
            this.comboField2.EnabledChanged += new System.EventHandler(this.OnComboFieldEnbaledChanged);
            // 
            // textField1
            // 
            resources.ApplyResources(this.textField1, "textField1");
            this.textField1.Name = "textField1";
            // 
            // comboSortOrder
            // 
            this.comboSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSortOrder.Items.AddRange(new object[] {
            resources.GetString("comboSortOrder.Items"),
            resources.GetString("comboSortOrder.Items1")});
            resources.ApplyResources(this.comboSortOrder, "comboSortOrder");
            this.comboSortOrder.Name = "comboSortOrder";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // textName
            // 
            resources.ApplyResources(this.textName, "textName");
            this.textName.Name = "textName";
            // 
            // NamedListProperties
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboSortOrder);
            this.Controls.Add(this.groupBox1);
            this.Name = "NamedListProperties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
