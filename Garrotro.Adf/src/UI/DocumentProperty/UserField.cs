using System;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.DocumentProperty
{
	/// <summary>
	/// A user-defined field of a document class: name, type and display format. A built-in field
	/// cannot be changed or deleted.
	/// </summary>
	internal class UserField
	{
		private int id;
		private bool builtIn;
		private string name;
		private UserFieldType type;
		private TypeFormat format;

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public bool BuiltIn
		{
			get { return builtIn; }
			set { builtIn = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public UserFieldType Type
		{
			get { return type; }
			set { type = value; }
		}

		public TypeFormat Format
		{
			get { return format; }
			set { format = value; }
		}

		/// <summary>
		/// Throws when the field cannot be stored: a name is needed, without commas.
		/// </summary>
		public void Validate()
		{
			if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
			{
				throw new ArgumentException(Properties.Resources.PropertyNameRequired);
			}
			if (name.IndexOf(',') >= 0)
			{
				throw new ArgumentException(Properties.Resources.ErrorToolTrip);
			}
		}

		/// <summary>
		/// Stores the field's format (adfPropertyUpdate).
		/// </summary>
		public void Update()
		{
			Validate();
			using (AdfCommand command = App.DataManager.GetCommand("adfPropertyUpdate"))
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				command.Connection = connection;
				command.Parameters["@ID"].Value = id;
				command.Parameters["@Format"].Value = format.Key;
				command.ExecuteNonQuery();
			}
		}

		public override string ToString()
		{
			return name;
		}
	}
}
