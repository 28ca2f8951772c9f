// Stand-in for the vendor's GridEXCell, written from the project's callers.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Janus.Windows.GridEX
{
	public class GridEXCell
	{
		string text;

		internal GridEXCell(GridEXRow row, GridEXColumn column)
		{
			Row = row;
			Column = column;
		}

		public GridEXRow Row { get; }
		public GridEXColumn Column { get; }
		public Image Image { get; set; }
		public int ImageIndex { get; set; } = -1;
		public string ToolTipText { get; set; }
		public GridEXFormatStyle FormatStyle { get; set; }

		/// <summary>The value of the bound member, or the value the row holds for an unbound column.</summary>
		public object Value
		{
			get
			{
				PropertyDescriptor property = Property;
				if (property != null)
					return property.GetValue(Row.DataRow);
				if (Row.UnboundValues != null)
				{
					int index = Row.Table.Columns.IndexOf(Column);
					if (index >= 0 && index < Row.UnboundValues.Length)
						return Row.UnboundValues[index];
				}
				object value;
				return Row.ColumnValues.TryGetValue(Column, out value) ? value : null;
			}
			set
			{
				text = null;
				PropertyDescriptor property = Property;
				int index = Row.Table.Columns.IndexOf(Column);
				if (property != null)
					property.SetValue(Row.DataRow, value ?? (Row.DataRow is DataRowView ? DBNull.Value : null));
				else if (Row.UnboundValues != null && index >= 0 && index < Row.UnboundValues.Length)
					Row.UnboundValues[index] = value;
				else
					Row.ColumnValues[Column] = value;
				Row.GridEX?.InvalidateRow(Row);
			}
		}

		/// <summary>The shown text: the value-list text or the formatted value, unless set.</summary>
		public string Text
		{
			get
			{
				if (text != null)
					return text;
				object value = Value;
				if (Column.HasValueList)
				{
					GridEXValueListItem item = Column.ValueList.Find(value);
					if (item != null)
						return item.Text;
				}
				if (GridEXValues.IsNull(value))
					return string.Empty;
				if (value is IFormattable formattable && Column.FormatString.Length > 0)
					return formattable.ToString(Column.FormatString, null);
				return Convert.ToString(value);
			}
			set { text = value; }
		}

		internal void ResetText() { text = null; }

		PropertyDescriptor Property
		{
			get { return Row.DataRow == null ? null : Row.GridEX?.GetProperty(Column); }
		}
	}
}
