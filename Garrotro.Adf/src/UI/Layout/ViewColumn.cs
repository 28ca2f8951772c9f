/*
 * Describes one grid column read from a column XML node. The base constructor is given the node,
 * and the constructor body then derives the caption, key, value list, image map and aggregate
 * groups from the fields and child elements. Most properties are read-only views of those fields.
 * Position, SortOrder and Visible are writable so the owning collection can reorder or hide a
 * column after construction, and DataType resolves its type name lazily.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using Janus.Windows.GridEX;

using Garrotro.Adf.UI;

namespace Garrotro.Adf.UI.Layout
{
	public class ViewColumn: XmlObject
	{
		public ViewColumn(XmlNode node): base(node)
		{
			// The caption is resolved in steps, each later step overriding the earlier one: the UI
			// caption, else the data member, then a country-specific lookup by data member, then a
			// lookup expression.
			caption = Common.GetNodeUIValue(node, "caption");
			if( String.IsNullOrEmpty(caption) )
			{
				caption = dataMember;
			}

			if (_countryAttribute == true)
			{
				string tableNameCode = Garrotro.Adf.UI.CountryAttribute.SearchCountryAttribute(dataMember);
                if (tableNameCode != null)
                {
                    caption = tableNameCode;
                }
			}

			string[] parts;
			/// parse attribute as data lookup expression
            if (caption.StartsWith("#"))
            {
                parts = caption.Split('#');
                caption =
                    (string)App.ComboDataSources.LookUp(parts[1], "Name", "ID=" + parts[2]);
            }

			// The key defaults to the final caption, so it must be set after every caption step;
			// the collection rejects duplicate keys.
			if( String.IsNullOrEmpty(key) )
			{
				key = caption;
			}

			// Only the List and Image styles read extra child elements; other styles leave
			// valueList and imageMap null.
			switch(style)
			{
				case ViewColumnStyle.List:
					valueList = new ColumnValueList(node.SelectSingleNode("items"));
					break;

				case ViewColumnStyle.Image:
				{
    				XmlNode imageMapNode = node.SelectSingleNode("image-map");
	    			if( imageMapNode != null )
		    		{
			    		imageMap = new ImageMap(imageMapNode);
				    }

                    break;
                }
			}

			// AggregateGroup stays null when there is no aggregate-group element, and groups
			// without a key attribute are skipped, so the list can also end up empty.
			if( node.SelectSingleNode("aggregate-group") != null )
			{
				aggregateGroup = new List<string>();
				foreach( XmlNode grp in node.SelectNodes("aggregate-group") )
				{
					if( grp.Attributes["key"] != null )
					{
						aggregateGroup.Add(grp.Attributes["key"].Value);
					}
				}
			}
        }

		internal ImageMap ImageMap
		{
			get
			{
				return imageMap;
			}
		}

		public bool CountryAttribute
		{
			get
			{
				return _countryAttribute;
			}
		}

		public ViewColumnCompareTarget CompareTarget
		{
			get
			{
				return compareTarget;
			}
		}

		public string Dependency
		{
			get
			{
				return dependency;
			}
		}

		public bool ShowInFieldChooser
		{
			get
			{
				return showInFieldChooser;
			}
		}

		public string[] FieldFormat
		{
			get
			{
				// "a#b" yields {"a","b"}, while an empty attribute yields an empty array instead
				// of {""}.
				if( fieldFormat.Length > 0 )
				{
					return fieldFormat.Split('#');
				}
				else
				{
					return new string[0];
				}
			}
		}

		internal int Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		
		public string Tag
		{
			get
			{
				return tag;
			}
		}

		public ViewColumnSortOrder SortOrder
		{
			get
			{
				return sortOrder;
			}
			set
			{
				sortOrder = value;
			}
		}

		public int GroupInterval
		{
			get
			{
				// Exposes the grid's group interval enum as its underlying integer.
				return (int)groupInterval;
			}
		}

		public string GroupFormat
		{
			get
			{
				return groupFormat;
			}
		}

		public string Role
		{
			get
			{
				return role;
			}
		}

		public string HeaderImage
		{
			get
			{
				return image;
			}
		}

		public ColumnValueList ValueList
		{
			get
			{
				return valueList;
			}
		}

		public ViewColumnStyle Style
		{
			get
			{
				return style;
			}
		}

		public string Caption
		{
			get
			{
				return caption;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
		}

		public List<string> AggregateGroup
		{
			get
			{
				return aggregateGroup;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		public string DataMember
		{
			get
			{
				return dataMember;
			}
		}

		public override string ToString()
		{
			return Caption;
		}

		public bool IsNullable
		{
			get
			{
				return nullable;
			}
		}

		public string Format
		{
			get
			{
				return format;
			}
		}

		public int Width
		{
			get
			{
				return width;
			}
		}

		public StringAlignment TextAlignment
		{
			get
			{
				return textAlignment;
			}
		}

		internal Janus.Windows.GridEX.TextAlignment TextAlignmentInternal
		{
			get
			{
				// Near and any other value map to the grid's Near alignment.
				switch(textAlignment)
				{
				case StringAlignment.Far:
					return Janus.Windows.GridEX.TextAlignment.Far;

				case StringAlignment.Center:
					return Janus.Windows.GridEX.TextAlignment.Center;

				default:
					return Janus.Windows.GridEX.TextAlignment.Near;
				}
			}
		}

		internal AggregateFunction AggregateFunction
		{
			get
			{
				return aggregateFunction;
			}
		}

		public Type DataType
		{
			get
			{
				// An empty type name gives null on every call. Otherwise the resolved type is
				// cached, though a null result is resolved again on the next call.
				if( dataTypeName.Length == 0 )
				{
					return null;
				}

				if( dataType == null )
				{
					dataType = Common.ResolveType(dataTypeName);
				}

				return dataType;
			}
		}

		/// <summary>
		/// Each XmlObjectField names the attribute of the column node that the field corresponds
		/// to, plus its default; the constructor body reads these fields after base(node).
		/// </summary>
		[XmlObjectField("@style", ViewColumnStyle.Value)]
		ViewColumnStyle style;

		string caption;
		
		[XmlObjectField("@format")]
		string format;

		[XmlObjectField("@group-format", "")]
		string groupFormat;

		[XmlObjectField("@width")]
		int width;

		[XmlObjectField("@datamember")]
		string dataMember;

		[XmlObjectField("@visible", true)]
		bool visible;

		[XmlObjectField("@nullable", false)]
		bool nullable;

		[XmlObjectField("@text-alignment", StringAlignment.Near)]
		StringAlignment textAlignment;

		[XmlObjectField("@group-interval", Janus.Windows.GridEX.GroupInterval.Default)]
		Janus.Windows.GridEX.GroupInterval groupInterval;

		[XmlObjectField("@aggregate-function", AggregateFunction.None)]
		AggregateFunction aggregateFunction;

		[XmlObjectField("@role", "")]
		string role;

		[XmlObjectField("@data-type", "")]
		string dataTypeName;

		[XmlObjectField("@tag", "")]
		string tag;

		/// <summary>
		/// -1 means no explicit position, so the collection appends the column instead of inserting
		/// it.
		/// </summary>
		[XmlObjectField("@position", -1)]
		int position;

		[XmlObjectField("@compare-target", ViewColumnCompareTarget.Default)]
		ViewColumnCompareTarget compareTarget;

		[XmlObjectField("@image", "")]
		string image;

		[XmlObjectField("@dependency", "")]
		string dependency;

		[XmlObjectField("@ShowInFieldChooser", true)]
		bool showInFieldChooser;

		[XmlObjectField("@field-format", "")]
		string fieldFormat;

		[XmlObjectField("@country-attribute", false)]
		bool _countryAttribute;

		[XmlObjectField("@key", "")]
		string key;

		ImageMap imageMap;

		ViewColumnSortOrder sortOrder;

		ColumnValueList valueList;

		Type dataType;

		List<string>	aggregateGroup;
	}
}
