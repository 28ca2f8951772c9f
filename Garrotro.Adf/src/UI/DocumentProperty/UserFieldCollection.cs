using System.Collections;
using System.Collections.Generic;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.DocumentProperty
{
	/// <summary>
	/// The user-defined fields of one document class, by name. A field added without an ID is
	/// created in the database (adfPropertyCreate); removing a field deletes it
	/// (adfPropertyDelete).
	/// </summary>
	internal class UserFieldCollection : IEnumerable
	{
		private readonly DocumentMetadata owner;
		private readonly List<UserField> items = new List<UserField>();

		public UserFieldCollection(DocumentMetadata owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// The field with the name, or null.
		/// </summary>
		public UserField this[string name]
		{
			get { return items.Find(delegate(UserField field) { return field.Name == name; }); }
		}

		public void Add(UserField field)
		{
			if (field.ID == 0)
			{
				field.Validate();
				using (AdfCommand command = App.DataManager.GetCommand("adfPropertyCreate"))
				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.Parameters["@Class"].Value = owner.Class;
					command.Parameters["@Name"].Value = field.Name;
					command.Parameters["@Type"].Value = field.Type.Key;
					command.Parameters["@Format"].Value = field.Format.Key;
					field.ID = System.Convert.ToInt32(command.ExecuteScalar());
				}
			}
			items.Add(field);
		}

		public void Remove(string name)
		{
			UserField field = this[name];
			if (field == null)
			{
				return;
			}
			using (AdfCommand command = App.DataManager.GetCommand("adfPropertyDelete"))
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				command.Connection = connection;
				command.Parameters["@ID"].Value = field.ID;
				command.ExecuteNonQuery();
			}
			items.Remove(field);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
