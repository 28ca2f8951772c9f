// Stand-in for the vendor's GridEXTable, written from the project's callers.
using System;

namespace Janus.Windows.GridEX
{
	public class GridEXTable
	{
		GridEXFilterCondition filterCondition;
		bool previewRow;

		public GridEXTable()
		{
			Columns = new GridEXColumnCollection(this);
			SortKeys = new GridEXSortKeyCollection();
			Groups = new GridEXGroupCollection();
			FormatConditions = new GridEXFormatConditionCollection();
			SortKeys.Changed += delegate { OnRowsChanged(); };
			Groups.Changed += delegate { OnRowsChanged(); };
			FormatConditions.Changed += delegate { OnRowsChanged(); };
		}

		public GridEX GridEX { get; internal set; }
		public string DataMember { get; set; }
		public GridEXColumnCollection Columns { get; }
		public GridEXSortKeyCollection SortKeys { get; }
		public GridEXGroupCollection Groups { get; }
		public GridEXFormatConditionCollection FormatConditions { get; }
		public InheritableBoolean AllowEdit { get; set; }
		public InheritableBoolean TotalRow { get; set; }
		public CellToolTip CellToolTip { get; set; }
		public int RowHeight { get; set; } = -1;
		public string PreviewRowMember { get; set; }
		public GridEXFormatStyle RowFormatStyle { get; set; } = new GridEXFormatStyle();
		public GridEXFormatStyle PreviewRowFormatStyle { get; set; } = new GridEXFormatStyle();
		public GridEXFormatStyle HeaderFormatStyle { get; set; } = new GridEXFormatStyle();

		public bool PreviewRow
		{
			get { return previewRow; }
			set { previewRow = value; OnStructureChanged(); }
		}

		/// <summary>The condition rows must meet to be shown; null shows every row.</summary>
		public GridEXFilterCondition FilterCondition
		{
			get { return filterCondition; }
			set { filterCondition = value; OnRowsChanged(); }
		}

		internal void OnStructureChanged() { GridEX?.OnTableStructureChanged(); }

		internal void OnRowsChanged() { GridEX?.Refetch(); }
	}
}
