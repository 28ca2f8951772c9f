/*
 * Keeps two XML documents from the data layer's parameter store and moves data between them and
 * WPF pages. MasterInfo holds the values the user enters. PageContent describes each page's texts,
 * visibility, events, grids and resources. The constructor reads both and passes saved
 * HelloDictionary nodes to the dictionary manager. LoadNavigationList builds the page list and
 * restores page numbers and extra values. LoadPage and SavePage copy values between MasterInfo
 * elements and controls named "fr" + element name + "MasterInfo", and WriteXml stores MasterInfo.
 * Other methods wire Excel import buttons and, on Azure SQL, create logins and users for
 * employees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Garrotro.Adf.Data;
using Garrotro.Adf.MiniHtmlParser;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// One instance holds both documents in memory. Load, save and AddXElement edit MasterInfo in
    /// place, and nothing reaches the store until WriteXml or CreateContentDB serializes it.
    /// </summary>
    public class MasterSynchronization
    {
        /// <summary>
        /// Runs against the master database on Azure and returns one bit. The bit is 1 when the
        /// current user is a principal with authentication type INSTANCE; otherwise it is 1 only
        /// when the user is a member of the loginmanager or dbmanager role.
        /// </summary>
        private const string query_HasRightsForAzure = @"
            DECLARE @HasRights bit

            SELECT @HasRights =
	        CASE
		        WHEN EXISTS (SELECT [name] from sys.database_principals
			        WHERE [authentication_type_desc] LIKE 'INSTANCE' AND [name] LIKE current_user)
		        THEN 1
		        ELSE 0
	        END
	
            IF (@HasRights = 0)
	            SELECT @HasRights =
	            CASE
		            WHEN EXISTS(
		                SELECT m.name FROM sys.database_role_members rm
				            INNER JOIN sys.database_principals as r
					            ON rm.role_principal_id = r.principal_id
				            INNER JOIN sys.database_principals as m
					            ON rm.member_principal_id = m.principal_id
			                WHERE r.name in ('loginmanager', 'dbmanager') AND m.name = current_user)
		        THEN 1
		        ELSE 0
	        END
			
            SELECT @HasRights";

        /// <summary>
        /// Root element names, also used as the parameter names the documents are stored under.
        /// rootMasterInfo is also the suffix of bound control names, so an element Name maps to the
        /// control frNameMasterInfo.
        /// </summary>
        const string rootPageContent = "PageContent";
        const string rootMasterInfo = "MasterInfo";

        /// <summary>
        /// Working copy of the user's values; AddXElement, SaveInfo, WriteXml and
        /// SetExportFlagOfDataUsers change it in place.
        /// </summary>
        XDocument MasterInfo;
        /// <summary>
        /// Per-page UI description, one child of the PageContent root per page name; this class
        /// only reads it.
        /// </summary>
        XDocument PageContent;

        /// <summary>
        /// Null until IsAzureSQLServer gets a row from the server, then holds the answer for the
        /// life of this object.
        /// </summary>
        bool? isAzureSQLServer;

        public MasterSynchronization()
        {
			// In import mode any stored MasterInfo is ignored and a bare root is used, so an
			// import starts with no saved values.
			MasterInfo = Core.StartupMasterApp.Instance.ImportMode ? new XDocument(new XElement(rootMasterInfo)) : ReadXml(rootMasterInfo);
            XmlNodeList helloDictionaries = null;
            if (MasterInfo != null)
            {
                XmlDocument doc = MasterInfo.ToXmlDocument();
                // HelloDictionary is looked up directly under the root; when it is absent the
                // dictionary manager is initialized with null.
                if (doc != null && doc.DocumentElement.SelectSingleNode("HelloDictionary") != null)
                {
                    helloDictionaries = doc.DocumentElement.SelectSingleNode("HelloDictionary").ChildNodes;
                }
            }
            Config.Pages.CompanyDetails.ManageDictionaries.Initialize(helloDictionaries);
            
            // PageContent is read from the store in both modes, unlike MasterInfo.
            PageContent = ReadXml(rootPageContent);
        }

		/// <summary>
		/// Returns the stored parameter parsed as XML. When the store holds DBNull, a new document
		/// with only a root element named after the parameter is returned, so callers can query
		/// paths below the root. A stored value that is not well-formed XML makes XDocument.Parse
		/// throw.
		/// </summary>
		public XDocument ReadXml(string xmlName)
		{
			var xmlDoc = Core.StartupMasterApp.Instance.DataLayer.GetXmlParameterValue(xmlName);
			if (xmlDoc != DBNull.Value)
			{
				return XDocument.Parse(xmlDoc.ToString());
			}
			return new XDocument(	new XElement(xmlName));
		}

		/// <summary>
		/// Flattens the Navigation document into PageInfo entries, depth first in document order.
		/// It then reads the saved current and last page numbers, passing pages.Count as ParseInt's
		/// second argument. Finally it refreshes the application's ExtraValues from MasterInfo.
		/// </summary>
		public List<PageInfo> LoadNavigationList(out int indexPage, out int lastIndexPage)
		{
			XDocument navigationDoc = ReadXml("Navigation");

			List<PageInfo> pages = new List<PageInfo>();
            ReadSubMenuItem(navigationDoc.XPathSelectElements("NavigationList/MenuItem"), ref pages);
		    // AddXElement creates StartInfo/CurrentPageNumber when missing, so on a first run
		    // Value is an empty string rather than a null reference.
		    indexPage = Core.StartupMasterApp.Instance.ParseInt(AddXElement("MasterInfo/StartInfo/CurrentPageNumber").Value, pages.Count);
            lastIndexPage = Core.StartupMasterApp.Instance.ParseInt(AddXElement("MasterInfo/StartInfo/LastPageNumber").Value, pages.Count);
            // Replaces the app's ExtraValues with the saved set, which WriteXml later writes back.
            LoadExtraValues();
		    return pages;
		}

        /// <summary>
        /// Recursively turns MenuItem elements into PageInfo entries appended to pages. Each
        /// MenuItem's AdditionalOptions are read before its child MenuItems. Those options attach
        /// to a page already added under the parent MenuItem's title.
        /// </summary>
        void ReadSubMenuItem(IEnumerable<XElement> elementsCollection, ref List<PageInfo> pages)
        {
            foreach (XElement element in elementsCollection)
            {
                if (element.Name == "MenuItem")
                {
                    // The server is only queried when the attribute exists. An unparsable value
                    // counts as false and the item is kept.
                    if (element.Attribute("ExcludeForSQLAzure") != null && IsAzureSQLServer())
                    {
                        bool excludeForSQLAzure = false;
                        bool.TryParse(element.Attribute("ExcludeForSQLAzure").Value, out excludeForSQLAzure);
                        if (excludeForSQLAzure)
                        {
                            continue;
                        }
                    }
                    // In import mode, an item with pageNumber is kept only if it equals
                    // RequiredPage, and one without pageNumber only if titled ReferenceData.
                    // Because continue skips the recursion below, a dropped item's children are
                    // dropped too.
                    if (Core.StartupMasterApp.Instance.ImportMode &&
                        (element.Attribute("pageNumber") == null ? element.Attribute("title").Value != "ReferenceData" : element.Attribute("pageNumber").Value.ToString() != Core.StartupMasterApp.Instance.RequiredPage))
                    {
                        continue;
                    }
                    // Outside import mode, items whose title contains Description are left out
                    // together with their children.
                    if (!Core.StartupMasterApp.Instance.ImportMode && element.Attribute("title").Value.Contains("Description"))
                    {
                        continue;
                    }

                    string title = element.Attribute("title") != null ? element.Attribute("title").Value : "";
                    string pageHeader = element.Attribute("PageHeader") != null ? element.Attribute("PageHeader").Value : "";
                    // MenuHeader falls back to PageHeader; when both are missing the item is not
                    // listed.
                    string menuHeader = element.Attribute("MenuHeader") != null ? element.Attribute("MenuHeader").Value : pageHeader;
                    string pageType = element.Attribute("type") != null ? element.Attribute("type").Value : "";
                    bool isFinish = false;
                    if (element.Attribute("IsFinish") != null) { bool.TryParse(element.Attribute("IsFinish").Value, out isFinish); }
                    StringBuilder fatherTitle = new StringBuilder();
                    // GetElementPath combines the path attributes of this item and all its
                    // ancestors.
                    string path = GetElementPath(element);
                    if (element.Parent != null)
                    {
                        fatherTitle.Append(element.Parent.Attribute("title") != null ? element.Parent.Attribute("title").Value : "");
                    }

                    // An item lacking title, menu header or type is not listed, but its children
                    // are still read below.
                    if (!String.IsNullOrWhiteSpace(title) && !String.IsNullOrWhiteSpace(menuHeader) && !String.IsNullOrWhiteSpace(pageType))
                    {
                        pages.Add(new PageInfo(title, pageHeader, menuHeader, pageType, fatherTitle.ToString(), path, isFinish));
                    }

                    if (element.HasElements)
                    {
                        // Options are handled before child pages, so they attach to the PageInfo
                        // just added for this element.
                        ReadSubMenuItem(element.XPathSelectElements("AdditionalOptions"), ref pages);
                        ReadSubMenuItem(element.XPathSelectElements("MenuItem"), ref pages);
                    }
                }
                else if (element.Name == "AdditionalOptions")
                {
                    if (element.HasElements)
                    {
                        // Options go to the first listed page whose title equals the parent
                        // MenuItem's title.
                        string title = element.Parent.Attribute("title") != null ? element.Parent.Attribute("title").Value : "";
                        foreach (XElement optionElement in element.XPathSelectElements("option"))
                        {
                            if (optionElement.Name == "option" && !string.IsNullOrWhiteSpace(element.Value))
                            {
                                // Option texts are trimmed before being stored.
                                pages.Find(x => x.Title == title).AdditionalOptions.Add(optionElement.Value.Trim());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates path attributes from the root down to this element, adding a slash after
        /// each non-empty level below the root. Example: root path "a", a child without path, and a
        /// grandchild with path "b". The root gives "a", the child "a/", and the grandchild "a/b"
        /// then "a/b/". A root on its own returns its path with no slash added.
        /// </summary>
        private string GetElementPath(XElement element)
        {
            if (element.Parent != null)
            {
                string result = GetElementPath(element.Parent);
                result += element.Attribute("path") != null ? element.Attribute("path").Value : "";
                if (!String.IsNullOrWhiteSpace(result) && !result.EndsWith("/"))
                {
                    return result + "/";
                }
                return result;
            }
            return element.Attribute("path") != null ? element.Attribute("path").Value : "";
        }

        /// <summary>
        /// Applies the page's UI settings from PageContent first. Then it fills controls from every
        /// MasterInfo XPath listed in the page's MasterInfo/source elements. pageName is inserted
        /// into the XPath as is.
        /// </summary>
        public void LoadPage(FrameworkElement that, string pageName)
        {
            LoadPageContent(that, pageName);
            IEnumerable<XElement> sources = PageContent.XPathSelectElements("PageContent/" + pageName + "/MasterInfo/source");
            foreach (XElement source in sources)
            {
                LoadMasterInfo(that, source.Value);
            }
        }

		/// <summary>
		/// Mirror of LoadPage: for each source XPath of the page, SaveInfo copies control values
		/// into MasterInfo in memory. A null page does nothing.
		/// </summary>
		public void SavePage(FrameworkElement that, string pageName)
        {
			if (that != null)
			{
				IEnumerable<XElement> sources = PageContent.XPathSelectElements("PageContent/" + pageName + "/MasterInfo/source");
				foreach (XElement source in sources)
				{
					SaveInfo(that, source.Value);
				}
			}
		}

        /// <summary>
        /// ExtraValues is removed and rebuilt, so keys dropped from the dictionary also vanish from
        /// the stored XML. Each key becomes an element name. The return value is the data layer's
        /// result for storing the whole MasterInfo document.
        /// </summary>
        public bool WriteXml(int indexPage, int lastIndexPage)
        {
            AddXElement("MasterInfo/StartInfo/CurrentPageNumber").Value = indexPage.ToString();
            AddXElement("MasterInfo/StartInfo/LastPageNumber").Value = lastIndexPage.ToString();
            ClearXElement("MasterInfo/ExtraValues");
            foreach (var item in Core.StartupMasterApp.Instance.ExtraValues)
            {
                AddXElement("MasterInfo/ExtraValues/" + item.Key).Value = item.Value;
            }
            return Core.StartupMasterApp.Instance.DataLayer.SetXmlParameterValue(rootMasterInfo, MasterInfo.ToString());
        }

        /// <summary>
        /// Looks up PageContent/MainForm/path and returns its text attribute, or a single space
        /// when the element or attribute is missing.
        /// </summary>
        public string GetMainFormString(string path)
        {
            XElement element = PageContent.XPathSelectElement("PageContent/MainForm/"+path);
            if (element != null && element.Attribute("text") != null)
            {
                return element.Attribute("text").Value;
            }
            return " ";
        }

        /// <summary>
        /// Load MasterInfo Xml document in the pages on atribute source.
        /// </summary>
        void LoadMasterInfo(FrameworkElement that, string loadNodes)
        {
            // Each matched element's Name selects the control "fr" + Name + "MasterInfo" on the
            // page; elements without a matching control are skipped.
            IEnumerable<XElement> sources = MasterInfo.XPathSelectElements(loadNodes);
            // Counted before the loop so an empty match can mark a dictionary page as having no
            // saved data.
            int count = sources.Count();
            foreach (XElement source in sources)
            {
                // Text boxes receive the trimmed value.
                if (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) is TextBox)
                {
                    (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as TextBox).Text = source.Value.Trim();
                }
                // Editable combo boxes take the value as text. Names containing Complex hold a
                // numeric index read with int.Parse. Other combos select the item equal to the
                // value, or nothing when IndexOf returns -1.
                if (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) is ComboBox)
                {
                    if((that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as ComboBox).IsEditable)
                    {
                        (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as ComboBox).Text = source.Value;
                    }
                    else if (source.Name.ToString().Contains("Complex"))
                    {
                        (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as ComboBox).SelectedIndex = int.Parse(source.Value);
                    }
                    else
                    {
                        (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as ComboBox).SelectedIndex = (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as ComboBox).Items.IndexOf(source.Value);
                    }
                }
                // An element named XList whose page has a DataGrid frXDataGrid and implements
                // IDataGridPage feeds the grid customizer. Example: EmployeeList loses its last
                // four characters and looks for frEmployeeDataGrid.
                if (source.Name.ToString().EndsWith("List") && 
                    that.FindName("fr" + source.Name.ToString().Remove(source.Name.ToString().Length - 4, 4) + "DataGrid") is DataGrid &&
                    that is IDataGridPage)
                {
                    (that as IDataGridPage).dataGridCustomizer.Doc = new XDocument(source);
                }
                
                // Check boxes and radio buttons are checked only for the exact trimmed value "1";
                // anything else unchecks them.
                if (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) is CheckBox)
                {
                    (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as CheckBox).IsChecked = source.Value.Trim() == "1";
                }
                if (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) is RadioButton)
                {
                    (that.FindName("fr" + source.Name.ToString() + rootMasterInfo) as RadioButton).IsChecked = source.Value.Trim() == "1";
                }
            }
            // Only an XPath that matched nothing flags a dictionary page as empty.
            if(count == 0 && that is Interfaces.IHelloDictionaryPage)
            {
                ((Interfaces.IHelloDictionaryPage)that).IsMasterInfoEmpty = true;
            }
        }

        /// <summary>
        /// Reads a path below the MasterInfo root and returns null when it is missing; unlike
        /// AddXElement it creates nothing.
        /// </summary>
        public XElement GetMasterInfoNode(string node)
        {
            return MasterInfo.XPathSelectElement("MasterInfo/" + node);
        }

		/// <summary>
		/// Applies every child of PageContent/pageName to the page element with the same name. This
		/// covers text, visibility, enabled state, content, focus and validation handlers, grid
		/// columns, button events and resources. Missing controls make FindName return null, and
		/// the setters then do nothing.
		/// </summary>
		public void LoadPageContent(FrameworkElement that, string pageName)
		{
			string localName = "PageContent/" + pageName + "/*";
			IEnumerable<XElement> nodes = PageContent.XPathSelectElements(localName);
			foreach (XElement node in nodes)
			{
                string countryText = null;
			    // A country child whose name equals MasterInfo Parameters/Country supplies text
			    // that overrides both text variants below.
			    foreach (var country in node.Elements("country"))
			    {
			        if (country.Attribute("name") != null && GetMasterInfoNode("Parameters/Country") != null &&
			            country.Attribute("name").Value == GetMasterInfoNode("Parameters/Country").Value)
			        {
			            countryText = country.Attribute("text").Value;
			            break;
			        }
			    }
				// When text0 exists the text is picked by CountryID; for example CountryID 2 reads
				// the text2 attribute. Otherwise the plain text attribute is used.
				if (node.Attribute("text0") != null) { setElementText(that.FindName(node.Name.ToString()) as FrameworkElement, string.IsNullOrEmpty(countryText) ? node.Attribute("text" + Core.StartupMasterApp.Instance.CountryID).Value : countryText); }
				else if (node.Attribute("text") != null) { setElementText(that.FindName(node.Name.ToString()) as FrameworkElement, string.IsNullOrEmpty(countryText) ? node.Attribute("text").Value : countryText); }
				// Visibility accepts the Visibility enum names; see ParseVisibility for the
				// fallback.
				if (node.Attribute("visibility") != null && that.FindName(node.Name.ToString()) is Control) { (that.FindName(node.Name.ToString()) as Control).Visibility = ParseVisibility(node.Attribute("visibility").Value); }
				// IsEnabled only reaches Button controls, through setElementEnable.
				if (node.Attribute("IsEnabled") != null) { setElementEnable(that.FindName(node.Name.ToString()) as Control, node.Attribute("IsEnabled").Value); }
				// Content is applied after text, so on a control having both, content is what
				// remains.
				if (node.Attribute("content") != null) { setElementText(that.FindName(node.Name.ToString()) as Control, node.Attribute("content").Value); }
				// Focus handlers are wired only for the exact values TextDescriptionActive and
				// TextDescriptionDeactivate.
				if (node.Attribute("GotFocus") != null && node.Attribute("GotFocus").Value == "TextDescriptionActive" && that.FindName(node.Name.ToString()) is Control) { (that.FindName(node.Name.ToString()) as Control).GotFocus += ViewManager.OnControlGotFocus; }
				if (node.Attribute("LostFocus") != null && node.Attribute("LostFocus").Value == "TextDescriptionDeactivate" && that.FindName(node.Name.ToString()) is Control) { (that.FindName(node.Name.ToString()) as Control).LostFocus += ViewManager.OnControlLostFocus; }
				if (node.Attribute("ValidationRefresh") != null && node.Attribute("ValidationRefresh").Value == "IsEmpty" && that.FindName(node.Name.ToString()) is Control)
				{
					if (that.FindName(node.Name.ToString()) is TextBox)
					{
						(that.FindName(node.Name.ToString()) as TextBox).TextChanged += ViewManager.OnControlValidationRefresh;
					}
					// WPF ComboBox has no TextChanged event. A hidden TextBox that is skipped by
					// tabbing is bound to the combo's Text, and its TextChanged raises the
					// validation refresh. It is only attached when the page's content is a Grid.
					if (that.FindName(node.Name.ToString()) is ComboBox)
					{
						TextBox tb = new TextBox();
						tb.Name = node.Name.ToString() + "TextChangedEventHandler";
						tb.Visibility = Visibility.Hidden;
						tb.IsTabStop = false;
						tb.TextChanged += ViewManager.OnControlValidationRefresh;
						// ElementName resolves the combo by name when the binding is applied to
						// the hidden text box.
						Binding binding = new Binding("Text");
						binding.ElementName = node.Name.ToString();
						tb.SetBinding(TextBox.TextProperty, binding);

						if (that is Page && (that as Page).Content is Grid)
						{
							((that as Page).Content as Grid).Children.Add(tb);
						}
					}
				}
				// GridSettings children name DataGrids; see LoadGridSettings.
				if (node.Name == "GridSettings") { LoadGridSettings(that, node.Elements()); }
				// Each event entry names a button whose Tag receives dialog texts, which
				// OpenWindowImportFromExcel later passes to ModalPage. WindowTitle falls back to
				// the main form's ImportTitle in import mode, or to Title otherwise.
				if (node.Name == "EventHandler")
				{
					foreach (XElement element in node.Elements())
					{
						if (element.Name == "event" && element.Attribute("controlName") != null && that.FindName(element.Attribute("controlName").Value) is Button)
						{
							Dictionary<string, string> dictionary = new Dictionary<string, string>();
							if (element.Attribute("linkedControl") != null) { dictionary.Add("LinkedControl", element.Attribute("linkedControl").Value); }
							if (element.Attribute("headerText") != null) { dictionary.Add("HeaderText", element.Attribute("headerText").Value); }
							if (element.Attribute("OKButtonText") != null) { dictionary.Add("OKButtonText", element.Attribute("OKButtonText").Value); }
							if (element.Attribute("CloseButtonText") != null) { dictionary.Add("CloseButtonText", element.Attribute("CloseButtonText").Value); }
							if (element.Attribute("WindowTitle") != null) { dictionary.Add("WindowTitle", element.Attribute("WindowTitle").Value); }
							else { dictionary.Add("WindowTitle", GetMainFormString(Core.StartupMasterApp.Instance.ImportMode ? "ImportTitle" : "Title")); }
							(that.FindName(element.Attribute("controlName").Value) as Button).Tag = dictionary;
							// Only two event types are recognized; any other type leaves the
							// button without a click handler.
							if (element.Attribute("type") != null)
							{
								switch (element.Attribute("type").Value)
								{
									case "ClickOnButtonOpenWindowImportFromExcel": (that.FindName(element.Attribute("controlName").Value) as Button).Click += OpenWindowImportFromExcel; break;
									case "ClickOnButtonSaveExcelTemplate": (that.FindName(element.Attribute("controlName").Value) as Button).Click += OpenSaveExcelTemplateDialog; break;
								}
							}
						}
					}
				}
				// Each child becomes a string resource keyed by its element name. It replaces a
				// value already found through the element's Resources or is added when none is.
				if (node.Name == "Resource")
				{
					foreach (XElement element in node.Elements())
					{
						if (that.Resources[element.Name.ToString()] != null)
						{
							that.Resources[element.Name.ToString()] = element.Value.Trim();
						}
						else
						{
							that.Resources.Add(element.Name.ToString(), element.Value.Trim());
						}
					}
				}
			}
		}

        /// <summary>
        /// Rebuilds the app's ExtraValues from MasterInfo/ExtraValues. When element names repeat,
        /// the first value is kept. CountryID is "-1" when not saved.
        /// </summary>
        private void LoadExtraValues()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (var item in MasterInfo.XPathSelectElements("MasterInfo/ExtraValues/*"))
            {
                if (!dic.ContainsKey(item.Name.ToString()))
                {
                    dic.Add(item.Name.ToString(), item.Value);
                }
            }

            if (!dic.ContainsKey("CountryID"))
            {
                dic.Add("CountryID", "-1");
            }

            Core.StartupMasterApp.Instance.ExtraValues = dic;
        }

		/// <summary>
		/// Matches the enum names Hidden and Collapsed exactly, case included; any other string,
		/// null included, gives Visible.
		/// </summary>
		private Visibility ParseVisibility(string strVisibility)
		{
			if (Visibility.Hidden.ToString() == strVisibility) { return Visibility.Hidden; }
			else if (Visibility.Collapsed.ToString() == strVisibility) { return Visibility.Collapsed; }
			else { return Visibility.Visible; }
		}

		/// <summary>
		/// Only buttons are changed. Text that bool.TryParse rejects leaves the element untouched.
		/// </summary>
		private void setElementEnable(FrameworkElement element, string strIsEnable)
		{
			bool isEnabled = true;
			if (bool.TryParse(strIsEnable, out isEnabled))
			{
				if (element is Button) { (element as Button).IsEnabled = isEnabled; }
			}
		}

		/// <summary>
		/// TextBox, TextBlock and GroupBox are tested before ContentControl. GroupBox derives from
		/// ContentControl, and this order makes it receive the text as Header rather than Content.
		/// A null or other element is left unchanged.
		/// </summary>
		private void setElementText(FrameworkElement element, string strText)
		{
			if (element is TextBox) { (element as TextBox).Text = strText; }
			else if (element is TextBlock)
			{
			    // TextBlock text is parsed as HTML into a tag tree that HtmlUpdater renders into
			    // the block. Any failure is shown to the user instead of propagating.
			    try
			    {
			        HtmlTagTree tree = new HtmlTagTree();
			        HtmlParser parser = new HtmlParser(tree);
			        parser.Parse(new StringReader(strText));
			        HtmlUpdater htmlUpdater = new HtmlUpdater(element as TextBlock);
			        htmlUpdater.Update(tree);
			    }
                catch (Exception ex)
			    {
			        Core.StartupMasterApp.Instance.ShowError(ex);
                }
			}
            else if (element is GroupBox) { (element as GroupBox).Header = strText; }
            else if (element is ContentControl) { (element as ContentControl).Content = strText; }
		}

        /// <summary>
        /// Each child names a DataGrid on the page and lists column elements. From them a DataTable
        /// is built, with extra attributes kept in each column's ExtendedProperties. On
        /// IDataGridPage pages the table goes to the customizer, and matching grid columns get
        /// header, width and visibility.
        /// </summary>
        private void LoadGridSettings(FrameworkElement that, IEnumerable<XElement> elements)
		{
			foreach (XElement element in elements)
			{
				if (that.FindName(element.Name.ToString()) is DataGrid)
				{
					DataGrid dataGrid = that.FindName(element.Name.ToString()) as DataGrid;
					string dataGridName = ViewManager.GetDataGridName(element.Name.ToString());
					DataTable dataTable = new DataTable(dataGridName);
					foreach (XElement node in element.Elements())
					{
						if (node.Name == "column")
						{
							string name = "";
							Type type = null;
							string expression = "";
							if (node.Attribute("name") != null) { name = node.Attribute("name").Value; }
							// Columns without a name are skipped entirely.
							if (!string.IsNullOrWhiteSpace(name))
							{
								if (node.Attribute("type") != null)
								{
									// CheckBox maps to Boolean and Text to String. Any other value
									// is resolved with Type.GetType, falling back to String when
									// that returns null; for example System.Int32 resolves, while
									// Integer does not.
									switch (node.Attribute("type").Value)
									{
										case "CheckBox": type = Type.GetType("System.Boolean"); break;
										case "Text": type = Type.GetType("System.String"); break;
										default:
											if (Type.GetType(node.Attribute("type").Value) != null) { type = Type.GetType(node.Attribute("type").Value); }
											else { type = Type.GetType("System.String"); }
											break;
									}
								}
								else { type = Type.GetType("System.String"); }

								if (node.Attribute("expression") != null) { expression = node.Attribute("expression").Value; }
								// An empty expression gives a plain column; a non-empty one makes
								// it a computed column.
								DataColumn column = new DataColumn(name, type, expression);
								if (node.Attribute("defaultValue") != null) { column.DefaultValue = node.Attribute("defaultValue").Value; }
								if (node.Attribute("index") != null) { column.ExtendedProperties.Add("index", node.Attribute("index").Value); }
								if (node.Attribute("header") != null) { column.ExtendedProperties.Add("header", node.Attribute("header").Value); }
								if (node.Attribute("header0") != null) { column.ExtendedProperties.Add("header0", node.Attribute("header0").Value); }
								if (node.Attribute("header1") != null) { column.ExtendedProperties.Add("header1", node.Attribute("header1").Value); }
								if (node.Attribute("header2") != null) { column.ExtendedProperties.Add("header2", node.Attribute("header2").Value); }
								if (node.Attribute("header3") != null) { column.ExtendedProperties.Add("header3", node.Attribute("header3").Value); }
								if (node.Attribute("lengthUnitType") != null) { column.ExtendedProperties.Add("lengthUnitType", node.Attribute("lengthUnitType").Value); }
								if (node.Attribute("Visibility") != null) { column.ExtendedProperties.Add("Visibility", node.Attribute("Visibility").Value); }
								if (node.Attribute("length") != null) { column.ExtendedProperties.Add("length", node.Attribute("length").Value); }
								if (node.Attribute("importField") != null) { column.ExtendedProperties.Add("importField", node.Attribute("importField").Value); }
								dataTable.Columns.Add(column);
							}
						}
					}
					// Only IDataGridPage pages receive the table; on other pages the built table
					// is discarded.
					if (that is IDataGridPage)
					{
						IDataGridPage grid = that as IDataGridPage;
						grid.dataGridCustomizer.Table = dataTable;
						//Configurate columns
						foreach (DataColumn column in grid.dataGridCustomizer.Table.Columns)
						{
							foreach (var columnToSet in dataGrid.Columns)
							{
								// Grid columns are matched by a Header equal to the DataTable
								// column name, and then the Header is replaced by the display
								// text.
								if (columnToSet.Header != null && columnToSet.Header.ToString() == column.ColumnName)
								{
									if (column.ExtendedProperties.Contains("header0"))
									{
										// With header0 present, the header is chosen by CountryID;
										// for example CountryID 1 uses header1.
										columnToSet.Header = column.ExtendedProperties["header" + Core.StartupMasterApp.Instance.CountryID].ToString();
									}
									else if (column.ExtendedProperties.Contains("header"))
									{
										columnToSet.Header = column.ExtendedProperties["header"].ToString();
									}

									// Width defaults to one star, meaning unit Star and length 1,
									// when the unit or length is missing or the length is not an
									// integer. For example, length 120 with Pixel gives a fixed
									// 120-pixel column.
									DataGridLengthUnitType type = DataGridLengthUnitType.Star;
									if (column.ExtendedProperties.Contains("lengthUnitType"))
									{
										switch (column.ExtendedProperties["lengthUnitType"].ToString())
										{
											case "SizeToHeader": type = DataGridLengthUnitType.SizeToHeader; break;
											case "SizeToCells": type = DataGridLengthUnitType.SizeToCells; break;
											case "Pixel": type = DataGridLengthUnitType.Pixel; break;
											case "Auto": type = DataGridLengthUnitType.Auto; break;
											case "Star": type = DataGridLengthUnitType.Star; break;
											default: type = DataGridLengthUnitType.Star; break;
										}
									}
									int length;
									if (!column.ExtendedProperties.Contains("length") || !int.TryParse(column.ExtendedProperties["length"].ToString().Trim(), out length))
									{
										length = 1;
									}

									columnToSet.Width = new DataGridLength(length, type);

									if (column.ExtendedProperties.Contains("Visibility"))
									{
										columnToSet.Visibility = ParseVisibility(column.ExtendedProperties["Visibility"].ToString());
									}
								}
							}
						}
					}
				}
			}
		}

		#region Import from Excel

		/// <summary>
		/// Opens an Excel template chosen from the clicked button's name. ExpenseCode and
		/// ActivityType share one template, Employee has its own, and all other buttons get a
		/// company template. The template path is BaseUriConfig without its first eight characters
		/// plus a relative file name, quoted for Shell.Execute. Errors are shown instead of thrown.
		/// </summary>
		private void OpenSaveExcelTemplateDialog(object sender, RoutedEventArgs e)
		{
			try
			{
				// Nothing is opened when Excel is not installed; the user gets a message instead.
				if (!Shell.IsExcelInstalled())
				{
					App.ShowMessage(Properties.Resources.InfoExcelNotInstalled);
					return;
				}

                if ((sender is Button && (sender as Button).Name.Contains("ExpenseCode")) ||
                    (sender is Button && (sender as Button).Name.Contains("ActivityType")))
                {
                    Shell.Execute("\"" + Core.StartupMasterApp.Instance.Session.BaseUriConfig.Remove(0, 8) + "Templates/StartupMaster/ExpenseCodeAndActivityTypeTemplate.xlt" + "\"");
                }
                else if (sender is Button && (sender as Button).Name.Contains("Employee"))
                {
                    Shell.Execute("\"" + Core.StartupMasterApp.Instance.Session.BaseUriConfig.Remove(0, 8) + "Templates/StartupMaster/EmployeeTemplate.xlt" + "\"");
                }
                else
                {
                    // CountryID 1 to 3 selects a numbered company template, for example 2 gives
                    // CompanyTemplate2.xlt; any other ID uses CompanyTemplateDefault.xlt.
                    switch (Core.StartupMasterApp.Instance.CountryID)
                    {
                        case 1:
                        case 2:
                        case 3:
                            Shell.Execute("\"" + Core.StartupMasterApp.Instance.Session.BaseUriConfig.Remove(0, 8) + "Templates/StartupMaster/CompanyTemplate" + Core.StartupMasterApp.Instance.CountryID + ".xlt" + "\"");
                            break;

                        default:
                            Shell.Execute("\"" + Core.StartupMasterApp.Instance.Session.BaseUriConfig.Remove(0, 8) + "Templates/StartupMaster/CompanyTemplateDefault.xlt" + "\"");
                            break;
                    }
                }
			}
			catch(Exception ex)
			{
				Core.StartupMasterApp.Instance.ShowError(ex);
			}
		}
		
        /// <summary>
        /// Maps column name to display header for columns whose importField is exactly "true",
        /// ordered by their index property. A column with a non-empty header0 uses header +
        /// CountryID when present, else its name. Otherwise it uses header, else its name. An empty
        /// result is returned when the customizer has no table.
        /// </summary>
        private Dictionary<string, string> GetColumnsForImport(IDataGridPage owner)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            Dictionary<string, string> result = new Dictionary<string, string>();
            DataTable table = owner.dataGridCustomizer.Table;
            if (table != null)
            {
                foreach (DataColumn column in owner.dataGridCustomizer.Table.Columns)
                {
                    if (column.ExtendedProperties.Contains("importField") && column.ExtendedProperties["importField"].ToString() == "true")
                    {
                        if (column.ExtendedProperties.Contains("header0") && column.ExtendedProperties["header0"].ToString() != String.Empty)
                        {
                            dic.Add(column.ColumnName, column.ExtendedProperties.Contains("header" + Core.StartupMasterApp.Instance.CountryID) ? column.ExtendedProperties["header" + Core.StartupMasterApp.Instance.CountryID].ToString() : column.ColumnName);
                        }
                        else
                        {
                            dic.Add(column.ColumnName, column.ExtendedProperties.Contains("header") ? column.ExtendedProperties["header"].ToString() : column.ColumnName);
                        }
                    }
                }
                // Columns without index sort as 0, and the index text is read with ParseInt with
                // -1 as its second argument. OrderBy is stable, so ties keep table order. Example:
                // A index 2, B no index, C index 1 sort as B, C, A.
                foreach (var samePair in dic.OrderBy(samePair =>
                                                         {
                                                             int index = 0;
                                                             if (table.Columns[samePair.Key].ExtendedProperties.Contains("index"))
                                                             {
                                                                 index = Core.StartupMasterApp.Instance.ParseInt(table.Columns[samePair.Key].ExtendedProperties["index"].ToString(), -1);
                                                             }
                                                             return index;
                                                         }))
                {
                    result.Add(samePair.Key, samePair.Value);
                }
            }
            return result;
        }

		/// <summary>
		/// Runs only for a button whose Tag holds dialog texts and whose parent page is a Page
		/// implementing IDataGridPage. It collects the import columns and shows ImportFromExcel in
		/// a modal window. The page prepares the returned table, which is then merged into the
		/// grid's current data.
		/// </summary>
		private void OpenWindowImportFromExcel(object sender, RoutedEventArgs e)
		{
			if (sender is Control)
			{
				if (!Shell.IsExcelInstalled())
				{
					App.ShowMessage(Properties.Resources.InfoExcelNotInstalled);
					return;
				}

				DependencyObject parentPage = ViewManager.GetParentPage(sender as Control);
				if (parentPage is Page && parentPage is IDataGridPage && sender is Button && (sender as Button).Tag is Dictionary<string, string>)
				{
                    (parentPage as IDataGridPage).dataGridCustomizer.SynchroniseTable();
					Dictionary<string, string> dic = GetColumnsForImport(parentPage as IDataGridPage);
                    DataTable currentData = (parentPage as IDataGridPage).dataGridCustomizer.Table;
					ImportFromExcel importFromExcelWindow = new ImportFromExcel(dic);
					// The window's own texts are looked up in PageContent under its Title, through
					// the application's MasterSync instance.
					Core.StartupMasterApp.Instance.MasterSync.LoadPageContent(importFromExcelWindow, importFromExcelWindow.Title);
					ModalPage window = new ModalPage(importFromExcelWindow, (sender as Button).Tag as Dictionary<string, string>);
					DataTable result = window.ShowAndGetResult();
                    result = (parentPage as IDataGridPage).PrepareTable(result);
					// A null table from PrepareTable, such as after a cancelled dialog, leaves the
					// grid unchanged.
					if (result != null)
					{
                        (parentPage as IDataGridPage).dataGridCustomizer.MergeDataTables(currentData, result, new List<string>() { "FileAs" });
                        (parentPage as IDataGridPage).dataGridCustomizer.ReInitializeDataGrid();
					}
				}
			}
		}

		#endregion Import from Excel

        /// <summary>
        /// Creates the path first when missing, so a page's first save has elements to write into;
        /// paths ending in * are not created. Each matched element then takes its control's value.
        /// Elements without a matching control keep their old value.
        /// </summary>
        private void SaveInfo(FrameworkElement that, string loadNodes)
        {
            AddXElement(loadNodes);
            IEnumerable<XElement> nodes = MasterInfo.XPathSelectElements(loadNodes);
            foreach (XElement node in nodes)
            {
                if (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) is TextBox)
                {
                    node.Value = (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) as TextBox).Text;
                }
                if (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) is ComboBox)
                {
                    // Names containing Complex store the selected index, mirroring how
                    // LoadMasterInfo restores them; other combos store their text.
                    if (node.Name.ToString().Contains("Complex"))
                    {
                        node.Value = (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) as ComboBox).SelectedIndex.ToString();
                    }
                    else
                    {
                        node.Value = (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) as ComboBox).Text;
                    }
                }
                if (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) is CheckBox)
                {
                    // Unchecked and indeterminate both save "0", since GetValueOrDefault turns
                    // null into false.
                    node.Value = (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) as CheckBox).IsChecked.GetValueOrDefault() ? "1" : "0";
                }
                if (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) is RadioButton)
                {
                    node.Value = (that.FindName("fr" + node.Name.ToString() + rootMasterInfo) as RadioButton).IsChecked.GetValueOrDefault() ? "1" : "0";
                }
                // For an XList element with its grid, RemoveAll drops all existing children and
                // attributes. Then the root children of the customizer's XML are added in their
                // place.
                if (node.Name.ToString().EndsWith("List") &&
                    that.FindName("fr" + node.Name.ToString().Remove(node.Name.ToString().Length - 4, 4) + "DataGrid") is DataGrid &&
                    that is IDataGridPage)
                {
                    node.RemoveAll();
                    node.Add(((that as IDataGridPage).dataGridCustomizer.ToXml()).Root.Elements());
                }
            }
        }

        #region Support functions
        /// <summary>
        /// Returns the first element at a slash-separated path, creating missing steps one level at
        /// a time by recursing on the parent path. Example: with only the root present,
        /// MasterInfo/StartInfo/CurrentPageNumber recurses to MasterInfo/StartInfo and then to
        /// MasterInfo, which exists. StartInfo is added, then CurrentPageNumber, and the new
        /// element is returned. Paths ending in * return null and create nothing.
        /// </summary>
        public XElement AddXElement(string node)
        {
            if (!node.EndsWith("*"))
            {
                if (MasterInfo.XPathSelectElements(node).Count() == 0)
                {
                    XElement addedNode = AddXElement(node.Remove(node.LastIndexOf('/'), node.Length - node.LastIndexOf('/')));
                    if (addedNode != null)
                    {
                        // The text after the last slash becomes the new element's name as is, so
                        // only plain name steps can be created.
                        MasterInfo.XPathSelectElement(node.Remove(node.LastIndexOf('/'), node.Length - node.LastIndexOf('/'))).Add(new XElement(node.Remove(0, node.LastIndexOf('/') + 1)));
                        addedNode = MasterInfo.XPathSelectElement(node);
                    }
                    return addedNode;
                }
                return MasterInfo.XPathSelectElement(node);
            }
            return null;
        }
        /// <summary>
        /// Removes the first element at the path, ignoring one trailing slash; a path that matches
        /// nothing changes nothing.
        /// </summary>
        private void ClearXElement(string node)
        {
            if (node.EndsWith("/"))
            {
                node = node.Remove(node.Length - 1, 1);
            }
            if (MasterInfo.XPathSelectElement(node) != null)
            {
                MasterInfo.XPathSelectElement(node).Remove();
            }
        }
		#endregion

		#region Data users
        /// <summary>
        /// Only an existing DataUsersExported element is updated; the method never creates it.
        /// </summary>
        public void SetExportFlagOfDataUsers(bool exported)
        {
            XElement elem = GetMasterInfoNode("Parameters/DataUsersExported");
            if (elem != null)
            {
                elem.Value = exported ? "1" : "0";
            }
        }

        /// <summary>
        /// Keeps the session's server and credentials but points the catalog at master, where the
        /// login queries and statements in this region run.
        /// </summary>
        private string GetMasterDBConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Core.StartupMasterApp.Instance.Session.ConnectionString);
            builder.InitialCatalog = "master";
            return builder.ConnectionString;
        }
        
        //in order for user in .NET App to have an access to SQL Azure it would be created as SQL login User
        public void OperationsWithSQLLogins()
        {
            // On Azure only, login names are read from master and user names from the session
            // database. Each EmployeeList child with an SQLAccount attribute then gets its login
            // created if absent, or its password altered. A database user is created when none has
            // that name. Names are compared with List.Contains, which is ordinal and
            // case-sensitive.
            if (IsAzureSQLServer())
            {
                string connectionString = GetMasterDBConnectionString();
                List<string> sqlLogins = new List<string>();
                AdfConnection connection = new AdfConnection(connectionString);
                using (AdfCommand command = new AdfCommand(@"SELECT [name] FROM sys.sql_logins", connection))
                {
                    connection.Open();
                    command.CommandType = CommandType.Text;
                    // CloseConnection makes closing the reader also close the connection opened
                    // above.
                    AdfDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dataReader.Read())
                    {
                        sqlLogins.Add(dataReader.GetString(0));
                    }
                    dataReader.Close();
                }

                List<string> dbUsers = new List<string>();
                connection = new AdfConnection(Core.StartupMasterApp.Instance.Session.ConnectionString);
                using (AdfCommand command = new AdfCommand(@"SELECT [name] FROM sys.database_principals", connection))
                {
                    connection.Open();
                    command.CommandType = CommandType.Text;
                    AdfDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dataReader.Read())
                    {
                        dbUsers.Add(dataReader.GetString(0));
                    }
                    dataReader.Close();
                }

                XElement employeesElem = Core.StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("EmployeeList");
                if (employeesElem != null)
                {
                    foreach (XElement employee in employeesElem.Nodes())
                    {
                        if (employee.Attribute("SQLAccount") != null)
                        {
                            string sqlAccount = employee.Attribute("SQLAccount").Value;
                            // A login not yet in master is created; an existing one gets the
                            // employee's password set again.
                            ModifySQLLogin(sqlAccount, employee.Attribute("SQLPassword").Value, !sqlLogins.Contains(sqlAccount));
                            //if user not exists in DB
                            if (!dbUsers.Contains(sqlAccount))
                            {
                                CreateDBUserBySqlLogin(sqlAccount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds CREATE or ALTER LOGIN as text. The name is placed in brackets with ] doubled, so
        /// a]b becomes [a]]b]. The password is placed in single quotes with ' doubled, so O'Brien
        /// becomes 'O''Brien'. Null inputs become empty strings.
        /// </summary>
        private void ModifySQLLogin(string sqlLogin, string password, bool createSqlLogin)
        {
            string connectionString = GetMasterDBConnectionString();
            AdfConnection connection = new AdfConnection(connectionString);
            connection.Open();
            string query = string.Format("{0} LOGIN [{1}] WITH PASSWORD='{2}'", (createSqlLogin ? "CREATE" : "ALTER"),
                (sqlLogin ?? string.Empty).Replace("]", "]]"), (password ?? string.Empty).Replace("'", "''"));
            using (AdfCommand command = new AdfCommand(query, connection))
            {
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
            }
            connection.Close();
        }

        /// <summary>
        /// Creates a user in the session database with the same name as the login, quoting the name
        /// as in ModifySQLLogin.
        /// </summary>
        private void CreateDBUserBySqlLogin(string sqlLogin)
        {
            string connectionString = Core.StartupMasterApp.Instance.Session.ConnectionString;
            AdfConnection connection = new AdfConnection(connectionString);
            connection.Open();
            string query = string.Format("CREATE USER [{0}] FOR LOGIN [{0}]", (sqlLogin ?? string.Empty).Replace("]", "]]"));
            using (AdfCommand command = new AdfCommand(query, connection))
            {
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
            }
            connection.Close();
        }

        /// <summary>
        /// Queries SERVERPROPERTY('EngineEdition') once and caches whether it equals 5. When no row
        /// is returned the cache stays unset, the next call queries again, and false is returned.
        /// </summary>
        public bool IsAzureSQLServer()
        {
            if (!isAzureSQLServer.HasValue)
            {
                AdfConnection connection = new AdfConnection(Core.StartupMasterApp.Instance.Session.ConnectionString);
                connection.Open();
                using (AdfCommand command = new AdfCommand(@"SELECT SERVERPROPERTY('EngineEdition')", connection))
                {
                    command.CommandType = CommandType.Text;
                    AdfDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    if (dataReader.Read())
                    {
                        isAzureSQLServer = dataReader.GetInt32(0) == 5;
                    }
                    dataReader.Close();
                }
            }
            return isAzureSQLServer.HasValue && isAzureSQLServer.Value;
        }

		/// <summary>
		/// Returns true without contacting the server when MasterInfo has no EmployeeList/Employee
		/// element. Otherwise non-Azure servers call the scalar function in the session database,
		/// and Azure runs query_HasRightsForAzure against master. The first column of the first row
		/// is the answer, and true is kept when no row comes back.
		/// </summary>
		public bool HasRightCreateUserOnServer()
		{
            bool result = true;
            //not for system administrator
            XElement adminElem = GetMasterInfoNode("EmployeeList/Employee");
            if (adminElem != null)
            {
                AdfConnection connection;
                string command;
                if (!IsAzureSQLServer())
                {
                    connection = new AdfConnection(Core.StartupMasterApp.Instance.Session.ConnectionString);
                    command = "SELECT dbo.fnPjm7HasRightCreateUserOnServer()";
                }
                else
                {
                    connection = new AdfConnection(GetMasterDBConnectionString());
                    command = query_HasRightsForAzure;
                }
                connection.Open();
                using (AdfCommand sqlCommand = new AdfCommand(command, connection))
                {
                    sqlCommand.CommandType = CommandType.Text;

                    AdfDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);

                    if (dataReader.Read())
                    {
                        result = dataReader.GetBoolean(0);
                    }
                    dataReader.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the serialized in-memory MasterInfo to the data layer and returns its result.
        /// Only values already saved into MasterInfo, such as by SavePage, are included.
        /// </summary>
        public bool CreateContentDB()
        {
            return Core.StartupMasterApp.Instance.DataLayer.CreateSystemObjects(MasterInfo.ToString());
        }

        #endregion
    }
}
