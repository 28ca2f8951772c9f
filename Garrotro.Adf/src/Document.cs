/*
 * Describes one registered document type. The constructor takes identity, caption, table name and
 * image bytes from a registry row, and LoadDocumentSchema later reads the type's XML description
 * to fill in window, data source, viewer, actions, command-state manager, data provider, print
 * forms and default-value mappings. States and transitions are read from the database only on
 * first access to States or Transitions. Actions merges the XML action names with commands taken
 * from transitions. The default-value methods set DefaultValue on columns of the first table of a
 * DataSet, and data items are created by reflection from the data-source type name.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.Adf.Workflow;
using Garrotro.Adf.Dialogs;

namespace Garrotro.Adf
{
	/// <summary>
	/// Key of the defaultValues dictionary. As a struct without its own Equals, lookups match field
	/// by field, so a freshly built key with the same Guid and the same PresentationName string
	/// finds the stored entry.
	/// </summary>
	internal struct DefaultValueKey
	{
		public Guid guid;
		public string PresentationName;

		public DefaultValueKey(Guid guid, string presentationName)
		{
			this.guid = guid;
			this.PresentationName = presentationName;
		}
	}

	/// <summary>
	/// Описание типа документа, используемого в системе.
	/// </summary>
	public class Document
	{
		private Guid documentGuid;
		/// <summary>Расположение xml-описания документа в xml-базе.</summary>
		private Uri documentUri;
		private DocumentPreview documentPreview;	
		private string helperTypeName;
		private IDocumentHelper _helper;
		/// <summary>
		/// Command names taken from the XML actions list. Actions later appends command names found
		/// in transitions to this same list.
		/// </summary>
		private ArrayList actions = new ArrayList();
		/// <summary>Класс текущего окна, должен быть либо <c>IEditDocument</c>, либо <c>IViewDocument</c>.</summary>
		private string windowClass;
		/// <summary>Класс, реализующий интерфейс <c>BaseDocument</c>.</summary>
		private string dataSourceTypeName;
		private System.Type dataSourceType;
		private string viewerTypeName;
		private string caption;
		private string tableName;
		private DataProvider dataProvider;
		private Image largeImage;
		private Image smallImage;
		private ReportCollection reports;
		private Icon icon;
		/// <summary>
		/// Holds one StringDictionary per default-values node, keyed by DefaultValueKey. Each
		/// dictionary maps a column name to a source column or a $(...) expression. Stays null when
		/// the description has no default-values nodes.
		/// </summary>
		private ListDictionary defaultValues;
		private CommandStateManager stateManager;
		/// <summary>
		/// Cached result of Actions, built on first access.
		/// </summary>
		private Command[] actionCommands;
		private string extendedPropertiesSchema = string.Empty;
		private short @class;
		private string className;
		private string categoryMember;
		private string smallImageUrl;
		private string largeImageUrl;
		/// <summary>
		/// Set only after schema parsing finishes, or at once when there is no description URI. The
		/// collection's indexers use it to load each document once.
		/// </summary>
		private bool loaded = false;
		/// <summary>Корневой узел XML-описания.</summary>
		private XmlNode root;
		private StateCollection states;
		private TransitionCollection transitions;
		/// <summary>Инициализирует внутреннее состояние.</summary>
		internal Document(Guid guid, short @class, string className, string caption, string tableName, byte[] smallImageData, byte[]largeImageData, Uri documentUri)
		{
			this.documentGuid = guid;
			this.@class = @class;
			this.className = className;
			this.caption = caption;
			this.tableName = tableName;
			// Images are decoded eagerly. A null byte array gives a null image.
			this.smallImage = GetImage (smallImageData);
			this.largeImage = GetImage (largeImageData);
			this.documentUri = documentUri;
		}
		
		private Image GetImage (byte[] buffer)
		{
			if (buffer != null)
			{
				// The stream is left open because Image.FromStream needs it readable for the
				// image's lifetime.
				MemoryStream stream = new MemoryStream (buffer);
				return Image.FromStream (stream);
			}
			return null;
		}
		
		internal void LoadDocumentSchema()
		{
			// With no description URI, the document is marked loaded with every schema field at
			// its default. That means no actions, no data provider, no reports, and null type
			// names.
			if (documentUri != null)
			{
				XmlDocument xml = Resolver.GetXmlDocument(documentUri);
				// Only the root element named document is passed on for parsing.
				XmlNode documentNode = xml.SelectSingleNode("document");

				LoadDocumentSchema(documentNode);
			}
			else
			{
				this.loaded = true;
			}
		}

		public string ExtendedPropertiesSchema
		{
			get
			{
				return this.extendedPropertiesSchema;
			}
		}
		
		private void LoadDocumentSchema(XmlNode node)
		{
			this.root = node;
			XmlAttribute attribute;
			
			// The description's own base URI is the base against which the extended-properties
			// schema path is resolved.
			Uri baseUri = new Uri (node.BaseURI);

			this.windowClass = Utils.XmlAttributeValue (node, "window");
			this.dataSourceTypeName = Utils.XmlAttributeValue (node, "datasource");
			this.viewerTypeName = Utils.XmlAttributeValue (node, "viewer");
			this.categoryMember = Utils.XmlAttributeValue (node, "category-member", string.Empty);
			// The small-image and image attributes are read without null checks, so both must be
			// present. They are kept relative and resolved later by SmallImageUrl and
			// LargeImageUrl.
			this.smallImageUrl = node.Attributes["small-image"].Value;
			this.largeImageUrl = node.Attributes["image"].Value;
			
			attribute = node.Attributes["transformation"];
			if (attribute != null)
			{
				// Without a transformation attribute, DocumentPreview stays null.
				this.documentPreview = new DocumentPreview (this, attribute.Value);
			}
			
			attribute = node.Attributes["helper"];
			if (attribute != null)
				this.helperTypeName = attribute.Value;
			
			XmlNode extendedPropertiesNode =
				node.SelectSingleNode("extended-properties");

			if (extendedPropertiesNode != null)
			{
				// The schema file is resolved relative to the description and read whole as text.
				// Without the node, extendedPropertiesSchema stays an empty string.
				Uri schemaUri = Resolver.ResolveUri(baseUri,
					extendedPropertiesNode.Attributes["schema"].Value);

				System.IO.StreamReader reader = new StreamReader(Resolver.GetStream(schemaUri));

				// The finally block closes the reader, and with it the stream, even if reading
				// fails.
				try
				{
					this.extendedPropertiesSchema = reader.ReadToEnd();
				}
				finally
				{
					reader.Close();
				}

			}
			
			XmlNodeList actionNodes = node.SelectNodes("actions/action");
			foreach (XmlNode actionNode in actionNodes)
			{
				string commandName = actionNode.Attributes["command"].Value;
				
				// A name for which CreateInstance returns null is still kept. Only commands that
				// exist and are hidden are dropped here. Actions filters the names again against
				// ApplicationCommandCollection.
				Command command = Command.CreateInstance(commandName);
				
				// накапливаем только видимые команды
				if (command == null || command.Visible)
					this.actions.Add(commandName);
			}
			
			actionNodes = node.SelectNodes("state-manager/command");
			// The state manager is created even when there are no command nodes, with an empty
			// node list.
			this.stateManager = new CommandStateManager(this, actionNodes);
			
			XmlNode dataProviderNode = node.SelectSingleNode("data-provider");
			if (dataProviderNode != null)
			{
				this.dataProvider = new DataProvider(dataProviderNode, this);
			}
			
			actionNodes = node.SelectNodes("print-document");
			if (actionNodes.Count > 0)
			{
				this.reports = new ReportCollection(this, actionNodes);
			}
			
			// Each default-values node becomes one dictionary entry. StringDictionary.Add and
			// ListDictionary.Add both throw on a duplicate key, so a repeated datamember or a
			// repeated context/presentation pair fails the load. StringDictionary also stores its
			// keys in lower case.
			actionNodes = node.SelectNodes("default-values");
			if (actionNodes.Count > 0)
			{
				defaultValues = new ListDictionary();
				foreach (XmlNode context in actionNodes)
				{
					XmlNodeList defaultNodes = context.SelectNodes("default-value");

					StringDictionary dic = new StringDictionary();
					foreach (XmlNode defaultNode in defaultNodes)
						dic.Add(defaultNode.Attributes["datamember"].Value, defaultNode.Attributes["source-column"].Value);

					XmlAttribute contextAttribute = context.Attributes["context"];
					XmlAttribute presentationNameAttribute = context.Attributes["presentation-name"];
					// Key choice: with both context and presentation-name, the key is (context,
					// name). With context only, it is (context, empty). Otherwise it is
					// (Guid.Empty, empty), so a presentation-name given without a context is
					// ignored and the entry becomes the document-wide fallback.
					if (contextAttribute != null && presentationNameAttribute != null)
						this.defaultValues.Add(new DefaultValueKey(new Guid(contextAttribute.Value), presentationNameAttribute.Value), dic);
					else if (contextAttribute != null)
						this.defaultValues.Add(new DefaultValueKey(new Guid(contextAttribute.Value), string.Empty), dic);
					else
						this.defaultValues.Add(new DefaultValueKey(Guid.Empty, string.Empty), dic);
				}
			}

			// If anything above throws, loaded stays false and the next indexer access repeats the
			// whole parse.
			loaded = true;
		}

		/// <summary>
		/// Помощник для быстрой работы с документом. Создаётся при первом обращении к
		/// этому свойству.
		/// </summary>
		public IDocumentHelper Helper
		{
			get
			{
				// Without a helper attribute, the result is null on every call and nothing is
				// cached.
				if (string.IsNullOrEmpty(helperTypeName))
				{
					return null;
				}
				
				if (_helper == null)
				{
					// The helper type is resolved and created with its parameterless constructor
					// only once, then reused.
					System.Type helperType = TypeResolutionService.Instance.GetType(this.helperTypeName);
					_helper = (IDocumentHelper)Activator.CreateInstance (helperType);
				}
				return _helper;
			}
		}

		/// <summary>
		/// Абсолютный url маленькой иконки документа.
		/// </summary>
		public string SmallImageUrl
		{
			get
			{
				return new Uri (this.DocumentUri, this.smallImageUrl).AbsoluteUri;
			}
		}

		/// <summary>
		/// Абсолютный url большой иконки документа.
		/// </summary>
		public string LargeImageUrl
		{
			get
			{
				return new Uri (this.DocumentUri, this.largeImageUrl).AbsoluteUri;
			}
		}

		/// <summary>
		/// Предварительный просмотр документа.
		/// </summary>
		public DocumentPreview DocumentPreview
		{
			get { return documentPreview; }
		}

		/// <summary>
		/// Свойство поля таблицы, по которому происходит группировка
		/// объектов данного типа в клиентской ветке.
		/// </summary>
		public string CategoryMember
		{
			get { return categoryMember; }
		}

		/// <summary>
		/// Метаинформация документа загружена.
		/// </summary>
		internal bool Loaded
		{
			get { return loaded; }
		}

		/// <summary>
		/// Абсолютный URI xml-описания документа.
		/// </summary>
		internal Uri DocumentUri { get { return documentUri; } }

		/// <summary>
		/// Печатные формы документа.
		/// </summary>
		public ReportCollection Reports
		{
			get	{ return reports; }
		}

		/// <summary>
		/// Допустимые переходы.
		/// </summary>
		public TransitionCollection Transitions
		{
			get
			{
				// Either getter loads both collections together, so after the first call to one of
				// them the other is filled too.
				if (transitions == null)
					LoadStatesAndTransitions();

				return transitions;
			}
		}

		/// <summary>
		/// Состояния.
		/// </summary>
		public StateCollection States
		{
			get
			{
				if (states == null)
					LoadStatesAndTransitions();

				return states;
			}
		}

		/// <summary>
		/// Runs adfuiStateTransitionBrowse for this document's Guid. The first result set holds the
		/// states and the second holds the transitions. Both collections are assigned before the
		/// query runs, so if it throws they stay partly filled and the lazy getters do not retry.
		/// </summary>
		private void LoadStatesAndTransitions()
		{
			states = new StateCollection(this);
			transitions = new TransitionCollection(this);

			using (AdfCommand cmd = App.DataManager.GetCommand("adfuiStateTransitionBrowse"))
			{
				cmd.Parameters["@Guid"].Value = Guid;

				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					cn.Open();
					using (AdfDataReader rdr = cmd.ExecuteReader())
					{
						int iClass = rdr.GetOrdinal("Class");
						int iState = rdr.GetOrdinal("State");
						int iName = rdr.GetOrdinal("Name");
						int iUIText = rdr.GetOrdinal("UIText");
						int iImage = rdr.GetOrdinal("Image");

						while (rdr.Read())
						{
							State state = new State(
								rdr.GetInt16(iClass),
								rdr.GetInt32(iState),
								rdr.GetString(iName),
								rdr.IsDBNull(iUIText) ? string.Empty : rdr.GetString(iUIText),
								rdr.IsDBNull(iImage) ? null : (byte[])rdr.GetValue(iImage)
								);

							states.Add(state);
						}

						// States must all be read before transitions, because each transition
						// looks up its from and to states in the states collection.
						rdr.NextResult();

						iClass = rdr.GetOrdinal("Class");
						int iId = rdr.GetOrdinal("ID");
						int iFromState = rdr.GetOrdinal("FromState");
						int iToState = rdr.GetOrdinal("ToState");
						int iCommand = rdr.GetOrdinal("Command");
						int iActionID = rdr.GetOrdinal("ActionID");
						int iRight = rdr.GetOrdinal("Right");
						int iConfirmMessage = rdr.GetOrdinal("ConfirmationMessage");
						int iPreProcessMethod = rdr.GetOrdinal("PreProcessMethod");
						int iPostProcessMethod = rdr.GetOrdinal("PostProcessMethod");
						while (rdr.Read())
						{
							Transition transition = new Transition(
								rdr.GetInt16(iClass),
								rdr.GetInt32(iId),
								states[rdr.IsDBNull(iFromState) ? 0 : rdr.GetInt32(iFromState)],
								states[rdr.IsDBNull(iToState) ? 0 : rdr.GetInt32(iToState)],
								rdr.IsDBNull(iCommand) ? string.Empty : rdr.GetString(iCommand),
								(Operation)rdr.GetInt32(iActionID),
								rdr.GetString(iRight),
								rdr.IsDBNull(iConfirmMessage) ? string.Empty : rdr.GetString(iConfirmMessage),
								rdr.IsDBNull(iPreProcessMethod) ? null : rdr.GetString(iPreProcessMethod),
								rdr.IsDBNull(iPostProcessMethod) ? null : rdr.GetString(iPostProcessMethod)
								);

							transitions.Add(transition);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Доступные в документе действия.
		/// </summary>
		public Command[] Actions
		{
			get
			{
				if (this.actionCommands == null)
				{ // команды получаем в списке переходов
					// Commands of transitions that start from States.Unexistent are skipped, as
					// are empty names and names already listed. Because this.actions itself grows,
					// the merge runs only once, guarded by the cache.
					TransitionCollection trs = Transitions;
					for (int i = 0; i < trs.Count; i++)
					{
						Transition tr = trs[i];
						
						if (tr.FromState != States.Unexistent)
						{
							string comm = tr.Command;
							
							if ((comm.Length > 0) && (this.actions.Contains(comm) != true))
								this.actions.Add(comm);
						}
					}
					
					ArrayList cmds = new ArrayList();
					
					foreach (string cmdCode in this.actions)
					{
						// Names unknown to ApplicationCommandCollection or hidden there are
						// dropped. The visible ones are cloned, sorted and cached as an array.
						Command cmd = ApplicationCommandCollection.Instance[cmdCode];
						
						if (cmd != null && cmd.Visible == true)
							cmds.Add(cmd.Clone());
					}
					
					cmds.Sort();
					
					this.actionCommands = new Command[cmds.Count];
					
					cmds.CopyTo(this.actionCommands);					
				}
				
				return this.actionCommands;
			}
		}
		
		public string GetMessageText (Operation operation)
		{
			// The resources give a format string and a default argument for it. The description
			// may replace only the argument.
			string message = SR.GetString ("DeleteMessage");
			string param = SR.GetString ("DeleteMessageParam");
			
			// With no description URI, the default delete text is returned for any operation. With
			// a URI, every operation other than Delete throws ArgumentException.
			if (documentUri != null)
			{
				XmlNode node = null;
				
				switch (operation)
				{
					case Operation.Delete:
						// Uses root, which is set only by schema loading. The UI text of the
						// delete message node becomes the format argument.
						node = root.SelectSingleNode ("messages/message[@operation='delete']");
						if (node != null)
						{
							param = Common.GetNodeUIValue(node, "text");
						}
						break;
					default:
						throw new ArgumentException();
				}
			}

			return string.Format (message, param);
		}

		/// <summary>
		/// Наименование типа документа.
		/// </summary>
		public string Caption
		{
			get	{ return this.caption; }
		}

		/// <summary>
		/// Код документа.
		/// </summary>
		public string ClassName
		{
			get	{ return this.className; }
		}

		/// <summary>
		/// Код класса документа.
		/// </summary>
		public short Class
		{
			get	{ return this.@class; }
		}

		/// <summary>
		/// Наименование таблицы, соответствующей типу документа.
		/// </summary>
		/// <remarks>Пустая строка, если документ не имеет соответствия в таблице.</remarks>
		public string TableName
		{
			get { return tableName;	}
		}

		/// <summary>
		/// Большая иконка типа документа.
		/// </summary>
		public Image LargeImage
		{
			get { return largeImage; }
		}

		/// <summary>
		/// Маленькая иконка типа документа.
		/// </summary>
		public Image SmallImage
		{
			get { return smallImage; }
		}

		/// <summary>
		/// Иконка типа документа.
		/// </summary>
		public Icon Icon
		{
			get
			{
				// Built from the large image on first access and cached. It stays null while there
				// is no large image.
				if (icon == null && this.LargeImage != null)
					icon = Icon.FromHandle(((Bitmap)LargeImage).GetHicon());

				return icon;
			}
		}

		/// <summary>
		/// Идентификатор типа документа.
		/// </summary>
		public Guid Guid
		{
			get { return this.documentGuid; }
		}

		/// <summary>
		/// Полное имя класса окна для редактирования или просмотра элемента.
		/// </summary>
		/// <remarks>Только ссылочные типы.</remarks>
		public string WindowClass
		{
			get
			{
				// A missing window attribute is reported as an empty string rather than null.
				if (this.windowClass != null)
					return this.windowClass;
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// Имя класса, реализующего интерфейс элемента данных типа документа.
		/// </summary>
		/// <remarks>Только ссылочные типы.</remarks>
		public string DataSourceTypeName
		{
			get { return dataSourceTypeName; }
		}

		/// <summary>
		/// Тип класса, реализующий интерфейс работы с элементом данных документа.
		/// </summary>
		public System.Type DataSourceType
		{
			get
			{
				// An empty type name gives null. Otherwise the type is resolved once and cached.
				if(this.DataSourceTypeName.Length > 0)
				{
					if (dataSourceType == null)
					{
						dataSourceType = Common.ResolveType(this.DataSourceTypeName);
					}
					return dataSourceType;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Полное имя класса прикладного окна просмотра документов.
		/// </summary>
		/// <remarks>Только ссылочные типы.</remarks>
		public string ViewerTypeName
		{
			get { return viewerTypeName; }
		}
		
		/// <summary>
		/// Step 1 of default values. Any column of the first table whose extended property
		/// PresentationDefault is set uses that property's value as a key into
		/// presentationDefaults. A missing key or a null value leaves the column's default
		/// unchanged.
		/// </summary>
		private void InitializePresentationDefaultValues(DataSet ds, IDictionary presentationDefaults)
		{
			if (presentationDefaults != null)
			{
				object presentationDefaultValue;
				object defaultValue;

				foreach (DataColumn column in ds.Tables[0].Columns)
				{
					presentationDefaultValue = column.ExtendedProperties["PresentationDefault"];
					if (presentationDefaultValue != null)
					{
						defaultValue = presentationDefaults[presentationDefaultValue];
						if (defaultValue != null)
						{
							column.DefaultValue = defaultValue;
						}
					}
				}
			}
		}

		/// <summary>
		/// Step 2 picks one mapping from the description. It tries, in order, (selected item Guid,
		/// owner presentation name), (owner item Guid, owner presentation name), (selected item
		/// Guid, empty), (owner item Guid, empty), and finally (Guid.Empty, empty). The first hit
		/// wins.
		/// </summary>
		private void InitializeContextDefaultValues(DataSet ds, IDataItem dataItem, IContext context)
		{
			if (defaultValues != null)
			{
				StringDictionary dic = null;

				if ((dataItem != null) && (context != null) && (context.Owner != null))
					dic = (StringDictionary)defaultValues[new DefaultValueKey(dataItem.Guid, context.Owner.PresentationName)];

				if ((dic == null) && (context != null) && (context.Owner != null) && (context.Owner.DataItem != null))
				{
					dic = (StringDictionary)defaultValues[new DefaultValueKey(context.Owner.DataItem.Guid, context.Owner.PresentationName)];
					// When the owner's mapping is found, source values are then read from the
					// owner's item instead of the selected item.
					if (dic != null)
						dataItem = context.Owner.DataItem;
				}

				if ((dic == null) && (dataItem != null))
				{
					dic = (StringDictionary)defaultValues[new DefaultValueKey(dataItem.Guid, string.Empty)];
				}

				if ((dic == null) && (context != null) && (context.Owner != null) && (context.Owner.DataItem != null))
				{
					// The source item switches to the owner's item before the lookup. So even when
					// only the final Guid.Empty mapping matches, source columns are read from the
					// owner's item.
					dataItem = context.Owner.DataItem;
					dic = (StringDictionary)defaultValues[new DefaultValueKey(dataItem.Guid, string.Empty)];
				}

				if (dic == null)
				{
					dic = (StringDictionary)defaultValues[new DefaultValueKey(Guid.Empty, string.Empty)];
				}

				if (dic != null)
				{
					string columnName, valueDef;
					DataColumn column;

					foreach (DictionaryEntry entry in dic)
					{
						columnName = (string)entry.Key;
						valueDef = (string)entry.Value;
						column = ds.Tables[0].Columns[columnName];

						// A value of the form $(...) is evaluated by the expression service. Any
						// other value names a column of the source item. For example, customerid
						// mapped to ID sets that column's default to dataItem["ID"]. With no
						// source item, such non-expression entries are skipped.
						if ((valueDef.StartsWith("$(")) &&
							 (valueDef.EndsWith(")"))
						)
						{
							column.DefaultValue = App.ExpressionService.Evaluate(valueDef);
						}
						else if (dataItem != null)
						{
							column.DefaultValue = dataItem[valueDef];
						}
					}
				}
			}
		}

		/// <summary>
		/// Step 3 copies each entry directly into the default of the column named by its string
		/// key.
		/// </summary>
		private void InitializeDefaults(DataSet ds, IDictionary defaults)
		{
			if (defaults == null)
				return;
				
			foreach (DictionaryEntry entry in defaults)
			{
				string columnName = (string)entry.Key;
				DataColumn column = ds.Tables[0].Columns[columnName];
				
				column.DefaultValue = entry.Value;
			}
		}

		/*
		 DefaultValues:
			1. presentationDefaults
			2. Context.SelectedItem AND Context.PresentationName
				(если Context.Owner == NULL 
				OR Context.Owner.DataItem <> Context.SelectedItem,
					Context.Owner.PresentationName,
					Context.Owner.DataItem AND Context.Owner.DataItem.PresentationName
				);
			3. Context.SelectedItem
			4. Context.DefaultValues
		 */
		
		internal void InitializeDefaultValues(DataSet ds, IContext context)
		{
			if (context == null)
			{
				this.InitializeContextDefaultValues (ds, null, null);
				return;
			}

			// The steps run in this order, so for the same column the context's own DefaultValues
			// overrides the description mapping, which in turn overrides the presentation
			// defaults.
			this.InitializePresentationDefaultValues(ds, context.PresentationDefaults);
			this.InitializeContextDefaultValues(ds, context.SelectedItem, context);
			this.InitializeDefaults (ds, context.DefaultValues);
		}

		/// <summary>
		/// Создание элемента данных нового документа.
		/// </summary>
		/// <returns>Объект с реализацией IDocument.</returns>
		public IDataItem CreateDataItem (IContext context)
		{
			// Creating a new item uses the two-argument constructor (context, document Guid). The
			// type name is resolved on every call, not taken from the cached DataSourceType.
			object[] args = new object[] { context, this.Guid };
			IDataItem document = (IDataItem)Activator.CreateInstance(Common.ResolveType(DataSourceTypeName), args);

			return document;
		}

		/// <summary>
		/// Выбрать элемент данных (документ).
		/// </summary>
		/// <returns>Объект с реализицей IDocument.</returns>
		public IDataItem OpenDataItem (IContext context)
		{
			// Opening uses a three-argument constructor whose second argument is the context's
			// selected item.
			object[] args = new object[3];
			args[0] = context;
			args[1] = context.SelectedItem;
			args[2] = this.Guid;

			IDataItem document = (IDataItem)Activator.CreateInstance(Common.ResolveType(DataSourceTypeName), args);

			return document;
		}

		/// <summary>
		/// Выбрать элемент данных (документ) по имеющемуся элементу данных.
		/// </summary>
		/// <returns>Объект с реализицей IDocument.</returns>
		public IDataItem OpenDataItem (IDataItem dataItem)
		{
			// The first argument stays null. Activator picks the constructor from the runtime
			// types of the other arguments, and the null matches any reference parameter.
			object[] args = new object[3];
			args[1] = dataItem;
			args[2] = this.Guid;

			IDataItem document = (IDataItem)Activator.CreateInstance(Common.ResolveType(DataSourceTypeName), args);

			return document;
		}

		/// <summary>
		/// Выбирает документы определённого типа по идентификатору.
		/// </summary>
		/// <param name="id">Вектор с значениями идентифицирующих столбцов.</param>
		/// <returns>Элемент данных с указанным идентификатором.</returns>
		public IDataItem GetByID (params object[] id)
		{
			object[] args = new object[3];
			// The key values are passed as one object[] in the second position. This array type,
			// rather than IDataItem, is what distinguishes this call from OpenDataItem(IDataItem).
			args[1] = id;
			args[2] = this.Guid;

			IDataItem document = (IDataItem)Activator.CreateInstance(Common.ResolveType(DataSourceTypeName), args);

			return document;
		}

		public IDataItem GetInfoByID (params object[] id)
		{
			// Builds a DataItemInfo directly with no context, without using the data-source type.
			return new DataItemInfo (null, id, Guid);
		}
		
		/// <summary>
		/// Проверяет, возможно ли печатать документ в текущей конфигурации печати.
		/// </summary>
		/// <param name="dataItem"><see cref="DataItem"/></param>
		/// <returns><c>true</c> если существует хотя-бы одна печатная форма,
		/// доступная для текущего пользователя для печати.</returns>
		public bool CanPrint (IDataItem dataItem)
		{
			// False when the description has no print-document nodes.
			return reports != null && reports.CanPrint (dataItem);
		}
		
		/// <summary>
		/// Печатает документ в обработчик печати .
		/// </summary>
		/// <param name="dataItem"></param>
		public void Print(IDataItem dataItem, bool immediate)
		{
			if (this.reports == null)
			{
				throw new InvalidOperationException(Garrotro.Adf.Properties.Resources.PrintError_ReportDoesNotExist);
			}
			if (!reports.CanPrint (dataItem))
			{
				throw new InvalidOperationException(Garrotro.Adf.Properties.Resources.PrintError_AccessDenied);
			}
			// When no report fits the item, or the user cancels the selection dialog, the adapter
			// is null and nothing is printed, without an error.
			PrintAdapter pa = GetPrintAdapter (dataItem);
			if (pa != null)
			{
				PrintInternal (pa, dataItem, immediate);
			}
		}

		public PrintAdapter GetPrintAdapter (IDataItem dataItem)
		{
			// With no acceptable report the result is null. With exactly one, its adapter is
			// returned without asking. With several, the user chooses in a dialog.
			Report[] acceptableReports = Reports.GetReports (dataItem);

			if (acceptableReports.Length == 0)
			{
				return null;
			}

			if (acceptableReports.Length == 1)
			{
				return acceptableReports[0].PrintAdapter;
			}

			return SelectPrintAdapter (acceptableReports);
		}

		private PrintAdapter SelectPrintAdapter (Report[] r)
		{
			using (SelectReport sr = new SelectReport (r))
			{
				// The dialog is modal and owned by the active form. Any result other than OK gives
				// null, and the dialog is disposed on exit.
				if (sr.ShowDialog (Form.ActiveForm) == DialogResult.OK)
				{
					Report rep = sr.SelectedReport;
					return rep.PrintAdapter;
				}
			}
			return null;
		}

		private void PrintInternal (PrintAdapter pa, IDataItem dataItem, bool immediate)
		{
			WRHostWindow.Print (pa, dataItem, immediate);
		}

		/// <summary>
		/// Поставщик данных.
		/// </summary>
		public DataProvider DataProvider
		{
			get { return this.dataProvider; }
		}

		private CommandStateManager StateManager
		{
			get
			{
				return this.stateManager;
			}
		}
		
		/// <summary>
		/// Обновление состояния команд.
		/// </summary>
		public void UpdateCommandState(CommandManager commandManager, IDataItem dataItem)
		{
			// stateManager is created only by schema loading from a description URI and is null
			// otherwise.
			stateManager.UpdateCommandState(commandManager, dataItem);
		}
		
		/// <summary>
		/// Подтверждение удаления документа.
		/// </summary>
		public DialogResult QueryDelete ()
		{
			string text = GetMessageText (Operation.Delete);
			return App.Question (text, MessageBoxDefaultButton.Button2);
		}
		
		/// <summary>
		/// Задает состояние «прочитано/не прочитано».
		/// </summary>
		/// <param name="id">Идентификатор элемента раздела.</param>
		/// <param name="read">Состояние «прочитано/не прочитано».</param>
		public void SetRead(int id, bool read)
		{
			// Runs adfDocumentSetRead with this document's class number, the item id and the flag,
			// on a new connection opened for this call.
			using (AdfCommand cmd = App.DataManager.GetCommand("adfDocumentSetRead"))
			{
				cmd.Parameters["@DocumentClass"].Value = Class;
				cmd.Parameters["@DocumentID"].Value = id;
				cmd.Parameters["@Read"].Value = read;

				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					cn.Open();
					cmd.ExecuteNonQuery();
				}
			}
		}
		
		internal bool CanEdit(State state)
		{
			// A state of States.Unexistent means the item is being created, which is always
			// allowed.
			if (state == States.Unexistent)		// создание
			{
				return true;       
			}
			
			int count = Transitions.Count;
			for (int i = 0; i < count; i++)
			{
				Transition transition = Transitions[i];
				// An existing item is editable only when some transition leads from its state back
				// to the same state. For example, state 5 with a 5→5 transition is editable.
				if (transition.FromState == state && transition.ToState == state)
				{
					return true;
				}
			}
			
			return false;
		}

		internal bool CanDelete(State state)
		{
			if (state == States.Unexistent)		// создание
			{
				return true;
			}
			
			int count = Transitions.Count;
			for (int i = 0; i < count; i++)
			{
				Transition transition = Transitions[i];
				// Deletion is allowed when some transition leads from the state to a target whose
				// Value is 0. A null ToState in the database maps to state 0.
				if (transition.FromState == state && transition.ToState.Value == 0)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Возвращает строковое представление документа.
		/// </summary>
		/// <returns>Строковое представление.</returns>
		public override string ToString()
		{
			return this.Caption;
		}
		
		/// <summary>
		/// Значения по умолчанию, заданные в описании документа.
		/// </summary>
		public IDictionary DefaultValues
		{
			// Null when the description has no default-values nodes. The values are
			// StringDictionary instances.
			get { return defaultValues; }
		}
	}
}
