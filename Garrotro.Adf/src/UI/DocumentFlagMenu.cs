/*
 * Builds the flag section of a document context menu: six colour commands, then a separator, then
 * a clear command, all wired to the one handler the caller passes in. Each command gets a
 * CommandID from a fixed table under a single group Guid, so the number inside the ID is what sets
 * the items apart.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.UI;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
	public class DocumentFlagMenu
	{
		/// <summary>
		/// Created by Guid.NewGuid when the type is first used, so the group differs on each run
		/// and only matches within the running process.
		/// </summary>
		public static readonly Guid FlagCommandGroup = Guid.NewGuid();
		/// <summary>
		/// Slot 0 belongs to Clear and slots 1 to 6 to Blue, Green, Orange, Red, Purple and Yellow,
		/// in menu order; a new colour needs a new slot here.
		/// </summary>
		private static readonly CommandID[] FlagCommandID = { new CommandID(FlagCommandGroup, 0), new CommandID(FlagCommandGroup, 1), new CommandID(FlagCommandGroup, 2), new CommandID(FlagCommandGroup, 3), new CommandID(FlagCommandGroup, 4), new CommandID(FlagCommandGroup, 5), new CommandID(FlagCommandGroup, 6) };

		public static void AppendFlags(Garrotro.Adf.CommandBars.ContextMenu contextMenu, CommandEventHandler callBack)
		{
			Command cmd;
			
			// Blue
			cmd = new Command(FlagCommandID[1], Resources.BlueFlag, Keys.None, Resources.flag_blue);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));

			// Green
			cmd = new Command(FlagCommandID[2], Resources.GreenFlag, Keys.None, Resources.flag_green);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
			
			// Orange
			cmd = new Command(FlagCommandID[3], Resources.OrangeFlag, Keys.None, Resources.flag_orange);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
			
			// Red
			cmd = new Command(FlagCommandID[4], Resources.RedFlag, Keys.None, Resources.flag_red);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
			
			// Purple
			cmd = new Command(FlagCommandID[5], Resources.PurpleFlag, Keys.None, Resources.flag_violet);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
			
			// Yellow
			cmd = new Command(FlagCommandID[6], Resources.YellowFlag, Keys.None, Resources.flag_yellow);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
			
			// The "-" text item separates the colours from Clear, which is added last.
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));

			// Clear
			cmd = new Command(FlagCommandID[0], Resources.ClearFlag, Keys.None, Resources.flag_gray);
			cmd.Executed += callBack;
			contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(cmd));
		}
	}
}
