// Stand-in for the vendor's Janus.Windows.GridEX enums, written from the project's callers:
// only the values the code uses.
namespace Janus.Windows.GridEX
{
	public enum InheritableBoolean { Default, False, True }
	public enum TriState { Empty, False, True }
	public enum TextAlignment { Empty, Near, Center, Far }
	public enum TabKeyBehavior { ControlNavigation, ControlSuppliesTabs, ForwardMoveOnly, NextCell }
	public enum RowType { Record, GroupHeader, GroupRow, TotalRow }
	public enum BorderStyle { None, Flat, Fixed3D, FixedSingle }
	public enum FocusStyle { None, Solid, ItemText }
	public enum HideSelection { Highlight, HighlightInactive }
	public enum EnterKeyBehavior { None, EditCell, MoveToNextRow, NextCell }
	public enum ButtonAppearance { Default, Regular }
	public enum Appearance { Normal, Flat, FlatBorderless }
	public enum GridLines { Both, Horizontal, Vertical, None }
	public enum GridLineStyle { Solid, Dot }
	public enum UpdateMode { RowUpdate, CellUpdate }
	public enum GroupRowVisualStyle { UseControlStyle, UseRowStyle, VSNET }
	public enum SortOrder { None, Ascending, Descending }
	public enum LogicalOperator { And, Or }
	public enum ConditionOperator
	{
		Equal, NotEqual, GreaterThan, GreaterThanOrEqualTo, LessThan, LessThanOrEqualTo, Between, NotBetween,
		Contains, NotContains, IsEmpty, NotIsEmpty, IsNull, NotIsNull, IsNotNull, IsTrue, IsFalse
	}
	public enum GridArea
	{
		Background, CaptionText, Cell, ColumnHeader, ContentArea, EmptyArea, FilterRow, NewRecord, RowHeaderCell, TotalRow
	}
	public enum EditType { NoEdit, TextBox }
	public enum ColumnType { Text, Data, Image }
	public enum BoundMode { Bound, Unbound }
	public enum ColumnBoundMode { Bound, Unbound }
	public enum CellSelectionMode { EntireRow, SingleCell }
	public enum SelectionMode { SingleSelection, MultipleSelection }
	public enum TotalRowPosition { BottomFixed }
	public enum GroupTotals { Never, BelowGroup, ExpandedGroup }
	public enum GroupInterval { Default }
	public enum ColumnCompareTarget { Value, Text }
	public enum ImageHorizontalAlignment { Near, Center, Far }
	public enum NumericEditFormatMask { Standard, Number, Numeric, Percent, Percentage, AbsolutePercent }
	public enum NumericEditValueType { Decimal, Integer }
	public enum NumericEditNullBehavior
	{
		AllowDBNull, ControlBlank, DBNull, Default, EmptyString, False, Interpret, IsNull, Minimum, NoDefaultValue,
		Nothing, Null, NullValue, SetDefaultValue, SetDisplayStringForNull, TreatAsZero, Zero, ZeroValue
	}
	public enum ScrollBars { None, Vertical, Both }
	public enum AggregateFunction { None, Sum }
	public enum OwnerDrawnArea { None = 0, Cell = 1, Header = 2 }
	public enum CellToolTip { None, UseToolTipText }
	public enum GroupMode { Collapsed, DefaultExpanded, Expanded }
	public enum EditMode { EditOff, EditOn }
	public enum FilterMode { None, Automatic }
	public enum VisualStyle { Standard, Office2003, Office2007 }
	public enum Office2007ColorScheme { Default, Blue, Silver, Black, Custom, Managed, DarkSilver, DarkGray }
}
