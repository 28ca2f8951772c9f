/*
 * Builds a selection dialog from an XML selector description, found by name under "selectors" in
 * the document at App.BaseUri, then runs the data provider's select command and shows the rows in
 * a grid so the user can pick one. The named constructor calls LoadDialog and then LoadLayout;
 * this order matters because LoadDialog sets guid and classDefined, which the layout file path
 * depends on. Query parameters come from listParameters and from bound parameter controls. The
 * query runs again on every activation and on each Find click. Closing the dialog saves the
 * parameter control states to App.Settings and the grid layout to a per-culture file.
 */
namespace Garrotro.ProjectMate.UI
{
	using System;
	using System.Data;
	using Microsoft.Win32;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.IO;
	using System.Xml;

	using Garrotro.Adf;
	using Garrotro.Adf.Data;
	using Garrotro.Adf.UI;

	public class SelectorDialog : ModalDialog
	{
		protected TabControl tabControl1;
		protected System.Windows.Forms.TabPage tabPage1;
		protected GridEXPopup gridEX1;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonFind;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private System.ComponentModel.IContainer components = null;
		private DataProvider dataProvider;

		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonDetail;
		private System.Xml.XmlNode nodeBinds;
		private bool classDefined;
		/// <summary>
		/// Padding in pixels kept above the first parameter control and below the last one when the
		/// tab control and the form are resized.
		/// </summary>
		private const int borderValue = 2;
		private ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem DefaultViewItem;
		protected Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.RowDefinition rowDefinition1;
		private Garrotro.Adf.UI.RowDefinition rowDefinition2;
		private Garrotro.Adf.UI.RowDefinition rowDefinition3;
		private Garrotro.Adf.UI.RowDefinition rowDefinition4;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
		private Garrotro.Adf.UI.RowDefinition rowDefinition5;
		protected string dialogName=string.Empty;
		public System.Collections.Specialized.ListDictionary listParameters = new System.Collections.Specialized.ListDictionary();
		/// <summary>
		/// Class guid resolved from the selector's "class" attribute. It is part of the saved
		/// layout file name and is meaningful only when classDefined is true.
		/// </summary>
		private System.Guid guid;
		private int _rowCount;
		private bool fromFinanceLinesDialog;
		public SelectorDialog()
		{
			// Creates only the designer controls; no selector XML, data provider, columns or
			// layout are loaded.
			InitializeComponent();
		}
		public SelectorDialog(string name, bool fromFinanceLinesDialog = false)
		{
			this.dialogName = name;
			this.fromFinanceLinesDialog = fromFinanceLinesDialog;
			InitializeComponent();
			// Must run before LoadLayout, which reads the classDefined and guid values that
			// LoadDialog sets.
			LoadDialog();
			LoadLayout();
		}
		
		public GridEXPopup GridEX
		{
			get
			{
				return this.gridEX1;
			}
			set
			{
				this.gridEX1 = value;
			}
		}
		
		public int RowCount
		{
			get {return this._rowCount;}
			set {this._rowCount = value;}
		}

		/// <summary>
		/// Every parameter control whose Name matches is toggled; if none matches, nothing happens.
		/// </summary>
		public void EnableSelectorParameter(string name, bool enable)
		{
			foreach(Control con in this.tabPage1.Controls)
			{
				if (con.Name == name)
				{
					con.Enabled = enable;
				}
			}
		}

		/// <summary>
		/// Adds the value or overwrites it. ExecuteCommand later assigns it to the command
		/// parameter with the same name.
		/// </summary>
		public void SetDbParameter(string name, object val)
		{
			if (listParameters.Contains (name))
			{
				listParameters[name] = val;
			} 
			else 
			{
				listParameters.Add (name, val);
			}
		}

		/// <summary>
		/// Sets the control's "Value" property through TypeDescriptor; the property lookup ignores
		/// case. Controls without such a property are skipped, and an empty name matches nothing.
		/// </summary>
		public void SetParameterValue(string name, object val)
		{
			foreach(Control con in this.tabPage1.Controls)
			{
				string ctrlName = con.Name;
				if (name.Length > 0 && ctrlName == name)
				{
					PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(con);
					PropertyDescriptor pd = properties.Find("Value", true);
					if (pd != null)
					{
						pd.SetValue(con, val);
					}
				}
			}
		}

