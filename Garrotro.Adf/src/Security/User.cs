using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.Security
{
	/// <summary>
	/// The logged-in database user: identity, employee, roles (Everyone first; id = name) and rights, read by
	/// the stored procedure adfUserInfoGet, and the database version (database property Version).
	/// </summary>
	public class User : IUser
	{
		private static User current;

		private int id;
		private string name;
		private Employee employee;
		private Version databaseVersion;
		private readonly RoleCollection roles = new RoleCollection();
		private readonly HashSet<string> rights = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		private User()
		{
		}

		public static User Current
		{
			get { return current; }
		}

		public static bool Initialized
		{
			get { return current != null; }
		}

		/// <summary>
		/// Reads the user of the connection; the user becomes Current.
		/// </summary>
		public static void Initialize(string connectionString)
		{
			User user = new User();
			user.roles.Add(Role.Everyone);
			using (AdfConnection connection = new AdfConnection(connectionString))
			{
				connection.Open();
				using (AdfCommand command = connection.CreateCommand("adfUserInfoGet"))
				using (AdfDataReader reader = command.ExecuteReader())
				{
					if (!reader.Read())
						throw new InvalidOperationException("the login is not a user of the application");
					user.id = (int)reader["ID"];
					user.name = (string)reader["Name"];
					user.employee = Employee.Reconstitute(reader["EmployeeID"] as int?, reader["EmployeeName"] as string, reader["CompanyName"] as string);
					reader.NextResult();
					while (reader.Read())
						user.roles.Add(new Role((string)reader["Name"], (string)reader["Name"]));
					reader.NextResult();
					while (reader.Read())
						user.rights.Add((string)reader["Name"]);
				}
				using (AdfCommand command = connection.CreateCommand("adfDatabasePropertyGet"))
				{
					command.Parameters.AddWithValue("@Name", "Version");
					command.Parameters.Add("@Value", SqlDbType.Variant).Direction = ParameterDirection.Output;
					command.ExecuteNonQuery();
					object version = command.Parameters["@Value"].Value;
					user.databaseVersion = version == DBNull.Value ? new Version() : new Version(version.ToString());
				}
			}
			current = user;
		}

		public int ID
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		public Version DatabaseVersion
		{
			get { return databaseVersion; }
		}

		public RoleCollection Roles
		{
			get { return roles; }
		}

		public Employee Employee
		{
			get { return employee; }
		}

		public bool HasAccess(string right)
		{
			return rights.Contains(right);
		}

		/// <summary>
		/// True when the user has the right of any of the nodes (their right attribute).
		/// </summary>
		public bool HasAccess(XmlNodeList nodes)
		{
			foreach (XmlNode node in nodes)
			{
				XmlAttribute right = node.Attributes["right"];
				if (right != null && HasAccess(right.Value))
					return true;
			}
			return false;
		}

		public bool HasActiveRight(string rightName)
		{
			return roles.Contains(rightName);
		}
	}
}
