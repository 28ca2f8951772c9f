using System;
using System.Collections;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// The current user's own parameters (Name, Value rows of adfUserParameterBrowse), read once;
	/// an unknown name gives null. A value set is written by adfUserParameterSet.
	/// </summary>
	public class UserParameterCollection
	{
		private Hashtable values;

		public object this[string name]
		{
			get
			{
				if (values == null)
					Load();
				object value = values[name];
				return value == DBNull.Value ? null : value;
			}
			set
			{
				using (AdfConnection connection = App.Session.CreateConnection())
				using (AdfCommand command = connection.CreateCommand("adfUserParameterSet"))
				{
					command.Parameters.AddWithValue("@Name", name);
					command.Parameters.AddWithValue("@Value", value ?? DBNull.Value);
					connection.Open();
					command.ExecuteNonQuery();
				}
				if (values != null)
					values[name] = value;
			}
		}

		private void Load()
		{
			Hashtable result = new Hashtable(StringComparer.OrdinalIgnoreCase);
			using (AdfConnection connection = App.Session.CreateConnection())
			using (AdfCommand command = connection.CreateCommand("adfUserParameterBrowse"))
			{
				connection.Open();
				using (AdfDataReader reader = command.ExecuteReader())
					while (reader.Read())
						result[(string)reader["Name"]] = reader["Value"];
			}
			values = result;
		}
	}
}