		/// <summary>
		/// Returns null unless the grid's current row is a record row; otherwise it wraps that
		/// row's DataRowView.
		/// </summary>
		public DocumentRecord Selected
		{
			get
			{
				if (!ExistRecords())
					return null;
				Janus.Windows.GridEX.GridEXRow row = this.gridEX1.GetRow();
				DataRowView dataRow = (DataRowView)row.DataRow;
				return new DocumentRecord(dataRow);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Focus starts in the grid with OK as the accept button; tabControl1_Enter and
			// tabControl1_Leave swap it to Find while focus is inside the parameters.
			this.ActiveControl = this.gridEX1;
			this.AcceptButton = this.buttonOK;
			this.gridEX1.Tooltip = new SelectorPopup();
			base.OnLoad (e);
		}

		protected void LoadDialog()
		{
			// Clears the parameter page, builds controls and columns, and applies the caption.
			// When a "class" attribute exists, the class icon becomes the form icon and is added
			// to the grid image list for the image column that AddGridColumns creates with
			// ImageIndex 0.
			this.tabPage1.Controls.Clear();
			System.Xml.XmlNode root = GetXmlSelectorDoc();
			InitializeSelector(root);
			string caption = Common.GetNodeUIValue(root, "caption");
			if (caption != null)
				this.Text = caption;
			System.Xml.XmlAttribute attr = root.Attributes["class"];
			if (attr != null)
			{
				guid = App.DocumentManager.GetClassGuid(attr.Value);
				classDefined = true;
				this.Icon = App.DocumentManager.Documents[guid].Icon;
				if (gridEX1.ImageList == null)
				{
					gridEX1.ImageList = new ImageList();
					gridEX1.ImageList.ImageSize = new Size(16,16);
					gridEX1.ImageList.ColorDepth = ColorDepth.Depth32Bit;
				}
				gridEX1.ImageList.Images.Add(this.Icon);
			}
			this.FormBorderStyle = FormBorderStyle.Sizable;
		}

		public object GetDbParameter(string name)
		{
			// Returns null for a name that was never set.
			if (listParameters.Contains (name))
			{
				return listParameters[name];
			} 
			else 
			{
				return null;
			}
		}

		/// <summary>
		/// Scans the element children of "selectors" for the first whose "name" equals dialogName,
		/// resolves its "uri" against the base document's URI, loads that document and returns its
		/// root element.
		/// </summary>
		XmlNode GetXmlSelectorDoc()
		{			
			XmlDocument doc = Adf.Resolver.GetXmlDocument(App.BaseUri);
			XmlNode root = doc.DocumentElement;
			XmlNode xmlSelectors = root.SelectSingleNode("selectors");
			XmlNodeList selectorsList = xmlSelectors.ChildNodes;
			Uri uriSelector = null;
			foreach (XmlNode selector in selectorsList)
			{
				if (selector.NodeType == XmlNodeType.Element && selector.Attributes["name"].Value == this.dialogName)
				{
					uriSelector = Adf.Resolver.ResolveUri(new Uri(root.BaseURI), selector.Attributes["uri"].Value);
					break;
				}
			}
			XmlDocument docDd = Adf.Resolver.GetXmlDocument(uriSelector);
			return docDd.DocumentElement;
		}

		/// <summary>
		/// Creates each "control" element's type, preferring a constructor that takes the XmlNode
		/// and otherwise using a parameterless one. SelectorButtonParameter is skipped unless
		/// fromFinanceLinesDialog is set. Stored states are restored from App.Settings under
		/// "&lt;Name&gt;.selector-dlg-control", the same key the Save methods write.
		/// </summary>
		void InitializeSelector(XmlNode root)
		{
			// Init UI
			XmlNode controls = Common.FindUINode(root, "controls");
			XmlNodeList listControl = controls.ChildNodes;
			// Accumulates the total height of the created controls, starting from borderValue.
			Point cursor = new Point(borderValue, borderValue);
 
			foreach (XmlNode uinode in listControl)
			{
				Control control = null;

				if (uinode.NodeType == XmlNodeType.Element && uinode.Name == "control")
				{
					Type type = Common.ResolveType(uinode.Attributes["type"].Value);
					if (this.fromFinanceLinesDialog || type != typeof(SelectorButtonParameter))
					{
						ConstructorInfo con = type.GetConstructor(new Type[] {typeof(XmlNode)});
						if (con != null)
							control = (Control)con.Invoke(new object[] {uinode});
						else
							control = (Control)Activator.CreateInstance(type);

					    control.Dock = DockStyle.Top;

					    XmlAttribute attr = uinode.Attributes["name"];
					    if (attr != null)
					    {
						    control.Name = attr.Value;
					    }
					    InitializeControl(control, uinode.ChildNodes);
					    SelectorCheckParameter selectorCheckParameter = control as SelectorCheckParameter;
					    if (selectorCheckParameter != null)
					    {
						    object storedValue = App.Settings[String.Format("{0}.selector-dlg-control", selectorCheckParameter.Name)];
						    if (storedValue != null)
							    selectorCheckParameter.Checked = (bool) storedValue;
					    }
					    SelectorComboParameter selectorComboParameter = control as SelectorComboParameter;
					    if (selectorComboParameter != null)
					    {
						    object storedValue = App.Settings[String.Format("{0}.selector-dlg-control", selectorComboParameter.Name)];
						    // Both DBNull and null are skipped because the value is cast to int.
						    if (storedValue != System.DBNull.Value && storedValue != null)
							    selectorComboParameter.Value = (int) storedValue;
					    }
					    SelectorButtonParameter selectButtonParameter = control as SelectorButtonParameter;
					    if (selectButtonParameter != null)
					    {
						    object storedValue = App.Settings[String.Format("{0}.selector-dlg-control", selectButtonParameter.Name)];
						    if (storedValue != null)
							    selectButtonParameter.Checked = (bool) storedValue;
					    }
					    tabPage1.Controls.Add(control);
					    // Moving each new control to index 0 makes top docking place it below the
					    // earlier ones, so the controls appear in XML order from top to bottom.
					    tabPage1.Controls.SetChildIndex(control, 0);
					    // Example: controls 20 and 24 pixels high bring cursor.Y from 2 to 46.
					    cursor += new System.Drawing.Size(0, control.Height);
				    }
				}
			}

			// resize form
			tabControl1.Size += new Size(0, cursor.Y+borderValue-tabPage1.Height);
			// The tab control and the form change by the same amount: with cursor.Y 46 and a page
			// 100 high, both shrink by 46 + 2 - 100 = -52.
			this.Size += new Size(0, cursor.Y+borderValue-tabPage1.Height);

			// Init Data
			XmlNode provider = root.SelectSingleNode("data-provider");
			// Without a "data-provider" element, dataProvider stays null.
			if (provider != null)
				this.dataProvider = new DataProvider(provider);

			XmlNode binds = root.SelectSingleNode("bindings");
			// A cloned copy is kept so that GetParamValue can query bindings later.
			if (binds != null)
				this.nodeBinds = binds.Clone();

			XmlNode columns = root.SelectSingleNode("columns");
			AddGridColumns(columns);
		}

		/// <summary>
		/// Each child element whose name matches a property, ignoring case, sets that property from
		/// its first child's text. Non-string types are parsed with the type's converter in the
		/// invariant culture, for example "True" for a bool. Unknown element names are ignored.
		/// </summary>
		void InitializeControl(Control control, XmlNodeList nodes)
		{
			PropertyDescriptorCollection propsExtended = TypeDescriptor.GetProperties(control);
			foreach (XmlNode propNode in nodes)
			{
				PropertyDescriptor prop = propsExtended.Find(propNode.Name, true);
				if (prop != null)
				{
					if (prop.PropertyType != typeof(string))
					{
						TypeConverter convert = TypeDescriptor.GetConverter(prop.PropertyType);
						object value = convert.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, propNode.FirstChild.Value);
						prop.SetValue(control, value);
					}
					else
						prop.SetValue(control, propNode.FirstChild.Value);				
				}
			}
		}

