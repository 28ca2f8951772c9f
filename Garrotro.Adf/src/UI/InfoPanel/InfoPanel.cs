using System;
using System.Reflection;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.InfoPanel;
using Garrotro.Adf.UI.InfoPanel.Controls;
using Garrotro.Adf.UI.InfoPanel.Environment;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.InfoPanel
{
    /// <summary>
    /// Class for <c>Mark</c> element in info-text
    /// </summary>
    internal class Mark
    {
        #region -- Variables and properties -----------------------------------------

        /// <summary>
        /// Mark datasource filed
        /// </summary>
        private readonly string _dataSourceField;
        internal string DataSourceField
        {
            get { return _dataSourceField; }
        }

        /// <summary>
        /// Name of command to execute when mark is clicked
        /// </summary>
		private readonly string _commandName;
        internal string CommandName
        {
            get { return _commandName; }
        }

        /// <summary>
        /// Text of Mark
        /// </summary>
        private readonly string _markText;
        internal string MarkText
        {
            get { return _markText; }
        }

        #endregion

        #region -- Constructors and destructors -------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        internal Mark(string dataSourceField, string commandName, string markText)
        {
            _dataSourceField = dataSourceField;
            _commandName = commandName;
            _markText = markText;
        }

        #endregion
    }

    /// <summary>
    /// Class representing a template tag in text template resolved by calling static method in the needed type by the name given in 'class' and 'method' attributes of the tag node
    /// </summary>
    internal class TemplateMethodTag : TemplateTag
    {
        #region -- Variables and properties ---------------------------

        private MethodInfo _handler;

        #endregion

        #region -- Constructors and destructors -----------------------

        internal TemplateMethodTag(string systemMethodClass, string method)
        {
            // The handlers class named in the application context is searched first, so a method
            // there takes precedence over one of the same name in the class given by the tag.
            Type type = Common.ResolveType(App.Context.InfoTextHandlersClass);
            _handler = type.GetMethod(method);
            if (_handler == null)
            {
                type = Common.ResolveType(systemMethodClass);
                _handler = type.GetMethod(method);
            }
        }

        #endregion

        #region -- Methods --------------------------------------------

        internal override string GetTagText(IDataItem dataSource, FrameWindowBase owner, bool isCommandExetude, bool? visible)
        {
            if (_handler != null)
            {
                // The method is called as static with the data item as its only argument; its
                // result is shown through Convert.ToString, so a null return renders as empty text.
                return Convert.ToString(_handler.Invoke(null, new object[] { dataSource }));
            }
            // A tag whose method was found in neither class renders this fixed text instead of
            // failing.
            return "ERROR";
        }

        /// <summary>
        /// Without a visible flag the tag is resolved as visible.
        /// </summary>
        internal override string GetTagText(IDataItem dataSource, FrameWindowBase owner, bool isCommandExecute)
        {
            return GetTagText(dataSource, owner, isCommandExecute, true);
        }

        #endregion
    }
}
