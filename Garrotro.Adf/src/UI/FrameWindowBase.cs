/*
 * Hosts one switchable presentation control inside a form whose menu, toolbar and link manager are
 * built from an XML configuration, and routes commands among a command manager, a command handler
 * chosen for the control, and presentation extensions. Setting ActivePresentation detaches the old
 * control by saving its layout, removing its action menu groups and unmerging the toolbar, then
 * attaches the new one by creating the control, picking a handler, appending actions and chaining
 * the Create command. Idle-time UI refresh is on only while a counter driven by activation,
 * deactivation and presentation switches sits at zero. Closing checks open attachment files, the
 * lock flag and unsaved edits, then serializes the layout and detaches the presentation.
 * CreateInstance resolves the concrete window type, applies default values and shows the window
 * modal or modeless.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.ToolBar;
using MenuItem=Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Provides metods, properties and events base for other frame window classes.
	/// </summary>
	public class FrameWindowBase : SerializedWindow, IFrameWindow
	{
		/// <summary>
		/// Keys into the Component.Events list for the three custom events; the event accessors and
		/// raisers look them up by reference identity.
		/// </summary>
		private static readonly object PresentationChangedEventKey = new object();
		private static readonly object PresentationChangingEventKey = new object();
		private static readonly object PresentationControlCreatedEvent = new object();
		
		#region class members

		private Control toolBar;
		private CommandManager commandManager;
		private string presentationName = String.Empty;
		private Control presentationControl;
		private ICommandHandler commandHandler;
		private LinkManager linkManager;
		private Presentation activePresentation;
		private IDataItem dataItem;
		/// <summary>
		/// ExecuteCommandAsync only enqueues command names here; the field is internal, so code
		/// elsewhere in the assembly can reach it.
		/// </summary>
		internal Queue commandQueue = new Queue();
		private IContext context;
		/// <summary>
		/// Set by Close(bool) just before closing; OnClosing reads it to skip the unsaved-changes
		/// check.
		/// </summary>
		private bool force;
		private bool windowLocked;
		private bool lockRefresh;
		/// <summary>
		/// Counts outstanding EndUpdateUI calls; zero means the idle handler is attached. It starts
		/// at 1, so nothing refreshes until the first BeginUpdateUI, normally from OnActivated (1
		/// -&gt; 0, handler attached); OnDeactivate takes it back to 1 and detaches the handler.
		/// </summary>
		private int endUpdateUICount = 1;
		/// <summary>
		/// Tiny off-screen panel at (-10,-10) that takes focus while a presentation control is
		/// being detached and disposed.
		/// </summary>
		private Panel panelTempFocus;
		private INavigableControl navigableControl;
		private bool readOnly;
		private WindowClass windowClass;
		/// <summary>
		/// Created lazily by AddOpenFile; holds attachment files opened from this window so they
		/// can be checked and deleted on close.
		/// </summary>
		private OpenAttachmentCollection _openFiles;
		private Control extensionControl;
		private MainMenuStrip _mainMenuStrip;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Group id under which the editor control's own actions are added to the Actions menu,
		/// kept apart from document and presentation groups.
		/// </summary>
		private Guid editorGuid = Guid.NewGuid();
		private bool _disposing;
		/// <summary>
		/// The document whose actions are currently in the Actions menu; OnUpdateUI swaps groups
		/// when the primary selection's document changes.
		/// </summary>
		private Document currentDocument;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public FrameWindowBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void Initialize(System.Xml.XmlDocument config)
		{
			// The command manager has to exist before the menu and toolbar are built, because both
			// bind their items to it.
			commandManager = new CommandManager(this, App.ValidateRuntimeInfo());
			commandManager.Commands.Attach(ApplicationCommandCollection.Instance[Commands.ApplyFilterID].Clone());

			if (config != null)
			{
				// The root element must be named framewindow; every setting below is an attribute
				// or child of it.
				XmlNode root = config.SelectSingleNode("framewindow");
				XmlAttribute attr = root.Attributes["icon"];
						
				if (attr != null)
				{
					// The icon path is resolved against the root's base URI. The stream is tried
					// first as an icon, then as a bitmap, and if both fail the form keeps its
					// current icon.
					Stream strm = Resolver.GetStream(Resolver.ResolveUri(new Uri(root.BaseURI), attr.Value));
					if (strm != null)
					{
						try
						{
							Icon icon = new Icon(strm);
							this.Icon = icon;
						}
						catch
						{
							try
							{
								using (Bitmap b = new Bitmap(strm))
								{
									if (b != null)
									{
										this.Icon = Icon.FromHandle(b.GetHicon());
									}
								}
							}
							catch
							{
							}
						}
					}
				}

				// Starts from the current minimum (360x360 from the designer), so each attribute
				// overrides only its own dimension: min-width="500" alone gives 500x360. int.Parse
				// throws on non-numeric text.
				Size size = this.MinimumSize;
				attr = root.Attributes["min-width"];
				if (attr != null)
				{
					size.Width = int.Parse(attr.Value);
				}

				attr = root.Attributes["min-height"];
				if (attr != null)
				{
					size.Height = int.Parse(attr.Value);
				}
				this.MinimumSize = size;

				attr = root.Attributes["title"];
				if (attr != null)
				{
					// The configured title is prefixed with the product name, so title="Orders"
					// yields "<ProductName> - Orders".
					Text = App.ProductName + " - " + attr.Value;					
				}
				// Both go through the property setters, which dispose any previous menu strip or
				// toolbar and parent the new one to this form.
				MainMenuStrip = CreateMainMenu(root.SelectSingleNode("main-menu"));
				ToolBar = CreateToolbar(root.SelectSingleNode("toolbar"));

                if (MainMenuStrip != null && ToolBar != null)
				{
                    // Docking is laid out from the highest child index down, so with the menu at
                    // index 1 and the toolbar at index 0 the menu is placed first and the toolbar
                    // comes after it.
                    Controls.SetChildIndex(MainMenuStrip, 1);
					Controls.SetChildIndex(ToolBar, 0);
				}
				else if (ToolBar != null)
				{
					Controls.SetChildIndex(ToolBar, 0);
				}
				else if (MainMenuStrip != null)
				{
                    Controls.SetChildIndex(MainMenuStrip, 0);
				}

				// CreateLinkManager throws an ApplicationException when the node has no links,
				// which aborts construction.
				linkManager = CreateLinkManager(root.SelectSingleNode("link-manager"));

				if (context != null && context.Owner != null)
				{
					// A window being recreated takes its owner's location instead of the default
					// start position.
					if (context.RecreatingWindow)
					{
						StartPosition = FormStartPosition.Manual;
						Location = context.Owner.Location;
					}
				}
			}

			// Runs after the menu exists, because it hides items inside it.
			ValidateChangePasswordCommand();
			// These handlers are removed again in OnClosed.
			commandManager.Executed += new CommandEventHandler(commandManager_Executed);
			commandManager.QueryCommandText += new QueryCommandTextEventHandler(commandManager_QueryCommandText);
		}

		#region constructors

		internal FrameWindowBase(WindowClass wc, IContext context, IDataItem dataItem)
		{
			// The window class's base URI points to its XML configuration.
			XmlDocument config = Resolver.GetXmlDocument(wc.BaseURI);

			// The fields are set before Initialize because Initialize reads context when it
			// positions a recreated window.
			this.windowClass = wc;
			this.context = context;
			this.dataItem = dataItem;

			InitializeComponent();
			Initialize(config);
			// InitializeCode depends on the link manager that Initialize has just created.
			InitializeCode(config);

            if (linkManager != null)
			{
				// Link navigation turns into presentation switches through OnNavigate.
				linkManager.Navigate += new NavigateEventHandler(OnNavigate);
			}
		}

		private FrameWindowBase(XmlDocument config, IContext context, IDataItem dataItem)
		{
			// Unlike the other config constructors, this one sets no window class, compiles no
			// code and does not wire link navigation.
			this.context = context;
			this.dataItem = dataItem;

			InitializeComponent();
			this.Initialize(config);
		}

		/// <summary>
		/// Используется для создания FrameWindow с последующей передачей dataItem, 
		/// при создании документа. Последующее создание Страницы документа (документ томже в этом случае не создается)
		/// </summary>
        internal FrameWindowBase(IDataItem dataItem, Control Shud)
        {
            // Skips InitializeComponent and Initialize, so no command manager, menu, toolbar or
            // focus panel is created; only the data item and the given control are stored.
            this.dataItem = dataItem;
            this.presentationControl = Shud;
        }

		internal FrameWindowBase(WindowClass wc, XmlDocument config)
		{
			this.windowClass = wc;
			// Builds a window from an explicit configuration with no context or data item;
			// otherwise it follows the same steps as the WindowClass constructor.
			this.context = null;
			this.dataItem = null;

			InitializeComponent();
			this.Initialize(config);
			this.InitializeCode(config);

			if (this.linkManager != null)
			{
				this.linkManager.Navigate += new NavigateEventHandler(OnNavigate);
			}
		}

		#endregion

		private void InitializeCode(XmlDocument config)
		{
			// The compiled code is stored on the shared WindowClass, so it is built once per class
			// and reused by later windows of that class. The first child of <code> must be a CDATA
			// section, otherwise the cast throws.
			XmlNode codeNode = config.DocumentElement.SelectSingleNode("code");
			if (codeNode != null && windowClass != null && windowClass.Code == null)
			{
				XmlCDataSection c = (XmlCDataSection) codeNode.FirstChild;
				windowClass.Code = WindowClassCode.Create(linkManager, c.Data);
			}
		}

		private void ValidateChangePasswordCommand()
		{
			// The change-password item is hidden when the application object is not created or the
			// context uses integrated security.
			if (App.IsCreated == false || App.Context.IntegratedSecurity)
			{
                if (this.MainMenuStrip != null)
				{
                    MainMenuStrip.TSMenuItem mi = this.MainMenuStrip.FindMenuItem(Commands.ChangePasswordID);
					if (mi != null)
					{
						ToolStrip menuItem = mi.Owner;
						mi.Visible = false;
						mi.Command.Enabled = false;
						// After the item is hidden, the first remaining visible item of its owner
						// strip is located; if it is a separator it is hidden too. For
						// [ChangePassword, Separator, Exit] that leaves just Exit.
						int menuItemCount = menuItem.Items.Count;
						int index = 0;
						for (; index < menuItemCount && !menuItem.Items[index].Visible; index++);
						if (index < menuItemCount && menuItem.Items[index] is ToolStripSeparator)
						{
							menuItem.Items[index].Visible = false;
						}

						// If nothing visible is left in the owner strip, the strip itself is
						// hidden.
						HideIfEmpty(menuItem);
					}
				}
			}
		}

		private void HideIfEmpty(ToolStrip menuItem)
		{
			// Returns on the first visible item, so the strip is hidden only when every item is
			// invisible.
			foreach (ToolStripItem mi in menuItem.Items)
			{
				if (mi.Visible)
				{
					return;
				}
			}
			menuItem.Visible = false;
		}

		/// <summary>
		/// Build main menu.
		/// </summary>
		/// <param name="node">The main menu configuration node.</param>
		/// <returns>A MainMenuStrip object.</returns>
		protected virtual MainMenuStrip CreateMainMenu(XmlNode node)
		{
			if (node != null)
			{
				MainMenuStrip menu = new MainMenuStrip();
				// With a uri attribute, the menu comes from an external document and the inline
				// menu-item children are merged into it. Without one, the inline items are used as
				// they are. A missing node gives no menu.
				XmlAttribute uri = node.Attributes["uri"];
				XmlNodeList items;
				if (uri != null)
				{
					XmlDocument menuDocument = Resolver.GetXmlDocument(Resolver.ResolveUri(new Uri(node.BaseURI), uri.Value));
					items = menuDocument.DocumentElement.SelectNodes("menu-item");
					XmlNodeList mergeItems = node.SelectNodes("menu-item");
					MergeMenu(menuDocument.DocumentElement, mergeItems);
				}
				else
				{
					items = node.SelectNodes("menu-item");
				}
				menu.Initialize(commandManager, items);
				return menu;
			}
			return null;
		}

		private static void MergeMenu(XmlNode root, XmlNodeList mergeNodes)
		{
			// Recursive merge by the command attribute, which every merge node must have. A
			// matching item recurses into its children. A new item is copied in at its position
			// among the existing menu-item siblings, or appended when there is no position.
			if (mergeNodes == null || mergeNodes.Count == 0)
			{
				return;
			}

			foreach (XmlNode mergeNode in mergeNodes)
			{
				string xpath = String.Format("menu-item[@command='{0}']", mergeNode.Attributes["command"].Value);
				XmlNode existing = root.SelectSingleNode(xpath);
				if (existing != null)
				{
					MergeMenu(existing, mergeNode.SelectNodes("menu-item"));
				}
				else
				{
					XmlAttribute positionAttr = mergeNode.Attributes["position"];
					int position = -1;
					if (positionAttr != null)
					{
						// position="0" inserts before the first existing item. An index past the
						// end makes the XmlNodeList indexer return null, and InsertBefore with a
						// null reference node appends, so position="9" on three items adds at the
						// end.
						position = int.Parse(positionAttr.Value);
					}

					if (position >= 0)
					{
						// The node is copied through a fragment's InnerXml so it belongs to the
						// target document before insertion.
						XmlDocumentFragment fragment = root.OwnerDocument.CreateDocumentFragment();
						fragment.InnerXml = mergeNode.OuterXml;
						root.InsertBefore(fragment, root.SelectNodes("menu-item")[position]);
					}
					else
					{
						XmlDocumentFragment fragment = root.OwnerDocument.CreateDocumentFragment();
						fragment.InnerXml = mergeNode.OuterXml;
						root.AppendChild(fragment);
					}
				}
			}
		}

		/// <summary>
		/// Build toolbar.
		/// </summary>
		/// <param name="node">The toolbar configuration node.</param>
		/// <returns>A toolbar control or null when there are no buttons.</returns>
		protected virtual Control CreateToolbar(XmlNode node)
		{
			if (node != null)
			{
				XmlAttribute uri = node.Attributes["uri"];
				XmlNodeList buttons;
				if (uri != null)
				{
					XmlDocument toolbarDocument = Resolver.GetXmlDocument(Resolver.ResolveUri(new Uri(node.BaseURI), uri.Value));
					buttons = toolbarDocument.DocumentElement.SelectNodes("button");
				}
				else
				{
					buttons = node.SelectNodes("button");
				}

				// Returns null when there are no button elements, so the form then has no toolbar
				// at all.
				if (buttons.Count > 0)
				{
					Garrotro.Adf.UI.ToolBar.ToolBar bar = new Garrotro.Adf.UI.ToolBar.ToolBar();
					bar.Location = new Point(0, 0);
					bar.Name = "toolBar";
					bar.ShowToolTips = true;
					// The height scales with the screen: 26 at ScaleY 1.0, 39 at 1.5. The width is
					// overridden by top docking.
					bar.Size = new Size(696, (int)(26f * SystemParameters.ScaleY));
					bar.TabStop = false;
					bar.Initialize(commandManager, buttons);
					bar.Dock = DockStyle.Top;
					return bar;
				}
			}
			return null;
		}

		/// <summary>
		/// Build link manager.
		/// </summary>
		/// <param name="node">The link manager configuration node.</param>
		/// <returns>A LinkManager object.</returns>
		protected virtual LinkManager CreateLinkManager(XmlNode node)
		{
			if (node != null)
			{
				LinkManager manager = new LinkManager((IFrameWindow) this, node);
				// A configured link manager with no links is treated as an error. The message
				// depends on whether the node's base URI contains "Admin".
				if (manager.Links.Count == 0)
				{
                    if (node.BaseURI.Contains("Admin"))
                    {
                        throw new ApplicationException(Properties.Resources.LinkManagerHasNoLinks);
                    }
                    else
                    {
                        throw new ApplicationException(Properties.Resources.HasNoRoles);
                    }
				}
				return manager;
			}
			return null;
		}

        public static FrameWindowBase CreateInstance(WindowClass wc, IContext context, IDataItem dataItem, CreateCommandsDefaults defaultValues = null)
		{
			// Always non-modal unless the window class reports IsModalDialog.
			return CreateInstance(wc, context, dataItem, false, defaultValues);
		}

        public static FrameWindowBase CreateInstance(WindowClass wc, IContext context, IDataItem dataItem, bool modal, CreateCommandsDefaults defaultValues = null)
		{
            // Default values are copied only when there is a data item, a context with an owner,
            // and the defaults name the owner's current presentation. The data item must implement
            // IValueMap, otherwise the as-cast gives null and the assignment throws.
            if (dataItem != null && defaultValues != null && context != null && context.Owner != null && defaultValues.ContextPresentation == context.Owner.PresentationName)
            {
                foreach (KeyValuePair<string, object> kvp in defaultValues.Defaults)
                {
                    (dataItem as IValueMap)[kvp.Key] = kvp.Value;
                }
            }
			Type type = Common.ResolveType(wc.TypeName);
			// This Activator overload finds only a public constructor taking (WindowClass,
			// IContext, IDataItem), so the concrete type must provide one.
			FrameWindowBase fw = (FrameWindowBase) Activator.CreateInstance(type, new object[] {wc, context, dataItem});
			// Read-only state is settled before InitializeFrameWindow runs, so overrides can
			// consult ReadOnly.
			fw.CheckReadOnlyState(dataItem);
			fw.InvokeInitialize();
			// A modal window is shown, disposed and null is returned. A modeless one is registered
			// with the window manager, shown and returned.
			if (fw.IsModalDialog || modal)
			{
				fw.StartPosition = FormStartPosition.CenterParent;
				fw.ShowDialog(ActiveForm);
				fw.Dispose();
				fw = null;
			}
			else
			{
				App.WindowManager.Windows.Add(fw);
                fw.Show();
			}
			return fw;
		}

		private void CheckReadOnlyState(IDataItem dataItem)
		{
			// A null item leaves readOnly unchanged.
			if (dataItem != null)
			{
				readOnly = !DocumentManager.CanEdit(dataItem);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Application-wide shortcuts are checked first. The shortcut's command is looked up
			// again by id in this window's own collection, so this window's copy runs, and both
			// must be enabled. Then keys bound directly in this window are tried. Returning true
			// consumes the key.
			Command command = App.Shortcuts[keyData];
			if (command != null && command.Enabled)
			{
				command = CommandManager.Commands[command.CommandID];
				if (command != null && command.Enabled)
				{
					command.Execute();
					return true;
				}
			}

			command = CommandManager.Commands[keyData];
			if (command != null && command.Enabled)
			{
				command.Execute();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region public properties

		[Browsable(false)]
		public WindowClass WindowClass
		{
			get { return windowClass; }
		}

		[Browsable(false)]
		public bool ReadOnly
		{
			get { return readOnly; }
		}

		#endregion

		#region window events

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// Layout restore, focusing and hooking into the owner's list happen only when the
				// application object exists. Errors are shown, and base.OnLoad still runs in
				// finally so the Load event fires.
				if (App.IsCreated)
				{
					this.DeserializeWindowLayout();
					this.ActiveControl = presentationControl;
					// Must follow ActiveControl so the owner's list is available for previous and
					// next navigation.
					AttachNavigableControl();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				base.OnLoad(e);
			}
		}

        /// <summary>
        /// Проверять перед методами, иначе будет появляться окно подтверждения изменений при закрытии
        /// </summary>
        public bool IsDisposing
        {
            get { return _disposing; }
        }

		#region dispose
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                // Set first, so code reached during teardown can check IsDisposing.
                _disposing = true;
				// Raises the UI counter and, if it was zero, detaches the idle handler, so no
				// refresh runs against a half-disposed window.
				EndUpdateUI();

				if (commandManager != null)
				{
					commandManager.Dispose();
					commandManager = null;
				}

				if (context != null)
				{
					// The window disposes the context it was given.
					context.Dispose();
					context = null;
				}

				if (activePresentation != null)
				{
					activePresentation = null;
				}

				commandHandler = null;
				dataItem = null;
				// Unsubscribes from the owner list's Disposed event, so that control holds no
				// delegate to this window.
				DetachNavigableControl();

				if (components != null)
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTempFocus = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelTempFocus
			// 
			this.panelTempFocus.Location = new System.Drawing.Point(-10, -10);
			this.panelTempFocus.Name = "panelTempFocus";
			this.panelTempFocus.Size = new System.Drawing.Size(4, 4);
			this.panelTempFocus.TabIndex = 0;
			// 
			// FrameWindowBase
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(540, 342);
			this.Controls.Add(this.panelTempFocus);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.MinimumSize = new System.Drawing.Size(360, 360);
			this.Name = "FrameWindowBase";
			this.Text = "FrameWindowBase";
			this.ResumeLayout(false);

		}
		#endregion

		#region IFrameWindow Members
		public virtual Control Navigator
		{
			// The base class has none. PreAttachPresentation and PostDetachPresentation use an
			// override that implements IPresentationOptionsContainer to host extension controls.
			get { return null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public MainMenuStrip MainMenuStrip
		{
			get
			{
				return _mainMenuStrip;
			}

			set
			{
				// Replacing the strip detaches and disposes the previous one; assigning null just
				// removes it.
				if (_mainMenuStrip != null)
				{
					_mainMenuStrip.Parent = null;
					_mainMenuStrip.Dispose();
				}

				_mainMenuStrip = value;

				if (_mainMenuStrip != null)
				{
					// Setting Parent adds the strip to this form's Controls.
					_mainMenuStrip.Parent = this;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ToolBar
		{
			get
			{
				return toolBar;
			}
			set
			{
				// Same replace-and-dispose rule as MainMenuStrip.
				if (toolBar != null)
				{
					toolBar.Parent = null;
					toolBar.Dispose();
				}

				toolBar = value;

				if (toolBar != null)
				{
					toolBar.Parent = this;
				}
			}
		}

		public bool CanUpdateUI
		{
			get
			{
				// True only while the window is active and not in the middle of a presentation
				// switch.
				return endUpdateUICount == 0;
			}
		}

		protected void BeginUpdateUI()
		{
			// Every BeginUpdateUI must be matched by an earlier EndUpdateUI; calling it again at
			// zero throws.
			if (endUpdateUICount == 0)
			{
				throw new InvalidOperationException("BeginUpdateUI failed");
			}

			endUpdateUICount--;
			if (endUpdateUICount == 0)
			{
				Application.Idle += new EventHandler(Application_UpdateUI);
			}
		}

		protected void EndUpdateUI()
		{
			// The handler is removed only on the step away from zero, so repeated calls just raise
			// the counter. After deactivation and close it stands at 2, and two BeginUpdateUI
			// calls would be needed to reach zero.
			if (endUpdateUICount == 0)
			{
				Application.Idle -= new EventHandler(Application_UpdateUI);
			}
			endUpdateUICount++;
		}
		#endregion

		#region layout persistance
		private void SaveLayout(IPersistLayout persistLayout)
		{
			// Only when the context enables layout persistence. Every exception is swallowed, so a
			// failed save never stops a presentation from detaching.
			if (App.Context.PersistLayout)
			{
				try
				{
					string path = App.UserAppDataPath;
					path = Path.Combine(path, App.CurrentUICulture.IetfLanguageTag);
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}
					// The file name is the presentation Guid in braces, for example
					// <UserAppDataPath>\en-US\{<guid>}.grid-layout.xml. FileMode.Create overwrites
					// the previous file.
					string filePath = path + @"\" + "{" + ActivePresentation.Guid.ToString() + "}.grid-layout.xml";
					FileStream gl = new FileStream(filePath, FileMode.Create);
					try
					{
						persistLayout.Save(gl);
					}
					finally
					{
						gl.Close();
					}
				}
				catch
				{
				}
			}
		}

		private void PreDetachPresentation(Presentation newPresentation)
		{
			if (activePresentation != null)
			{
				try
				{
					// Layout is saved here, while the old control still exists.
					IPersistLayout persistLayout = presentationControl as IPersistLayout;
					if (persistLayout != null)
					{
						SaveLayout(persistLayout);
					}
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}

				try
				{
					// Removes the action groups of the current document, the presentation and the
					// editor from both the Actions menu and the command collection.
					if (currentDocument != null)
					{
						RemoveActions(currentDocument.Guid);
						currentDocument = null;
					}

					RemoveActions(activePresentation.Guid);
					RemoveActions(editorGuid);
				}
				finally
				{
					// In finally, so the toolbar is unmerged even if removing actions throws.
					activePresentation.UnmergeToolbar(this);
				}
			}
		}

		private void PostDetachPresentation(Presentation newPresentation)
		{
			IPresentationOptionsContainer optionsContainer = Navigator as IPresentationOptionsContainer;
			if (optionsContainer != null)
			{
				// The selection control saves its layout with a null stream and is then removed
				// from the options container before the extension control is disposed.
				IPersistLayout persistLayout = optionsContainer.SelectionControl as IPersistLayout;
				if (persistLayout != null)
				{
					persistLayout.Save(null);
				}
				optionsContainer.SelectionControl = null;
				if (extensionControl != null)
				{
					extensionControl.Dispose();
					extensionControl = null;
				}
			}

			if (presentationControl != null)
			{
				Grid grid = presentationControl as Grid;
				if (grid != null)
				{
					// The grid's data binding is cleared before the control is disposed.
					grid.DataSource = null;
				}

				// Removing the control from its parent before disposing takes it out of the form's
				// layout.
				presentationControl.Parent = null;
				presentationControl.Dispose();
				presentationControl = null;
			}
		}

		private void DetachPresentation(Presentation newPresentation)
		{
			// The order matters: layout and actions are saved while the control still exists, the
			// hook moves focus away (the base version uses panelTempFocus), and only then is the
			// control disposed.
			PreDetachPresentation(newPresentation);
			OnDetachPresentation(EventArgs.Empty);
			PostDetachPresentation(newPresentation);
		}

		#endregion
		#region command integration

		protected void RemoveActions(Guid group)
		{
			// Needs the Actions menu item. Without it, the command collection is left untouched as
			// well.
			if(this.MainMenuStrip != null)
			{
				MainMenuStrip.TSMenuItem actions = this.MainMenuStrip.FindMenuItem(Commands.ActionsID);
				if (actions != null)
				{
					actions.RemoveGroup(group);
					CommandManager.Commands.RemoveGroup(group);
				}
			}
		}

		protected void AppendActions(Command[] commands, Guid group)
		{
			if (this.MainMenuStrip != null)
			{
                MainMenuStrip.TSMenuItem actions = this.MainMenuStrip.FindMenuItem(Commands.ActionsID);
				if (actions != null)
				{
					if (commands != null && commands.Length > 0)
					{
						int count = actions.DropDownItems.Count;
						// Array.Sort uses the commands' default comparer, so Command must be
						// comparable.
						Array.Sort(commands);

						// check if separator is needed
						MainMenuStrip.TSSeparator separator;
						bool allItemsAreAvailable = true;
						int indexOfActionSeparator = 0;
						// Walks back from the last item to the last item with empty text, or to
						// index 0 if there is none, then checks that every item from there on is
						// available. For [Create, separator, Print] that is index 1. Only then
						// does a non-empty menu get a leading separator for the new group.
						if (actions.DropDownItems.Count > 1)
						{
							indexOfActionSeparator = actions.DropDownItems.Count - 1;
							while ((actions.DropDownItems[indexOfActionSeparator].Text != "") && (indexOfActionSeparator > 0)) indexOfActionSeparator--;
						}
						for (int i = indexOfActionSeparator; i < actions.DropDownItems.Count; i++)
						{
							if (!actions.DropDownItems[i].Available)
							{
								allItemsAreAvailable = false;
								break;
							}
						}
						if (count > 0 && allItemsAreAvailable)
						{
							separator = new MainMenuStrip.TSSeparator();
							separator.Group =  group;
							actions.DropDownItems.Add(separator);
						}

						// After sorting, a separator goes in when the verb changes or a command
						// asks for BeginGroup, but never twice in a row. Verbs [Edit, Edit, Print]
						// give Edit, Edit, separator, Print.
						bool beginGroup = true;
						bool tmp = true;
						CommandVerb verb = CommandVerb.Edit;
						foreach (Command command in commands)
						{
							// Clones are attached under the group id so RemoveActions can later
							// drop them together with their menu items.
							Command attachedCommand = CommandManager.Commands.Attach(command.Clone(), group);
							if (tmp)
							{
								verb = attachedCommand.Verb;
								tmp = false;
							}
							if (attachedCommand.Verb != verb || attachedCommand.BeginGroup)
							{
								if (!beginGroup)
								{
									separator = new MainMenuStrip.TSSeparator();
									separator.Group = group;
									actions.DropDownItems.Add(separator);
									beginGroup = true;
									verb = attachedCommand.Verb;
								}
							}

							MainMenuStrip.TSMenuItem mi = new MainMenuStrip.TSMenuItem(attachedCommand);
							mi.Group = group;
							actions.DropDownItems.Add(mi);
							beginGroup = false;
						}
					}

					// Shows the Actions menu as soon as any item is available. It never hides the
					// menu here.
					for (int i = 0; i < actions.DropDownItems.Count; i++)
					{
                        if (actions.DropDownItems[i].Available)
						{
							actions.Visible = true;
							return;
						}
					}
				}
			}
		}

		#endregion
		#region attaching presentation

		private void PreAttachPresentation()
		{
			// The handler is chosen by control type in this order: grid, editor, dashboard, then a
			// generic handler. A control that handles commands itself is wrapped together with
			// that default.
			CreatePresentationControl(activePresentation);

			ICommandHandler handler = presentationControl as ICommandHandler;

			ICommandHandler defaultHandler;
			if (presentationControl is IJanusControl)
			{
				defaultHandler = new GridCommandHandler(this);
			}
			else if (presentationControl is IEditor)
			{
				defaultHandler = new EditorCommandHandler(this);
			}
            else if (presentationControl is Dashboard)
            {
                defaultHandler = new DashboardCommandHandler(this);
            }
			else
			{
				defaultHandler = new CommandHandler(this);
			}
			
			if (handler != null)				
			{
				commandHandler = new InternalCommandHandler(this, handler, defaultHandler);
			}
			else
			{
				commandHandler = defaultHandler;
			}
			if (this.MainMenuStrip != null)
			{
				this.MainMenuStrip.FindMenuItem(Commands.ActionsID);
                // The presentation's default create command goes in first, then its own actions,
                // all under the presentation Guid so PreDetachPresentation removes them.
                CommandID commandID = activePresentation.DefaultCreateCommandID;
                if (commandID != null)
                {
                    Command createCommand = ApplicationCommandCollection.Instance[commandID].Clone();
					AppendActions(new Command[] { createCommand }, this.activePresentation.Guid);
                }

				AppendActions(activePresentation.Actions, activePresentation.Guid);
			}

			IPresentationOptionsContainer optionsContainer = Navigator as IPresentationOptionsContainer;
			// An extension control is built for the presentation control only when the navigator
			// can host options and the layout defines an extension. Its layout is loaded with a
			// null stream before it is placed in the container.
			if (optionsContainer != null && activePresentation.Layout != null && activePresentation.Layout.Extension != null)
			{
				extensionControl = activePresentation.Layout.Extension.CreateControl(presentationControl);
				IPersistLayout persistLayout = extensionControl as IPersistLayout;
				
				if (persistLayout != null)
				{
					persistLayout.Load(null);
				}

				optionsContainer.SelectionControl = extensionControl;
			}
		}

		internal ICommandHandler CommandHandler
		{
			get
			{
				return commandHandler;
			}
		}

		[Browsable(false)]
		public Control ExtensionControl
		{
			get
			{
				return extensionControl;
			}
		}

		/// <summary>
		/// Опкрывает или скрывает определенный документ из спсика для кнопки Создать
		/// </summary>
		/// <param name="commandID">Команда открытия документа которую необходимо убрать</param>
		private void SetVisibleCreateMenuItem(CommandID commandID, bool visible)
		{
            // Toggles the command's entry under New in the main menu and in the toolbar's New
            // drop-down. The toolbar must implement IToolBar or the cast throws. Only the toolbar
            // side then revalidates separators.
            if (this.MainMenuStrip != null)
			{
                MainMenuStrip.TSMenuItem createMenu = this.MainMenuStrip.FindMenuItem(Commands.NewID);
				if (createMenu != null)
				{
					createMenu = createMenu.FindMenuItem(commandID);
					if (createMenu != null)
					{
						createMenu.Visible = visible;
					}
				}
			}

			if (toolBar != null)
			{
				IToolBar tb = (IToolBar) toolBar;
				IToolBarButton createButton = tb.FindButton(Commands.NewID);
				if (createButton != null && createButton.DropDownMenu != null)
				{
					MenuItem createToolbarMenuItem = MenuItem.FindMenuItem(
						createButton.DropDownMenu.MenuItems, 
						commandID);

					if (createToolbarMenuItem != null)
					{
						createToolbarMenuItem.Visible = visible;

						ValidateSeparators(createToolbarMenuItem.Parent.MenuItems);
					}
				}
			}
		}

		private void ValidateSeparators(Menu.MenuItemCollection items)
		{
			// Separators are items with text "-". First every separator is made visible, then a
			// leading separator is hidden, then runs of separators collapse to the last one and a
			// trailing one is hidden. [A, -, -, B hidden, -] ends with only A visible.
			int count = items.Count;
			int index;

			// все разделители видимые
			for (index = 0; index < count; index++)
			{
				System.Windows.Forms.MenuItem mi = items[index];
				if (mi.Text == "-")
				{
					mi.Visible = true;
				}
			}

			// пропускаем все невидимые
			for (index = 0; index < count; index++)
			{
				System.Windows.Forms.MenuItem mi = items[index];
				if (mi.Visible)
				{
				    if (mi.Text != "-")
				    {
				        break;
				    }

					// видимый разделить на первом месте
					mi.Visible = false;
					break;
				}
			}

			System.Windows.Forms.MenuItem lastVisibleSeparator = null;
			// убиваем дубли разделителей
			for (; index < count; index++)
			{
				System.Windows.Forms.MenuItem mi = items[index];

				if (mi.Visible)
				{
					if (mi.Text == "-")
					{
						if (lastVisibleSeparator != null)
						{
							lastVisibleSeparator.Visible = false;
						}
						lastVisibleSeparator = mi;
					}
					else
					{
						lastVisibleSeparator = null;
					}
				}
			}

			if (lastVisibleSeparator != null)
			{
				lastVisibleSeparator.Visible = false;
			}
		}

		private void PostAttachPresentation()
		{
			// The generic Create command is turned into a proxy for the presentation's default
			// create command. The previously chained item is restored to the New lists, then
			// Create is disabled and hidden until a new chain is found.
			Command c = commandManager.Commands[Commands.CreateID];
			if (c != null)
			{
				if (c.ChainCommand != null)
				{
					SetVisibleCreateMenuItem(c.ChainCommand.CommandID, true);
					c.ChainCommand = null;
				}
				c.Enabled = false;
				SetVisibleCreateMenuItem(c.CommandID, false);

                if (activePresentation.DefaultCreateCommandID != null)
				{
                    // When the default command exists in this window, its own New entry is hidden,
                    // and Create takes its enabled state, text and alternate text, chains to it
                    // and is shown. Create then reads as, for example, the new-order command's
                    // text.
                    Command chainCommand = commandManager.Commands[this.activePresentation.DefaultCreateCommandID];
                    if (chainCommand != null)
					{
						SetVisibleCreateMenuItem(chainCommand.CommandID, false);
						c.Enabled = chainCommand.Enabled;
						c.Text = chainCommand.Text;
						c.AlternateText = chainCommand.AlternateText;
						c.ChainCommand = chainCommand;
						SetVisibleCreateMenuItem(c.CommandID, true);
					}
				}
			}

			// The toolbar is merged last, after the command states are set.
			activePresentation.MergeToolbar(this);
		}

		private void AttachPresentation()
		{
			PreAttachPresentation();
			OnAttachPresentation(EventArgs.Empty);
			PostAttachPresentation();
		}
		#endregion

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Presentation ActivePresentation
		{
			get
			{
				return activePresentation;
			}
			set
			{
				// A reference-equal value does nothing. Idle updates are suspended during the
				// switch, errors are shown, and PresentationChanged is raised even when the switch
				// failed.
				if (activePresentation != value)
				{
					EndUpdateUI();
					try
					{
						using(new WaitCursor())
						{
							DetachPresentation(value);
							activePresentation = value;
							AttachPresentation();
							BeginUpdateUI();
						}
					}
					catch(Exception ex)
					{
						App.ShowError(ex);
					}

					OnPresentationChanged(EventArgs.Empty);
				}
			}
		}

		protected virtual void OnPresentationChanged(EventArgs e)
		{
			EventHandler eh = Events[PresentationChangedEventKey] as EventHandler;
			if (eh != null)
			{
				eh(this, e);
			}
		}

		protected virtual void OnPresentationChanging(SelectionChangingEventArgs e)
		{
			EventHandler<SelectionChangingEventArgs> ph = Events[PresentationChangingEventKey] as EventHandler<SelectionChangingEventArgs>;
			if (ph != null)
			{
				ph(this, e);
			}
		}

		/// <summary>
		/// Событие срабатывает сразу же после смены представления
		/// </summary>
		public event EventHandler PresentationChanged
		{
			add
			{
				Events.AddHandler(PresentationChangedEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(PresentationChangedEventKey, value);
			}
		}
		/// <summary>
		/// Проиоисходит до момента, когда это представление видно на экране.
		/// </summary>
		public event EventHandler<SelectionChangingEventArgs> PresentationChanging
		{
			add
			{
				Events.AddHandler(PresentationChangingEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(PresentationChangingEventKey, value);
			}
		}

		[Browsable(false)]
		public LinkManager LinkManager
		{
			get
			{
				return this.linkManager;
			}
		}

		#region overrides and event handlers
		protected virtual void OnDetachPresentation(EventArgs e)
		{
			// Moves focus to the hidden panel so focus is off the control that is about to be
			// disposed.
			panelTempFocus.Focus();
		}

		protected virtual void OnAttachPresentation(EventArgs e) { }

		[Browsable(false)]
		public CommandManager CommandManager
		{
			get
			{
				return this.commandManager;
			}
		}

		protected virtual void OnQueryCommandText(QueryCommandTextEventArgs e)
		{
			// A presentation control that handles commands itself supplies texts directly and
			// bypasses the wrapped handler.
			if (this.PresentationControl is ICommandHandler)
			{
				((ICommandHandler)this.PresentationControl).OnQueryCommandText(e);
			}
			else if (commandHandler != null)
			{
				commandHandler.OnQueryCommandText(e);
			}
		}

		private void commandManager_QueryCommandText(object sender, QueryCommandTextEventArgs e)
		{
			// Exceptions are shown here instead of propagating into the command manager.
			try
			{
				OnQueryCommandText(e);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void commandManager_Executed(object sender, CommandEventArgs e)
		{
			try
			{
				// The window and its handler run first, then extensions in turn until one reports
				// the command handled. The application context is notified whether or not anyone
				// handled it.
				OnCommandExecuted(e);
				if (!e.Handled && ActivePresentation != null && ActivePresentation.HasExtensions)
				{
					foreach (IPresentationExtension extension in ActivePresentation.Extensions)
					{
						e.Handled = extension.ExecuteCommand(e.Command);
						if (e.Handled)
						{
							break;
						}
					}
				}
				App.Context.NotifyCommandExecuted(e);
			}
			catch (DirectoryNotFoundException de)
			{
				// выкидываем сообщение о неправильном пути к папке templates
				
				string messFirstPart = SR.GetString("WrongTemplateFolderExceptionString");
				// Rebuilds a folder path from the exception text. "Could not find a part of the
				// path 'C:\Data\Templates\a.dot'." splits into four pieces on the separator; the
				// last word of the first is 'C:, the middle pieces except the last two add \Data,
				// giving 'C:\Data'.
				string[] spl = de.Message.Split( new char[]{ Path.DirectorySeparatorChar } );
				string[] st = spl[0].Split( ' ' );

				string messSecondPart;
				messSecondPart = st[st.Length-1];
				for (int i = 1; i < spl.Length - 2; i++)
				{
					messSecondPart += Path.DirectorySeparatorChar + spl[i];
				}
				messSecondPart += "'";
				string message = String.Format(messFirstPart, ": " + messSecondPart);
				Exception templateFolderException = new Exception(message, de);

				App.ShowError(templateFolderException);
			}

			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		#region save current record
		internal bool Dirty
		{
			get
			{
				// Only IEditor controls report unsaved changes here.
				IEditor editor = presentationControl as IEditor;
				return (editor != null && editor.Dirty);
			}
		}

		/// <summary>
		/// Выполняет команду сохранения представления, возвращает:
		///		-1: Была нажата кнопка Отмена в диалоговом окне
		///		0: успешно сохранило, представление было изменено
		///		1: Что либо не в порядке, или пользователь отказался сохранять
		///	Не показывает никаких сообщений обычно используется перед вставкой нового документа.
		/// exchange commands
		/// </summary>
		internal ValidationState ValidateDirtyState()
		{
			return ValidateDirtyState(true);
		}

        private string GetOptionText(string prefix)
        {
            if (prefix == null || prefix.Length == 0)
            {
                // Builds the key of the "do not show again" option: the presentation Guid alone,
                // or prefixed, as "DirtyAction:<guid>". Needs an active presentation.
                return activePresentation.Guid.ToString();
            }

            return prefix + ":" + activePresentation.Guid.ToString();
        }

        private string GetOptionText()
        {
            return GetOptionText(null);
        }

		/// <summary>
		/// Performs save action on the active presentation.
		/// </summary>
        public ValidationState ValidateDirtyState(bool interactive)
		{
			try
			{
				// For a dirty editor, Cancel returns Cancel and No returns Success without saving.
				// Yes, or non-interactive mode, runs Save and returns Fail if the editor is still
				// dirty. Clean controls go through Form.Validate. Any exception shows an error and
				// returns Fail.
				IEditor editor = presentationControl as IEditor;

				if (editor != null && editor.Dirty)
				{
					if (interactive)
					{
                        string optionText = GetOptionText();
						DialogResult res = App.Question(SR.GetString("DataChangedNeedSave"), 
                                                        SR.GetString("DonotShowThisMessage"), 
                                                        false,
                                                        optionText, DialogResult.Yes, 
                                                        MessageBoxButtons.YesNoCancel);

						if (res == DialogResult.Cancel)
						{
							return ValidationState.Cancel;
						}

						if (res == DialogResult.Yes)
						{
							commandManager.Commands[Commands.SaveID].Execute();
							return editor.Dirty ? ValidationState.Fail : ValidationState.Success;
						}
						return ValidationState.Success;
					}
					else
					{
						commandManager.Commands[Commands.SaveID].Execute();
						return editor.Dirty ? ValidationState.Fail : ValidationState.Success;
					}
				}
				return Validate() ? ValidationState.Success : ValidationState.Fail;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
				return ValidationState.Fail;
			}
		}

		/// <summary>
		/// Performs a save action, if any control in the active 
		/// presentation reports itself as dirty. Call this method before any 
		/// command specific action (usaully from DoQueryState method of 
		/// command handlers).
		/// </summary>
		public bool CanExecuteAction()
		{
			try
			{
				// A dirty editor activates the window and asks first. Yes returns the save
				// command's result; any other answer returns false. A dirty IEditable is saved
				// without asking. Otherwise the action may proceed.
				if (presentationControl is IEditor)
				{
					IEditor editor = (IEditor)presentationControl;
					if (editor.Dirty)
					{
						Activate();
						string optionText = GetOptionText("DirtyAction");
						DialogResult res = App.Question(SR.GetString("DirtyAction"), 
                                                        SR.GetString("DonotShowThisMessage"), false, optionText);

						if (res == DialogResult.Yes)
						{
							return (commandManager.Commands[Commands.SaveID].Execute());
						}

						return false;
					}
				}
				else if (presentationControl is IEditable)
				{
					IEditable editable = (IEditable)presentationControl;
					if (editable.Dirty)
					{
						return (commandManager.Commands[Commands.SaveID].Execute());
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
				return false;
			}
		}

		#endregion save current record

		/// <summary>
		/// обычное закрытие 
		/// </summary>
		/// <param name="force">
		/// Закрыть без проверки состояния окна. 
		/// </param>
		internal void Close(bool force)
		{
			// Stored before base.Close so OnClosing sees it.
			this.force = force;
			base.Close();
		}

		/// <summary>
		/// Признак блокировки действий пользователя с данным окном 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Locked
		{
			get
			{
				return windowLocked;
			}
			set
			{
				// While set, OnClosing cancels every close attempt.
				windowLocked = value;
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			// Deactivation stops idle UI refresh; activation resumes it.
			EndUpdateUI();
			base.OnDeactivate(e);
		}

		protected override void OnActivated(EventArgs e)
		{
			BeginUpdateUI();
			base.OnActivated(e);
		}

		/// <summary>
		/// При закрытии документа, естественно проверяем, что бы изменения не было, в документе.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!e.Cancel)
			{
				// The steps run in order: changed attachment files first, then the lock flag, then
				// unsaved edits unless forced. Force skips only the dirty check. A Fail result
				// asks whether to close anyway, and the navigator layout is saved only if closing
				// goes ahead.
				bool openFilesValid = ValidateOpenFiles();
				if (!openFilesValid)
				{
					e.Cancel = true;
				}
				else if (App.IsCreated)
				{
					if (windowLocked)
					{
						e.Cancel = true;
					}
					else if (!force)
					{
						ValidationState res = ValidateDirtyState();
						if (res == ValidationState.Cancel)
						{
							e.Cancel = true;
						}
						else if (res == ValidationState.Fail)
						{
							e.Cancel = (App.Question(Properties.Resources.FWB_ContinueClosing) != DialogResult.Yes);
						}
					}
					if (!e.Cancel)
					{
						SaveNavigatorLayout();
					}
				}
			}
			base.OnClosing(e);
		}

		protected virtual void SaveNavigatorLayout()
		{
		}

		protected override string Key
		{
			get
			{
				// With a data item the key is its Guid in "B" format, such as {0a1b...}, so each
				// document has its own key; otherwise the base key is used.
				if (this.DataItem!=null)
				{
					return this.DataItem.Guid.ToString("B");
				}
				return base.Key;
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Stops idle refresh, saves the window layout, unwires command events and detaches the
			// presentation with a null successor, which saves grid layout and disposes the
			// control.
			EndUpdateUI();
			if (App.IsCreated)
			{
				SerializeWindowLayout();
				if (commandManager != null)
				{
					commandManager.Executed -= new CommandEventHandler(commandManager_Executed);
					commandManager.QueryCommandText -= new QueryCommandTextEventHandler(commandManager_QueryCommandText);
				}

				DetachPresentation(null);
			}
			base.OnClosed(e);
		}

		#endregion

		#region other things

		/// <summary>
		/// Блокируем обновление окна до окончания редактирования.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool LockRefresh
		{
			get
			{
				return lockRefresh;
			}
			set
			{
				lockRefresh = value;
				// Clearing the lock runs any refresh that was requested while it was set.
				if (!lockRefresh && needRefresh)
				{
					DoRefresh();
				}
			}
		}

		private bool needRefresh;

		public virtual void DoRefresh()
		{
			// While locked, the request is only recorded.
			if (LockRefresh)
			{
				needRefresh = true;
				return;
			}

			try
			{
				using (WaitCursor wc = new WaitCursor())
				{
					// validate active presentation
					if (this.presentationControl is IEditor)
					{
						IEditor editor = (IEditor)this.presentationControl;
						// A dirty editor asks whether to save and then returns either way, so no
						// requery happens and needRefresh is not cleared. A dirty IEditable is
						// saved silently and the refresh continues.
						if (editor.Dirty)
						{
							Activate();
							DialogResult res = App.Question(SR.GetString("DirtyRefresh"), 
                                                            MessageBoxButtons.YesNo);

							if (res == DialogResult.Yes)
							{
								ExecuteCommand(Commands.SaveID);
							}
							return;
						}
					}
					else if (this.presentationControl is IEditable)
					{
						IEditable editable = (IEditable)this.presentationControl;
						if (editable.Dirty)
						{
							ExecuteCommand(Commands.SaveID);
						}
					}

					IViewer viewer = this.presentationControl as IViewer;
					if (viewer != null)
					{
						IDataItem item = viewer.DataSource;
						if (item != null)
						{
							Guid guid = item.Guid;
							// If the requery changes the item's Guid, the new item is opened in a
							// new window whose context points back here, and this window closes if
							// Close is enabled. Otherwise the viewer is rebound to the same item.
							item.Requery();
							if (guid != item.Guid)
							{
								IDataItem di = App.DocumentManager.Documents[item.Guid].OpenDataItem(item);
								Context context = new Context(null, di, this);
								App.WindowManager.Open(di, context);
								if (CanExecuteCommand(Commands.CloseID))
								{
									ExecuteCommand(Commands.CloseID);
								}
							}
							else
							{
								viewer.DataSource = item;
							}
							CheckReadOnlyState(item);
						}
					}

					IBrowserControl browserControl = presentationControl as IBrowserControl;
					if (browserControl != null)
					{
						browserControl.Requery();
					}

					needRefresh = false;
				}
			}
			catch (AdfNoRecordException ex)
			{
				// A record that no longer exists shows a message and force-closes the window
				// without the dirty check.
				Activate();
				App.ShowError(String.Format(SR.GetString("WindowWillBeClosed"), 
                                                ex.Message),
					new object[0]);
				Close(true);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Occurs when a command has been executed.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCommandExecuted(CommandEventArgs e)
		{
			if (!e.Handled)
			{
				// Previous, next and toolbar toggle are handled here only if nothing handled them
				// earlier. The toolbar toggle needs a toolbar.
				if (e.Command.CommandID == Commands.PreviousItemID)
				{
					MoveToPreviousItem();
					e.Handled = true;
				}
				else if (e.Command.CommandID == Commands.NextItemID)
				{
					MoveToNextItem();
					e.Handled = true;
				}
				else if (e.Command.CommandID == Commands.ToolBarID)
				{
					toolBar.Visible = e.Command.Checked;
					e.Handled = true;
				}
			}


			// An employee calendar window whose caption is the user's name with either caption
			// suffix is restored and focused. The method then returns without passing the command
			// to the handler.
			if (e.Command.Name == "EmployeeCalendar")
			{
				string empName = App.Session.User.Name;
				string russianCaption = empName + " - Календарь"; 
				string englishCaption = empName + " - Calendar";
				Dictionary<string, BrowserChildFrame>.KeyCollection keys = BrowserChildFrameContainer.EmployeeCalendarReferences.Keys;
				foreach (string s in keys)
				{
					if (s == russianCaption || s == englishCaption)
					{
						if (BrowserChildFrameContainer.EmployeeCalendarReferences[s].WindowState == FormWindowState.Minimized)
						{
							BrowserChildFrameContainer.EmployeeCalendarReferences[s].WindowState = FormWindowState.Normal;
						}
						BrowserChildFrameContainer.EmployeeCalendarReferences[s].Focus();
						return;
					}
				}
			}

			// The handler gets every other command, including ones already marked handled.
			if (commandHandler != null)
			{
				commandHandler.OnCommandExecuted(e);
			}
		}

		#region UpdateUI

		private void Application_UpdateUI(object sender, EventArgs e)
		{
			try
			{
				// Runs on each idle pass while the UI counter is zero, but is skipped while the
				// form is hidden or minimized. BeginUpdate/EndUpdate bracket the pass, and
				// EndUpdate sits in finally.
				if (this.Visible && this.WindowState != FormWindowState.Minimized)
				{
					if (CommandManager != null)
					{
						CommandManager.BeginUpdate();
					}

					try
					{
						OnUpdateUI(e);

						if (ActivePresentation != null && ActivePresentation.HasExtensions)
						{
							foreach (IPresentationExtension extension in ActivePresentation.Extensions)
							{
								extension.UpdateUI(CommandManager);
							}
						}
					}
					finally
					{
						if (CommandManager != null)
						{
							CommandManager.EndUpdate();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Only exceptions that Common.IsCriticalException reports are rethrown; others are
				// dropped without a dialog on every idle pass.
				if (Common.IsCriticalException(ex))
				{
					throw;
				}
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			try
			{
				// Refreshes at once when the window becomes visible instead of waiting for
				// activation.
				if (App.IsCreated && this.Visible)
				{
					OnUpdateUI(EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				base.OnVisibleChanged(e);
			}
		}

		public void UpdateUI()
		{
			OnUpdateUI(EventArgs.Empty);
		}

		protected virtual void OnUpdateUI(EventArgs e)
		{
			SetWindowCaption();

			bool pri = false;
			bool next = false;

			// Previous and next are enabled only for a viewer whose owner list's current item is
			// this window's data item, and then only as far as the list can move.
			if (navigableControl != null && this.PresentationControl is IViewer)
			{
				IDataItem current = navigableControl.GetCurrentItem();

				if (current != null && dataItem != null && current.Guid == dataItem.Guid)
				{
					pri = navigableControl.CanMoveToPreviousItem(dataItem.Guid);
					next = navigableControl.CanMoveToNextItem(dataItem.Guid);
				}
			}
			
			CommandManager.EnableCommand(Commands.PreviousItemID, pri);
			CommandManager.EnableCommand(Commands.NextItemID, next);

			if (commandHandler != null)
			{
				commandHandler.OnUpdateUI();
			}

			IDataItem di = this.PrimarySelection;
			Document document = null;
			if (di != null)
			{
				document = App.DocumentManager.Documents[di.Guid];
			}

			// When the selection moves to another document, for example from an order row to an
			// invoice row, the old document and editor actions are removed and the new document's
			// are appended. Editor actions also need the control to implement
			// IPresentationControl.
			if (document != currentDocument)
			{
				if (currentDocument != null)
				{
					RemoveActions(currentDocument.Guid);
					RemoveActions(editorGuid);
				}

				currentDocument = document;

				if (currentDocument != null)
				{
					AppendActions(currentDocument.Actions, currentDocument.Guid);
					if (this.PresentationControl is IEditor)
					{
						AppendActions(((IPresentationControl)this.PresentationControl).Actions, editorGuid);
					}

				}

			}
		}

		#endregion

		private void CreatePresentationControl(Presentation presentation)
		{
			// The event fires before Dock and TabIndex are set. The control is not added to any
			// Controls collection here.
			this.presentationControl = presentation.CreatePresentationControl();
			this.presentationName = presentation.Name;
			OnPresentationControlCreated(EventArgs.Empty);
			presentationControl.Dock = DockStyle.Fill;

			// make other controls "look" before (Tab order and docking)
			presentationControl.TabIndex = 0;
		}
		/// <summary>
		/// Fired when a presentation control has been created.
		/// </summary>
		public event EventHandler PresentationControlCreated
		{
			add
			{
				Events.AddHandler(PresentationControlCreatedEvent, value);
			}
			remove
			{
				Events.RemoveHandler(PresentationControlCreatedEvent, value);
			}
		}

		protected virtual void OnPresentationControlCreated(EventArgs e)
		{
			EventHandler eh = Events[PresentationControlCreatedEvent] as EventHandler;
			if (eh != null)
			{
				eh(this, e);
			}
		}

		[Browsable(false)]
		public Control PresentationControl
		{
			get
			{
				return presentationControl;
			}
		}

		/// <summary>
		/// Return the presentation bown name 
		/// </summary>
		[Browsable(false)]
		public string PresentationName
		{
			get
			{
				return presentationName;
			}
		}

		/// <summary>
		/// Return the current dataItem
		/// </summary>
		[Browsable(false)]
		public IDataItem PrimarySelection
		{
			get
			{
				// Precedence: the presentation control's own selection, then a viewer's data
				// source, then the window's data item.
				IPresentationControl pc = null;
				pc = PresentationControl as IPresentationControl;
				if (pc != null)
				{
					return pc.PrimarySelection;
				}

				IViewer viewer = PresentationControl as IViewer;
				if (viewer != null)
				{
					return viewer.DataSource;
				}
				return dataItem;
			}
		}

		public void SetDataItem(IDataItem dataItem)
		{
			// Read-only state is computed for the incoming item before it replaces the current
			// one, and a viewer is rebound to it.
			CheckReadOnlyState(dataItem);
			this.dataItem = dataItem;
			IViewer viewer = PresentationControl as IViewer;
			if (viewer != null)
			{
				viewer.DataSource = dataItem;
			}
			OnDataItemChanged();
		}

		protected virtual void OnDataItemChanged()
		{
		}

		[Browsable(false)]
		public IDataItem DataItem
		{
			get
			{
				return dataItem;
			}
		}

		[Browsable(false)]
		public IContext Context
		{
			get
			{
				return context;
			}
		}

		[Browsable(false)]
		public virtual bool IsModalDialog
		{
			get
			{
				return false;
			}
		}

		protected virtual void InitializeFrameWindow()
		{
		}

		/// <summary>
		/// Guid of the data item whose document icon is shown; Guid.Empty when there is none, so
		/// the next item sets its icon.
		/// </summary>
		private Guid documentGuid = Guid.Empty;

		private void SetWindowCaption()
		{
			IDataItem di = DataItem;
			if (di != null)
			{
				Document doc = App.DocumentManager.Documents[di.Guid];
				string documentCaption;
				// Captions: a newly inserted item gives "<NewDocument> - <caption>", a named one
				// "<name> - <caption>", otherwise just the document caption, and read-only adds a
				// suffix. The document must be registered for the item's Guid.
				if (di.State == DataRecordState.Inserted)
				{
					documentCaption = Properties.Resources.NewDocument + " - " + doc.Caption;
				}
				else if (di.Name != null && di.Name.Length > 0)
				{
					documentCaption = di.Name + " - " + doc.Caption;
				}
				else
				{
					documentCaption = doc.Caption;
				}
				if (ReadOnly)
				{
					documentCaption += String.Format(" {0}", Properties.Resources.ReadOnly);
				}
				this.Text = documentCaption;
				// The icon is reset only when the item's Guid changes, not on every idle pass.
				if (documentGuid != di.Guid)
				{
					this.Icon = doc.Icon;
				}
				documentGuid = di.Guid;
			}
			else
			{
				documentGuid = Guid.Empty;
			}
		}

		internal void InvokeInitialize()
		{
			// Called by CreateInstance after construction and the read-only check, before the
			// window is shown.
			InitializeFrameWindow();
		}

		public bool CanExecuteCommand(string commandName)
		{
			// Returns true whenever the name maps to a command id, whether or not this window has
			// that command or it is enabled.
			CommandID id = Command.GetCommandID(commandName);
			if (id == null)
			{
				return false;
			}
			return true;
		}

		public bool CanExecuteCommand(CommandID commandID)
		{
			return commandManager.Commands.ContainsKey(commandID) &&
				commandManager.Commands[commandID].Enabled;
		}

		public bool ExecuteCommand(string commandName)
		{
			CommandID id = Command.GetCommandID(commandName);
			return ExecuteCommand(id);
		}

		public bool ExecuteCommand(CommandID commandID)
		{
			return ExecuteCommand(commandManager, commandID);
		}

		public void ExecuteCommandAsync(string commandName)
		{
			// Only queues the name; nothing here executes it.
			commandQueue.Enqueue(commandName);
		}

		internal bool ExecuteCommand(CommandManager cm, CommandID commandID)
		{
			CommandCollection col = cm.Commands;
			// False when the command is missing or disabled; otherwise the command's own result.
			if (col.ContainsKey(commandID))
			{
				Command command = col[commandID];
				if (command.Enabled)
				{
					return command.Execute();
				}
			}
			return false;
		}

		private void OnNavigate(object sender, NavigateEventArgs e)
		{
			try
			{
				using(new WaitCursor())
				{
					// Every link navigation becomes a presentation switch. Errors from creating
					// the presentation are shown here, and the setter shows its own.
					ActivePresentation = Presentation.CreateInstance(e.Link);
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected bool LinkConditionPredicate(object value)
		{
			// Links with an empty condition, or windows without compiled code, always pass.
			// Otherwise the condition runs on the lazily created code instance. The value must be
			// a Link.
			if (this.WindowClass != null && this.WindowClass.Code != null)
			{
				Link link = (Link)value;
				if (link.Condition.Length > 0)
				{
					return this.WindowClass.Code.EvaluateCondition(CodeInstance, link);
				}
			}
			return true;
		}

		internal virtual void InitializeGoToMenu(INavigator bar)
		{
			if (this.MainMenuStrip != null)
			{
				MainMenuStrip.TSMenuItem goTo = this.MainMenuStrip.FindMenuItem(Commands.GoToID);
				if (goTo != null)
				{
					// Copies the navigator's items into Go To as commands. When it has none, Go To
					// is hidden.
					MenuItem[] items = bar.MenuItems;
					if (items.Length > 0)
					{
						foreach (MenuItem item in items)
						{
							goTo.DropDownItems.Add(new MainMenuStrip.TSMenuItem(item.Command));
						}
						return;
					}
					goTo.Visible = false;
				}
			}
		}

		private void OnNavigationLinkChanged(object sender, EventArgs e)
		{
			OnNavigationLinkChanged(e);
		}

		protected virtual void OnNavigationLinkChanged(EventArgs e)
		{
		}

		private void OnNavigableControlDisposed(object sender, EventArgs e)
		{
			try
			{
				// Once the owner's list is disposed, previous and next stop being offered.
				if (navigableControl != null)
				{
					navigableControl = null;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void AttachNavigableControl()
		{
			// The owner window's presentation control, such as the list this document was opened
			// from, becomes the source for previous and next when it supports navigation.
			if (context != null && 
				context.Owner != null && 
				context.Owner.PresentationControl is INavigableControl)
			{
				navigableControl = (INavigableControl)context.Owner.PresentationControl;
				Control c = (Control)navigableControl;
				c.Disposed += new EventHandler(OnNavigableControlDisposed);
			}
		}

		private void DetachNavigableControl()
		{
			if (navigableControl != null)
			{
				Control c = (Control)navigableControl;
				c.Disposed -= new EventHandler(OnNavigableControlDisposed);
				navigableControl = null;
			}
		}

		/// <summary>
		/// Moves until the owner's current item matches DataItem. Each step first calls
		/// CanExecuteAction, which may ask to save. It stops if the user declines. On a match, the
		/// item is opened in a context of the owner, as the list opens it, loaded, and a Grid row is
		/// marked read.
		/// </summary>
		private void MoveToPreviousItem()
		{
			if (navigableControl != null && 
				this.PresentationControl is IViewer &&
				CanExecuteAction())
			{
				navigableControl.MovePrevious();
				IDataItem current = navigableControl.GetCurrentItem();

				while (current.Guid != DataItem.Guid)
				{
					if (!CanExecuteAction())
					{
						break;
					}
					navigableControl.MovePrevious();
					current = navigableControl.GetCurrentItem();
				}
				if (current.Guid == DataItem.Guid)
				{
					// The item is opened in a context built from the owner's command, the current
					// item and the owner window, then loaded through SetDataItem, which rechecks
					// read-only state and rebinds the viewer.
					SetDataItem(App.DocumentManager.Documents[current.Guid].OpenDataItem(new Context(context.Command, current, context.Owner)));
					if (navigableControl is Grid)
					{
						((Grid)navigableControl).SetRead(true);
					}
				}
			}
		}

		private void MoveToNextItem()
		{
			// Same steps as MoveToPreviousItem, moving forward with MoveNext.
			if (navigableControl != null && 
				this.PresentationControl is IViewer &&
				CanExecuteAction())
			{
				navigableControl.MoveNext();
				IDataItem current = navigableControl.GetCurrentItem();
				
				while (current.Guid != DataItem.Guid)
				{
					if (!CanExecuteAction())
					{
						break;
					}
					navigableControl.MoveNext();
					current = navigableControl.GetCurrentItem();
				}
				if (current.Guid == DataItem.Guid)
				{
					SetDataItem(App.DocumentManager.Documents[current.Guid].OpenDataItem(new Context(context.Command, current, context.Owner)));
					if (navigableControl is Grid)
					{
						((Grid)navigableControl).SetRead(true);
					}
				}
			}
		}
		#endregion

		bool IFrameWindow.IsWindowKey(System.Windows.Forms.Keys keyData)
		{
			IEditor editor = this.PresentationControl as IEditor;
			// Only an editor can claim a key as its own.
			return editor != null && editor.IsEditorKey(keyData);
		}

		public void OpenAttachment(Attachment attachment)
		{
			OpenAttachmentEntry openByRef = null;
			if (_openFiles != null)
			{
				// An attachment already opened from this window, matched by id, is reopened from
				// its tracked file if that file still exists.
				foreach (OpenAttachmentEntry entry in _openFiles)
				{
					if (entry.Attachment.AttachmentId == attachment.AttachmentId)
					{
						openByRef = entry;
						break;
					}
				}
			}

			if (openByRef != null && openByRef.Exists)
			{
				openByRef.Open();
				return;
			}

			string path = attachment.Open();
			// An empty path means nothing was opened, so nothing is tracked.
			if (path.Length > 0)
			{
				AddOpenFile(attachment, path);
			}
		}

		private void AddOpenFile(Attachment attachment, string path)
		{
			if (_openFiles == null)
			{
				_openFiles = new OpenAttachmentCollection(
					this);
			}
			_openFiles.Add(new OpenAttachmentEntry(attachment, path));
		}

		/// <summary>
		/// Caches the answer so one question covers all changed attachments during a single close;
		/// ValidateOpenFiles resets it.
		/// </summary>
		DialogResult _answer = DialogResult.None;

		private DialogResult AttachmentChangedQuestion()
		{
			if (_answer == DialogResult.None)
			{
				string question = String.Format(
					Properties.Resources.AttachmentChangedQuestion,
					DataItem.Name);

				_answer = App.Question(question, MessageBoxButtons.YesNoCancel);
			}
			return _answer;
		}

		private bool ValidateOpenFiles()
		{
			if (_openFiles != null)
			{
				// Walks backwards because entries are removed by index. Cancel stops the close and
				// keeps the remaining entries. Yes writes each changed file back, No discards the
				// changes. Each existing file is deleted, deletion errors are only logged, and
				// entries whose file is gone stay in the list.
				_answer = DialogResult.None;

				// spin from last to first, because we're removing them.
				for (int i = _openFiles.Count - 1; i >= 0; i--)
				{
					OpenAttachmentEntry entry = _openFiles[i];
					if (entry.Exists)
					{
						if (entry.IsChanged && entry.IsValid)
						{
							DialogResult result = AttachmentChangedQuestion();
							if (result == DialogResult.Cancel)
							{
								return false;
							}
							else if (result == DialogResult.Yes)
							{
								entry.Update();
							}
						}

						// try to delete the file, 
						try
						{
							entry.Delete();
						}
						catch(Exception ex)
						{
							App.LogError(ex);
						}
						_openFiles.RemoveAt(i);
					}
				}
			}
			return true;
		}

		protected object CodeInstance
		{
			get
			{
				// Created once per window on first use; requires a WindowClass.
				if (WindowClass.Code != null)
				{
					if (codeInstance == null)
					{
						codeInstance = WindowClass.Code.CreateInstance(this);
					}
					return codeInstance;
				}
				return null;
			}
		}

		private object codeInstance;
	

		public static void SetPositionToCenter(Form form)
		{
			string monitorName = App.Settings.DefaultMonitor;
			// Centers on the configured monitor's working area, or the primary one if that monitor
			// is not found. Area 1920x1040 at the origin and a form of 800x600 give (560, 220).
			Monitor monitorInfo = new MonitorInfo().Monitors[monitorName];
			Rectangle workingArea;
			if (monitorInfo != null)
			{
				workingArea = monitorInfo.WorkingArea;
			}
			else
			{
				workingArea = SystemInformation.WorkingArea;
			}
			form.Location = new Point(workingArea.Left + (workingArea.Width - form.Width) / 2,
									  workingArea.Top + (workingArea.Height - form.Height) / 2);
		}

		internal void InvokeDataRequest(AdfCommand command)
		{
			// The presentation's extension (the Issues list's projects) puts its choice into the command first.
			IExtensionControl extension = extensionControl as IExtensionControl;
			if (extension != null)
			{
				extension.NotifyDataRequest();
			}
			// Subclasses override OnDataRequest to act on the command after the extension has
			// filled it.
			OnDataRequest(command);
		}

		protected virtual void OnDataRequest(AdfCommand command)
		{
		}

		Point IFrameWindow.Location
		{
			get
			{
				return this.Location;
			}
		}
	}
}
