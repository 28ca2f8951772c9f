// Stand-in for the vendor's GridEXFormatCondition, written from the project's callers: rows (or
// the target column's cells) that meet the condition take its format style.
namespace Janus.Windows.GridEX
{
	public class GridEXFormatCondition
	{
		GridEXFilterCondition filterCondition;

		public GridEXFormatCondition() { }

		public GridEXFormatCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1)
			: this(column, conditionOperator, value1, null) { }

		public GridEXFormatCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1, object value2)
		{
			Column = column;
			ConditionOperator = conditionOperator;
			Value1 = value1;
			Value2 = value2;
		}

		public string Key { get; set; }
		public bool Enabled { get; set; } = true;
		public GridEXColumn Column { get; set; }
		public GridEXColumn TargetColumn { get; set; }
		public ConditionOperator ConditionOperator { get; set; }
		public object Value1 { get; set; }
		public object Value2 { get; set; }
		public GridEXFormatStyle FormatStyle { get; set; } = new GridEXFormatStyle();

		/// <summary>A full condition that replaces the single column test when set.</summary>
		public GridEXFilterCondition FilterCondition
		{
			get { return filterCondition; }
			set { filterCondition = value; }
		}

		internal bool Evaluate(GridEXRow row)
		{
			if (filterCondition != null)
				return filterCondition.Evaluate(row);
			return Column != null && GridEXFilterCondition.Test(row.Cells[Column].Value, ConditionOperator, Value1, Value2);
		}
	}

	public class GridEXFormatConditionCollection : GridEXItemCollection<GridEXFormatCondition>
	{
	}
}
