using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks a document folder from the tree of the folders the user may see.
	/// </summary>
	public class FolderSelect : DialogBase
	{
		private TreeView treeFolders;
		private object folderID = DBNull.Value;

		public FolderSelect()
		{
			treeFolders = new TreeView();
			SuspendLayout();
			treeFolders.Name = "treeFolders";
			treeFolders.SetBounds(8, 8, 304, 244);
			treeFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			treeFolders.HideSelection = false;
			treeFolders.BeforeExpand += new TreeViewCancelEventHandler(treeFolders_BeforeExpand);
			Text = "Select Folder";
			ClientSize = new Size(320, 292);
			FormBorderStyle = FormBorderStyle.Sizable;
			Controls.Add(treeFolders);
			ResumeLayout(false);
		}

		/// <summary>
		/// The folder chosen with OK.
		/// </summary>
		public object FolderID
		{
			get { return folderID; }
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				AddFolders(treeFolders.Nodes, DBNull.Value);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			base.OnLoad(e);
		}

		private void AddFolders(TreeNodeCollection nodes, object ownerID)
		{
			nodes.Clear();
			foreach (DataRow row in App.DataManager.ExecuteDataTable("pjm5FolderBrowse", ownerID).Rows)
			{
				TreeNode node = nodes.Add(row["FileAs"].ToString());
				node.Tag = row["ID"];
				node.Nodes.Add(string.Empty);
			}
		}

		private void treeFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
			{
				try
				{
					AddFolders(e.Node.Nodes, e.Node.Tag);
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}
			}
		}

		protected override void OnOK()
		{
			if (treeFolders.SelectedNode == null)
				DialogResult = DialogResult.None;
			else
				folderID = treeFolders.SelectedNode.Tag;
		}
	}
}
