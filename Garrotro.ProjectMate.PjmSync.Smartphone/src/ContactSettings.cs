/*
 * Settings dialog read by its caller through public check boxes and combo boxes; three check boxes
 * each enable a matching combo box, and two menu items close the dialog with OK or Cancel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace Garrotro.ProjectMate.PjmSync
{
	public class ContactSettings : Form
	{
		private System.ComponentModel.IContainer components;
		
		private MainMenu mainMenu1;
		private MenuItem menuItemContactOk;
		private MenuItem menuItemContactCancel;
		public ComboBox comboDaysTask;
		public CheckBox checkContact;
		public CheckBox checkTask;
		public ComboBox comboDaysCalendar;
		public CheckBox checkCalendar;
		public ComboBox comboContacts;

        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        public CheckBox checkExportTimeEntry;
		
		
		public ContactSettings()
		{
			InitializeComponent();
		}
		
		private void  menuItemOk_Click(object sender, EventArgs e)
		{
			try
			{
				// Setting DialogResult to anything but None closes a modal form and makes
				// ShowDialog return that value.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// None keeps the dialog open after the error is shown.
				this.DialogResult = DialogResult.None;
				Common.ShowError(ex);
			}
		}
		
		private void  menuItemContactCancel_Click(object sender, EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
			}
			catch (Exception ex)
			{
				Common.ShowError(ex);
			}
		}
		
		private void  checkContact_CheckStateChanged(object sender, EventArgs e)
		{
			// An unchecked box disables its combo box; the task and calendar handlers follow the
			// same pattern.
			this.comboContacts.Enabled = this.checkContact.Checked;
		}
		
		private void  checkTask_CheckStateChanged(object sender, EventArgs e)
		{
			this.comboDaysTask.Enabled = this.checkTask.Checked;
		}
		
		private void  checkCalendar_CheckStateChanged(object sender, EventArgs e)
		{
			this.comboDaysCalendar.Enabled = this.checkCalendar.Checked;
		}
		
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose, not from a finalizer.
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactSettings));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemContactOk = new System.Windows.Forms.MenuItem();
            this.menuItemContactCancel = new System.Windows.Forms.MenuItem();
            this.comboDaysTask = new System.Windows.Forms.ComboBox();
            this.checkContact = new System.Windows.Forms.CheckBox();
            this.checkTask = new System.Windows.Forms.CheckBox();
            this.comboDaysCalendar = new System.Windows.Forms.ComboBox();
            this.checkCalendar = new System.Windows.Forms.CheckBox();
            this.comboContacts = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.checkExportTimeEntry = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemContactOk);
            this.mainMenu1.MenuItems.Add(this.menuItemContactCancel);
            // 
            // menuItemContactOk
            // 
            resources.ApplyResources(this.menuItemContactOk, "menuItemContactOk");
            this.menuItemContactOk.Click += new System.EventHandler(this.menuItemOk_Click);
            // 
            // menuItemContactCancel
            // 
            resources.ApplyResources(this.menuItemContactCancel, "menuItemContactCancel");
            this.menuItemContactCancel.Click += new System.EventHandler(this.menuItemContactCancel_Click);
            // 
            // comboDaysTask
            // 
            resources.ApplyResources(this.comboDaysTask, "comboDaysTask");
            this.comboDaysTask.Items.Add(resources.GetString("comboDaysTask.Items"));
            this.comboDaysTask.Items.Add(resources.GetString("comboDaysTask.Items1"));
            this.comboDaysTask.Items.Add(resources.GetString("comboDaysTask.Items2"));
            this.comboDaysTask.Items.Add(resources.GetString("comboDaysTask.Items3"));
            this.comboDaysTask.Name = "comboDaysTask";
            // 
            // checkContact
            // 
            resources.ApplyResources(this.checkContact, "checkContact");
            this.checkContact.Name = "checkContact";
            this.checkContact.CheckStateChanged += new System.EventHandler(this.checkContact_CheckStateChanged);
            // 
            // checkTask
            // 
            resources.ApplyResources(this.checkTask, "checkTask");
            this.checkTask.Name = "checkTask";
            this.checkTask.CheckStateChanged += new System.EventHandler(this.checkTask_CheckStateChanged);
            // 
            // comboDaysCalendar
            // 
            resources.ApplyResources(this.comboDaysCalendar, "comboDaysCalendar");
            this.comboDaysCalendar.Items.Add(resources.GetString("comboDaysCalendar.Items"));
            this.comboDaysCalendar.Items.Add(resources.GetString("comboDaysCalendar.Items1"));
            this.comboDaysCalendar.Items.Add(resources.GetString("comboDaysCalendar.Items2"));
            this.comboDaysCalendar.Items.Add(resources.GetString("comboDaysCalendar.Items3"));
            this.comboDaysCalendar.Name = "comboDaysCalendar";
            // 
            // checkCalendar
            // 
            resources.ApplyResources(this.checkCalendar, "checkCalendar");
            this.checkCalendar.Name = "checkCalendar";
            this.checkCalendar.CheckStateChanged += new System.EventHandler(this.checkCalendar_CheckStateChanged);
            // 
            // comboContacts
            // 
            resources.ApplyResources(this.comboContacts, "comboContacts");
            this.comboContacts.Items.Add(resources.GetString("comboContacts.Items"));
            this.comboContacts.Items.Add(resources.GetString("comboContacts.Items1"));
            this.comboContacts.Items.Add(resources.GetString("comboContacts.Items2"));
            this.comboContacts.Name = "comboContacts";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            // 
            // checkExportTimeEntry
            // 
            resources.ApplyResources(this.checkExportTimeEntry, "checkExportTimeEntry");
            this.checkExportTimeEntry.Name = "checkExportTimeEntry";
            // 
            // ContactSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkExportTimeEntry);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.comboContacts);
            this.Controls.Add(this.comboDaysCalendar);
            this.Controls.Add(this.checkCalendar);
            this.Controls.Add(this.comboDaysTask);
            this.Controls.Add(this.checkContact);
            this.Controls.Add(this.checkTask);
            this.Menu = this.mainMenu1;
            this.Name = "ContactSettings";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
