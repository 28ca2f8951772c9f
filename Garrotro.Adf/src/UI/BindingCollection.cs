/*
 * Reads the "binding" child elements of a node into Binding objects and lets callers look them up
 * by control name or position. A binding with a "visible-when" child is kept only if
 * App.Session.CheckCondition accepts that child; others are dropped when the collection is built.
 */
using System;
using System.Xml;
using System.Collections;

namespace Garrotro.Adf.UI
{
	public class BindingCollection : XmlObject, ICollection
	{
		ArrayList bindings = new ArrayList();
		
		#region Constructor, Indexers

		public BindingCollection( XmlNode root ) : base( root ) 
		{
			XmlNodeList nodeList = root.ChildNodes;
			
			foreach (XmlNode node in nodeList) 
			{
				// Non-element nodes such as comments and elements with other names are skipped.
				if ( node.NodeType == XmlNodeType.Element && node.LocalName == "binding" ) 
				{
					bool applies = true;

					XmlNode visibleWhenNode = node.SelectSingleNode( "visible-when" );
					
					if ( visibleWhenNode != null ) 
					{
						applies = App.Session.CheckCondition( visibleWhenNode );
					}

					if ( applies )
					{
						bindings.Add( new Binding( node ) );
					}
				}
			}
		}

		/// <summary>
		/// Returns every binding for the named control, in document order, or null when none match;
		/// callers test for null rather than an empty array.
		/// </summary>
		public Binding[] this [ string controlName ]
		{
			get 
			{
				ArrayList local = new ArrayList();

				foreach ( Binding binding in bindings )
				{
					if ( binding.ControlName == controlName ) 
					{
						local.Add( binding );
					}
				}

				if ( local.Count > 0 ) 
				{
					Binding[] result = new Binding[ local.Count ];
					local.CopyTo( result );

					return result;
				}

				return null;
			}
		}


		public Binding this[ int index ]
		{
			get
			{
				return (Binding)bindings[ index ];
			}
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return false; }
		}

		public int Count
		{
			get { return bindings.Count; }
		}

		public void CopyTo( Array array, int index)
		{
			bindings.CopyTo( array , index );
		}

		public object SyncRoot
		{
			get { return this; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return bindings.GetEnumerator();
		}

		#endregion
	}
}
