/*
 * Shows a two-entry settings menu whose entries, picked by tap or by a digit key, open either a
 * connection dialog or a contact dialog. Each dialog is filled from the shared Settings.Instance
 * object, and its values are written back and saved only when it returns OK. When the menu closes,
 * the settings are validated under a wait cursor. If validation fails, the user is asked whether
 * to leave, and answering No keeps the menu open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Garrotro.ProjectMate.PjmSync.Properties;
using System.ComponentModel;

namespace Garrotro.ProjectMate.PjmSync {
	/// <summary>
	/// Zusammenfassung für SettingsDialog.
	/// </summary>
	public class SettingsDialog : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ListView listViewSettingsMenu;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.MenuItem menuItemSettingsExit;


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Owned components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemSettingsExit = new System.Windows.Forms.MenuItem();
			this.listViewSettingsMenu = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemSettingsExit);
			// 
			// menuItemSettingsExit
			// 
			resources.ApplyResources(this.menuItemSettingsExit, "menuItemSettingsExit");
			this.menuItemSettingsExit.Click += new System.EventHandler(this.menuItemOk_Click);
			// 
			// listViewSettingsMenu
			// 
			this.listViewSettingsMenu.Activation = System.Windows.Forms.ItemActivation.OneClick;
			resources.ApplyResources(this.listViewSettingsMenu, "listViewSettingsMenu");
			this.listViewSettingsMenu.Columns.Add(this.columnHeader1);
			this.listViewSettingsMenu.Columns.Add(this.columnHeader2);
			this.listViewSettingsMenu.FullRowSelect = true;
			this.listViewSettingsMenu.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(listViewItem1, "listViewItem1");
			listViewItem1.Text = resources.GetString("listViewSettingsMenu.Items");
			listViewItem1.SubItems.Add(resources.GetString("listViewSettingsMenu.Items1"));
			resources.ApplyResources(listViewItem2, "listViewItem2");
			listViewItem2.Text = resources.GetString("listViewSettingsMenu.Items2");
			listViewItem2.SubItems.Add(resources.GetString("listViewSettingsMenu.Items3"));
			this.listViewSettingsMenu.Items.Add(listViewItem1);
			this.listViewSettingsMenu.Items.Add(listViewItem2);
			this.listViewSettingsMenu.Name = "listViewSettingsMenu";
			this.listViewSettingsMenu.View = System.Windows.Forms.View.Details;
			this.listViewSettingsMenu.ItemActivate += new System.EventHandler(this.listViewSettingsMenu_ItemActivate);
			this.listViewSettingsMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewSettingsMenu_KeyPress);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// SettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.listViewSettingsMenu);
			this.Menu = this.mainMenu1;
			this.Name = "SettingsDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsDialog_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		public SettingsDialog() {
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// Every read and write in this form goes through the same singleton, so a saved change is
		/// visible to other code using Settings.Instance.
		/// </summary>
		public Settings Settings {
			get { return Settings.Instance; }
		}

		protected override void OnLoad(System.EventArgs e) {
			base.OnLoad(e);
			// Preselecting the first entry gives SelectedIndices an element before the user picks
			// anything.
			listViewSettingsMenu.Items[0].Selected = true;
		}

		private void ShowSettigs() {
			// Indexing SelectedIndices throws when nothing is selected; on the ItemActivate path
			// that exception is caught and shown.
			switch( listViewSettingsMenu.SelectedIndices[ 0 ] ) {
				case 0:
					using( ConnectionSettings dialog = new ConnectionSettings() ) {
						dialog.checkCreateDeleted.Checked = Settings.CreateDeleted;
						// Create-deleted can only be edited while auto-import is off.
						dialog.checkCreateDeleted.Enabled = !Settings.AutoImport;
						dialog.checkAutoImport.Checked = Settings.AutoImport;
						dialog.textUserName.Text = Settings.UserName;
						dialog.textDatabase.Text = Settings.Database;
						dialog.textPassword.Text = Settings.Password;
						dialog.textServer.Text = Settings.Server;
						// Seconds map to one of four combo entries by Timeout/30-1, clamped to
						// 0..3. For example 90 gives 2, and 200 gives 5, clamped to 3.
						dialog.comboTimeOut.SelectedIndex = Math.Min( 3, Math.Max( 0, Settings.Timeout/30 - 1 ) );
						dialog.ShowDialog();
						if( dialog.DialogResult == DialogResult.OK ) {
							Settings.CreateDeleted = dialog.checkCreateDeleted.Checked;
							Settings.AutoImport = dialog.checkAutoImport.Checked;
							Settings.UserName = dialog.textUserName.Text;
							Settings.Server = dialog.textServer.Text;
							Settings.Password = dialog.textPassword.Text;
							Settings.Database = dialog.textDatabase.Text;
							// The reverse mapping only yields 30, 60, 90 or 120 seconds, so index
							// 2 saves 90.
							Settings.Timeout = ( dialog.comboTimeOut.SelectedIndex + 1 )*30;
							Settings.Save();
						}
					}
					break;
				case 1:
					using( ContactSettings dialog = new ContactSettings() ) {
						dialog.checkContact.Checked = Settings.Contact;
						dialog.checkTask.Checked = Settings.Calendar;
						dialog.checkCalendar.Checked = Settings.Task;
						dialog.checkExportTimeEntry.Checked = Settings.ExportTimeEntry;
						dialog.comboDaysTask.SelectedIndex = Math.Min( 3, Math.Max( 0, Settings.DaysBeforeToday/7 - 1 ) );
						dialog.comboDaysCalendar.SelectedIndex = Math.Min( 3, Math.Max( 0, Settings.DaysBeforeTodayTask/7 - 1 ) );
						// The selector is clamped to the three combo entries, 0..2.
						dialog.comboContacts.SelectedIndex = Math.Min( 2, Math.Max( 0, Settings.ContactSelector ) );
						if( dialog.ShowDialog() == DialogResult.OK ) {
							Settings.Contact = dialog.checkContact.Checked;
							Settings.Calendar = dialog.checkTask.Checked;
							Settings.Task = dialog.checkCalendar.Checked;
							Settings.ExportTimeEntry = dialog.checkExportTimeEntry.Checked;
							Settings.DaysBeforeToday = dialog.comboDaysTask.SelectedIndex*7 + 7;
							Settings.DaysBeforeTodayTask = dialog.comboDaysCalendar.SelectedIndex*7 + 7;
							Settings.ContactSelector = dialog.comboContacts.SelectedIndex;
							Settings.Save();
						}
					}
					break;
				default:
					break;
			}
		}

		private void listViewSettingsMenu_ItemActivate(object sender, System.EventArgs e) {
			try {
				ShowSettigs();
			}
			catch( Exception ex ) {
				// Setting None keeps this menu from closing because of the failed sub-dialog.
				DialogResult = DialogResult.None;
				Common.ShowError( ex );
			}
		}

		private void menuItemOk_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.OK;
		}

		private void listViewSettingsMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Key '1' gives index 0. The checks allow only keys 1 to 4 that match an existing
			// entry, which is two here.
			int idx = e.KeyChar - '1';
			if( idx >= 0 && idx <= 3 && idx < listViewSettingsMenu.Items.Count ) {
				listViewSettingsMenu.Items[ idx ].Selected = true;
				listViewSettingsMenu.Update();
				// Repainting and pumping messages shows the new selection before the modal
				// sub-dialog blocks.
				Application.DoEvents();
				ShowSettigs();
			}
		}

		private void SettingsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			try {
				Boolean conok = false;
				using( WaitCursor wc = new WaitCursor() ) {
					conok = Settings.Validate();
				}

				// Any result that started the close, including OK from the menu item, is replaced
				// by Cancel.
				DialogResult = DialogResult.Cancel;

				// The question is asked only when validation failed, and answering No cancels the
				// close.
				if( !conok && Common.Question( Resources.SetConnectionQuestion ) == DialogResult.No ) {
					DialogResult = DialogResult.None;
					e.Cancel = true;
				}
			}
			catch( Exception exc ) {
				// After an error the close is not cancelled; only the result is cleared before the
				// message appears.
				DialogResult = DialogResult.None;
				Common.ShowError( exc );
			}
		}
	}
}
