using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// A user interface command bound to menu items, toolbar buttons and shortcut keys. Built-in
	/// commands are named after their field in <see cref="Commands"/> (without "ID") and take
	/// their text from Command.resx under that name.
	/// </summary>
	public class Command : ICommand, IComparable
	{
		private static readonly ResourceManager texts = new ResourceManager(typeof(Command));
		private static Dictionary<CommandID, string> standardNames;

		private string name;
		private readonly CommandID commandID;
		private CommandVerb verb;
		private string text;
		private string alternateText = string.Empty;
		private Keys shortcut;
		private Image image;
		private bool enabled = true;
		private bool visible = true;
		private bool isChecked;
		private bool autoCheck;
		private bool beginGroup;
		private bool allowMultipleConditions;
		private bool alwaysEnabled;
		private bool hasBlockingRight;
		private int position;
		private object tag;
		private Command chainCommand;
		private CommandManager parent;
		private CommandEventHandler executed;
		private PropertyChangedEventHandler propertyChanged;

		internal Command(Keys shortcut, StandardImageIndex image, CommandID commandID)
			: this(shortcut, image == StandardImageIndex.None ? null : ImageListEx.Default.Images[(int)image], commandID)
		{
		}

		public Command(Keys shortcut, Image image, CommandID commandID)
		{
			this.commandID = commandID;
			this.name = StandardName(commandID);
			this.text = texts.GetString(this.name) ?? this.name;
			this.shortcut = shortcut;
			this.image = image;
		}

		/// <summary>
		/// A command of the application configuration (commands/command): @name, @guid (the user
		/// group when absent), @id, @verb, @shortcut, @image and a localized text.
		/// </summary>
		public Command(XmlNode node)
		{
			XmlAttribute attr = node.Attributes["guid"];
			Guid guid = attr == null ? Commands.UserGroup : new Guid(attr.Value);
			this.commandID = new CommandID(guid, int.Parse(node.Attributes["id"].Value, CultureInfo.InvariantCulture));
			this.name = node.Attributes["name"].Value;
			this.text = Common.GetNodeUIValue(node, "text", Common.GetUICulture()) ?? this.name;
			attr = node.Attributes["verb"];
			if (attr != null)
				this.verb = (CommandVerb)Enum.Parse(typeof(CommandVerb), attr.Value, true);
			attr = node.Attributes["shortcut"];
			if (attr != null)
				this.shortcut = (Keys)new KeysConverter().ConvertFromInvariantString(attr.Value);
			attr = node.Attributes["image"];
			if (attr != null)
				this.image = Resolver.GetBitmap(node.BaseURI, attr.Value);
		}

		public Command(string name, CommandVerb verb, CommandID commandID, string text, string alternateText, Keys shortcut, Bitmap image)
		{
			this.name = name;
			this.verb = verb;
			this.commandID = commandID;
			this.text = text;
			this.alternateText = alternateText ?? string.Empty;
			this.shortcut = shortcut;
			this.image = image;
		}

		public Command(CommandID commandID, string text, Keys shortcut, Image image)
			: this(commandID.ToString(), CommandVerb.None, commandID, text, null, shortcut, null)
		{
			this.image = image;
		}

		public Command(string text, Image image)
			: this(new CommandID(Guid.NewGuid(), 0), text, Keys.None, image)
		{
		}

		private static string StandardName(CommandID commandID)
		{
			if (standardNames == null)
			{
				Dictionary<CommandID, string> names = new Dictionary<CommandID, string>();
				foreach (FieldInfo field in typeof(Commands).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					CommandID id = field.GetValue(null) as CommandID;
					if (id != null && field.Name.EndsWith("ID"))
						names[id] = field.Name.Substring(0, field.Name.Length - 2);
				}
				standardNames = names;
			}
			string name;
			return standardNames.TryGetValue(commandID, out name) ? name : commandID.ToString();
		}

		/// <summary>Returns a copy of the registered command of that name, or null.</summary>
		public static Command CreateInstance(string name)
		{
			Command command = ApplicationCommandCollection.Instance[name];
			return command == null ? null : command.Clone();
		}

		/// <summary>Returns the ID of the registered command of that name, or null.</summary>
		public static CommandID GetCommandID(string name)
		{
			Command command = ApplicationCommandCollection.Instance[name];
			return command == null ? null : command.CommandID;
		}

		/// <summary>Lets the owner of the command's manager bring the command states up to date.</summary>
		public static void QueryCommandState(Command command)
		{
			if (command.parent != null)
				command.parent.QueryCommandState();
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public CommandID CommandID
		{
			get { return commandID; }
		}

		public CommandVerb Verb
		{
			get { return verb; }
		}

		public string Text
		{
			get { return text; }
			set { if (text != value) { text = value; OnPropertyChanged("Text"); } }
		}

		public string AlternateText
		{
			get { return alternateText; }
			set { if (alternateText != value) { alternateText = value ?? string.Empty; OnPropertyChanged("Text"); } }
		}

		public Keys Shortcut
		{
			get { return shortcut; }
			set { if (shortcut != value) { shortcut = value; OnPropertyChanged("Shortcut"); } }
		}

		public Image Image
		{
			get { return image; }
			set { if (image != value) { image = value; OnPropertyChanged("Image"); } }
		}

		/// <summary>
		/// A command attached to a manager without a valid runtime licence stays disabled unless
		/// the manager allows it.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (value && parent != null && !parent.IsAllowed(this))
					value = false;
				if (enabled != value) { enabled = value; OnPropertyChanged("Enabled"); }
			}
		}

		public bool Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; OnPropertyChanged("Visible"); } }
		}

		public bool Checked
		{
			get { return isChecked; }
			set { if (isChecked != value) { isChecked = value; OnPropertyChanged("Checked"); } }
		}

		/// <summary>An auto-check command toggles Checked each time it is executed.</summary>
		public bool AutoCheck
		{
			get { return autoCheck; }
			set { autoCheck = value; }
		}

		public bool BeginGroup
		{
			get { return beginGroup; }
			set { beginGroup = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public bool AllowMultipleConditions
		{
			get { return allowMultipleConditions; }
			set { allowMultipleConditions = value; }
		}

		public bool HasBlockingRight
		{
			get { return hasBlockingRight; }
			set { hasBlockingRight = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>While set, executing this command executes the chained command instead.</summary>
		public Command ChainCommand
		{
			get { return chainCommand; }
			set { if (chainCommand != value) { chainCommand = value; OnPropertyChanged("ChainCommand"); } }
		}

		/// <summary>The manager the command is attached to; it answers text queries.</summary>
		public CommandManager Parent
		{
			get { return parent; }
			internal set { parent = value; }
		}

		public event CommandEventHandler Executed
		{
			add { executed += value; }
			remove { executed -= value; }
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}

		/// <summary>
		/// Raises Executed on the command and, when no handler there handled it, on its manager.
		/// Returns whether a handler did the command's work; a disabled command does nothing.
		/// </summary>
		public bool Execute()
		{
			return Execute(null);
		}

		/// <summary>Executes the command with values for the handlers (CommandEventArgs.Parameters).</summary>
		public bool Execute(IDictionary<string, object> parameters)
		{
			if (chainCommand != null)
				return chainCommand.Execute(parameters);
			if (!enabled)
				return false;
			if (autoCheck)
				Checked = !isChecked;

			CommandEventArgs e = new CommandEventArgs(this);
			if (parameters != null)
			{
				foreach (KeyValuePair<string, object> parameter in parameters)
					e.Parameters[parameter.Key] = parameter.Value;
			}
			if (executed != null)
				executed(this, e);
			if (!e.Handled && parent != null)
				parent.InvokeExecuted(e);
			return e.Handled;
		}

		/// <summary>A copy with the same state, attached nowhere and without handlers.</summary>
		public Command Clone()
		{
			Command command = (Command)MemberwiseClone();
			command.parent = null;
			command.chainCommand = null;
			command.executed = null;
			command.propertyChanged = null;
			return command;
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (parent != null && parent.Defer(this, propertyName))
				return;
			RaisePropertyChanged(propertyName);
		}

		internal void RaisePropertyChanged(string propertyName)
		{
			if (propertyChanged != null)
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Commands sort by verb, then by position.</summary>
		public int CompareTo(object obj)
		{
			Command other = (Command)obj;
			int result = verb.CompareTo(other.verb);
			return result != 0 ? result : position.CompareTo(other.position);
		}

		public override string ToString()
		{
			return text;
		}

		#region ICommand Members

		ICommand ICommand.ChainCommand
		{
			get { return chainCommand; }
			set { ChainCommand = (Command)value; }
		}

		string ICommand.CustomToolTip
		{
			get { return text; }
		}

		bool ICommand.AlwaysEnabled
		{
			get { return alwaysEnabled; }
			set { alwaysEnabled = value; }
		}

		bool ICommand.IsDefaultCreateDocumentCommand
		{
			get { return commandID == Commands.CreateID; }
		}

		ICommand ICommand.Clone()
		{
			return Clone();
		}

		#endregion
	}
}
