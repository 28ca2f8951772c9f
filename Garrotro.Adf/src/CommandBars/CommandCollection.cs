using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// The commands attached to one <see cref="CommandManager"/>, in the order they were attached;
	/// one command per CommandID. Commands attached with a group Guid can be removed together.
	/// </summary>
	public class CommandCollection : ICommandCollection, IEnumerable<Command>
	{
		private readonly CommandManager owner;
		private readonly List<Command> commands = new List<Command>();
		private readonly Dictionary<Command, Guid> groups = new Dictionary<Command, Guid>();

		internal CommandCollection(CommandManager owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Attaches the command, or returns the command already attached under its CommandID.
		/// </summary>
		public Command Attach(Command command)
		{
			Command existing = this[command.CommandID];
			if (existing != null)
				return existing;
			Add(command);
			return command;
		}

		public Command Attach(Command command, Guid group)
		{
			Command result = Attach(command);
			if (result == command)
				groups[command] = group;
			return result;
		}

		public void Add(Command command)
		{
			command.Parent = owner;
			if (!owner.IsAllowed(command))
				command.Enabled = false;
			commands.Add(command);
		}

		public void RemoveGroup(Guid group)
		{
			for (int i = commands.Count - 1; i >= 0; i--)
			{
				Guid g;
				if (groups.TryGetValue(commands[i], out g) && g == group)
				{
					groups.Remove(commands[i]);
					commands[i].Parent = null;
					commands.RemoveAt(i);
				}
			}
		}

		public bool ContainsKey(CommandID commandID)
		{
			return this[commandID] != null;
		}

		public int Count
		{
			get { return commands.Count; }
		}

		public Command this[int index]
		{
			get { return commands[index]; }
		}

		public Command this[CommandID commandID]
		{
			get { return commands.Find(c => c.CommandID == commandID); }
		}

		public Command this[string name]
		{
			get { return commands.Find(c => c.Name == name); }
		}

		/// <summary>The command whose shortcut is the given key combination, or null.</summary>
		public Command this[Keys keys]
		{
			get { return keys == Keys.None ? null : commands.Find(c => c.Shortcut == keys); }
		}

		public IEnumerator<Command> GetEnumerator()
		{
			return commands.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return commands.GetEnumerator();
		}

		#region ICommandCollection Members

		ICommand ICommandCollection.Attach(ICommand value)
		{
			return Attach((Command)value);
		}

		ICommand ICommandCollection.Attach(ICommand value, Guid group)
		{
			return Attach((Command)value, group);
		}

		ICommand ICommandCollection.this[CommandID index]
		{
			get { return this[index]; }
		}

		ICommand ICommandCollection.this[int index]
		{
			get { return this[index]; }
		}

		#endregion
	}
}
