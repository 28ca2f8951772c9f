/*
 * Builds the ordered column list of a view from XML. The constructor adds columns in a fixed
 * order: first from an external column set file, then from its own column children, then optional
 * audit columns from an embedded resource. Only after that does it apply remove and set elements,
 * so those can target columns from any source. Columns are filtered by the current user's rights
 * as they are read, a Preview-style column is kept apart from the list, and keys must be unique
 * across all sources.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;

using Garrotro.Adf.UI;

namespace Garrotro.Adf.UI.Layout
{
	public class ViewColumnCollection: XmlObject, ICollection
	{
		private static readonly
			XmlNodeList	auditFields, auditFieldsForAdmin;

		/// <summary>
		/// Loads the embedded auditfields.xml once, in the static constructor, and keeps the column
		/// nodes of the general and admin audit field sets.
		/// </summary>
		static ViewColumnCollection()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream(
				typeof(ViewColumnCollection), "auditfields.xml"));
			auditFields = doc.DocumentElement.SelectNodes("audit-fields[@type='general']/column");
			auditFieldsForAdmin = doc.DocumentElement.SelectNodes("audit-fields[@type='admin']/column");
		}

		ArrayList columns = new ArrayList();

		public ViewColumnCollection(XmlNode root): base(root)
		{
			if( columnset.Length > 0 )
			{
				InitializeColumnSet(root.BaseURI);
			}

			AddColumns(root.ChildNodes);

			if(addAuditFields)
			{
				// Internal applications get the admin audit columns instead of the general ones.
				AddColumns( App.IsInternalApplication? auditFieldsForAdmin: auditFields );
			}

			ChangeColumns(root.ChildNodes);
		}

		private void InitializeColumnSet(string baseUri)
		{
			// The column set path is resolved relative to the view node's base URI, and the file
			// must have a columnset root element.
			Uri fileUri = Resolver.ResolveUri(new Uri(baseUri), columnset);
			XmlDocument doc = Resolver.GetXmlDocument(fileUri);
			XmlNode root = doc.SelectSingleNode("columnset");

			AddColumns(root.ChildNodes);
		}

		private void AddColumns(XmlNodeList nodes)
		{
			foreach(XmlNode node in nodes)
			{
				if( node.NodeType == XmlNodeType.Element && node.LocalName == "column" )
				{
					XmlNodeList requires = node.SelectNodes("requires");
					// A column with no requires element is always shown. With requires elements it
					// is shown if the user has at least one listed right, and a requires without a
					// right attribute grants nothing. Hidden columns are never created, so later
					// remove or set elements naming them throw.
					bool visible = (requires.Count == 0);
					foreach(XmlNode req in requires)
					{
						XmlAttribute rightAttribute = req.Attributes["right"];
						if( rightAttribute != null )
						{
							if( App.Session.User.HasAccess(rightAttribute.Value) )
							{
								visible = true;
								break;
							}
						}
					}

					if( visible )
					{
						ViewColumn viewColumn = new ViewColumn(node);
						if(viewColumn.Style == ViewColumnStyle.Preview)
						{
							// Only one preview column is kept, and a later one replaces an earlier
							// one.
							previewColumn = viewColumn;
						}
						else
						{
							Add(viewColumn);
						}
					}
				}
			}
		}

		private void ChangeColumns(XmlNodeList nodes)
		{
			foreach(XmlNode node in nodes)
			{
				if( node.NodeType == XmlNodeType.Element )
				{
					if( node.LocalName == "remove" )
					{
						XmlAttribute columnAttribute = node.Attributes["column"];
						if( columnAttribute == null )
						{
							throw new InvalidOperationException("you must specify column attribute");
						}

						// Columns are looked up by key, which is the caption when no key attribute
						// is given.
						ViewColumn viewColumn = this[columnAttribute.Value];
						if( viewColumn == null )
						{
							throw new ArgumentException( String.Format(
								"cannot find column with specified name '{0}'", columnAttribute.Value) );
						}

						Remove(viewColumn);
					}
					else if( node.LocalName == "set" )
					{
						XmlAttribute columnAttribute = node.Attributes["column"];
						if( columnAttribute == null )
						{
							throw new InvalidOperationException("you must specify column attribute");
						}

						ViewColumn viewColumn = this[columnAttribute.Value];
						if( viewColumn == null )
						{
							throw new ArgumentException( String.Format(
								"cannot find column with specified name '{0}'", columnAttribute.Value) );
						}

						SetColumnInfo(viewColumn, node);
					}
				}
			}
		}

		private void SetColumnInfo(ViewColumn column, XmlNode node)
		{
			// Attributes apply in document order, and any attribute other than column, visible and
			// position throws.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.LocalName)
				{
				case "column":
					break;

				case "visible":
					column.Visible = Boolean.Parse(attr.Value);
					break;

				case "position":
					// Removing first keeps the column from appearing twice. The new position is an
					// index into the list without it, so position 0 moves the column to the front,
					// and a value above the remaining count throws from Insert.
					columns.Remove(column);

					column.Position = XmlConvert.ToInt32(attr.Value);
					columns.Insert(column.Position, column);
					break;

				default:
					throw new ArgumentException(
						String.Format("unexpected attribute {0}", attr.LocalName), "node");
				}
			}
		}

		internal void Add(ViewColumn value)
		{
			// Duplicate keys throw, including a local column that repeats a column set key.
			if( this[value.Key] != null )
			{
				throw new ArgumentException(
					String.Format("Collection already contains column with key {0}", value.Key));
			}

			// Positions apply at insertion time, so a column inserted at 1 can be shifted by later
			// inserts before it.
			if( value.Position >= 0 )
			{
				columns.Insert(value.Position, value);
			}
			else
			{
				columns.Add(value);
			}
		}

		internal void Remove(ViewColumn column)
		{
			this.columns.Remove(column);
		}

		public ViewColumn PreviewColumn
		{
			get
			{
				return previewColumn;
			}
		}

		#region ICollection Members

		public int Count
		{
			get
			{
				return columns.Count;
			}
		}

		public ViewColumn this[int index]
		{
			get
			{
				return (ViewColumn) this.columns[index];
			}
			set
			{
				this.columns[index] = value;
			}
		}

		public ViewColumn this[string key]
		{
			get
			{
				// Linear search with ordinal key comparison; returns the first match or null.
				foreach(ViewColumn column in this.columns)
				{
					if( column.Key == key )
					{
						return column;
					}
				}

				return null;
			}
		}
		#endregion

		#region ICollection Members

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			this.columns.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}

		#endregion
		[XmlObjectField("@audit-fields",false)]
		bool addAuditFields;

		[XmlObjectField("@columnset", "")]
		string columnset;

		ViewColumn	previewColumn = null;

		private void MakeCompilerHappy()
		{
			// just to get rid of those compile time warnings
			addAuditFields = addAuditFields;
			columnset = columnset;
		}
	}
}
