using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.InfoPanel;
using Garrotro.Adf.UI.InfoPanel.Controls;
using Garrotro.Adf.UI.InfoPanel.Environment;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Reminder;

namespace Garrotro.Adf.UI.InfoPanel.Panels
{
    /// <summary>
    /// Base class for panels of different types
    /// </summary>
    internal class BasePanel : XmlObject
    {
		#region -- Variables and properties -----------------------------------------

        /// <summary>
        /// Indicator whether the panel will be loaded and used
        /// </summary>
        [XmlObjectField("@use-panel", true)]
        protected bool _usePanel;
        public bool UsePanel
        {
            get { return _usePanel; }
        }

        /// <summary>
        /// Panel text template describing how the text on the panel will be formed
        /// </summary>
        [XmlObjectField("@text", "")]
        protected string _panelTextTemplate;
        public string PanelTextTemplate
        {
            get { return _panelTextTemplate; }
        }

        /// <summary>
        /// The attribute/property for setting the name of the class to be used for calling the "governing" method. The syntax is: <className>, <AssemblyName> ("my.namespace.myClass, my.assemblyname"
        /// </summary>
        [XmlObjectField("@visible-condition-class", "")]
        protected string _visibleConditionClass;

        /// <summary>
        /// The attribute/property for setting the name of the method to be used for setting the visible condition
        /// </summary>
        [XmlObjectField("@visible-condition-method", "")]
        protected string _visibleConditionMethod;

        /// <summary>
        /// Clickevent handler job
        /// </summary>
        private readonly ClickInfoPanelJob _clickEventHandler;
        protected ClickInfoPanelJob ClickEventHandler
        {
            get { return _clickEventHandler; }
        }

        /// <summary>
        /// GUI control representing panel
        /// </summary>
        protected Controls.InfoPanel _panelControl;
        protected Controls.InfoPanel PanelControl
        {
            get { return _panelControl; }
        }

        /// <summary>
        /// Indicator whether the panel is visible (and not hidden because of some contition)
        /// </summary>
        internal bool Visible
        {
            get { return _panelControl != null ? _panelControl.Visible : false; }
            set { if (_panelControl != null) { _panelControl.Visible = value; } }
        }

        /// <summary>
        /// Application context
        /// </summary>
        protected IContext _context;
        internal IContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Text manager class encapsulating all functionality for generating data for panels
        /// </summary>
        protected InfoPanelTextManager _textManager;

        /// <summary>
        /// List of classification states for which the panel will be visible
        /// </summary>
        protected List<Int32> States;

        /// <summary>
        /// Owner  
        /// </summary>
        protected FrameWindowBase _owner;

        /// <summary>
        /// Indicator whether panel initialization has been performed
        /// </summary>
        protected bool _initialized;
        internal bool Initialized
        {
            get { return _initialized; }
        }

        /// <summary>
        /// 'Visible' method info
        /// </summary>
        public MethodInfo VisibleCondition
        {
            get { return _visibleCondition; }
        }
        private MethodInfo _visibleCondition;

        #endregion