		/// <summary>
		/// Replaces the root table with one whose first column is a 30-pixel image column, then
		/// adds one column per "column" element. The key equals the datamember, visible defaults to
		/// true, and "far" right-aligns the text.
		/// </summary>
		private void AddGridColumns(XmlNode node)
		{
			float extw;
			string sampleText = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
			{
				SizeF size = g.MeasureString(sampleText, this.Font);
				// Average character width of the dialog font: if the 62-character sample measures
				// 434 pixels, extw is 7, so width="10" gives a 70-pixel column.
				extw = size.Width / sampleText.Length;
			}

			Janus.Windows.GridEX.GridEXColumn col = new Janus.Windows.GridEX.GridEXColumn();
			col.EditType= Janus.Windows.GridEX.EditType.NoEdit;
			col.ColumnType = Janus.Windows.GridEX.ColumnType.Image;
			col.Width = 30;
			col.BoundMode = Janus.Windows.GridEX.ColumnBoundMode.Bound;
			col.ImageIndex = 0;
			gridEX1.RootTable = new Janus.Windows.GridEX.GridEXTable();
			gridEX1.RootTable.Columns.Add(col);

			XmlNodeList cols = node.ChildNodes;
			foreach (XmlNode colnode in cols)
			{
				if (node.NodeType == XmlNodeType.Element && colnode.Name == "column")
				{
					Janus.Windows.GridEX.GridEXColumn c = new Janus.Windows.GridEX.GridEXColumn();
					XmlAttribute attr = colnode.Attributes["datamember"];
					if (attr != null)
						c.DataMember = colnode.Attributes["datamember"].Value;

					attr = colnode.Attributes["visible"];
					if (attr != null)
						c.Visible = System.Xml.XmlConvert.ToBoolean(colnode.Attributes["visible"].Value);
					else
						c.Visible = true;
					string caption = Common.GetNodeUIValue(colnode, "caption");
					if (caption != null)
						c.Caption = caption;
					c.Key = c.DataMember;
					attr = colnode.Attributes["width"];
					if (attr != null)
						c.Width = (int)(System.Xml.XmlConvert.ToInt32(colnode.Attributes["width"].Value) * extw);
					attr = colnode.Attributes["format"];
					if (attr != null)
						c.FormatString = attr.Value;
					attr = colnode.Attributes["text-alignment"];
					if (attr != null && attr.Value == "far")
						c.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

					gridEX1.RootTable.Columns.Add(c);
				}
			}
		}

