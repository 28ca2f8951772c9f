using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelectionMode = Janus.Windows.GridEX.SelectionMode;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Base of the employee and assignment pickers: a list of documents (ID, Class, State, FileAs)
	/// filled by Query, from which one or (unless SetSingleSelect) several rows are ticked.
	/// </summary>
	public class ListSelectorDialog : DialogBase
	{
		protected GridEX gridList;
		private bool singleSelect;
		private List<DocumentRecord> selected = new List<DocumentRecord>();

		public ListSelectorDialog()
		{
			gridList = new GridEX();
			SuspendLayout();
			gridList.Name = "gridList";
			gridList.SetBounds(8, 8, 344, 244);
			gridList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridList.AllowEdit = InheritableBoolean.False;
			gridList.GroupByBoxVisible = false;
			gridList.RootTable.Columns.Add(new GridEXColumn("FileAs") { Caption = "Name", Width = 320 });
			gridList.RowDoubleClick += new RowActionEventHandler(gridList_RowDoubleClick);
			Text = "Select";
			ClientSize = new Size(360, 292);
			FormBorderStyle = FormBorderStyle.Sizable;
			Controls.Add(gridList);
			ResumeLayout(false);
		}

		/// <summary>
		/// Only one row can be chosen.
		/// </summary>
		public void SetSingleSelect()
		{
			singleSelect = true;
		}

		/// <summary>
		/// The rows chosen with OK.
		/// </summary>
		public DocumentRecord[] SelectedItems
		{
			get { return selected.ToArray(); }
		}

		/// <summary>
		/// The first row chosen with OK (null when none).
		/// </summary>
		public DocumentRecord SelectedItem
		{
			get { return selected.Count > 0 ? selected[0] : null; }
		}

		/// <summary>
		/// The documents to choose from.
		/// </summary>
		protected virtual DataTable Query()
		{
			return new DataTable();
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				gridList.SelectionMode = singleSelect ? SelectionMode.SingleSelection : SelectionMode.MultipleSelection;
				gridList.DataSource = Query().DefaultView;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			base.OnLoad(e);
		}

		private void gridList_RowDoubleClick(object sender, RowActionEventArgs e)
		{
			if (gridList.GetRow() != null)
			{
				DialogResult = DialogResult.OK;
				OnOK();
				Close();
			}
		}

		protected override void OnOK()
		{
			selected.Clear();
			if (!singleSelect)
			{
				foreach (GridEXSelectedItem item in gridList.SelectedItems)
				{
					if (item.GetRow() != null && item.GetRow().DataRow is DataRowView)
						selected.Add(new DocumentRecord((DataRowView)item.GetRow().DataRow));
				}
			}
			if (selected.Count == 0 && gridList.GetRow() != null && gridList.GetRow().DataRow is DataRowView)
				selected.Add(new DocumentRecord((DataRowView)gridList.GetRow().DataRow));
			if (selected.Count == 0)
				DialogResult = DialogResult.None;
		}
	}
}
