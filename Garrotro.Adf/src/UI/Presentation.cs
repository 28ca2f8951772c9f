/*
 * Loads a presentation definition from the XML document at a link's URI, parses it into fields,
 * and caches each instance in PresentationCollection so CreateInstance returns the existing one
 * for the same absolute URI. After parsing, the object creates its presentation control by
 * reflection and runs data commands through its data provider, binding layout filter values first.
 * It also merges toolbar buttons into a frame window in two layers: buttons registered per control
 * type by the static InitializeToolbarData, then the presentation's own. Unmerging removes each
 * layer by its group guid. Without a prior InitializeToolbarData call, only the presentation's own
 * toolbar is merged.
 */
using System;
using System.Xml;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;

using Janus.Windows.GridEX;

using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.ToolBar;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// The constructor is private, so instances come from CreateInstance, which reuses a cached
    /// presentation before parsing a new one.
    /// </summary>
    public class Presentation
    {
        /// <summary>
        /// Marks a value as not set: width, height and padding keep it when their attribute is
        /// missing, and a toolbar button keeps it when it has no position, which means append.
        /// </summary>
        private const int minusOne = -1;
        private string description;
        private string typeName;
        private DataProvider dataProvider;
        private ArrayList actionItems;
        private Guid[] documents;
        private BindingManager bindingManager;
        private CommandID defaultCreateID;
        private Garrotro.Adf.UI.Layout.PresentationLayout layout;
        private bool filterVisible;
        private Uri _imageUri;
        private Link link;
        private FieldValidatorManager validator;
        private Hashtable parameters;
        private Guid guid;
        private ReadingPaneInfo readingPaneInfo;
        private ToolbarData toolbarData;
        private Type _controlType;
        private string name;

        /// <summary>
        /// These stay at -1 unless ParsePresentation finds the matching attribute; callers must
        /// treat negative values as unspecified.
        /// </summary>
        private int width = minusOne;
        private int height = minusOne;
        private int padding = minusOne;
        /// <summary>
        /// Static table shared by every presentation that maps a control Type to its ToolbarData.
        /// It stays null until InitializeToolbarData runs, and each call replaces it with a fresh
        /// table.
        /// </summary>
        private static Hashtable typedToolbarData;

        /// <summary>
        /// Parsing finishes before Add, so the collection only ever holds fully parsed instances;
        /// if loading or parsing throws, nothing is registered.
        /// </summary>
        private Presentation(Link link)
        {
            this.link = link;

            XmlDocument xmlDoc = Garrotro.Adf.Resolver.GetXmlDocument(link.Uri);
            ParsePresentation(xmlDoc);

            PresentationCollection.Instance.Add(this);
        }

        /// <summary>
        /// Two links with the same absolute URI share one instance, so the XML is parsed only once
        /// per URI.
        /// </summary>
        public static Presentation CreateInstance(Link link)
        {
            Presentation presentation = PresentationCollection.Instance[link.Uri.AbsoluteUri];
            if (presentation != null)
            {
                return presentation;
            }
            return new Presentation(link);
        }

        /// <summary>
        /// A null root leaves the current table untouched. Every &lt;toolbar&gt; child needs a
        /// resolvable type. A repeated type makes Hashtable.Add throw, and the table, already
        /// replaced, then keeps only the entries added before the failure.
        /// </summary>
        public static void InitializeToolbarData(XmlNode root)
        {
            if (root == null) return;
            typedToolbarData = new Hashtable();
            XmlNodeList nodes = root.SelectNodes("toolbar");
            foreach (XmlNode node in nodes)
            {
                XmlAttribute attrType = node.Attributes["type"];
                if (attrType == null)
                {
                    throw new ArgumentException("'type' attribute of <toolbar> node must be defined",
                        "root");
                }
                Type type = Common.ResolveType(attrType.Value);
                if (type == null)
                {
                    throw new ApplicationException(
                        string.Format("can not resolve type '{0}'", attrType.Value));
                }
                ToolbarData data = new ToolbarData(node);
                typedToolbarData.Add(type, data);
            }
        }

        /// <summary>
        /// Expects a &lt;presentation&gt; root element. Extensions are read before parameters, and
        /// the default-create command is resolved before the actions list. Each optional child node
        /// leaves its field null when absent, except documents, which is always an array.
        /// </summary>
        private void ParsePresentation(XmlDocument xmlDoc)
        {
            Uri baseUri = new Uri(xmlDoc.BaseURI);
            XmlNode nodePresentation = xmlDoc.SelectSingleNode("presentation");

            // Example: width="800" gives 800; with no attribute the default string "-1" gives -1.
            // A non-numeric value makes int.Parse throw FormatException.
            width = int.Parse(Utils.XmlAttributeValue(nodePresentation, "width", minusOne.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            height = int.Parse(Utils.XmlAttributeValue(nodePresentation, "height", minusOne.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

            //paddings
            padding = int.Parse(Utils.XmlAttributeValue(nodePresentation, "padding", minusOne.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

            name = Utils.XmlAttributeValue(nodePresentation, "presentation-name");
            XmlNode nodeDescription = Common.FindUINode(nodePresentation, "description");
            if (nodeDescription != null)
            {
                description = nodeDescription.InnerText;
            }

            XmlNode nodeImage = nodePresentation.SelectSingleNode("image");
            if (nodeImage != null)
            {
                // The image URI is resolved against the node's base URI and kept unloaded; an
                // <image> node without a uri attribute throws a NullReferenceException here.
                _imageUri = Resolver.ResolveUri(new Uri(nodePresentation.BaseURI), nodeImage.Attributes["uri"].Value);
            }

            // Only type names are recorded here; the extension objects are created on first use of
            // Extensions.
            InitializeExtensions(nodePresentation.SelectNodes("extension"));


            XmlNode nodeParameters = nodePresentation.SelectSingleNode("parameters");
            if (nodeParameters != null)
            {
                XmlNodeList parameterNodes = nodeParameters.SelectNodes("parameter");
                if (parameterNodes.Count > 0)
                {
                    // The table exists only when there is at least one parameter, so Parameters
                    // can fall back to the shared empty dictionary. A repeated parameter name
                    // makes Hashtable.Add throw.
                    parameters = new Hashtable();
                    foreach (XmlNode parameterNode in parameterNodes)
                    {
                        string name = parameterNode.Attributes["name"].Value;
                        string value = parameterNode.Attributes["value"].Value;
                        // A parameter named "uri" is stored as an absolute URI string. Example:
                        // value "list.xml" with base ".../ui/main.xml" becomes ".../ui/list.xml".
                        // Every other parameter is stored verbatim.
                        if (name == "uri")
                        {
                            value = Resolver.ResolveUri(new Uri(nodePresentation.BaseURI), value).AbsoluteUri;
                        }
                        parameters.Add(name, value);
                    }
                }
            }

            XmlNode nodeValidators = nodePresentation.SelectSingleNode("validators");
            if (nodeValidators != null)
            {
                validator = new FieldValidatorManager(nodeValidators);
            }

            // Without a class attribute, the control type defaults to the Grid type in this
            // assembly; it is resolved later by ControlType.
            typeName = Utils.XmlAttributeValue(nodePresentation, "class", "Garrotro.Adf.UI.Grid, Garrotro.Adf");
            // bool.Parse accepts only "true" or "false" in any case; any other value throws
            // FormatException.
            filterVisible = bool.Parse(Utils.XmlAttributeValue(nodePresentation, "show-filter", "false"));
            InitializeDefaultCreateCommand(nodePresentation);

            XmlNodeList listDocs = nodePresentation.SelectNodes("documents/document");
            // Always allocated, possibly with length zero, so ContainsDocument never sees null.
            // Each guid attribute must be a valid Guid string.
            this.documents = new Guid[listDocs.Count];
            int counter = 0;
            foreach (XmlNode nodeDoc in listDocs)
            {
                this.documents[counter++] = new Guid(nodeDoc.Attributes["guid"].Value);
            }

            XmlNode nodeDataProvider = nodePresentation.SelectSingleNode("data-provider");
            if (nodeDataProvider != null)
            {
                this.dataProvider = new DataProvider(nodeDataProvider);
            }

            XmlNodeList actionNodes = nodePresentation.SelectNodes("actions/action");
            foreach (XmlNode actionNode in actionNodes)
            {
                // A command name that Command.CreateInstance cannot resolve yields null and the
                // action is skipped silently.
                Command action = Command.CreateInstance(actionNode.Attributes["command"].Value);
                if (action != null)
                {
                    // If the attribute is absent, the command keeps its own default. If the value
                    // is unparsable, the flag is set to false.
                    if (actionNode.Attributes["allow-multiple-conditions"] != null)
                    {
                        bool allowMultipleConditions;
                        if (!bool.TryParse(actionNode.Attributes["allow-multiple-conditions"].Value,
                                           out allowMultipleConditions))
                        {
                            allowMultipleConditions = false;
                        }
                        action.AllowMultipleConditions = allowMultipleConditions;
                    }

                    // Created only for the first resolved action, so Actions returns null when no
                    // action resolved.
                    if (actionItems == null)
                    {
                        actionItems = new ArrayList();
                    }
                    actionItems.Add(action);
                }
            }

            XmlNode nodeBindings = nodePresentation.SelectSingleNode("bindings");
            if (nodeBindings != null)
            {
                // BindingManager receives the whole presentation node, not the <bindings> node
                // found above.
                bindingManager = new BindingManager(nodePresentation);
            }

            XmlNode nodeLayout = nodePresentation.SelectSingleNode("layout");
            if (nodeLayout != null)
            {
                layout = Garrotro.Adf.UI.Layout.PresentationLayout.CreateInstance(nodeLayout);
            }

            XmlNode nodeReadingPane = nodePresentation.SelectSingleNode("reading-pane");
            if (nodeReadingPane != null)
            {
                readingPaneInfo = new ReadingPaneInfo(this, nodeReadingPane);
            }
            XmlNode nodeToolbar = nodePresentation.SelectSingleNode("toolbar");
            if (nodeToolbar != null)
            {
                this.toolbarData = new ToolbarData(nodeToolbar);
            }

            // The manager is created even when there is no <infopanel> node, in which case null is
            // passed to it.
            _infoManager = new InfoPanel.InfoPanelManager(nodePresentation.SelectSingleNode("infopanel"));
        }

        /// <summary>
        /// The default-create attribute wins when it resolves to a command ID. Otherwise the first
        /// default-create/command whose name resolves is used. Example: the attribute names an
        /// unknown command, and the commands are "X" (unknown) then "Y", so Y is chosen and the
        /// loop stops.
        /// </summary>
        private void InitializeDefaultCreateCommand(XmlNode root)
        {
            XmlAttribute attrDefaultCreate = root.Attributes["default-create"];
            if (attrDefaultCreate != null)
            {
                defaultCreateID = Command.GetCommandID(attrDefaultCreate.Value);
            }
            if (defaultCreateID == null)
            {
                XmlNodeList nodes = root.SelectNodes("default-create/command");
                foreach (XmlNode node in nodes)
                {
                    defaultCreateID = Command.GetCommandID(node.Attributes["name"].Value);
                    if (defaultCreateID != null) break;
                }
            }
        }

        /// <summary>
        /// Each get asks Resolver for the bitmap again; nothing is cached here. The result is null
        /// when the XML had no &lt;image&gt;.
        /// </summary>
        public Image Image
        {
            get
            {
                if (_imageUri != null)
                {
                    return Resolver.GetBitmap(_imageUri);
                }
                return null;
            }
        }

        public int Padding
        {
            get { return padding; }
        }

        public ReadingPaneInfo ReadingPaneInfo
        {
            get { return this.readingPaneInfo; }
        }

        /// <summary>
        /// Never returns null: without parameters it returns the shared read-only empty dictionary,
        /// whose Add throws and whose indexer ignores writes.
        /// </summary>
        public IDictionary Parameters
        {
            get
            {
                if (parameters == null) return emptyParameters;
                return parameters;
            }
        }

        public Link Link
        {
            get { return this.link; }
        }

        public FieldValidatorManager Validator
        {
            get { return this.validator; }
        }

        public int Height
        {
            get { return this.height; }
        }

        public int Width
        {
            get { return this.width; }
        }

        public string Name
        {
            get { return this.name; }
        }


        #region InfoPanel

        private InfoPanel.InfoPanelManager _infoManager;
        internal InfoPanel.InfoPanelManager InfoManager
        {
            get
            {
                return this._infoManager;
            }
        }
        #endregion

        #region presentation extension

        private List<PresentationExtensionEntry> _extensionItems;
        private ReadOnlyCollection<IPresentationExtension> _extensions;


        /// <summary>
        /// Leaves _extensionItems null when the list is empty, which HasExtensions and Extensions
        /// both treat as having no extensions.
        /// </summary>
        internal void InitializeExtensions(XmlNodeList list)
        {
            if (list.Count > 0)
            {
                _extensionItems = new List<PresentationExtensionEntry>();
                foreach (XmlNode node in list)
                {
                    _extensionItems.Add(new PresentationExtensionEntry(node));
                }
            }
        }

        public bool HasExtensions
        {
            get
            {
                return _extensionItems != null && _extensionItems.Count > 0;
            }
        }

        /// <summary>
        /// The first access with entries creates every extension instance and caches them in a
        /// read-only collection. When there are none, a new empty array is returned each time and
        /// nothing is cached.
        /// </summary>
        internal IList<IPresentationExtension> Extensions
        {
            get
            {
                if (_extensions == null)
                {
                    if (_extensionItems == null || _extensionItems.Count == 0)
                    {
                        return new IPresentationExtension[] {};
                    }

                    IPresentationExtension[] result = new IPresentationExtension[_extensionItems.Count];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = _extensionItems[i].Instance;
                    }
                    _extensions = new ReadOnlyCollection<IPresentationExtension>(result);
                }
                return _extensions;
            }
        }

        /// <summary>
        /// Pairs an extension type name with its instance. The instance is created once, on first
        /// access, and reused afterwards.
        /// </summary>
        private class PresentationExtensionEntry
        {
            private string _typeName;
            private IPresentationExtension _instance;

            public PresentationExtensionEntry(XmlNode node)
            {
                if (node == null)
                {
                    throw new ArgumentNullException("node");
                }
                if (node.NodeType != XmlNodeType.Element || node.LocalName != "extension")
                {
                    throw new ArgumentException("invalid node");
                }

                // A missing type attribute throws a NullReferenceException here.
                this._typeName = node.Attributes["type"].Value;
            }

            public IPresentationExtension Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        Type type = TypeResolutionService.Instance.GetType(_typeName, true);
                        // Activator.CreateInstance needs a public parameterless constructor, and
                        // the cast throws InvalidCastException if the type does not implement
                        // IPresentationExtension.
                        _instance = (IPresentationExtension)Activator.CreateInstance(type);
                    }
                    return _instance;
                }
            }
        }

        #endregion


        internal bool ContainsDocument(Guid value)
        {
            // Linear search over the document guids parsed from documents/document; an empty array
            // returns false.
            return Array.IndexOf<Guid>(documents, value) >= 0;
        }

        /// <summary>
        /// The stored setting is keyed by this presentation's Guid. Its value is ORed with the XML
        /// show-filter value, so the XML can force the filter on. Example: show-filter="true" and a
        /// stored false still return true. The key depends on Guid, which is Guid.Empty until
        /// GuidInternal is set.
        /// </summary>
        public bool FilterVisible
        {
            get
            {
                object obj = Adf.App.Settings[this.Guid.ToString() + "_FilterVisible"];

                if (obj == null)
                    return this.filterVisible;
                else
                    return (bool)obj || this.filterVisible;
            }
            set
            {
                Adf.App.Settings[this.Guid.ToString() + "_FilterVisible"] = value;
            }
        }

        public CommandID DefaultCreateCommandID
        {
            get
            {
                return defaultCreateID;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
        }

        public Guid Guid
        {
            get
            {
                return this.guid;
            }
        }

        /// <summary>
        /// The only way to assign the guid. Until it is assigned, Guid and the FilterVisible
        /// settings key use Guid.Empty.
        /// </summary>
        internal Guid GuidInternal
        {
            get
            {
                return guid;
            }
            set
            {
                this.guid = value;
            }
        }

        public DataProvider DataProvider
        {
            get
            {
                return this.dataProvider;
            }
        }

        public Garrotro.Adf.UI.Layout.PresentationLayout Layout
        {
            get
            {
                return layout;
            }
        }

        public string TypeName
        {
            get
            {
                return this.typeName;
            }
        }

        /// <summary>
        /// Returns a new array on each call, so changes to it do not affect this presentation.
        /// Returns null, not an empty array, when no action resolved.
        /// </summary>
        public Command[] Actions
        {
            get
            {
                if (actionItems != null)
                {
                    Command[] result = new Command[actionItems.Count];
                    actionItems.CopyTo(result);
                    return result;
                }
                return null;
            }
        }

        public BindingManager BindingManager
        {
            get
            {
                return bindingManager;
            }
        }

        /// <summary>
        /// Resolved from TypeName on first use and cached. An unresolvable name throws
        /// ApplicationException on every access, because nothing is cached then.
        /// </summary>
        public Type ControlType
        {
            get
            {
                if (_controlType == null)
                {
                    _controlType = Common.ResolveType(TypeName);
                    if (_controlType == null)
                    {
                        throw new ApplicationException(
                            string.Format("cannot resolve presentation control type '{0}'", TypeName));
                    }
                }
                return _controlType;
            }
        }
        /// <summary>
        /// Constructors are tried in this order: one taking a Presentation, then one taking an
        /// IDictionary (passed Parameters, never null), then a parameterless one. The new control
        /// is scaled before it is returned, and each call creates a new control.
        /// </summary>
        internal Control CreatePresentationControl()
        {
            Control control = null;
            ConstructorInfo constructorInfo = ControlType.GetConstructor(new Type[] { typeof(Presentation) });
            if (constructorInfo != null)
            {
                control = (Control)constructorInfo.Invoke(new object[] { this });
            }
            else
            {
                constructorInfo = ControlType.GetConstructor(new Type[] { typeof(IDictionary) });
                if (constructorInfo != null)
                {
                    control = (Control)constructorInfo.Invoke(new object[] { Parameters });
                }
                else
                {
                    control = (Control)Activator.CreateInstance(ControlType);
                }
            }
            SystemParameters.Scale(control);
            return control;
        }

        /// <summary>
        /// Command parameters are initialized from the data item before filter values are bound, so
        /// bound filter values are applied on top of them. Both Layout and DataProvider are
        /// dereferenced unconditionally, so the XML must have had &lt;layout&gt; and
        /// &lt;data-provider&gt; nodes.
        /// </summary>
        public DataSet BrowseData(IDataItem dataItem, AdfCommand command)
        {
            command.InitializeParameters(dataItem);
            if (this.Layout.Filter != null)
            {
                this.Layout.FilterValues.BindToCommand(command, dataItem);
            }

            return this.DataProvider.ExecuteDataset(command);
        }

        /// <summary>
        /// Same parameter and filter steps as BrowseData, but the results are filled into the
        /// caller's DataSet instead of a new one.
        /// </summary>
        public void FillDataSet(DataSet dataSet, IDataItem dataItem, AdfCommand command)
        {
            command.InitializeParameters(dataItem);
            if (this.Layout.Filter != null)
            {
                this.Layout.FilterValues.BindToCommand(command, dataItem);
            }

            this.DataProvider.Fill(dataSet, command);
        }

        /// <summary>
        /// Walks from the given type up its base types and stops before Control; the first
        /// registered match wins. Example: for MyGrid : Grid : Control with data registered only
        /// for Grid, the second step finds it. Data registered for Control itself is never reached.
        /// </summary>
        private ToolbarData GetTypedToolbarData(Type type)
        {
            if (typedToolbarData == null) return null;
            ToolbarData data = null;
            while (type != typeof(Control))
            {
                data = (ToolbarData)typedToolbarData[type];
                if (data != null) return data;
                type = type.BaseType;
            }
            return null;
        }

        /// <summary>
        /// Does nothing if the window has no toolbar. Type-level buttons are merged first, so
        /// positioned inserts from this presentation's own toolbar index into a list that already
        /// holds them. The reminder button is kept only when the info panel uses a reminder panel.
        /// </summary>
        public void MergeToolbar(FrameWindowBase window)
        {
            if (window.ToolBar != null)
            {
                ToolbarData data = GetTypedToolbarData(this.ControlType);
                if (data != null)
                {
                    if (_infoManager != null)
                    {
                        data.MergeToolbar(window, _infoManager.UseReminderPanel);
                    }
                    else
                    {
                        data.MergeToolbar(window, false);
                    }
                }
                if (this.toolbarData != null)
                {
                    if (_infoManager != null)
                    {
                        this.toolbarData.MergeToolbar(window, _infoManager.UseReminderPanel);
                    }
                    else
                    {
                        this.toolbarData.MergeToolbar(window, false);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the layers in reverse order of MergeToolbar: the presentation's own buttons
        /// first, then the type-level ones.
        /// </summary>
        public void UnmergeToolbar(FrameWindowBase window)
        {
            if (window.ToolBar != null)
            {
                if (this.toolbarData != null)
                {
                    this.toolbarData.UnmergeToolbar(window);
                }
                ToolbarData data = GetTypedToolbarData(this.ControlType);
                if (data != null)
                {
                    data.UnmergeToolbar(window);
                }
            }
        }

        #region ToolbarData
        /// <summary>
        /// Parsed button descriptions for one &lt;toolbar&gt; node. Its guid tags both the attached
        /// commands and the created buttons, so UnmergeToolbar removes exactly what MergeToolbar
        /// added. A type-level instance is shared by every presentation of that control type, so
        /// they all use one guid.
        /// </summary>
        private class ToolbarData
        {
            private struct ToolbarButtonData
            {
                public int position;
                public string commandName;
                public bool showText;
                public bool beginGroup;
                public bool visible;
                /// <summary>
                /// Holds the &lt;button&gt; XML only when it has menu-item children; an empty
                /// string means a plain button, and non-empty means a split button.
                /// </summary>
                public string buttonOuterXml;
                public Garrotro.Adf.UI.ToolBar.SplitButtonStyle style;
                public string window;
                public bool empty;
            }

            private ToolbarButtonData[] buttons;
            /// <summary>
            /// Created once per ToolbarData and reused for every merge, so repeated merges and
            /// unmerges target the same group.
            /// </summary>
            private Guid guid = Guid.NewGuid();

            public ToolbarData(XmlNode root)
            {
                XmlNodeList nodes = root.SelectNodes("button");
                int count = nodes.Count;

                this.buttons = new ToolbarButtonData[count];
                for (int i = 0; i < count; i++)
                {
                    XmlNode node = nodes[i];
                    InitializeButtonData(i, node);
                    
                }
            }

            /// <summary>
            /// The command attribute is required. The defaults are position -1 (append), visible
            /// true, style Normal and window empty (any window); show-text, begin-group and empty
            /// stay false. bool.Parse, int.Parse and Enum.Parse, which ignores case here, throw on
            /// malformed values.
            /// </summary>
            private void InitializeButtonData(int index, XmlNode root)
            {
                XmlAttribute attr = root.Attributes["command"];
                if (attr == null)
                {
                    throw new ArgumentException("'command' attribute must be defined");
                }
                if (root.SelectNodes("menu-item").Count > 0)
                {
                    buttons[index].buttonOuterXml = root.OuterXml;
                }
                else
                {
                    buttons[index].buttonOuterXml = string.Empty;
                }
                buttons[index].commandName = attr.Value;

                attr = root.Attributes["position"];
                if (attr != null)
                {
                    buttons[index].position = int.Parse(attr.Value, CultureInfo.InvariantCulture);
                }
                else
                {
                    buttons[index].position = minusOne;
                }

                attr = root.Attributes["show-text"];
                if (attr != null)
                {
                    buttons[index].showText = bool.Parse(attr.Value);
                }

                attr = root.Attributes["begin-group"];
                if (attr != null)
                {
                    buttons[index].beginGroup = bool.Parse(attr.Value);
                }

                attr = root.Attributes["visible"];
                if (attr != null)
                {
                    buttons[index].visible = bool.Parse(attr.Value);
                }
                else
                {
                    buttons[index].visible = true;
                }

                attr = root.Attributes["style"];
                if (attr != null)
                {
                    buttons[index].style = (SplitButtonStyle)Enum.Parse(typeof(SplitButtonStyle), attr.Value, true);
                }
                else
                {
                    buttons[index].style = SplitButtonStyle.Normal;
                }

                attr = root.Attributes["window"];
                if (attr != null)
                {
                    buttons[index].window = attr.Value;
                }
                else
                {
                    buttons[index].window = string.Empty;
                }

                attr = root.Attributes["empty"];
                if (attr != null)
                {
                    buttons[index].empty = bool.Parse(attr.Value);
                }
            }

            /// <summary>
            /// Buttons are handled in XML order. A button is skipped when its window key does not
            /// match the window's class, when its command does not resolve, or when it is the
            /// reminder command and the reminder panel is off. A non-negative position inserts, so
            /// two buttons both at position 0 end with the later one first.
            /// </summary>
            public void MergeToolbar(FrameWindowBase window, bool useReminderPanel)
            {
                Garrotro.Adf.UI.ToolBar.ToolBar toolbar = (Garrotro.Adf.UI.ToolBar.ToolBar)window.ToolBar;
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (buttons[i].window.Length > 0)
                    {
                        if (window.WindowClass == null || window.WindowClass.Key != buttons[i].window)
                        {
                            continue;
                        }
                    }

                    Command command = Command.CreateInstance(buttons[i].commandName);
                    if (command == null)
                    {
                        continue;
                    }

                    if ((command.CommandID == Garrotro.Adf.CommandBars.Commands.ReminderID) && (!useReminderPanel))
                    {
                        continue;
                    }
                    // Attaching under the group guid lets UnmergeToolbar remove these commands
                    // with RemoveGroup; the returned command is the one the button must use.
                    command = window.CommandManager.Commands.Attach(command, guid);
                    Garrotro.Adf.UI.ToolBar.ToolBarButton button;
                    if (buttons[i].buttonOuterXml.Length == 0)
                    {
                        button = new Garrotro.Adf.UI.ToolBar.ToolBarButton(command);
                    }
                    else
                    {
                        ToolBarSplitButton splitButton = new ToolBarSplitButton(command);
                        splitButton.SplitButtonStyle = buttons[i].style;

                        Garrotro.Adf.CommandBars.ContextMenu dropDownMenu = new Garrotro.Adf.CommandBars.ContextMenu();
                        splitButton.DropDownMenu = dropDownMenu;

                        // The stored XML is reparsed on every merge, so each merge builds a new
                        // drop-down menu and new menu items.
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(buttons[i].buttonOuterXml);
                        Garrotro.Adf.CommandBars.MenuInit.InitializeMenuItems(window.CommandManager, dropDownMenu, doc.DocumentElement.SelectNodes("menu-item") );

                        button = splitButton;
                    }
                    button.BeginGroup = buttons[i].beginGroup;
                    button.ShowText = buttons[i].showText;
                    button.Visible = buttons[i].visible;
                    button.Group = guid;
                    button.Empty = buttons[i].empty;

                    int position = buttons[i].position;
                    if (position < 0)
                    {
                        toolbar.Buttons.Add(button);
                    }
                    else
                    {
                        toolbar.Buttons.Insert(position, button);
                    }
                }
            }

            /// <summary>
            /// Removes by group guid, not by reference, so only buttons and commands added by this
            /// ToolbarData's merges are dropped.
            /// </summary>
            public void UnmergeToolbar(FrameWindowBase window)
            {
                Garrotro.Adf.UI.ToolBar.ToolBar toolbar = (Garrotro.Adf.UI.ToolBar.ToolBar)window.ToolBar;
                toolbar.Buttons.Remove(guid);
                window.CommandManager.Commands.RemoveGroup(guid);
            }
        }
        #endregion

        #region EmptyDictionary

        /// <summary>
        /// One static instance is shared by every presentation without parameters; nothing can be
        /// added to it.
        /// </summary>
        private static readonly EmptyDictionary emptyParameters = new EmptyDictionary();

        /// <summary>
        /// Read-only empty dictionary: reads return null or false, writes through the indexer and
        /// Clear do nothing, enumeration yields nothing, and Add and Remove throw
        /// NotSupportedException.
        /// </summary>
        private class EmptyDictionary : IDictionary
        {
            #region IDictionary Members

            public bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// A fresh empty Hashtable supplies a working IDictionaryEnumerator that yields
            /// nothing.
            /// </summary>
            public IDictionaryEnumerator GetEnumerator()
            {
                return new Hashtable().GetEnumerator();
            }

            public object this[object key]
            {
                get
                {
                    return null;
                }
                set
                {
                }
            }

            public void Remove(object key)
            {
                throw new NotSupportedException();
            }

            public bool Contains(object key)
            {
                return false;
            }

            public void Clear()
            {
            }

            public ICollection Values
            {
                get { return new object[0]; }
            }

            public void Add(object key, object value)
            {
                throw new NotSupportedException();
            }

            public ICollection Keys
            {
                get { return new object[0]; }
            }

            #endregion

            #region ICollection Members

            public bool IsFixedSize
            {
                get { return true; }
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            public int Count
            {
                get { return 0; }
            }

            public void CopyTo(Array array, int index)
            {
            }

            /// <summary>
            /// Returns the instance itself, since there is no separate inner collection to lock.
            /// </summary>
            public object SyncRoot
            {
                get { return this; }
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// The non-generic enumerator works and yields nothing, like the IDictionary
            /// enumerator.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                object[] array = new object[0];
                return array.GetEnumerator();
            }

            #endregion
        }

        #endregion
    }
}
