/*
 * Loads per-command default field values from XML into one shared lookup. Initialize walks each
 * command child of the given node and builds a CreateCommandsDefaults from it. It keeps the entry
 * only if a name, a context presentation and at least one default were parsed. Callers then look
 * entries up by command name through the indexer.
 */
using System.Collections.Generic;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
    /// <summary>
    /// Коллекция значений для команд, используемых в контекстной ссылке
    /// </summary>
    public class CreateCommandsDefaultsCollection
    {
        #region Constructor _ Destructor

        private CreateCommandsDefaultsCollection() { }

        #endregion

        #region Static accessing to unique instance

        /// <summary>
        /// Created once by the static initializer, so every caller of Instance shares this one
        /// collection and whatever has been loaded into it.
        /// </summary>
        private static readonly CreateCommandsDefaultsCollection instance =
            new CreateCommandsDefaultsCollection();

        public static CreateCommandsDefaultsCollection Instance { get { return instance; } }

        #endregion

        #region Properties

        /// <summary>
        /// Keyed by command name with the dictionary's default string comparison, which is ordinal
        /// and case-sensitive.
        /// </summary>
        private readonly Dictionary<string, CreateCommandsDefaults> collection =
            new Dictionary<string, CreateCommandsDefaults>();

        #endregion

        #region Methods

        /// <summary>
        /// Adds to whatever earlier calls loaded and never clears, so a repeated call only
        /// contributes new names. For a repeated name the first one loaded is kept. Only direct
        /// command children are read, because the XPath is relative to root.
        /// </summary>
        public void Initialize(XmlNode root)
        {
            XmlNodeList nodes = root.SelectNodes("command");
            if (nodes != null && nodes.Count > 0)
            {
                foreach (XmlNode node in nodes)
                {
                    CreateCommandsDefaults commandDefaults = new CreateCommandsDefaults(node);

                    // A node that lacked name, context-presentation or any usable default-value
                    // has Defaults null or empty and is dropped here.
                    if (commandDefaults.Defaults != null && commandDefaults.Defaults.Count > 0 &&
                        !collection.ContainsKey(commandDefaults.CommandName))
                        collection.Add(commandDefaults.CommandName,
                            commandDefaults);
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown name, since TryGetValue leaves result at its default; a null
        /// name makes the dictionary throw ArgumentNullException.
        /// </summary>
        public CreateCommandsDefaults this[string command]
        {
            get
            {
                CreateCommandsDefaults result;
                collection.TryGetValue(command, out result);
                return result;
            }
        }

        #endregion
    };

    /// <summary>
    /// Значения для команд, используемых в контекстной ссылке
    /// </summary>
    public class CreateCommandsDefaults
    {
        public string CommandName { get; private set; }

        public string ContextPresentation { get; private set; }

        public Dictionary<string, object> Defaults { get; private set; }

        /// <summary>
        /// Each missing or empty required attribute returns early and leaves the later properties
        /// null. For example, a node with a name but no context-presentation gets CommandName set,
        /// but Defaults stays null.
        /// </summary>
        public CreateCommandsDefaults(XmlNode root)
        {
            if (root.Attributes == null)
                return;
            XmlAttribute attr = root.Attributes["name"];
            if (attr == null || string.IsNullOrEmpty(attr.Value))
                return;
            this.CommandName = attr.Value;
            attr = root.Attributes["context-presentation"];
            if (attr == null || string.IsNullOrEmpty(attr.Value))
                return;
            this.ContextPresentation = attr.Value;
            XmlNodeList defaults = root.SelectNodes("default-value");
            if (defaults == null || defaults.Count == 0)
                return;
            // Created only after both required attributes and at least one default-value node were
            // found, so a non-null Defaults implies CommandName and ContextPresentation are set.
            this.Defaults = new Dictionary<string, object>();
            InitializeDefaults(defaults);
        }

        private void InitializeDefaults(XmlNodeList defaults)
        {
            foreach (XmlNode node in defaults)
            {
                if (node.Attributes != null)
                {
                    XmlAttribute nameAttr = node.Attributes["data-member"];
                    if (nameAttr != null && !string.IsNullOrEmpty(nameAttr.Value))
                    {
                        string name = nameAttr.Value;
                        // Unlike data-member, an empty value attribute is accepted and stored as
                        // an empty string; every value is kept as a string even though the
                        // dictionary holds objects.
                        nameAttr = node.Attributes["value"];
                        if (nameAttr != null)
                        {
                            string value = nameAttr.Value;
                            // For duplicate data-member entries the first value wins.
                            if (!this.Defaults.ContainsKey(name))
                                this.Defaults.Add(name, value);
                        }
                    }
                }
            }
        }

    };
}