		/// <summary>
		/// For each select parameter, the listParameters value is used first, and a non-empty
		/// SourceColumn replaces it with the bound control value. That bound value is DBNull when
		/// no binding matches, not null. A null result leaves the parameter unchanged. RowCount
		/// records the number of rows in the first table.
		/// </summary>
		public DataSet ExecuteCommand()
		{
			using (AdfCommand cmd = dataProvider.GetCommand(DataCommandRole.Select))
			{
				foreach (IDataParameter param in cmd.Parameters)
				{
					object val = null;
					if (listParameters.Contains(param.ParameterName))
					{
						val = listParameters[param.ParameterName];
					}

					if (param.SourceColumn.Length > 0)
					{
						val = this.GetParamValue(param.SourceColumn);
					}
					if (val != null)
					{
						param.Value = val;
					}

					// Outside the finance-lines case, "@ProjectID" is always taken from
					// listParameters, overriding any binding, and it becomes null if it was never
					// set.
					if ((param.ParameterName == "@ProjectID") && !this.fromFinanceLinesDialog)
					{
						param.Value = listParameters[param.ParameterName];
					}

				}

				DataSet result = new DataSet();
				using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
				{
					adapter.Fill(result);
				}
				this.RowCount = result.Tables[0].Rows.Count;
				return result;
			}
		}

