/*
 * Builds search and translation accelerator commands for a menu from Accelerators.xml and tracks,
 * per user, which are enabled and which are shown by default. InitAccelerators reads the XML into
 * a master list and appends a built-in setup entry. It then creates separate Accelerator objects
 * from each entry for the default list and, except setup, for the additional list. Flags in all
 * lists come from session user parameters named after the accelerator. Default items form the
 * top-level menu returned by GetAllItems. Enabled non-default ones are grouped by category under a
 * submenu rebuilt by RefreshAdditionalAccelerators, which SetAcceleratorsVisibility calls after
 * recomputing item and separator visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Properties;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Коллекция ускорителей
    /// </summary>
    [Serializable()]
    public class AcceleratorCollection
    {
        #region EventHandlers...
        public event AdditionalAcceleratorsUpdatedEventHandler AdditionalAcceleratorsUpdated;
        public event AcceleratorsVisibilityChangedEventHandler AcceleratorsVisibilityChanged;

        /// <summary>
        /// обработчик события - изменения видимости ускорителей
        /// </summary>
        /// <param name="e"></param>
        public void OnAcceleratorsVisibilityChanged(EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation; the other raiser does
            // the same.
            AcceleratorsVisibilityChangedEventHandler handler = this.AcceleratorsVisibilityChanged;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// обработчик события - изменение дополнительных ускорителей
        /// </summary>
        /// <param name="e"></param>
        public void OnAdditionalAcceleratorsUpdated(EventArgs e)
        {
            AdditionalAcceleratorsUpdatedEventHandler handler = this.AdditionalAcceleratorsUpdated;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region Fields & Properties...
        /// <summary>
        /// Master list in XML order with the setup entry last; clicks and Categories are resolved
        /// against it.
        /// </summary>
        private List<Accelerator> _accelerators = new List<Accelerator>();
        /// <summary>
        /// Separator items keyed by category, plus two fixed keys, "SetupAccelerators" and
        /// "DefaultAccelerators", used for the top-level menu.
        /// </summary>
        private Dictionary<string, MenuItem> _separators = new Dictionary<string, MenuItem>();
        /// <summary>
        /// Holds new Accelerator objects built from every master entry, setup included; these are
        /// the top-level items.
        /// </summary>
        private List<Accelerator> _defaultAccelerators = new List<Accelerator>();
        /// <summary>
        /// Built the same way but without the setup entry; its enabled, non-default items fill the
        /// submenu.
        /// </summary>
        private List<Accelerator> _additionalAccelerators = new List<Accelerator>();

        private MenuItem _additionalMenuItem = new MenuItem();
        private string textToSearch;
        /// <summary>
        /// Its empty category keeps it out of Categories and so out of the submenu.
        /// </summary>
        Accelerator setupAccelerator = new Accelerator("SetupAccelerators", "", "", Commands.SetupAcceleratorsID, true);

        /// <summary>
        /// Текст поиска (выделенный текст в клиенте)
        /// </summary>
        public string TextToSearch
        {
            get { return textToSearch; }
            set { textToSearch = value; }
        }
        /// <summary>
        /// Получить команду поисковика карт по умолчанию
        /// </summary>
        public CommandID DefaultMapsSearchEngine
        {
            get
            {
                try
                {
                    // The flags are re-read from user parameters first, so the answer follows the
                    // current settings.
                    Requery();

                    string mapCategory = "Поиск на карте";
                    // The category's presence is checked on the master list, but the match is
                    // taken from the default list: the first accelerator of that category marked
                    // ByDefault, or null when there is none. Any exception also yields null.
                    if (Categories.Contains(mapCategory))
                    {
                        CommandID commandID =
                            _defaultAccelerators.Where(accelerator => accelerator.Category == mapCategory && accelerator.ByDefault).Select(accelerator => accelerator.CommandID).
                                FirstOrDefault();

                        if (commandID != null) return commandID;
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Проверка, установлен ли поисковик карт по умолчанию
        /// </summary>
        public bool DefaultMapsSearchEngineIsSet
        {
            get
            {
                // Same test as DefaultMapsSearchEngine but without its catch; Requery reports its
                // own errors through App.ShowError rather than rethrowing them.
                Requery();

                string mapCategory = "Поиск на карте";
                if (Categories.Contains(mapCategory))
                {
                    return
                        _defaultAccelerators.Where(accelerator => accelerator.Category == mapCategory && accelerator.ByDefault).
                            Select(accelerator => accelerator.CommandID).Count() != 0;
                }
                return false;
            }
        }
        /// <summary>
        /// Получить все команды ускорителей
        /// </summary>
        public List<CommandID> CommandIDs
        {
            get
            {
                // A new list is built on each call, so changing it leaves the name-to-command
                // dictionary untouched.
                return commandIDs.Values.ToList();
            }
        }
        /// <summary>
        /// Получить список категорий
        /// </summary>
        public List<string> Categories
        {
            get
            {
                // Entries with an empty category, such as the setup entry, are skipped, and each
                // category appears once.
                return _accelerators.Where(accelerator => accelerator.Category != "").Select(accelerator => accelerator.Category).
                    Distinct().ToList();
            }
        }
        /// <summary>
        /// Получить список ускорителей
        /// </summary>
        public List<Accelerator> AcceleratorsList
        {
            get
            {
                // Returns the internal list itself, so a caller that changes it changes the
                // collection.
                return _accelerators;
            }
        }
        /// <summary>
        /// Менюшка дополнительных ускорителей
        /// </summary>
        public MenuItem AdditionalMenuItem
        {
            get { return _additionalMenuItem; }
        }

        /// <summary>
        /// Список умолчательных ускорителей
        /// </summary>
        public List<Accelerator> DefaultAccelerators
        {
            get { return _defaultAccelerators; }
        }
        /// <summary>
        /// Список дополнительных ускорителей
        /// </summary>
        public List<Accelerator> AdditionalAccelerators
        {
            get { return _additionalAccelerators; }
        }

        public Accelerator SetupAccelerator
        {
            get { return setupAccelerator; }
        }
        #endregion

        //свойства команд и их id
        private Dictionary<string, CommandID> commandIDs = new Dictionary<string, CommandID>();



        /// <summary>
        /// At design time the constructor returns before InitAccelerators and leaves every list
        /// empty; otherwise an exception while reading the XML escapes the constructor.
        /// </summary>
        public AcceleratorCollection()
        {
            //при десайне иначе получим ошибку от message box-сов
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) return;
            InitAccelerators();
        }


        /// <summary>
        /// Инициализирует ускорители
        /// </summary>
        private void InitAccelerators()
        {
            // Everything is cleared first so that ReInit can run this again without duplicate-key
            // errors from the dictionaries.
            commandIDs.Clear();
            _accelerators.Clear();
            _additionalAccelerators.Clear();
            _defaultAccelerators.Clear();
            _separators.Clear();

            //формируем список всех команд
            commandIDs.Add("YSearchAccelerator", Commands.YSearchAcceleratorID);
            commandIDs.Add("BSearchAccelerator", Commands.BSearchAcceleratorID);
            commandIDs.Add("GSearchAccelerator", Commands.GSearchAcceleratorID);
            commandIDs.Add("YMSearchAccelerator", Commands.YMSearchAcceleratorID);
            commandIDs.Add("GMSearchAccelerator", Commands.GMSearchAcceleratorID);
            commandIDs.Add("GTranslateAccelerator", Commands.GTranslateAcceleratorID);
            commandIDs.Add("YTranslateAccelerator", Commands.YTranslateAcceleratorID);
            commandIDs.Add("SetupAccelerators", Commands.SetupAcceleratorsID);

            //парсим ускорители из мастер нода
            var xmlConfig = Adf.Resolver.GetXmlDocument(Garrotro.Adf.Resolver.ResolveUri(App.Arguments["config"], @".\Accelerators.xml"));
            // Nodes without an attribute collection, such as comments, are skipped, and so are
            // elements with other names. Accelerator elements need name, category and searchURL
            // attributes and a name that is a key of commandIDs; an unknown name throws
            // KeyNotFoundException. A second Separator element for the same category throws
            // ArgumentException from Dictionary.Add.
            if (xmlConfig.DocumentElement != null)
            {
                foreach (XmlNode xmlNode in xmlConfig.DocumentElement)
                {
                    if (xmlNode.Attributes != null)
                    {
                        if (xmlNode.Name == "Accelerator")
                            _accelerators.Add(
                                new Accelerator(xmlNode.Attributes["name"].Value,
                                                xmlNode.Attributes["category"].Value,
                                                xmlNode.Attributes["searchURL"].Value,
                                                commandIDs[xmlNode.Attributes["name"].Value],
                                                false));

                        else if (xmlNode.Name == "Separator")
                        {
                            var separator = new MenuItem("-") { Name = "sep" + xmlNode.Attributes["category"].Value };
                            _separators.Add(xmlNode.Attributes["category"].Value, separator);
                        }
                    }
                }
            }

            // Added after the XML entries, so setup is last in the master and default lists, a
            // position GetAllItems relies on.
            _accelerators.Add(setupAccelerator);

            // A category in the XML named like either fixed key would make one of these Add calls
            // throw ArgumentException.
            _separators.Add("SetupAccelerators", new MenuItem("-"));
            _separators.Add("DefaultAccelerators", new MenuItem("-"));

            //инициализируем менюшку
            this._additionalMenuItem.Name = "_additionalMenuItem";

            _additionalMenuItem.Text = Resources.AdditionalAcceleratorsMenuItemText;
            //формируем список ускорителей
            foreach (Accelerator accelerator in _accelerators)
            {
                // A missing parameter becomes 0 through ?? and so false; the flags are set on the
                // master entry before the list entries are built from it.
                accelerator.Enabled = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "Enabled"] ?? 0);
                accelerator.ByDefault = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "ByDefault"] ?? 0);
                // The setup entry is forced enabled and default and goes only into the default
                // list, never into the submenu.
                if (accelerator.Name == "SetupAccelerators")
                {
                    accelerator.ByDefault = true;
                    accelerator.Enabled = true;
                    _defaultAccelerators.Add(new Accelerator(accelerator));
                }
                else
                {
                    _defaultAccelerators.Add(new Accelerator(accelerator));
                    _additionalAccelerators.Add(new Accelerator(accelerator));
                }
            }

            RefreshAdditionalAccelerators(true);
        }


        /// <summary>
        /// Перечитывает параметры ускорителей
        /// </summary>
        public void Requery()
        {
            try
            {
                // The three lists hold distinct objects, so each is refreshed on its own; only the
                // default-list setup entry is forced back on.
                foreach (Accelerator accelerator in _defaultAccelerators)
                {
                    accelerator.Enabled = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "Enabled"] ?? 0);
                    accelerator.ByDefault = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "ByDefault"] ?? 0);
                    if (accelerator.Name == "SetupAccelerators")
                    {
                        accelerator.ByDefault = true;
                        accelerator.Enabled = true;
                    }
                }
                foreach (Accelerator accelerator in _additionalAccelerators)
                {
                    accelerator.Enabled = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "Enabled"] ?? 0);
                    accelerator.ByDefault = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "ByDefault"] ?? 0);
                }
                foreach(Accelerator accelerator in AcceleratorsList)
                {
                    accelerator.Enabled = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "Enabled"] ?? 0);
                    accelerator.ByDefault = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "ByDefault"] ?? 0);
                } 
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        /// <summary>
        /// Переинициализирует ускорители
        /// </summary>
        public void ReInit()
        {
            InitAccelerators();
        }
        /// <summary>
        /// Обновляет список дополнительных ускорителей.
        /// </summary>
        public void RefreshAdditionalAccelerators(bool showAdditionalAccelsMenuItem = true)
        {
            try
            {
                if (showAdditionalAccelsMenuItem)
                {
                    // The submenu is rebuilt from scratch: for each category, its separator and
                    // then that category's enabled additional accelerators not marked ByDefault. A
                    // category without a Separator element throws KeyNotFoundException here, which
                    // is caught and shown.
                    _additionalMenuItem.MenuItems.Clear();

                    foreach (string category in Categories)
                    {
                        _additionalMenuItem.MenuItems.Add(_separators[category]);

                        MenuItem[] menuItems = _additionalAccelerators.Where(accelerator => accelerator.Category == category).Where(accelerator => accelerator.Enabled && !accelerator.ByDefault).Select(accelerator => accelerator.MenuItem).ToArray();
                        _additionalMenuItem.MenuItems.AddRange(menuItems);
                    }
                    // Separators are recognized by their "-" text and are hidden, never removed.
                    // Leading and trailing runs are hidden, and in the middle a separator directly
                    // followed by another is hidden. Example: [sepA, sepB, b1, sepC, sepD, d1,
                    // sepE] hides sepA and sepB as leading, sepE as trailing and sepC because sepD
                    // follows it. This method only sets Visible to false;
                    // SetAcceleratorsVisibility sets it again.
                    if (_additionalMenuItem.MenuItems.Count > 0)
                    {
                        for (int i = 0; i < _additionalMenuItem.MenuItems.Count && _additionalMenuItem.MenuItems[i].Text == "-"; i++)
                        {
                            _additionalMenuItem.MenuItems[i].Visible = false;
                        }

                        for (int i = _additionalMenuItem.MenuItems.Count - 1; i >= 0 && _additionalMenuItem.MenuItems[i].Text == "-";
                            i--)
                        {
                            _additionalMenuItem.MenuItems[i].Visible = false;
                        }

                        for (int i = 0; i < _additionalMenuItem.MenuItems.Count; i++)
                        {
                            // The bitwise & evaluates both sides but binds tighter than &&, so the
                            // item at i + 1 is read only when that index is in range.
                            if (i > 0 & i + 1 < _additionalMenuItem.MenuItems.Count && _additionalMenuItem.MenuItems[i].Text == "-" &&
                                _additionalMenuItem.MenuItems[i + 1].Text == "-")
                            {
                                _additionalMenuItem.MenuItems[i].Visible = false;
                            }
                        }
                    }
                }
                // When the argument is false the submenu is hidden without being rebuilt; the
                // event is raised in both cases, with null arguments.
                this._additionalMenuItem.Visible = showAdditionalAccelsMenuItem;
                OnAdditionalAcceleratorsUpdated(null);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        /// <summary>
        /// устанавливает видимость ускорителей
        /// </summary>
        public void SetAcceleratorsVisibility()
        {
            try
            {
                foreach (Accelerator accelerator in _defaultAccelerators)
                {
                    // A default item is shown only when the user marked it ByDefault; the setup
                    // item is forced on and always shown.
                    accelerator.MenuItem.Visible = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "ByDefault"] ?? 0);
                    if (accelerator.Name == "SetupAccelerators")
                    {
                        accelerator.MenuItem.Visible = true;
                        accelerator.ByDefault = true;
                        accelerator.Enabled = true;
                    }
                }



                bool isAdditionalVisible = false;
                foreach (Accelerator accelerator in _additionalAccelerators)
                {
                    // Additional items follow the Enabled parameter, and any one enabled makes the
                    // submenu visible. The ByDefault test uses the flag already on the object from
                    // the last Init or Requery, not a fresh read.
                    accelerator.MenuItem.Visible = Convert.ToBoolean(App.Session.UserParameters[accelerator.Name + "Enabled"] ?? 0);
                    if (accelerator.MenuItem.Visible)
                    {
                        isAdditionalVisible = true;
                    }

                    if (accelerator.ByDefault)
                    {
                        accelerator.MenuItem.Visible = true;
                    }
                }

                foreach (var separator in _separators)
                {
                    if (separator.Key == "SetupAccelerators")
                    {
                        // Shown when any non-setup default entry is enabled, otherwise only when
                        // the submenu will be; Enabled here is the flag on the object, not the
                        // parameter just read.
                        separator.Value.Visible = _defaultAccelerators.Where(accelerator => accelerator.CommandID != Commands.SetupAcceleratorsID && accelerator.Enabled).Count() != 0 ? true : isAdditionalVisible;
                    }
                    else if (separator.Key == "DefaultAccelerators")
                    {
                        // The setup entry was forced Enabled in the first loop, so this count is
                        // at least one and this separator ends up visible.
                        separator.Value.Visible = _defaultAccelerators.Where(accelerator => accelerator.Enabled).Count() == 0 ? false : true;

                    }
                    else
                    {
                        // A category separator appears only when an enabled additional accelerator
                        // shares its category.
                        separator.Value.Visible = _additionalAccelerators.Where(accelerator => accelerator.Category == separator.Key && accelerator.Enabled).Count() == 0 ? false : true;
                    }
                }
                this.RefreshAdditionalAccelerators(isAdditionalVisible);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }



        public void OnAcceleratorClick(CommandID commandID)
        {
            // Matched in the master list; the current TextToSearch and this collection are passed
            // to the accelerator's Click.
            Accelerator accelerator =
                _accelerators.Where(accelerators => accelerators.CommandID == commandID).FirstOrDefault();

            if (accelerator != null) accelerator.Click(textToSearch, this);

            // Visibility is recomputed only after the setup command's Click has returned.
            if (commandID == Commands.SetupAcceleratorsID)
            {
                SetAcceleratorsVisibility();
            }
        }

        /// <summary>
        /// Вернуть все итемы
        /// </summary>
        /// <returns></returns>
        public MenuItem[] GetAllItems()
        {
            try
            {
                //список ускорителей, расположенных по умолчанию
                List<MenuItem> items =
                _defaultAccelerators.Select(accelerator => accelerator.MenuItem).ToList();

                // Example: defaults [Y, G, Setup] give setupIndex 2, so the submenu and setup
                // separator go before Setup, giving [Y, G, Additional, sepSetup, Setup]; the
                // default separator is then put first: [sepDefault, Y, G, Additional, sepSetup,
                // Setup]. With no XML accelerators, setup sits at index 0 and neither insert
                // happens.
                int setupIndex = items.FindIndex(m => m.Command.CommandID == Commands.SetupAcceleratorsID);
                if (setupIndex > 0)
                {
                    items.Insert(setupIndex, this.AdditionalMenuItem);
                    setupIndex++;
                    items.Insert(setupIndex, _separators["SetupAccelerators"]);
                }
                items.Insert(0, _separators["DefaultAccelerators"]);

                return items.ToArray();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            // Null is returned only after an exception has been shown through App.ShowError.
            return null;
        }
    }


}
