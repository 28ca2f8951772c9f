// Stand-in for the vendor's GridEXValueListItemCollection, written from the project's callers.
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXValueListItemCollection : GridEXItemCollection<GridEXValueListItem>
	{

		/// <summary>Fills the list with one item per element of the list, read through the two members.</summary>
		public void PopulateValueList(IList list, string valueMember, string displayMember)
		{
			Clear();
			PropertyDescriptorCollection properties = System.Windows.Forms.ListBindingHelper.GetListItemProperties(list);
			foreach (object element in list)
				Add(new GridEXValueListItem(properties[valueMember].GetValue(element), System.Convert.ToString(properties[displayMember].GetValue(element)), -1));
		}

		internal GridEXValueListItem Find(object value)
		{
			return this.FirstOrDefault(i => Equals(i.Value, value) || (i.Value != null && value != null && i.Value.ToString() == value.ToString()));
		}
	}
}
