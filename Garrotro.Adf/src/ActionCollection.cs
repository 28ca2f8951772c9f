using System;
using System.Xml;
using System.Collections;

using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// Коллекция действий, выполняемых для текущей схемы данных
	/// </summary>
	public class ActionCollection : ICollection
	{
		private Command[] commands;
		private ArrayList actions = new ArrayList();

		internal ActionCollection(XmlNode root)
		{
			// A null node yields an empty collection rather than an error.
			if (root != null)
			{
				// выбираем действия
				XmlNodeList actionNodes = root.SelectNodes("action");
				// заполняем коллекцию действий для текущей схемы
				foreach (XmlNode actionNode in actionNodes)
				{
					actions.Add(new Action(actionNode));
				}
			}
		}

		/// <summary>
		/// Количество действий в коллекции
		/// </summary>
		public int Count
		{
			get
			{
				return actions.Count;
			}
		}

		/// <summary>
		/// Возвращает действие по его индексу
		/// </summary>
		public Action this[int index]
		{
			get { return (Action)actions[index]; }
		}

		/// <summary>
		/// Возвращает команды для дествий в коллекции
		/// </summary>
		public Command[] Commands
		{
			get
			{
				// Built once and cached; later changes cannot alter the collection, so the array
				// is reused.
				if (commands == null)
				{
					int count = Count;
					ArrayList cmds = new ArrayList(count);

					for (int i=0; i<count; i++)
					{
						// создаем экземпляр команды
						Command cmd = Command.CreateInstance(this[i].CommandName);
						// Commands that fail to instantiate are skipped, so the array may be
						// shorter than Count and its indexes need not match action indexes.
						if (cmd != null)
						{
							// добавляем созданную команду в коллекцию
							cmds.Add(cmd);
						}
					}

					// создаем массив созданных команд
					this.commands = new Command[cmds.Count];
					cmds.CopyTo(commands);
				}

				return commands;
			}
		}
		#region Члены ICollection

		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Copies actions, not commands.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			actions.CopyTo(array, index);
		}

		public object SyncRoot
		{
			// Returns the collection itself; it does no locking of its own.
			get { return this; }
		}

		#endregion
		#region Члены IEnumerable

		public IEnumerator GetEnumerator()
		{
			return actions.GetEnumerator();
		}
		#endregion
	}
}
