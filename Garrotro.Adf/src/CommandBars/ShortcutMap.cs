using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// The application's key assignments: each key combination runs one registered command. It
	/// starts from the commands' own shortcuts; a user's assignments are read from and written
	/// to an XML file of &lt;shortcut keys="..." command="name"/&gt; elements.
	/// </summary>
	public class ShortcutMap
	{
		private static ShortcutMap instance;
		private readonly Dictionary<Keys, Command> map = new Dictionary<Keys, Command>();

		private ShortcutMap()
		{
			foreach (Command command in ApplicationCommandCollection.Instance)
			{
				if (command.Shortcut != Keys.None)
					map[command.Shortcut] = command;
			}
		}

		public static ShortcutMap Instance
		{
			get
			{
				if (instance == null)
					instance = new ShortcutMap();
				return instance;
			}
		}

		/// <summary>The command assigned to the keys, or null; setting null removes the keys.</summary>
		public Command this[Keys keys]
		{
			get
			{
				Command command;
				return map.TryGetValue(keys, out command) ? command : null;
			}
			set
			{
				if (value == null)
					map.Remove(keys);
				else
					map[keys] = value;
			}
		}

		/// <summary>All key combinations assigned to the command (matched by CommandID).</summary>
		public Keys[] this[Command command]
		{
			get
			{
				List<Keys> keys = new List<Keys>();
				foreach (KeyValuePair<Keys, Command> pair in map)
				{
					if (pair.Value.CommandID == command.CommandID)
						keys.Add(pair.Key);
				}
				return keys.ToArray();
			}
		}

		public void Remove(Keys keys)
		{
			map.Remove(keys);
		}

		/// <summary>Replaces the assignments with those of the file; unknown commands are skipped.</summary>
		public void ReadXml(string path)
		{
			XmlDocument document = new XmlDocument();
			document.Load(path);
			map.Clear();
			foreach (XmlNode node in document.DocumentElement.SelectNodes("shortcut"))
			{
				Command command = ApplicationCommandCollection.Instance[node.Attributes["command"].Value];
				if (command != null)
					map[(Keys)Enum.Parse(typeof(Keys), node.Attributes["keys"].Value)] = command;
			}
		}

		public void WriteXml(string path)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(path, settings))
			{
				writer.WriteStartElement("shortcuts");
				foreach (KeyValuePair<Keys, Command> pair in map)
				{
					writer.WriteStartElement("shortcut");
					writer.WriteAttributeString("keys", pair.Key.ToString());
					writer.WriteAttributeString("command", pair.Value.Name);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
	}
}
