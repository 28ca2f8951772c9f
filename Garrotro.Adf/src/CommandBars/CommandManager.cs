using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// The commands of one window. It routes executed commands and text queries to the window
	/// and sets command states by ID or name. Without a valid runtime licence only the top-level
	/// menus, the help commands (activation among them), Close and Exit can be enabled.
	/// </summary>
	public class CommandManager : Component, ICommandManager
	{
		private readonly Control owner;
		private readonly bool runtimeValid;
		private readonly CommandCollection commands;
		private int updateCount;
		private readonly List<KeyValuePair<Command, string>> pending = new List<KeyValuePair<Command, string>>();

		public CommandManager(Control owner, bool runtimeValid)
		{
			this.owner = owner;
			this.runtimeValid = runtimeValid;
			this.commands = new CommandCollection(this);
		}

		public Control Owner
		{
			get { return owner; }
		}

		public CommandCollection Commands
		{
			get { return commands; }
		}

		public event CommandEventHandler Executed;

		public event QueryCommandTextEventHandler QueryCommandText;

		public void EnableCommand(CommandID commandID, bool enable)
		{
			Command command = commands[commandID];
			if (command != null)
				command.Enabled = enable;
		}

		public void EnableCommand(string commandName, bool enable)
		{
			Command command = commands[commandName];
			if (command != null)
				command.Enabled = enable;
		}

		public void VisibleCommand(CommandID commandID, bool visible)
		{
			Command command = commands[commandID];
			if (command != null)
				command.Visible = visible;
		}

		public void VisibleCommand(string commandName, bool visible)
		{
			Command command = commands[commandName];
			if (command != null)
				command.Visible = visible;
		}

		public void CheckCommand(CommandID commandID, bool check)
		{
			Command command = commands[commandID];
			if (command != null)
				command.Checked = check;
		}

		public void CheckCommand(string commandName, bool check)
		{
			Command command = commands[commandName];
			if (command != null)
				command.Checked = check;
		}

		/// <summary>Holds back command change notifications until the matching EndUpdate.</summary>
		public void BeginUpdate()
		{
			updateCount++;
		}

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
			{
				KeyValuePair<Command, string>[] changes = pending.ToArray();
				pending.Clear();
				foreach (KeyValuePair<Command, string> change in changes)
					change.Key.RaisePropertyChanged(change.Value);
			}
		}

		internal bool Defer(Command command, string propertyName)
		{
			if (updateCount == 0)
				return false;
			KeyValuePair<Command, string> change = new KeyValuePair<Command, string>(command, propertyName);
			if (!pending.Contains(change))
				pending.Add(change);
			return true;
		}

		internal bool IsAllowed(Command command)
		{
			CommandID id = command.CommandID;
			return runtimeValid || id.Guid == Garrotro.Adf.CommandBars.Commands.MainGroup || id.Guid == Garrotro.Adf.CommandBars.Commands.HelpGroup ||
				id == Garrotro.Adf.CommandBars.Commands.ExitID || id == Garrotro.Adf.CommandBars.Commands.CloseID;
		}

		internal void InvokeExecuted(CommandEventArgs e)
		{
			if (Executed != null)
				Executed(this, e);
		}

		public void InvokeQueryText(QueryCommandTextEventArgs e)
		{
			if (QueryCommandText != null)
				QueryCommandText(this, e);
		}

		internal void QueryCommandState()
		{
			Garrotro.Adf.UI.FrameWindowBase frame = owner as Garrotro.Adf.UI.FrameWindowBase;
			if (frame != null)
				frame.UpdateUI();
		}

		#region ICommandManager Members

		ICommandCollection ICommandManager.Commands
		{
			get { return commands; }
		}

		#endregion
	}
}
