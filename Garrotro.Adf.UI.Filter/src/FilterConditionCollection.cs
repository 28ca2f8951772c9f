/*
 * Holds the FilterCondition objects parsed from the element children of one XML node, in document
 * order. It exposes them through a read-only indexer and the ICollection members.
 */
using System.Collections;
using System.Xml;

namespace Garrotro.Adf.UI
{
	public class FilterConditionCollection : ICollection, IEnumerable
	{
		ArrayList conditions = new ArrayList();
		
		internal FilterConditionCollection(XmlNode root)
		{
			XmlNodeList nodeList = root.ChildNodes;
			// Only element children are parsed; any non-element child, such as a comment, is
			// skipped because it has no attributes.
			foreach (XmlNode node in nodeList) {
				if (node.NodeType != XmlNodeType.Element) {
					continue;
				}
				FilterCondition filterCondition = new FilterCondition(node);
				conditions.Add(filterCondition);
			}
		}
		
		/// <summary>
		/// An index out of range throws from the underlying ArrayList.
		/// </summary>
		public FilterCondition this[int index]
		{
			get { return (FilterCondition)conditions[index]; }
		}
		
		#region ICollection interface
		
		/// <summary>
		/// Reports no synchronization, and SyncRoot is null, so callers have no object to lock on.
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}
		
		public int Count
		{
			get { return conditions.Count; }
		}
		
		public void CopyTo(System.Array array, int index)
		{
			conditions.CopyTo(array, index);
		}
		
		public object SyncRoot
		{
			get { return null; }
		}
		
		public IEnumerator GetEnumerator()
		{
			return conditions.GetEnumerator();
		}

		#endregion
	}
}
