// Stand-in for the vendor's GridEXValueListItem, written from the project's callers.
namespace Janus.Windows.GridEX
{
	public class GridEXValueListItem
	{
		public GridEXValueListItem(object value, string text, int imageIndex)
		{
			Value = value;
			Text = text;
			ImageIndex = imageIndex;
		}

		public object Value { get; set; }
		public string Text { get; set; }
		public int ImageIndex { get; set; }

		public override string ToString() { return Text; }
	}
}