		/// <summary>
		/// Walks the parameter controls; for each one, it finds the bindings whose "control" equals
		/// the control's Name and whose "data-member" equals name, then returns the named property
		/// of the first such control that has it. If none qualifies, it returns DBNull.Value.
		/// </summary>
		object GetParamValue(string name)
		{
			foreach (Control con in this.tabPage1.Controls)
			{
				string ctrlName = con.Name;
				if (name.Length > 0)
				{
					// The XPath puts the control name between double quotes.
					XmlNodeList bindList = this.nodeBinds.SelectNodes("binding[@control = \""+ctrlName+"\"]");
					foreach(XmlNode bind in bindList)
					{
						string dataMember = bind.Attributes["data-member"].Value;
						if (dataMember == name)
						{
							string conPropName = bind.Attributes["property"].Value;
							PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(con);
							PropertyDescriptor pd = properties.Find(conPropName, true);
							if (pd != null)
							{
								return pd.GetValue(con);

							}
						}
					}
				}
			}
			return DBNull.Value;
		}

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectorDialog));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DefaultViewItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonFind = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonDetail = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.gridEX1 = new GridEXPopup();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.tabControl1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.gridLayoutManager1.SetColumnKey(this.tabControl1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.tabControl1, 4);
			this.tabControl1.Controls.Add(this.tabPage1);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.gridLayoutManager1.SetMargin(this.tabControl1, new Garrotro.Adf.UI.Thickness(2, 2, 0, 2));
			this.tabControl1.Name = "tabControl1";
			this.gridLayoutManager1.SetRowKey(this.tabControl1, "rowDefinition1");
			this.tabControl1.SelectedIndex = 0;
			this.gridLayoutManager1.SetStretch(this.tabControl1, Garrotro.Adf.UI.Stretch.Horizontal);
			this.tabControl1.TabStop = false;
			this.tabControl1.Enter += new System.EventHandler(this.tabControl1_Enter);
			this.tabControl1.Leave += new System.EventHandler(this.tabControl1_Leave);
			// 
			// tabPage1
			// 
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.DefaultViewItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// DefaultViewItem
			// 
			this.DefaultViewItem.Name = "DefaultViewItem";
			resources.ApplyResources(this.DefaultViewItem, "DefaultViewItem");
			this.DefaultViewItem.Click += new System.EventHandler(this.DefaultViewItem_Click);
			// 
			// buttonOK
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonOK, "columnDefinition3");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.gridLayoutManager1.SetRowKey(this.buttonOK, "rowDefinition4");
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonFind
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonFind, "columnDefinition4");
			resources.ApplyResources(this.buttonFind, "buttonFind");
			this.buttonFind.Name = "buttonFind";
			this.gridLayoutManager1.SetRowKey(this.buttonFind, "rowDefinition2");
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// buttonCancel
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition4");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition4");
			// 
			// buttonDetail
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonDetail, "columnDefinition1");
			resources.ApplyResources(this.buttonDetail, "buttonDetail");
			this.buttonDetail.Name = "buttonDetail";
			this.gridLayoutManager1.SetRowKey(this.buttonDetail, "rowDefinition4");
			this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
			this.columnDefinition1,
			this.columnDefinition2,
			this.columnDefinition3,
			this.columnDefinition4});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.Margin = new Garrotro.Adf.UI.Thickness(4);
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
			this.rowDefinition1,
			this.rowDefinition2,
			this.rowDefinition3,
			this.rowDefinition5,
			this.rowDefinition4});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// rowDefinition4
			// 
			this.rowDefinition4.Key = "rowDefinition4";
			// 
			// gridEX1
			// 
			this.gridEX1.AcceptsEscape = false;
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridEX1.ColumnAutoResize = true;
			this.gridLayoutManager1.SetColumnKey(this.gridEX1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.gridEX1, 4);
			this.gridEX1.ContextMenuStrip = this.contextMenuStrip1;
			this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.EditCell;
			this.gridEX1.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
			this.gridEX1.GroupByBoxVisible = false;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Managed;
			this.gridLayoutManager1.SetRowKey(this.gridEX1, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Both);
			this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gridEX1.Tooltip = null;
			this.gridEX1.SelectionChanged += new System.EventHandler(this.gridEX1_SelectionChanged);
			this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
			// 
			// rowDefinition5
			// 
			this.rowDefinition5.Key = "rowDefinition5";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonFind);
			this.Controls.Add(this.buttonDetail);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.gridEX1);
			this.Name = "SelectorDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SelectorDialog_Closing);
			this.tabControl1.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			// Runs the query again; Detail is enabled only when the current grid row is a record,
			// and subclasses are informed through SelectionExists.
			this.gridEX1.DataSource = this.ExecuteCommand().Tables[0];
			this.buttonDetail.Enabled = this.ExistRecords();
			SelectionExists(this.buttonDetail.Enabled);			

		}

		private void buttonDetail_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ExistRecords())
				{

					Janus.Windows.GridEX.GridEXRow row = this.gridEX1.GetRow();
					OpenItem((DataRowView)row.DataRow);
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions are rethrown; every other exception is shown to the user.
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Needs "ID" and "Class" columns in the row, with "Class" unboxed as short. The class
		/// number maps to a document type guid, the item is loaded by ID and then opened in a
		/// window.
		/// </summary>
		private void OpenItem(DataRowView dataRow)
		{
			object id = dataRow["ID"];
			short classid = (short)dataRow["Class"];
			System.Guid typeid = App.DocumentManager.GetClassGuid(classid);
			IDataItem item = App.DocumentManager.Documents[typeid].GetByID(id);
			App.WindowManager.Open(item, null);
		}
		
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// buttonOK already carries DialogResult.OK; resetting it to None keeps the dialog open
			// after the error.
			if (!ExistRecords())
			{
				App.ShowError(ProjectMate.UI.Properties.Resources.SelectionIsEmpty);
				this.DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Overridable hook: a double-click on a record row closes the dialog with OK.
		/// </summary>
		protected virtual void GridDoubleClickAction(object sender, System.EventArgs e)
		{
			if (ExistRecords())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void gridEX1_DoubleClick(object sender, System.EventArgs e)
		{
			// Reacts only to double-clicks on cells, not headers or empty space.
			if (this.gridEX1.HitTest() == Janus.Windows.GridEX.GridArea.Cell)
				this.GridDoubleClickAction(sender, e);
		}

		private void tabControl1_Enter(object sender, System.EventArgs e)
		{
			base.AcceptButton = this.buttonFind;
		}

		private void tabControl1_Leave(object sender, System.EventArgs e)
		{
			base.AcceptButton = this.buttonOK;
		}

		protected override void OnActivated(EventArgs e)
		{
			// The query runs on every activation, so the list also refreshes after returning from
			// a window opened with Detail.
			this.gridEX1.DataSource = this.ExecuteCommand().Tables[0];
			this.buttonDetail.Enabled = this.ExistRecords();
			SelectionExists(this.buttonDetail.Enabled);			
			base.OnActivated (e);
		}

		/// <summary>
		/// True only when there is a current row and it is a record row, not a group or other row
		/// type.
		/// </summary>
		protected bool ExistRecords()
		{
			Janus.Windows.GridEX.GridEXRow row = this.gridEX1.GetRow();
			if (row != null && row.RowType == Janus.Windows.GridEX.RowType.Record)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Empty hook that subclasses override to react when a record becomes available or
		/// unavailable.
		/// </summary>
		protected virtual void SelectionExists(bool exists)
		{
		}

		private void gridEX1_SelectionChanged(object sender, EventArgs e)
		{
			this.buttonDetail.Enabled = this.ExistRecords();
			SelectionExists(this.buttonDetail.Enabled);			
		}

		/// <summary>
		/// Layout path: &lt;UserAppDataPath&gt;\&lt;IETF
		/// tag&gt;\{guid}.&lt;dialogName&gt;.selector-dlg.xml, for example
		/// ...\en-US\{guid}.X.selector-dlg.xml. It returns false when no class is defined, when the
		/// file is absent, or on any exception, which leaves the XML-defined columns in place.
		/// </summary>
		private bool LoadLayout()
		{
			if (classDefined )
			{
				try
				{
					string userAppDataPath = App.UserAppDataPath;
					userAppDataPath = System.IO.Path.Combine(userAppDataPath, App.CurrentUICulture.IetfLanguageTag);
					string layoutFile = userAppDataPath + "\\{" + guid.ToString() + "}."+ this.dialogName+ ".selector-dlg.xml";
					if (File.Exists(layoutFile))
					{
						StreamReader reader = new StreamReader(layoutFile, System.Text.Encoding.Default);
						try
						{
		
							if (this.dialogName == "ServiceSelector")
							{
								XmlDocument xmldoc = new XmlDocument();
								xmldoc.Load(reader);
								XmlNode nodeServiceGrid = xmldoc.DocumentElement.SelectSingleNode("RootTable");
								if (nodeServiceGrid != null)
								{
									nodeServiceGrid = nodeServiceGrid.SelectSingleNode("Columns");
									if (nodeServiceGrid != null)
									{
										// For "ServiceSelector", a saved layout whose
										// RootTable/Columns does not have exactly 7 children is
										// deleted so that the XML columns are used.
										if (nodeServiceGrid.ChildNodes.Count != 7)
										{
											File.Delete(layoutFile);
											return false;
										}
									}
								}
								// The stream is rewound because XmlDocument.Load consumed it
								// before LoadLayoutFile reads it.
								reader.BaseStream.Seek(0,SeekOrigin.Begin);
							}

							gridEX1.LoadLayoutFile(reader.BaseStream);
							return true;
						}
						finally
						{
							reader.Close();
						}
					}
					else
					{
						return false;
					}

				}
				catch
				{
					return false;
				}
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// Saves checkbox states under the key that InitializeSelector reads back.
		/// </summary>
		private void SaveCheckBoxes()
		{
			foreach(Control con in tabPage1.Controls)
			{
				SelectorCheckParameter sParam = con as SelectorCheckParameter;
				if (sParam != null)
				{
					App.Settings[string.Format("{0}.selector-dlg-control", sParam.Name)] = sParam.Checked;
				}
			}						
		}

		private void SaveCheckBoxInSelectorButtonParameter()
		{
			foreach(Control con in tabPage1.Controls)
			{
				SelectorButtonParameter sParam = con as SelectorButtonParameter;
				if (sParam != null)
				{
					App.Settings[string.Format("{0}.selector-dlg-control", sParam.Name)] = sParam.Checked;
				}
			}						
		}		

		/// <summary>
		/// Saves the combo Value, which may be null or DBNull; InitializeSelector skips both on
		/// restore.
		/// </summary>
		private void SaveComboBoxes()
		{
			foreach(Control con in tabPage1.Controls)
			{
				SelectorComboParameter sParam = con as SelectorComboParameter;
				if (sParam != null)
				{
					App.Settings[string.Format("{0}.selector-dlg-control", sParam.Name)] = sParam.Value;
				}
			}						
		}
		/// <summary>
		/// Сохранить раскладку грида
		/// </summary>
		private bool SaveLayout()
		{
			// Control states are saved even without a class. The grid layout is written only when
			// classDefined is true: the culture folder is created if needed and FileMode.Create
			// overwrites the old file. Any failure returns false.
			SaveCheckBoxes();
			SaveComboBoxes();
			SaveCheckBoxInSelectorButtonParameter();
			if (classDefined)
			{
				try
				{
					string userAppDataPath = App.UserAppDataPath;
					userAppDataPath = System.IO.Path.Combine(userAppDataPath, App.CurrentUICulture.IetfLanguageTag);
					if (!Directory.Exists(userAppDataPath))
					{
						Directory.CreateDirectory(userAppDataPath);
					}
					string layoutFile = userAppDataPath + "\\{" + guid.ToString() + "}." + this.dialogName + ".selector-dlg.xml";
					FileStream stream = new FileStream(layoutFile, System.IO.FileMode.Create);
					try
					{
						gridEX1.SaveLayoutFile(stream);
						return true;
					}
					finally
					{
						stream.Close();
					}
				}
				catch
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		void SelectorDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, whether by OK or Cancel, and the result is ignored.
			SaveLayout();
		}

		/// <summary>
		/// Restores the columns from the selector XML; since the layout is saved on close, this
		/// reset replaces the stored layout.
		/// </summary>
		private void DefaultViewItem_Click(object sender, System.EventArgs e)
		{
			try
			{

				SuspendLayout();
				gridEX1.RootTable.Columns.Clear();
				XmlNode nodeSelector = GetXmlSelectorDoc();
				XmlNode columns = nodeSelector.SelectSingleNode("columns");
				AddGridColumns(columns);
			}
			finally
			{
				ResumeLayout();
			}
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			SelectorButtonParameter selectorButton = this.tabPage1.Controls.Count > 0 ? this.tabPage1.Controls[0] as SelectorButtonParameter : null;
			if (selectorButton != null)
			{
				selectorButton.Value = this.GetDbParameter("@ProjectID");
			}

			return ((Form)this).ShowDialog(owner);
			
		}
	}
}
