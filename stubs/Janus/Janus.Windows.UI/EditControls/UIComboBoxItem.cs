// Stand-in for Janus.Windows.EditControls.UIComboBoxItem (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	/// <summary>An item of a UIComboBox wrapping one object; two items are equal when they wrap equal values.</summary>
	public class UIComboBoxItem
	{
		public UIComboBoxItem()
		{
		}

		public UIComboBoxItem(object value)
		{
			Value = value;
			DataRow = value;
		}

		public object Value { get; set; }
		public object DataRow { get; set; }
		public string Text { get; set; }

		internal UIComboBox Owner { get; set; }

		public override bool Equals(object obj)
		{
			UIComboBoxItem other = obj as UIComboBoxItem;
			return other != null && Equals(Value, other.Value);
		}

		public override int GetHashCode()
		{
			return Value == null ? 0 : Value.GetHashCode();
		}

		public override string ToString()
		{
			if (Text != null) return Text;
			return Owner != null ? Owner.GetDisplayText(DataRow) : System.Convert.ToString(DataRow);
		}
	}
}
