using System;
using System.Windows.Forms;
using System.Xml;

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
    /// Panel displaying project information about project: amount, state and defects
    /// </summary>
    internal class InformationPanel : BasePanel
    {
        #region -- Constructors and destructors -------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="panelNode"><c>panel</c> xml node</param>
        internal InformationPanel (XmlNode panelNode)
            : base(panelNode)
        { }

        #endregion

		#region -- Methods ----------------------------------------------------------

        /// <summary>
        /// Set panel text, should be called after every Project pane change (grid view, cadview, etc)
        /// </summary>
        /// <param name="isCommandExecute">Indicates whether set panel text is called after execute command or not</param>
        protected internal override void SetPanelText(bool isCommandExecute)
        {
			//****************************************************
			// Check state restriction
			//****************************************************
            if (_context.SelectedItem.State != 0)
            {
                // If state is in the list or the list is empty then set panel text, otherwise do nothing
                if (States.Contains(_context.SelectedItem.State) || States.Count == 0)
                {
                    // Show information panel
                    if (_textManager != null)
                    {
                        //****************************************************
                        // Execute visible condition, if any
                        //****************************************************
                        bool? activeCondition = null;
                        // The condition method is invoked as a static method taking no arguments.
                        if (VisibleCondition != null)
                        {
                            object value = VisibleCondition.Invoke(null, null);
                            // A boxed bool matches this test, so a method returning true or false
                            // sets the condition; any other return type leaves it null.
                            if (value is bool?)
                            {
                                activeCondition = (bool?)value;
                            }
                        }
                        //****************************************************

						//****************************************************
                        // Get information text and set panel to it
						//****************************************************
                        InfoData infoDataObj = _textManager.GetInformationText(_context.SelectedItem, _owner, isCommandExecute, activeCondition);
                        // The condition result overrides whatever visibility the text manager set;
                        // a null means no condition applied.
                        infoDataObj.Visible = activeCondition;
                        _panelControl.SetTextAndImage(infoDataObj);
                        base.SetPanelText(isCommandExecute);
                    }
                }
            }
        }

        /// <summary>
        /// Test whether executed command is detective, i.e. requires a panel to be updated
        /// </summary>
        /// <param name="e"><c>CommandEventArgs</c></param>
        /// <returns>True or false</returns>
        protected internal override bool CheckForDetectiveCommand(CommandEventArgs e)
        {
            // Commands are matched by name against the text manager's list, whereas the reminder
            // panel matches by command ID.
            if (_textManager != null && _textManager.DetectiveCommand.Contains(e.Command.Name))
                return true;
            return false;
        }

		#endregion
	}
}
