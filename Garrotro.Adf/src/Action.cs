using System;
using System.Xml;

using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// Действие, выполняемое для текущей схемы данных.
	/// </summary>
	public class Action
	{
		private string commandName;
		private CommandID commandId;

		/// <summary>
		/// Requires a "command" attribute on the node; a missing one makes the indexer return null
		/// and reading Value throws.
		/// </summary>
		internal Action(XmlNode root)
		{
			// считываем параметры действия
			commandName = root.Attributes["command"].Value;
		}

		public CommandID CommandID
		{
			get
			{
				// Resolved lazily on first access and cached, so the lookup by name runs once per
				// action.
				if (commandId == null)
				{
					commandId = Command.GetCommandID(commandName);
				}

				return commandId;
			}
		}

		/// <summary>
		/// Полное имя класса команды
		/// </summary>
		internal string CommandName
		{
			get
			{
				return commandName;
			}
		}
	}

}
