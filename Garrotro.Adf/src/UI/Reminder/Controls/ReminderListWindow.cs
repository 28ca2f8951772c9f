/*
 * Shows the reminders attached to one data item for one user and lets the user add, edit or delete
 * them from buttons, a grid context menu or a double-click. Every route reads the selected grid
 * record through GetSelectedReminder, hands the work to ReminderManager and then reloads the grid
 * through RefreshList. DataSource and UserID must be set before the window loads, because loading
 * runs the first browse with them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Properties;
using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.GridEX;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;
using ContextMenu = Garrotro.Adf.CommandBars.ContextMenu;

namespace Garrotro.Adf.UI.Reminder.Controls
{
    public partial class ReminderListWindow : DialogBase
    {
		#region Properties

        /// <summary>
		/// Identyfikator użytkownika systemowego
        /// </summary>
		public int UserID { get; set; }

        /// <summary>
        /// Must be set before Load: ReminderBrowse casts ID[0] to int and the "Class" value to
        /// short, so a null source or values of other types throw there.
        /// </summary>
        public IDataItem DataSource { private get; set; }

		#endregion
		#region Initialization

        public ReminderListWindow()
        {
            InitializeComponent();
        }

        private void ReminderListLoad(object sender, EventArgs e)
        {
            buttonCancel.Text = Resources.ReminderClose;
            // The menu is attached before the first refresh so that gridReminders_MouseDown can
            // always find its "EDIT" and "DELETE" items.
            gridReminders.ContextMenu = CreateContextMenu();           	
			RefreshList();
        }

        #endregion
		#region OnUpdateUI

        protected override void OnUpdateUI(EventArgs e)
        {
            // This checks the row count, not the selection, so Edit can be enabled while no record
            // row is selected; ReminderOpen and ReminderDelete then ignore the null.
            var bCount = gridReminders.RowCount > 0;
            buttonEdit.Enabled = bCount;
            buttonDelete.Enabled = bCount;

            base.OnUpdateUI(e);
        }

        #endregion
		#region ContextMenu

        private ContextMenu CreateContextMenu()
        {
            var objContextMenu = new ContextMenu();
			//---------------------
			var objMenuItem = new MenuItem(new Command(Resources.ReminderAdd, Resources.ReminderAddIcon));
			objMenuItem.Click += MenuItemClick;
            // The key is stored twice: Tag drives the switch in MenuItemClick, and Name lets
            // gridReminders_MouseDown look the item up by key.
            objMenuItem.Tag = objMenuItem.Name = "ADD";
			objContextMenu.MenuItems.Add(objMenuItem);
			//---------------------
			objMenuItem = new MenuItem(new Command(Resources.ReminderEdit, Resources.ReminderEditIcon));
			objMenuItem.Click += MenuItemClick;
            objMenuItem.Tag = objMenuItem.Name = "EDIT";
			objContextMenu.MenuItems.Add(objMenuItem);
			//---------------------
			objMenuItem = new MenuItem(new Command(Resources.ReminderDelete, Resources.Delete));
			objMenuItem.Click += MenuItemClick;
            objMenuItem.Tag = objMenuItem.Name = "DELETE";
			objContextMenu.MenuItems.Add(objMenuItem);
			//---------------------
            return objContextMenu;
        }

		private void MenuItemClick(object sender, EventArgs e)
        {
           try
            {
				// This is read before the switch even for ADD, and it is null when the current row
				// is not a record.
				var objReminder = GetSelectedReminder();

				var objMenuItem = (MenuItem) sender;
				switch ((string) objMenuItem.Tag)
				{
					case "ADD":
						ReminderAdd();
						break;

					case "EDIT":
						if (objReminder != null)
							ReminderOpen(objReminder);
						break;

					case "DELETE":
						if (objReminder != null)
							ReminderDelete(objReminder);
						break;
				}
            }
			catch (Exception ex)
			{
				// Critical exceptions propagate; any other failure is shown to the user and the
				// dialog stays open.
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

        private void gridReminders_MouseDown(object sender, MouseEventArgs e)
        {
            //Prawy klawisz myszy otworzy menu kontekstowe
            if (e.Button == MouseButtons.Right)
            {
                var bState = gridReminders.RowCount > 0;
                // The state is recomputed on each right click, so an emptied list disables both
                // items, while Add stays enabled.
                gridReminders.ContextMenu.MenuItems["EDIT"].Enabled = bState;
                gridReminders.ContextMenu.MenuItems["DELETE"].Enabled = bState;
            }
        }

        #endregion
        #region Event ButtonAdd/Edit/Delete/DoubleClick

        private void ButtonAddClick(object sender, EventArgs e)
        {
            ReminderAdd();
        }

        private void ButtonEditClick(object sender, EventArgs e)
		{
			ReminderOpen(GetSelectedReminder());
        }

        private void ButtonDeleteClick(object sender, EventArgs e)
		{
			ReminderDelete(GetSelectedReminder());
        }

		private void GridRemindersDoubleClick(object sender, EventArgs e)
		{
		    try
		    {
		        var objReminder = GetSelectedReminder();
                if (objReminder != null)
                    ReminderOpen(objReminder);
		    }
		    catch (Exception ex)
		    {
		        if (Common.IsCriticalException(ex)) throw;
		        App.ShowError(ex);
		    }
		}

        #endregion
        #region Utils

		private void ReminderAdd()
		{
		    // The grid reloads only when the manager returns true, so a cancelled add leaves the
		    // list as it was.
		    if (ReminderManager.ReminderAddProcess(DataSource, UserID))
				RefreshList();
		}

		private void ReminderOpen(Reminder objReminder)
		{
			if (objReminder != null && ReminderManager.ReminderEditProcess(DataSource, objReminder.ID, objReminder.UserID))
				RefreshList();
		}

		private void ReminderDelete(Reminder objReminder)
		{
			if (objReminder != null)
			{
                ReminderManager.ReminderDelete(objReminder, DataSource);
                // Unlike add and edit, delete reloads the grid unconditionally.
                RefreshList();
			}
		}

		private BindingList<Reminder> ReminderBrowse()
		{
            return ReminderManager.ReminderBrowse((int)DataSource.ID[0], (short)((IValueMap)DataSource)["Class"], UserID);
		}

		private Reminder GetSelectedReminder()
		{
			var objGridEXRow = gridReminders.GetRow();
			// Only Record rows are cast to Reminder; group or other row types yield null.
			return objGridEXRow != null && objGridEXRow.RowType == RowType.Record
				? (Reminder) objGridEXRow.DataRow
				: null;
		}

		private void RefreshList()
		{
			// Assigning a new list rebinds the whole grid, and Focus returns keyboard focus to it
			// after the action.
			gridReminders.DataSource = ReminderBrowse();
			gridReminders.Focus();
		}

    	#endregion
    }
}