		#region -- Constructors and destructors -------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="panelNode"><c>panel</c> xml node</param>
        internal BasePanel(XmlNode panelNode)
            : base(panelNode)
        {
            // If panel should be used, initialize it and set text expression
            if (_usePanel)
            {
                // Only panels marked for use get a click job, text manager and state list; for
                // unused panels these stay null.
                _initialized = false;

		        // Click event job
                XmlNode clickEventNode = panelNode.SelectSingleNode("clickevent");
                _clickEventHandler = new ClickInfoPanelJob(clickEventNode);

                // Text manager
                _textManager = new InfoPanelTextManager(_panelTextTemplate);

                // Read classification states for which the panel will be visible
                States = new List<int>();
                if (panelNode.Attributes != null && panelNode.Attributes["state"] != null)
                {
                    // Spaces are removed first so that "1, 2, 3" is read like "1,2,3".
                    string states = panelNode.Attributes["state"].Value.Replace(" ", "");
                    // Only whole comma-separated integers are taken: for "1,2a,3" the result is 1
                    // and 3, and an item that is not a plain number is skipped rather than
                    // failing.
                    Regex regex = new Regex(@"(?<=^|,)[0-9]+(?=,|$)");
                    MatchCollection ids = regex.Matches(states);
                    foreach (Match match in ids)
                    {
                        States.Add(Int32.Parse(match.Value));
                    }
                }

                // Get class and method names as well as the visible condition method, if any
                if (!String.IsNullOrEmpty(_visibleConditionClass) && !String.IsNullOrEmpty(_visibleConditionMethod))
                {
                    Assembly assembly = null;
                    foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        // The setting is read as "type, assembly"; the part after the first comma
                        // is matched as a substring of each loaded assembly's full name, and the
                        // first assembly that matches is used. A value without a comma throws
                        // here.
                        if (asm.FullName.Contains(_visibleConditionClass.Split(',')[1].Trim()))
                        {
                            assembly = asm;
                            break;
                        }
                    }
                    // Try find the needed assembly
                    if (assembly != null)
                    {
                        // Get type
                        Type type = assembly.GetType(_visibleConditionClass.Split(',')[0].Trim());
                        if (type != null)
                        {
                            // Only public methods are found; if the assembly, type or method is
                            // missing, the visible condition stays null and the panel is shown
                            // with no condition.
                            _visibleCondition = type.GetMethod(_visibleConditionMethod);
                        }
                    }
                }
            }
        }

        #endregion

		#region -- Methods ----------------------------------------------------------

        /// <summary>
        /// Initialize panel, should be called after element creation
        /// </summary>
        /// <param name="panelControl">GUI control class representing the panel</param>
        /// <param name="context">Application context used within panel, in Project Mate it is ProjectContext object</param>
        /// <param name="owner">Owner of the panel - FrameWindowBase object, in Project Mate its form containing collection of panels</param>
        protected internal virtual void InitializePanel(Controls.InfoPanel panelControl, IContext context, FrameWindowBase owner)
        {
            // The control, context and owner are stored before the text is set, since SetPanelText
            // in derived panels reads all three.
            _panelControl = panelControl;
            _context = context;
            _owner = owner;

            // Set panel text
            SetPanelText(false);

            // Enable click event on panel if defined
            _panelControl.SetClickableProperty(_clickEventHandler.UseClickEvent);

            // Add click event handler
            if (_clickEventHandler.UseClickEvent)
                _panelControl.InfoPanelClick += InfoPanelMouseClick;

            // Initialization ready
            _initialized = true;
        }

        /// <summary>
        /// Set panel text, should be called after every Project pane change (grid view, cadview, etc)
        /// </summary>
        /// <param name="isCommandExecute">Indicates whether set panel text is called after execute command or not</param>
        protected internal virtual void SetPanelText(bool isCommandExecute)
        {
        }

        /// <summary>
        /// Dispose panel and release all resources occupied
        /// </summary>
        protected internal virtual void Dispose()
        {
            // Requires a prior InitializePanel call, otherwise the control is null.
            _panelControl.Visible = false;

            // Remove hGUI event handler
            if (ClickEventHandler.UseClickEvent)
                _panelControl.InfoPanelClick -= InfoPanelMouseClick;

            // Release resourses
            _panelControl = null;
            // The owner is kept after dispose; only the control and context are released.
            _context = null;
            _initialized = false;
        }

        /// <summary>
        /// Test whether executed command is detective, i.e. requires a panel to be updated
        /// </summary>
        /// <param name="e"><c>CommandEventArgs</c></param>
        /// <returns>True or false</returns>
        protected internal virtual bool CheckForDetectiveCommand(CommandEventArgs e)
        {
            // By default every command counts as one that requires the panel to be updated.
            return true;
        }

        /// <summary>
        /// Info panel mouse click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void InfoPanelMouseClick(object sender, MouseEventArgs e)
		{
            // The click job runs against the current context, which is null after Dispose.
            _clickEventHandler.Execute(_context);
        }

        #endregion
    }
}
