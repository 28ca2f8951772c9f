/*
 * Builds presentation layouts from XML layout nodes. The base layout loads an optional filter,
 * either inline or from a referenced file, an optional extension control, and a browser-control
 * extension created on first use; subclasses cover dashboards, grids, schedules, standalone
 * reports and timelines. CreateInstance picks the concrete class from the node's class attribute
 * and prefers its XmlNode constructor, so each subclass first runs the base filter and extension
 * loading. GridLayout then reads sorting, grouping, formatting and, when dragging is enabled, drag
 * bindings, and builds GridEX format conditions on request. The file also holds a drop-down list
 * that shows the selected item's text as its tooltip and an integer-to-key image map.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.CalendarCombo;
using Garrotro.Adf.Xml;

//****************************************************
// Disable missing comments warning for this file
//****************************************************
#pragma warning disable 1591

namespace Garrotro.Adf.UI.Layout
{
	/// <summary>
	/// Base class for presentation layouts
	/// </summary>
	public class PresentationLayout : XmlObject
	{
		#region Variables (fields)

		[XmlObjectField("filter-values")]
		private ViewFilterValueCollection filterValues;
		
		/// <summary>
		/// An empty type name here makes BrowserControlExtension return null instead of creating an
		/// instance.
		/// </summary>
		[XmlObjectField("@extension", "")]
		private string _extensionTypeName;
		
		private LayoutExtension extension;
		private ViewFilter filter;
		/// <summary>
		/// Null until BrowserControlExtension is first read with a non-empty type name; cached
		/// after that.
		/// </summary>
		private IBrowserControlExtension _browserControlExtension;

		#endregion

		#region Constructors and destructor
		/// <summary>
		/// The filter is loaded before the extension node is read; both are optional and stay null
		/// when their child node is absent.
		/// </summary>
		public PresentationLayout(XmlNode root)
			: base(root)
		{
			//*********************************************
			// Filter
			//*********************************************
			LoadFilter(root);

			//*********************************************
			// Layout extension node
			//*********************************************
            XmlNode extensionNode = root.SelectSingleNode("extension");
			if (extensionNode != null)
				extension = new LayoutExtension(this, extensionNode);
		}

		#endregion

		#region -Load filter from root node

		/// <summary>
		/// Loads filter into private variable
		/// </summary>
		/// <param name="root">Root layout node</param>
		private void LoadFilter(XmlNode root)
		{
			XmlNode filterNode = root.SelectSingleNode("filter");
			if (filterNode != null)
			{
				// A uri attribute makes the filter come from an external document: the reference
				// is resolved against the layout node's base URI, and that document's root element
				// replaces the inline node, so any inline filter content is then ignored.
				if (filterNode.Attributes["uri"] != null)
				{
					XmlAttribute uriAttr = filterNode.Attributes["uri"];
					Uri uri = Resolver.ResolveUri(new Uri(root.BaseURI), uriAttr.Value);
					XmlDocument doc = Resolver.GetXmlDocument(uri);
					filterNode = doc.DocumentElement;
				}

				filter = new ViewFilter(filterNode);
			}
		}

		#endregion

		#region Properties
		public ViewFilterValueCollection FilterValues
		{
			get { return filterValues; }
		}

		#endregion

		#region instance stuff
		/// <summary>
		/// Creates an entry based upon an XmlNode.
		/// </summary>
		/// <param name="root">XmlNode for table entry.</param>
		public static PresentationLayout CreateInstance(XmlNode root)
		{
			// The class attribute is required; without it, reading Value throws
			// NullReferenceException.
			string typeName = root.Attributes["class"].Value;
			Type type = Common.ResolveType(typeName);

			// A constructor taking the XmlNode is preferred so the layout can read its settings; a
			// type without one is created with its parameterless constructor and never receives
			// the node.
			ConstructorInfo ctor = type.GetConstructor(
				new Type[] { typeof(XmlNode) });
			if (ctor == null)
			{
				// Try to use default empty constructor
				return (PresentationLayout)Activator.CreateInstance(
					type);
			}
			else
			{
				return (PresentationLayout)ctor.Invoke(
					new object[] { root });
			}
		}

		#endregion

		#region Extension node handling

		public LayoutExtension Extension
		{
			get { return extension; }
		}
		
		public IBrowserControlExtension BrowserControlExtension
		{
			get 
			{ 
				// On first access the type is loaded with throwOnError set, so an unresolvable
				// name throws instead of returning null; later reads return the same instance.
				if (_extensionTypeName.Length > 0)
				{
					if (_browserControlExtension == null)
					{
						Type type = Type.GetType(_extensionTypeName, true);
						_browserControlExtension = (IBrowserControlExtension)Activator.CreateInstance(type);
					}
					return _browserControlExtension;
				}
				return null;

			}
		}

		public ViewFilter Filter
		{
			get
			{
				return this.filter;
			}
		}

		/// <summary>
		/// Layout extension control
		/// </summary>
		public class LayoutExtension
		{
			private XmlNode node;

			/// <summary>
			/// Only the extension node is kept; its BaseURI anchors relative uri values while
			/// CreateControl runs.
			/// </summary>
			public LayoutExtension(PresentationLayout owner, XmlNode node)
			{
				this.node = node;
			}

			/// <summary>
			/// Passed to XmlObjectFactory as the property validation callback. A property named uri
			/// has its value rewritten to an absolute URI resolved against the extension node; the
			/// result is false only for the property named parameter.
			/// </summary>
			private bool OnValidateProperty(object instance, string name, ref object value)
			{
				if (name == "uri")
					value = Resolver.ResolveUri(node.BaseURI, (string)value).AbsoluteUri;

				return name != "parameter";
			}

			public Control CreateControl(Control owner)
			{
				// The owner control is passed to the factory as the single creation argument.
				Control control = (Control)XmlObjectFactory.CreateInstance(
					node,
					new object[] { owner },
					new ValidatePropertyCallback(OnValidateProperty));

				// Scaling is applied only when the factory returned a control; a null result is
				// passed through to the caller.
				if (control != null)
					SystemParameters.Scale(control);

				return control;
			}

		}
		#endregion

	}

	/// <summary>
	/// Dashboard presentation layout made of columns of gadgets
	/// </summary>
	public class DashboardLayout : PresentationLayout
	{
		private List<DashboardColumn> columns = new List<DashboardColumn>();

		public DashboardLayout(XmlNode root)
			: base(root)
		{
			// Each gadgets/column node becomes one DashboardColumn, in document order. The width
			// is parsed with XmlConvert, so it must be in invariant form such as "0.5", and a
			// missing width attribute throws.
			XmlNodeList col = root.SelectNodes("gadgets/column");

		    foreach (XmlNode colNode in col)
		    {
		        DashboardColumn column = new DashboardColumn(
		            XmlConvert.ToSingle(colNode.Attributes["width"].Value));
		        columns.Add(column);

		        XmlNodeList gadgetNodes = colNode.SelectNodes("gadget");

		        foreach (XmlNode gadgetNode in gadgetNodes)
		        {
		            bool hasAccess = true;

		            // Gadgets with no requires child are always added. Otherwise hasAccess starts
		            // false and is ORed with each right check, so the gadget is added when the
		            // user holds at least one listed right; for example, requires A and B with
		            // only B granted still adds it.
		            if (gadgetNode.SelectNodes("requires").Count > 0) // restricts access to right only !!
		            {
		                hasAccess = false;

		                foreach (XmlNode rightNode in gadgetNode.SelectNodes("requires"))
		                {
		                    hasAccess |= App.Session.User.HasAccess(
		                        rightNode.Attributes["right"].Value);
		                }
		            }

		            if (hasAccess)
		            {
		                GadgetInfo gadget = new GadgetInfo(gadgetNode);
		                column.Gadgets.Add(gadget);
		            }
		        } // for each gadget - check authorization and add
		    } // for each colNode (column) in the gadget XML
		}

		/// <summary>
		/// Returns the internal list itself, typed as IList, so callers can change the columns.
		/// </summary>
		public IList<DashboardColumn> Columns
		{
			get { return this.columns; }
		}

		public class DashboardColumn
		{
			private float width;
			private List<GadgetInfo> gadgets = new List<GadgetInfo>();

			internal DashboardColumn(float width)
			{
				this.width = width;
			}

			public float Width
			{
				get { return this.width; }
			}

			public List<GadgetInfo> Gadgets
			{
				get { return this.gadgets; }
			}
		}

		public class GadgetInfo
		{
			bool visible;
			string typeName;
			Type type;
			string caption;
			string name;
			/// <summary>
			/// The visible, type and name attributes are required, and visible must be an XML
			/// boolean such as "true" or "1"; the caption is read through Common.GetNodeUIValue.
			/// </summary>
			internal GadgetInfo(XmlNode gadgetNode)
			{
				this.visible = XmlConvert.ToBoolean(gadgetNode.Attributes["visible"].Value);
				this.typeName = gadgetNode.Attributes["type"].Value;
				this.caption = Common.GetNodeUIValue(gadgetNode, "caption");
				this.name = gadgetNode.Attributes["name"].Value;
			}

			public string Name
			{
				get { return this.name; }
			}
			public string Caption 
			{ 
				get { return this.caption; }
			}
			public Type GadgetType
			{
				get 
				{
					// The type name is resolved and cached on first access only, so a bad name
					// surfaces when GadgetType is first read, not when the layout loads.
					if (this.type == null)
						this.type = Common.ResolveType(this.typeName);
					return this.type;
				}
			}
			public bool Visible
			{
				get { return this.visible; }
			}

			public override string ToString()
			{
				return Caption;
			}
		}
	}

}

namespace Garrotro.ProjectMate.UI
{
	public class DropDownListWithToolTips : Garrotro.Adf.UI.DropDownList
	{
		private ToolTip currTip;
		/// <summary>
		/// The tooltip is attached to the inner combo box, and ShowAlways keeps it showing even
		/// when the form is not active.
		/// </summary>
		public DropDownListWithToolTips()
			: base()
		{
			currTip = new ToolTip();
			currTip.ShowAlways = true;
			this.comboBox.SelectedItemChanged += new EventHandler(comboBox_SelectedItemChanged);
		}

		private void comboBox_SelectedItemChanged(object sender, EventArgs e)
		{
			// When the selection is cleared, the tooltip is left unchanged and keeps the previous
			// item's text.
			if (this.comboBox.SelectedItem != null)
			{
				string displayValue = this.comboBox.SelectedItem.ToString();
				currTip.SetToolTip(this.comboBox, displayValue);
			}
		}

		#region Code generated by designer
		/// <summary>
		/// Required method for designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

}

namespace Garrotro.Adf.UI.Layout
{
	/// <summary>
	/// Base class for grid presentation layouts.
	/// </summary>
	public class GridLayout : PresentationLayout, IGridLayout
	{
		#region Variables (fields)

		/// <summary>
		/// The second attribute argument is the value used when the layout node lacks the
		/// attribute; for example, a grid without enable-drag allows dragging and reads the
		/// dragging node.
		/// </summary>
		[XmlObjectField("@column-autosize", true)]
		private bool columnAutoResize;
		[XmlObjectField("columns")]
		private ViewColumnCollection columns;
		[XmlObjectField("@multi-select", false)]
		private bool multiSelect;
		[XmlObjectField("@total-row", false)]
		private bool totalRow;
		[XmlObjectField("@enable-drag", true)]
		private bool enableDrag;
		[XmlObjectField("@automatic-sort", true)]
		private bool automaticSort;
		[XmlObjectField("@group-box", true)]
		private bool groupBox;
		[XmlObjectField("@hierarchical", false)]
		private bool hierarchical;
		[XmlObjectField("@childDataMember")]
		private string childDataMember;
		[XmlObjectField("@childListMember")]
		private string childListMember;
		[XmlObjectField("@expandColumn")]
		private string expandColumn;
		[XmlObjectField("@parentDataMember")]
		private string parentDataMember;
		private LayoutExtension gridExtension;
		private ViewColumn[] sorting;
		private ViewColumn[] grouping;
        private XmlNode formattingNode;
		private string dragFunction;
		private string dragCondition;
		private List<KeyValuePair<string, string>> dragBindings;
		private List<KeyValuePair<string, string>> dragBindingsDefault;

		private void MakeCompilerHappy()
		{
			//***********************************************************
			// For some damn reason, the compiler thinks that the 
			// above fields are assigned but never read. As a workaround
			// put in this dummy assignment ...
			//***********************************************************
			columns = columns;
			columnAutoResize = columnAutoResize;
			multiSelect = multiSelect;
			totalRow = totalRow;
			enableDrag = enableDrag;
		}
		#endregion

		#region Constructors and destructor
		/// <summary>
		/// The columns field must already hold the layout's columns when this body runs, because
		/// ReadColumns looks sorting and grouping names up in it. The dragging node is read only
		/// when enableDrag is true; otherwise the drag properties stay null.
		/// </summary>
		public GridLayout(XmlNode root)
			: base(root)
		{
			// Optional; GridExtension stays null without a grid-extension node, independent of the
			// base Extension.
			XmlNode gridExtensionNode = root.SelectSingleNode("grid-extension");
			if (gridExtensionNode != null)
				gridExtension = new LayoutExtension(this, gridExtensionNode);

			ReadSortingAndGrouping(root);
			ReadFormatting(root);
			if (enableDrag)
				ReadDragging(root);
		}

		#endregion

		#region Properties

		public LayoutExtension GridExtension
		{
			get { return gridExtension; }
		}
		
		public bool EnableDrag
		{
			get { return enableDrag; }
		}

		public string DragFunction
		{
			get { return dragFunction; }
		}

		public string DragCondition
		{
			get { return dragCondition; }
		}

		/// <summary>
		/// Null when dragging is disabled; empty when dragging is enabled but the dragging node is
		/// missing or unreadable.
		/// </summary>
		public List<KeyValuePair<string, string>> DragBindings
		{
			get { return dragBindings; }
		}

		public List<KeyValuePair<string, string>> DragBindingsDefault
		{
			get { return dragBindingsDefault; }
		}

		public bool ColumnAutoResize
		{
			get { return columnAutoResize; }
		}

		public bool MultiSelect
		{
			get { return multiSelect; }
		}

		public bool TotalRow
		{
			get { return totalRow; }
		}

		public bool AutomaticSort
		{
			get { return automaticSort; }
		}

		public bool GroupBox
		{
			get { return groupBox; }
		}

		public bool Hierarchical
		{
			get { return hierarchical; }
		}

		public string ChildDataMember
		{
			get { return childDataMember; }
		}

		public string ChildListMember
		{
			get { return childListMember; }
		}

		public string ExpandColumn
		{
			get { return expandColumn; }
		}

		public string ParentDataMember
		{
			get { return parentDataMember; }
		}

		public ViewColumn[] DefaultSorting
		{
			get { return sorting; }
		}
		
		public ViewColumn[] DefaultGrouping
		{
			get { return grouping; }
		}

		#endregion

		#region Sorting and Grouping

		private void ReadSortingAndGrouping(XmlNode root)
		{
			// read sorting
			sorting = ReadColumns(root.SelectNodes("sorting/column"));
			// read grouping
			grouping = ReadColumns(root.SelectNodes("grouping/column"));
		}

		/// <summary>
		/// Only the node is stored; GetFormattingConditions builds new condition objects from it on
		/// every call.
		/// </summary>
		private void ReadFormatting(XmlNode root)
		{
			formattingNode = root.SelectSingleNode("formatting");
		}

		private void ReadDragging(XmlNode root)
		{
			try
			{
				// The lists are created before any parsing so they are non-null even if the node
				// is missing; a failure partway through keeps the pairs already added and leaves
				// the later ones out.
				dragBindings = new List<KeyValuePair<string, string>>();
				dragBindingsDefault = new List<KeyValuePair<string, string>>();

				XmlNode draggingNode = root.SelectSingleNode("dragging");
				// A missing dragging node or function attribute throws here and ends in the catch
				// below, leaving DragFunction null; condition is optional and stays null when
				// absent.
				dragFunction = draggingNode.Attributes["function"].Value;
				dragCondition = draggingNode.Attributes["condition"] == null ? null : draggingNode.Attributes["condition"].Value;
				draggingNode = draggingNode.SelectSingleNode("binding");
				XmlNodeList nodes = draggingNode.SelectNodes("bind");
				foreach (XmlNode node in nodes)
				{
					// Each bind child gives a pair of procedure variable and grid column; for
					// example, procedurevar "@Id" with gridcolumn "ID" becomes ("@Id", "ID"). Each
					// default child pairs a procedure variable with a literal value.
					dragBindings.Add(new KeyValuePair<string, string>(node.Attributes["procedurevar"].Value, node.Attributes["gridcolumn"].Value));
				}
				nodes = draggingNode.SelectNodes("default");
				foreach (XmlNode node in nodes)
				{
					dragBindingsDefault.Add(new KeyValuePair<string, string>(node.Attributes["procedurevar"].Value, node.Attributes["value"].Value));
				}
			}
			catch
			{
				//disable dragging when the dragging node is missing
				//or when an error occurs reading it
			}
		}

		private ViewColumn[] ReadColumns(XmlNodeList nodes)
		{
			int nrOfColumns = nodes.Count;
			ViewColumn[] gridColumns = new ViewColumn[nrOfColumns];
			for (int i = 0; i < nrOfColumns; i++)
			{
				// The column name is the text of the node's first child, so <column>Name</column>
				// is looked up as "Name" in the columns collection.
				string columnName = nodes[i].FirstChild.Value;
				gridColumns[i] = this.columns[columnName];
				XmlAttribute attribute = nodes[i].Attributes["order"];
				// The order attribute is parsed ignoring case, so "asc" gives Asc; without the
				// attribute the column sorts ascending, and an unknown value makes Enum.Parse
				// throw.
				if (attribute != null)
					gridColumns[i].SortOrder = (ViewColumnSortOrder)Enum.Parse(typeof(ViewColumnSortOrder), attribute.Value, true);
				else
					gridColumns[i].SortOrder = ViewColumnSortOrder.Asc;
			}
			return gridColumns;
		}

		#endregion

		#region Columns
		public ViewColumnCollection Columns
		{
			get { return columns; }
		}

		public ViewColumn PreviewColumn
		{
			get { return columns.PreviewColumn; }
		}

		#endregion

        /// <summary>
        /// Gets format conditions from formatting XML node
        /// </summary>
        /// <param name="grid">grid object</param>
        /// <returns>Format conditions</returns>
        public Janus.Windows.GridEX.GridEXFormatCondition[] GetFormattingConditions(Grid grid)
        {
            // Without a formatting node an empty array is returned, never null.
            if (formattingNode != null)
            {
                XmlNodeList conditionNodes = formattingNode.SelectNodes("condition");
				Janus.Windows.GridEX.GridEXFormatCondition[] formatConditions = new Janus.Windows.GridEX.GridEXFormatCondition[conditionNodes.Count];

				// index keeps each array slot aligned with the order of the condition nodes.
				int index = 0;
				foreach (XmlNode conditionNode in conditionNodes)
				{
					//Get condition parameters
					string columnName = conditionNode.Attributes["column"].Value;
					// The operator name is matched against ConditionOperator ignoring case. The
					// expression is evaluated with App.Eval, and its result becomes the comparison
					// value for the named column of the grid's root table.
					Janus.Windows.GridEX.ConditionOperator conditionOperator =
						(Janus.Windows.GridEX.ConditionOperator)Enum.Parse(
							typeof(Janus.Windows.GridEX.ConditionOperator),
							conditionNode.Attributes["operator"].Value,
							true);
					string conditionExpression = conditionNode.Attributes["expression"].Value;

					//Evaluate expression
					object value = Garrotro.Adf.App.Eval(conditionExpression);
					
					//Initialize the format condition
					formatConditions[index] = new Janus.Windows.GridEX.GridEXFormatCondition(
						grid.RootTable.Columns[columnName], conditionOperator, value);

					//Get the mapping between the format condition properties and the XML element names  
					PropertyDescriptorCollection propDescriptors = TypeDescriptor.GetProperties(
						typeof(Janus.Windows.GridEX.GridEXFormatStyle));

					//Fill the format condition properties with the XML element values
					foreach (XmlNode propNode in conditionNode.ChildNodes)
					{
						// Each element child names a GridEXFormatStyle property by its local name;
						// its text is converted with that property's TypeConverter using the
						// invariant culture and set on the condition's FormatStyle. Text, comment
						// and other non-element children are skipped.
						if (propNode.NodeType == XmlNodeType.Element)
						{
							PropertyDescriptor propDescriptor = propDescriptors[propNode.LocalName];
							TypeConverter typeConverter = TypeDescriptor.GetConverter(propDescriptor.PropertyType);

							//Converts XML value
							object propValue = typeConverter.ConvertFromInvariantString(propNode.FirstChild.Value);

							//Sets the current format condition property
							propDescriptor.SetValue(formatConditions[index].FormatStyle, propValue);								
						}
					}
					index++;
				}
				return formatConditions;
			}
			return new Janus.Windows.GridEX.GridEXFormatCondition[0];
        }
    }

	/// <summary>
	/// Maps keys to images via file name.
	/// </summary>
	internal class ImageMap
	{
		/// <summary>
		/// Keyed by the integer value attribute, so a duplicate value makes Add throw
		/// ArgumentException.
		/// </summary>
		private System.Collections.Hashtable map = new System.Collections.Hashtable();
		public ImageMap(XmlNode root)
		{
			foreach (XmlNode image in root.SelectNodes("image"))
			{
				map.Add(
					int.Parse(image.Attributes["value"].Value),
					image.Attributes["key"].Value);
			}
		}

		/// <summary>
		/// Returns null for a value with no image entry, since the Hashtable indexer yields null
		/// for a missing key.
		/// </summary>
		public string this[int value]
		{
			get { return (string)map[value]; }
		}

	}

	/// <summary>
	/// Base class for schedule presentation layout.
	/// </summary>
	internal class ScheduleLayout : GridLayout
	{
		public ScheduleLayout(XmlNode root)
			: base(root)
		{
		}

	}

	/// <summary>
	/// Base class for standalone presentation layout.
	/// </summary>
	internal class StandaloneLayout : PresentationLayout
	{
		private Uri baseURI;
		public StandaloneLayout(XmlNode node)
			: base(node)
		{
			// The file attribute is required and is resolved against the node's base URI, so a
			// relative path is taken from the layout file's location.
			this.baseURI = Resolver.ResolveUri(node.BaseURI, node.Attributes["file"].Value);
		}

		private Uri BaseURI
		{
			get { return baseURI; }
		}

		/// <summary>
		/// Resolver.UriToTempFile is called on every read rather than once.
		/// </summary>
		public string ReportSource
		{
			get { return Resolver.UriToTempFile(BaseURI); }
		}
	}

	/// <summary>
	/// Base class for timeline presentation layout.
	/// </summary>
	internal class TimeLineLayout : GridLayout
	{
		public TimeLineLayout(XmlNode root)
			: base(root)
		{
		}
	}

}

//****************************************************
// Enable warning
//****************************************************
#pragma warning restore 1591
