// Stand-in for the vendor's GridEX event arguments and handlers, written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Janus.Windows.GridEX
{
	public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);
	public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);
	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
	public delegate void UpdatingCellEventHandler(object sender, UpdatingCellEventArgs e);
	public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);
	public delegate void RowCheckStateChangeEventHandler(object sender, RowCheckStateChangeEventArgs e);
	public delegate void DrawGridAreaEventHandler(object sender, DrawGridAreaEventArgs e);

	public class RowLoadEventArgs : EventArgs
	{
		public RowLoadEventArgs(GridEXRow row) { Row = row; }
		public GridEXRow Row { get; }
	}

	public class RowActionEventArgs : EventArgs
	{
		public RowActionEventArgs(GridEXRow row) { Row = row; }
		public GridEXRow Row { get; }
	}

	public class RowCheckStateChangeEventArgs : EventArgs
	{
		public RowCheckStateChangeEventArgs(GridEXRow row) { Row = row; }
		public GridEXRow Row { get; }
	}

	public class ColumnActionEventArgs : EventArgs
	{
		public ColumnActionEventArgs(GridEXColumn column) { Column = column; }
		public GridEXColumn Column { get; }
	}

	public class EditingCellEventArgs : CancelEventArgs
	{
		public EditingCellEventArgs(GridEXColumn column, object value) { Column = column; Value = value; }
		public GridEXColumn Column { get; }
		public object Value { get; set; }
	}

	public class UpdatingCellEventArgs : CancelEventArgs
	{
		public UpdatingCellEventArgs(GridEXColumn column, object initialValue, object value)
		{
			Column = column;
			InitialValue = initialValue;
			Value = value;
		}
		public GridEXColumn Column { get; }
		public object InitialValue { get; }
		public object Value { get; set; }
	}

	public class DrawGridAreaEventArgs : EventArgs
	{
		readonly Action paintBackground;

		public DrawGridAreaEventArgs(Graphics graphics, Rectangle bounds, OwnerDrawnArea area, GridEXRow row, GridEXColumn column, Brush backBrush, Action paintBackground)
		{
			Graphics = graphics;
			Bounds = bounds;
			GridArea = area;
			Row = row;
			Column = column;
			BackBrush = backBrush;
			this.paintBackground = paintBackground;
		}
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public OwnerDrawnArea GridArea { get; }
		public GridEXRow Row { get; }
		public GridEXColumn Column { get; }
		public Brush BackBrush { get; }
		public bool Handled { get; set; }
		public void PaintBackground() { paintBackground(); }
	}
}
