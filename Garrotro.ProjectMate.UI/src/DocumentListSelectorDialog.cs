using System;
using System.Data;
using Garrotro.Adf;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// An item selector over one list of documents (columns ID, Class, State, FileAs and those
	/// shown), filtered by the search boxes.
	/// </summary>
	public class DocumentListSelectorDialog : ItemSelectorDialog
	{
		private class ListNode : ItemSelectorNode
		{
			private readonly DocumentListSelectorDialog owner;

			public ListNode(DocumentListSelectorDialog owner, string text) : base(text)
			{
				this.owner = owner;
			}

			public override DataView GetData()
			{
				return owner.GetData();
			}
		}

		public DocumentListSelectorDialog(string caption, params string[] columns)
		{
			Text = caption;
			foreach (string column in columns)
				listView1.Columns.Add(column, column, 150).Name = column;
			SourceNodes.Add(new ListNode(this, caption));
		}

		/// <summary>
		/// The documents offered.
		/// </summary>
		protected virtual DataView GetData()
		{
			return null;
		}

		protected override void OnSelectorNodeChanged(EventArgs e)
		{
			base.OnSelectorNodeChanged(e);
			Fill();
		}

		protected override void OnButtonMakeSearch()
		{
			Fill();
		}

		private void Fill()
		{
			listView1.Items.Clear();
			DataView view = SelectedNode != null ? SelectedNode.GetData() : null;
			if (view == null)
				return;
			string filter = GetFilterParameters();
			if (filter.Length > 0)
				view.RowFilter = view.RowFilter.Length > 0 ? string.Format("({0}) AND {1}", view.RowFilter, filter) : filter;
			foreach (DataRowView row in view)
			{
				string[] texts = new string[listView1.Columns.Count];
				for (int i = 0; i < texts.Length; i++)
				{
					string column = listView1.Columns[i].Name;
					texts[i] = view.Table.Columns.Contains(column) ? Convert.ToString(row[column]) : string.Empty;
				}
				ListViewItem item = new ListViewItem(texts);
				item.Tag = row;
				listView1.Items.Add(item);
			}
		}
	}
}
