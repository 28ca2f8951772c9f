using System;
using System.Collections.Generic;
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
    /// Panel displaying the active reminder of the selected item
    /// </summary>
    internal class ReminderPanel : BasePanel
    {
        #region -- Variables and properties -----------------------------------------

        /// <summary>
        /// Active project reminder, should be read within <c>SetText</c> method 
        /// </summary>
        private Reminder.Reminder _activeReminder;

        /// <summary>
        /// List of detective commands
        /// </summary>
        private List<CommandID> _detectiveCommands;

        #endregion

        #region -- Constructors and destructors -------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="panelNode"><c>panel</c> xml node</param>
        internal ReminderPanel(XmlNode panelNode)
            : base(panelNode)
        { }

		/// <summary>
		/// Initialize panel
		/// </summary>
        /// <param name="panelControl">GUI control class representing the panel</param>
        /// <param name="context">Application context used within panel, in Project Mate it is ProjectContext object</param>
        /// <param name="owner">Owner of the panel - FrameWindowBase object, in Project Mate its form containing collection of panels</param>
        protected internal override void InitializePanel(Controls.InfoPanel panelControl, IContext context, FrameWindowBase owner)
        {
            // The base call sets the text and, when the click event is configured, subscribes the
            // base click handler as well.
            base.InitializePanel(panelControl, context, owner);
			// Should always be clickable
            _panelControl.SetClickableProperty(true);
			// If the click event is also configured in XML, this handler is subscribed twice and a
			// click runs it twice.
			_panelControl.InfoPanelClick += InfoPanelMouseClick;

			// Fill detective commands list
            _detectiveCommands = new List<CommandID>
                {
                    Commands.ReminderAddID, 
                    Commands.ReminderListID, 
                    Commands.ReminderTodayID, 
                    Commands.ReminderTommorowID, 
                    Commands.ReminderThisWeekID, 
                    Commands.ReminderNextWeekID, 
					Commands.ReminderRemoveID
                };
        }

        /// <summary>
        /// Dispose reminder panel
        /// </summary>
        protected internal override void Dispose()
        {
            // The handler is removed before the base dispose clears the control reference.
            _panelControl.InfoPanelClick -= InfoPanelMouseClick;
            base.Dispose();
        }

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
                // Class and ID are read from the selected item, whose ID is assumed to be an
                // object array with the integer ID first.
                short itemClass = (short)((IValueMap)_context.SelectedItem)["Class"];
                int itemId = (int)_context.SelectedItem.ID[0];
                int userId = App.Session.User.ID;

				// Show reminder panel
                if (_textManager != null)
                {
                    // Get active reminder for selected document
                    _activeReminder = ReminderManager.ReminderGetActiveReminder(((IValueMap)_context.SelectedItem)["Class"], _context.SelectedItem.ID[0], App.Session.User.ID);
                    // With no active reminder the panel text is cleared, so a stale reminder is
                    // not left on screen.
                    if (_activeReminder != null)
                    {
                        // The count covers every reminder of the item for the current user, not
                        // only the active one.
                        int remindersCount = ReminderManager.ReminderBrowse(itemId, itemClass, userId).Count;

                        // Get information text and set panel to it
                        InfoData infoDataObj = _textManager.GetReminderText(_context.SelectedItem, _activeReminder, isCommandExecute, remindersCount);
                        _panelControl.SetTextAndImage(infoDataObj);
                        base.SetPanelText(isCommandExecute);
                    }
                    else
                    {	// Reset panel text
                        _panelControl.SetTextAndImage(null);
                    }
                }
            }
        }

        /// <summary>
        /// Info panel mouse click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void InfoPanelMouseClick(object sender, MouseEventArgs e)
		{
            // The text is refreshed before editing so that the reminder opened is the one
            // currently active for the selection.
            SetPanelText(false);
            if (_activeReminder != null)
            {
                // Edit reminder
                ReminderManager.ReminderEditProcess(_context.SelectedItem, _activeReminder.ID, _activeReminder.UserID);
                // The text is refreshed again after editing so the panel shows the reminder that
                // is active after the change.
                SetPanelText(false);
                // Refresh grid for reporting date change
                _owner.DoRefresh();
            }
        }

        /// <summary>
        /// Test whether executed command is detective, i.e. requires a panel to be updated
        /// </summary>
        /// <param name="e"><c>CommandEventArgs</c></param>
        /// <returns>True or false</returns>
        protected internal override bool CheckForDetectiveCommand(CommandEventArgs e)
        {
            return _detectiveCommands.Contains(e.Command.CommandID);
        }

        #endregion
    }
}
