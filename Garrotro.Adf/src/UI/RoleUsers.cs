/*
 * Lists the users who belong to the role held in DataSource and writes membership changes back
 * when the editor saves. Each data source change reloads the list and a snapshot of the stored
 * members through the adfRoleUsersGet command. The add and remove buttons change only the
 * on-screen list and set Dirty. On saving, SaveRoles compares the list items, whose Tag holds the
 * user name, with that snapshot. It then sends delete and create commands over one open
 * connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	public class RoleUsers : EditorControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddRole;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveRole;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region  Component Designer generated code 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleUsers));
			this.label1 = new System.Windows.Forms.Label();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buttonAddRole = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonRemoveRole = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.SuspendLayout();
			//
			//label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			//listView
			//
			resources.ApplyResources(this.listView, "listView");
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1});
			this.listView.HideSelection = false;
			this.listView.Name = "listView";
			this.listView.SmallImageList = this.imageList1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			//
			//columnHeader1
			//
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			//
			//imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			//
			//buttonAddRole
			//
			resources.ApplyResources(this.buttonAddRole, "buttonAddRole");
			this.buttonAddRole.Name = "buttonAddRole";
			this.buttonAddRole.Click += new System.EventHandler(this.buttonAddRole_Click);
			//
			//buttonRemoveRole
			//
			resources.ApplyResources(this.buttonRemoveRole, "buttonRemoveRole");
			this.buttonRemoveRole.Name = "buttonRemoveRole";
			this.buttonRemoveRole.Click += new System.EventHandler(this.buttonRemoveRole_Click);
			//
			//RoleUsers
			//
			this.Controls.Add(this.buttonRemoveRole);
			this.Controls.Add(this.buttonAddRole);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.label1);
			this.Name = "RoleUsers";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Maps each stored user name to its display name as loaded. SaveRoles reads its keys as
		/// the membership that is already stored.
		/// </summary>
		private Hashtable originalList;
		private AdfCommand deleteCommand;
		private AdfCommand createCommand;

		public RoleUsers()
		{
			InitializeComponent();
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			RefreshRoleList();
			base.OnDataSourceChanged(e);
		}

		private void RefreshRoleList()
		{
			listView.Items.Clear();
			// Reset before the state check, so a new role gets an empty snapshot rather than the
			// previous role's members, which SaveRoles would otherwise delete.
			originalList = new Hashtable();
			// A new role has no stored members, so the list stays empty.
			if (this.DataSource.State != RowState.New)
			{
				string roleName = (string)this.DataSource["Name"];
				using (AdfCommand command = App.DataManager.GetCommand("adfRoleUsersGet"))
				{
					command.Parameters["@Name"].Value = roleName;
					command.Connection.Open();
					// CloseConnection closes the connection opened above together with the reader.
					using (AdfDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
					{
						// Snapshot of stored members that SaveRoles uses as its baseline. Add
						// throws if the reader returns the same user name twice.
						originalList = new Hashtable();
						while (reader.Read())
						{
							// Column 0 is the user name, used as the snapshot key and item Tag.
							// Column 1 is the display text.
							string userName = reader.GetString(0);
							string displayName = reader.GetString(1);
							originalList.Add(userName, displayName);
							AddListItem(userName, displayName);
						}
						reader.Close();
					}
				}
			}
		}

		private void AddListItem(string name, string displayName)
		{
			// The Tag holds the user name, so a user already listed is not added again.
			if (!Exists(name))
			{
				ListViewItem item = new ListViewItem(displayName, 0);
				item.Tag = name;
				listView.Items.Add(item);
			}
		}

		private bool Exists(string name)
		{
			foreach (ListViewItem item in listView.Items)
			{
				if ((string)item.Tag == name) return true;
			}
			return false;
		}

		private void buttonAddRole_Click(object sender, EventArgs e)
		{
			using (TrusteePicker picker = new TrusteePicker())
			{
				picker.Text = Properties.Resources.SelectUsers;
				picker.TrusteeTypes = TrusteeType.User;
				if (picker.ShowDialog(this) == DialogResult.OK)
				{
					TrusteePicker.Trustee[] trustees = picker.Selected;
					// Dirty is set only when at least one trustee was picked, even if every picked
					// user was already listed and AddListItem skipped them.
					for (int i = 0; i < trustees.Length; i++)
					{
						AddListItem(trustees[i].Name, trustees[i].DisplayName);
						this.Dirty = true;
					}
				}
			}
		}

		private void buttonRemoveRole_Click(object sender, EventArgs e)
		{
			// With no selection, nothing is removed and Dirty keeps its value.
			if (listView.SelectedItems.Count > 0)
			{
				int n = listView.Items.Count;
				// Walks backwards so that removing an item does not shift the indexes still to be
				// visited.
				for (int i = n - 1; i >= 0; i--)
				{
					if (listView.Items[i].Selected)
					{
						listView.Items.RemoveAt(i);
					}
				}
				this.Dirty = true;
			}
		}

		#region Save roles on Save

		protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
		{
			// Per-member failures are reported inside SaveRoles and never set e.Cancel, so the
			// save goes on.
			SaveRoles();
		}

		public AdfCommand CreateCommand
		{
			get
			{
				// Created once and reused on each save; only its Connection is reassigned.
				if (createCommand == null)
				{
					createCommand = App.DataManager.GetCommand("adfRoleMemberCreate");
				}
				return createCommand;
			}
		}

		public AdfCommand DeleteCommand
		{
			get
			{
				if (deleteCommand == null)
				{
					deleteCommand = App.DataManager.GetCommand("adfRoleMemberDelete");
				}
				return deleteCommand;
			}
		}

		/// <summary>
		/// Compares the list with the stored snapshot. With stored {a, b} and listed {b, c}, a is
		/// deleted and c is created. Each failing member is reported, and the rest are still
		/// processed.
		/// </summary>
		private void SaveRoles()
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				string roleName = (string)this.DataSource["Name"];
				// Deletions for stored members no longer listed run first, then creations for
				// listed users missing from the snapshot.
				foreach (string name in originalList.Keys)
				{
					if (!Exists(name))
					{
						DeleteCommand.Connection = connection; // connection is open
						try
						{
							DeleteCommand.Parameters["@RoleName"].Value = roleName;
							DeleteCommand.Parameters["@UserName"].Value = name;
							DeleteCommand.ExecuteNonQuery();
						}
						catch(Exception ex)
						{
							App.ShowError(ex);
						}
					}
				}
				string userName;
				foreach (ListViewItem item in listView.Items)
				{
					userName = (string)item.Tag;
					// Keys are compared as ordinal, case-sensitive strings, so a user present in
					// both the list and the snapshot gets no command.
					if (!originalList.ContainsKey(userName))
					{
						CreateCommand.Connection = connection; // connection is open
						try
						{
							CreateCommand.Parameters["@RoleName"].Value = roleName;
							CreateCommand.Parameters["@UserName"].Value = userName;
							CreateCommand.ExecuteNonQuery();
						}
						catch (Exception ex)
						{
							App.ShowError(ex);
						}
					}
				}
				connection.Close();
			}
		}
		#endregion
	}
}
