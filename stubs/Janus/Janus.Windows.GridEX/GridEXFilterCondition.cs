// Stand-in for the vendor's GridEXFilterCondition, written from the project's callers: a test on
// one column, joined with its sub-conditions by their logical operators.
using System;
using System.Collections;

namespace Janus.Windows.GridEX
{
	public class GridEXFilterCondition
	{
		public GridEXFilterCondition() { Conditions = new GridEXFilterConditionCollection(); }

		public GridEXFilterCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1)
			: this(column, conditionOperator, value1, null) { }

		public GridEXFilterCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1, object value2) : this()
		{
			Column = column;
			ConditionOperator = conditionOperator;
			Value1 = value1;
			Value2 = value2;
		}

		public GridEXColumn Column { get; set; }
		public ConditionOperator ConditionOperator { get; set; }
		public object Value1 { get; set; }
		public object Value2 { get; set; }
		public LogicalOperator LogicalOperator { get; set; }
		public GridEXFilterConditionCollection Conditions { get; }

		/// <summary>The condition itself, the root of its sub-conditions.</summary>
		public GridEXFilterCondition FilterCondition { get { return this; } }

		public void AddCondition(LogicalOperator logicalOperator, GridEXFilterCondition condition)
		{
			condition.LogicalOperator = logicalOperator;
			Conditions.Add(condition);
		}

		internal bool Evaluate(GridEXRow row)
		{
			bool? result = null;
			if (Column != null)
				result = Test(row.Cells[Column].Value, ConditionOperator, Value1, Value2);
			foreach (GridEXFilterCondition condition in Conditions)
			{
				bool value = condition.Evaluate(row);
				result = result == null ? value : condition.LogicalOperator == LogicalOperator.And ? result.Value && value : result.Value || value;
			}
			return result ?? true;
		}

		internal static bool Test(object value, ConditionOperator op, object value1, object value2)
		{
			string text = GridEXValues.IsNull(value) ? string.Empty : Convert.ToString(value);
			switch (op)
			{
				case ConditionOperator.Equal: return GridEXValues.AreEqual(value, value1);
				case ConditionOperator.NotEqual: return !GridEXValues.AreEqual(value, value1);
				case ConditionOperator.GreaterThan: return !GridEXValues.IsNull(value) && GridEXValues.Compare(value, value1) > 0;
				case ConditionOperator.GreaterThanOrEqualTo: return !GridEXValues.IsNull(value) && GridEXValues.Compare(value, value1) >= 0;
				case ConditionOperator.LessThan: return !GridEXValues.IsNull(value) && GridEXValues.Compare(value, value1) < 0;
				case ConditionOperator.LessThanOrEqualTo: return !GridEXValues.IsNull(value) && GridEXValues.Compare(value, value1) <= 0;
				case ConditionOperator.Between: return !GridEXValues.IsNull(value) && GridEXValues.Compare(value, value1) >= 0 && GridEXValues.Compare(value, value2) <= 0;
				case ConditionOperator.NotBetween: return GridEXValues.IsNull(value) || GridEXValues.Compare(value, value1) < 0 || GridEXValues.Compare(value, value2) > 0;
				case ConditionOperator.Contains: return text.IndexOf(Convert.ToString(value1), StringComparison.CurrentCultureIgnoreCase) >= 0;
				case ConditionOperator.NotContains: return text.IndexOf(Convert.ToString(value1), StringComparison.CurrentCultureIgnoreCase) < 0;
				case ConditionOperator.IsEmpty: return text.Length == 0;
				case ConditionOperator.NotIsEmpty: return text.Length != 0;
				case ConditionOperator.IsNull: return GridEXValues.IsNull(value);
				case ConditionOperator.NotIsNull:
				case ConditionOperator.IsNotNull: return !GridEXValues.IsNull(value);
				case ConditionOperator.IsTrue: return value is bool b && b;
				case ConditionOperator.IsFalse: return value is bool f && !f;
			}
			return false;
		}
	}

	public class GridEXFilterConditionCollection : GridEXItemCollection<GridEXFilterCondition>
	{
	}
}
