using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI.Layout
{
	/// <summary>
	/// The values of a list column and the text shown for each (items/item: @value and the
	/// item's text, @image an image index).
	/// </summary>
	public class ColumnValueList : Collection<GridEXValueListItem>
	{
		public ColumnValueList(XmlNode items)
		{
			if (items == null)
			{
				return;
			}
			foreach (XmlNode item in items.SelectNodes("item"))
			{
				string value = Utils.XmlAttributeValue(item, "value", string.Empty);
				int number;
				object key = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : value;
				string text = Common.GetNodeUIValue(item, "text") ?? item.InnerText;
				int image = int.Parse(Utils.XmlAttributeValue(item, "image", "-1"), CultureInfo.InvariantCulture);
				Add(new GridEXValueListItem(key, text, image));
			}
		}
	}
}
