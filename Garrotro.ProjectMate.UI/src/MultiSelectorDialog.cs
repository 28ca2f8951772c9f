using System.Collections.Generic;
using System.Data;
using Garrotro.Adf.Data;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A selector (selectors section of the application definition) in which several documents
	/// can be chosen at once.
	/// </summary>
	public class MultiSelectorDialog : SelectorDialog
	{
		public MultiSelectorDialog(string name)
			: base(name)
		{
			gridEX1.SelectionMode = SelectionMode.MultipleSelection;
		}

		/// <summary>
		/// The documents chosen, in the order of the list.
		/// </summary>
		public DocumentRecord[] SelectedList
		{
			get
			{
				List<DocumentRecord> list = new List<DocumentRecord>();
				foreach (GridEXSelectedItem item in gridEX1.SelectedItems)
				{
					DataRowView row = item.GetRow().DataRow as DataRowView;
					if (item.RowType == RowType.Record && row != null)
						list.Add(new DocumentRecord(row));
				}
				return list.ToArray();
			}
		}
	}
}
