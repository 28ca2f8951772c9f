// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>
	/// An item of a mailbox: the values loaded or set, by property. Reading a property that is neither throws.
	/// </summary>
	public class Item
	{
		readonly Dictionary<PropertyDefinitionBase, object> values = new Dictionary<PropertyDefinitionBase, object>();
		readonly HashSet<PropertyDefinitionBase> changed = new HashSet<PropertyDefinitionBase>();

		public Item(ExchangeService service)
		{
			Service = service;
		}

		public ExchangeService Service { get; }

		/// <summary>Null until the item is saved.</summary>
		public ItemId Id
		{
			get
			{
				object id;
				return values.TryGetValue(ItemSchema.Id, out id) ? (ItemId)id : null;
			}
		}

		public string ItemClass
		{
			get { return Get<string>(ItemSchema.ItemClass); }
		}

		public string Subject
		{
			get { return Get<string>(ItemSchema.Subject); }
			set { Set(ItemSchema.Subject, value); }
		}

		public MessageBody Body
		{
			get { return Get<MessageBody>(ItemSchema.Body); }
			set { Set(ItemSchema.Body, value); }
		}

		public StringList Categories
		{
			get { return Get<StringList>(ItemSchema.Categories); }
			set { Set(ItemSchema.Categories, value); }
		}

		public DateTime DateTimeCreated
		{
			get { return Get<DateTime>(ItemSchema.DateTimeCreated); }
		}

		public DateTime LastModifiedTime
		{
			get { return Get<DateTime>(ItemSchema.LastModifiedTime); }
		}

		public bool IsReminderSet
		{
			get { return Get<bool>(ItemSchema.IsReminderSet); }
			set { Set(ItemSchema.IsReminderSet, value); }
		}

		public DateTime ReminderDueBy
		{
			get { return Get<DateTime>(ItemSchema.ReminderDueBy); }
			set { Set(ItemSchema.ReminderDueBy, value); }
		}

		public int ReminderMinutesBeforeStart
		{
			get { return Get<int>(ItemSchema.ReminderMinutesBeforeStart); }
			set { Set(ItemSchema.ReminderMinutesBeforeStart, value); }
		}

		public bool TryGetProperty<T>(PropertyDefinitionBase propertyDefinition, out T value)
		{
			object o;
			if (values.TryGetValue(propertyDefinition, out o) && o is T)
			{
				value = (T)o;
				return true;
			}
			value = default(T);
			return false;
		}

		public Collection<PropertyDefinitionBase> GetLoadedPropertyDefinitions()
		{
			return new Collection<PropertyDefinitionBase>(values.Keys.ToList());
		}

		public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
		{
			Set(extendedPropertyDefinition, value);
		}

		/// <summary>Reloads the item with the properties of the set; changes not saved are lost.</summary>
		public void Load(PropertySet propertySet)
		{
			Read(Service.Call("Get", new XAttribute("Id", Id.UniqueId)).Element("Item"), propertySet);
		}

		public void Delete(DeleteMode deleteMode)
		{
			Service.Call("Delete", new XAttribute("Id", Id.UniqueId));
		}

		protected T Get<T>(PropertyDefinitionBase property)
		{
			object value;
			if (!values.TryGetValue(property, out value))
				throw new InvalidOperationException("The property " + property.Name + " has not been loaded.");
			return (T)value;
		}

		protected void Set(PropertyDefinitionBase property, object value)
		{
			values[property] = value;
			changed.Add(property);
		}

		/// <summary>Creates the item in the folder; it then has its id.</summary>
		internal void Save(string folder)
		{
			values[ItemSchema.Id] = new ItemId((string)Service.Call("Save", new XAttribute("Folder", folder), Write(values.Keys)).Attribute("Id"));
			changed.Clear();
		}

		/// <summary>Writes the changed properties.</summary>
		internal void Update()
		{
			Service.Call("Update", new XAttribute("Id", Id.UniqueId), Write(changed));
			changed.Clear();
		}

		internal XElement Write(IEnumerable<PropertyDefinitionBase> properties)
		{
			return new XElement("Item", properties.Where(p => p != ItemSchema.Id).Select(p => new XElement(p.Name, Encode(values[p]))));
		}

		internal void Read(XElement item, IEnumerable<PropertyDefinitionBase> properties)
		{
			values.Clear();
			changed.Clear();
			foreach (PropertyDefinitionBase property in properties.Concat(new[] { ItemSchema.Id }))
			{
				XElement x = item.Element(property.Name);
				if (x != null)
					values[property] = Decode(property.Type, x);
			}
		}

		internal static object Encode(object value)
		{
			if (value is DateTime)
				return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
			if (value is bool)
				return XmlConvert.ToString((bool)value);
			if (value is TimeZoneInfo)
				return ((TimeZoneInfo)value).ToSerializedString();
			if (value is StringList)
				return ((StringList)value).Select(s => new XElement("String", s));
			return value == null ? null : value.ToString();
		}

		static object Decode(Type type, XElement x)
		{
			if (type == typeof(DateTime))
				return XmlConvert.ToDateTime(x.Value, XmlDateTimeSerializationMode.RoundtripKind);
			if (type == typeof(bool))
				return XmlConvert.ToBoolean(x.Value);
			if (type == typeof(int))
				return XmlConvert.ToInt32(x.Value);
			if (type == typeof(TimeZoneInfo))
				return TimeZoneInfo.FromSerializedString(x.Value);
			if (type == typeof(StringList))
				return new StringList(x.Elements().Select(e => e.Value));
			if (type == typeof(MessageBody))
				return new MessageBody(BodyType.Text, x.Value);
			if (type == typeof(ItemId))
				return new ItemId(x.Value);
			return x.Value;
		}
	}
}
