/*
 * Builds a wizard from an XML definition: dialog type, title, flags, style, margins, progress
 * style, state-data type, string table, completion entries keyed by status, and the page sequence.
 * Start calls Initialize, creates the dialog by reflection with this wizard as its constructor
 * argument, and shows it modally. Execute runs OnExecute and records Success, or Fail with the
 * exception. The recorded status then picks the completion entry. State data is created from its
 * declared type on first access. Button clicks reach subscribers through the virtual
 * OnBeforeButtonClick and OnAfterButtonClick methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Collections.Specialized;

namespace Garrotro.Adf.UI.Wizard
{
    public class Wizard
    {
        WizardPageDescriptorCollection pages;
        Image watermark;
        Image logo;
        string title;
        Type stateDataType;
        object stateData;
        Type wizardType;
        StringDictionary stringTable;
        WizardDialogBase dialog;
        PageMargin defaultPageMargin = PageMargin.Outer;
        WizardStyle style;
        WizardStatus status;
        Exception exception;
        HybridDictionary completion;
        bool showInTaskbar;
        CancelActionEventHandler beforeClick;
        ActionEventHandler afterClick;
        ProgressStyle progressStyle;

        public Wizard(XmlNode root)
        {
            // The type named here must have a constructor that takes a Wizard, because
            // CreateWizardDialog passes this instance.
            wizardType = Common.ResolveType(root.Attributes["type"].Value);
            XmlAttribute attribute;
            string s = Common.GetNodeUIValue(root, "title");

            if (s != null)
            {
                this.title = s;
            }

            attribute = root.Attributes["show-in-taskbar"];

            if (attribute != null)
            {
                showInTaskbar = bool.Parse(attribute.Value);
            }

            attribute = root.Attributes["style"];

            if (attribute != null)
            {
                // Unlike default-margin and progress-style below, the style name is matched
                // case-sensitively.
                this.style = (WizardStyle)Enum.Parse(typeof(WizardStyle), attribute.Value);
            }

            attribute = root.Attributes["watermark"];

            if (attribute != null)
            {
                this.watermark = LoadImage(root.BaseURI, attribute.Value);
            }

            attribute = root.Attributes["logo"];

            if (attribute != null)
            {
                this.logo = LoadImage(root.BaseURI, attribute.Value);
            }

            attribute = root.Attributes["default-margin"];

            if (attribute != null)
            {
                this.defaultPageMargin = (PageMargin)Enum.Parse(typeof(PageMargin), attribute.Value, true);
            }

            attribute = root.Attributes["progress-style"];

            if (attribute != null)
            {
                progressStyle = (ProgressStyle)Enum.Parse(typeof(ProgressStyle), attribute.Value, true);
            }


            // The state-data element and its type attribute are required; CreateStateData
            // instantiates this type.
            XmlNode node = root.SelectSingleNode("state-data");
            this.stateDataType = Common.ResolveType(node.Attributes["type"].Value);

            // The string table and completion entries are parsed before the pages, and the pages
            // are given this wizard as their owner.
            InitializeStringTable(root.SelectNodes("string-table/string"));
            InitializeCompletion(root.SelectNodes("completion"));
            pages = new WizardPageDescriptorCollection(this, root.SelectNodes("sequence/page"));
        }

        void InitializeCompletion(XmlNodeList nodes)
        {
            if (nodes.Count > 0)
            {
                // HybridDictionary.Add throws ArgumentException on a repeated key, so each status
                // may have at most one completion element.
                completion = new HybridDictionary(nodes.Count);
                foreach (XmlNode node in nodes)
                {
                    CompleteEntry item = new CompleteEntry(this, node);
                    completion.Add(item.Status, item);
                }
            }
        }


        void InitializeStringTable(XmlNodeList nodes)
        {
            if (nodes.Count > 0)
            {
                stringTable = new StringDictionary();

                foreach (XmlNode node in nodes)
                {
                    string value = Common.GetNodeUIValue(node, "text");

                    // A missing text becomes empty, so GetString returns "" for a declared string
                    // and null for an undeclared key.
                    if (value == null)
                    {
                        value = string.Empty;
                    }

                    // StringDictionary keys are case-insensitive, so two names that differ only in
                    // case collide and Add throws.
                    stringTable.Add(node.Attributes["type"].Value, value);
                }
            }
        }

        Image LoadImage(string baseUri, string imageUri)
        {
            return null;
        }

        public string GetString(string key)
        {
            // The table exists only when at least one string was declared; an unknown key yields
            // null.
            return stringTable[key];
        }

        public string Title
        {
            get { return title; }
        }

        public WizardPageDescriptorCollection Pages
        {
            get { return pages; }
        }

        public WizardStatus Status
        {
            get { return status; }
        }

        internal void SetStatus(WizardStatus value)
        {
            this.status = value;
        }
        
        public Exception Exception
        {
            get { return exception; }
        }

        public object StateData
        {
            get
            {
                if (stateData == null)
                {
                    // The object is cached after the first read, so every caller shares one
                    // instance. Subclasses can supply it by overriding CreateStateData.
                    stateData = CreateStateData();
                }

                return stateData;
            }
        }

        public WizardDialogBase Dialog
        {
            get { return dialog; }
        }

        public WizardStyle Style
        {
            get { return style; }
        }

        public PageMargin DefaultPageMargin
        {
            get { return defaultPageMargin; }
        }

        public void Start()
        {
            // Initialize runs before the dialog is built. The dialog field is assigned before
            // ShowDialog, which blocks until the dialog closes, so Dialog is set while pages run.
            Initialize();
            dialog = CreateWizardDialog();
            dialog.ShowInTaskbar = showInTaskbar;
            dialog.ShowDialog();
        }

        internal void Execute()
        {
            try
            {
                OnExecute();
                // Success is recorded only if OnExecute returns without throwing.
                status = WizardStatus.Success;
            }
            catch (Exception ex)
            {
                // The exception is kept for the Exception property, and Fail selects the failure
                // completion entry.
                exception = ex;
                status = WizardStatus.Fail;
                TextLog.LogError(ex);
            }
        }

        public ProgressStyle ProgressStyle
        {
            get { return progressStyle; }
        }

        protected virtual void OnExecute()
        {
        }

        protected virtual object CreateStateData()
        {
            return Activator.CreateInstance(stateDataType);
        }

        protected virtual WizardDialogBase CreateWizardDialog()
        {
            WizardDialogBase dialog = (WizardDialogBase)Activator.CreateInstance(wizardType, new object[] { this });
            Assembly asm = Assembly.GetEntryAssembly();
            string[] names = asm.GetManifestResourceNames();
            string name = string.Empty;

            foreach (string n in names)
            {
                // The first resource in the entry assembly whose name contains "App.ico" becomes
                // the dialog icon. With no match, the dialog keeps its default icon.
                if (n.IndexOf("App.ico") >= 0)
                {
                    name = n;
                    break;
                }
            }

            if (name.Length > 0)
            {
                Stream stream = asm.GetManifestResourceStream(name);

                if (stream != null)
                {
                    dialog.Icon = new Icon(stream);
                }
            }
            return dialog;
        }

        protected virtual void Initialize()
        {
        }

        internal CompleteEntry GetCompleteEntry()
        {
            // HybridDictionary returns null for a missing key, so a status without a completion
            // element yields null.
            return (CompleteEntry)completion[Status];
        }

        public event CancelActionEventHandler BeforeButtonClick
        {
            add { beforeClick += value; }
            remove { beforeClick -= value; }
        }

        public event ActionEventHandler AfterButtonClick
        {
            add { afterClick += value; }
            remove { afterClick -= value; }
        }

        /// <summary>
        /// The dialog raises the event through this internal entry; subclasses override
        /// OnBeforeButtonClick to run code around or instead of the handlers.
        /// </summary>
        internal void InvokeBeforeButtonClick(CancelActionEventArgs e)
        {
            OnBeforeButtonClick(e);
        }

        protected virtual void OnBeforeButtonClick(CancelActionEventArgs e)
        {
            if (beforeClick != null)
            {
                // Handlers share one event object, so any of them can set Cancel and the caller
                // sees the final value.
                beforeClick(this, e);
            }
        }

        internal void InvokeAfterButtonClick(ActionEventArgs e)
        {
            OnAfterButtonClick(e);
        }

        protected virtual void OnAfterButtonClick(ActionEventArgs e)
        {
            if (afterClick != null)
            {
                afterClick(this, e);
            }
        }
    }
}
