using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Garrotro.Adf.DirectoryServices.UI
{
	/// <summary>
	/// Picks a Windows account (a user or a group). Active Directory is not available, so the
	/// picker lists the accounts of this machine (/etc/passwd and /etc/group where they exist,
	/// else the current user) and names the picked one as MACHINE\name and WinNT://MACHINE/name.
	/// </summary>
	public class ObjectPicker : Form
	{
		private readonly ListView listAccounts = new ListView();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();
		private bool usersOnly;
		private bool groupsOnly;
		private string ntName;
		private string adsPath;

		public ObjectPicker()
		{
			Text = "Select Account";
			ClientSize = new Size(360, 320);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			listAccounts.Location = new Point(12, 12);
			listAccounts.Size = new Size(336, 265);
			listAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listAccounts.View = View.Details;
			listAccounts.FullRowSelect = true;
			listAccounts.MultiSelect = false;
			listAccounts.HideSelection = false;
			listAccounts.Columns.Add("Name", 200);
			listAccounts.Columns.Add("Type", 110);
			listAccounts.DoubleClick += delegate { if (listAccounts.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };

			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(192, 285);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(273, 285);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { listAccounts, buttonOK, buttonCancel });
		}

		public bool UsersOnly
		{
			get { return usersOnly; }
			set { usersOnly = value; }
		}

		public bool GroupsOnly
		{
			get { return groupsOnly; }
			set { groupsOnly = value; }
		}

		/// <summary>
		/// The picked account as MACHINE\name.
		/// </summary>
		public string NtName
		{
			get { return ntName; }
		}

		/// <summary>
		/// The directory path of the picked account.
		/// </summary>
		public string ADsPath
		{
			get { return adsPath; }
		}

		protected override void OnLoad(EventArgs e)
		{
			listAccounts.Items.Clear();
			if (!groupsOnly)
			{
				AddAccounts(ReadNames("/etc/passwd", Environment.UserName), "User");
			}
			if (!usersOnly)
			{
				AddAccounts(ReadNames("/etc/group", null), "Group");
			}
			if (listAccounts.Items.Count > 0)
			{
				listAccounts.Items[0].Selected = true;
			}
			base.OnLoad(e);
		}

		private void AddAccounts(List<string> names, string type)
		{
			names.Sort(StringComparer.OrdinalIgnoreCase);
			foreach (string name in names)
			{
				listAccounts.Items.Add(new ListViewItem(new string[] { name, type }));
			}
		}

		/// <summary>
		/// The first field of each line of an account file, or the fallback name when there is no
		/// such file.
		/// </summary>
		private static List<string> ReadNames(string file, string fallback)
		{
			List<string> names = new List<string>();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int colon = line.IndexOf(':');
					if (colon > 0 && !line.StartsWith("#"))
					{
						names.Add(line.Substring(0, colon));
					}
				}
			}
			else if (fallback != null)
			{
				names.Add(fallback);
			}
			return names;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (listAccounts.SelectedItems.Count == 0)
				{
					e.Cancel = true;
				}
				else
				{
					string name = listAccounts.SelectedItems[0].Text;
					ntName = Environment.MachineName + "\\" + name;
					adsPath = "WinNT://" + Environment.MachineName + "/" + name;
				}
			}
			base.OnFormClosing(e);
		}
	}
}
