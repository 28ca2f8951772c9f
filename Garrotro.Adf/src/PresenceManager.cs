using System.Collections;
using System.Collections.Generic;
using System.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// The presence of the application's users, read by adfUserPresenceBrowse (UserID,
	/// DisplayName, Email, EmployeeID, Status); the current user's status is written by
	/// adfUserPresenceSet.
	/// </summary>
	public class PresenceManager
	{
		private readonly UserPresenceCollection users = new UserPresenceCollection();
		private readonly List<Command> actions = new List<Command>();

		/// <summary>
		/// Commands offered on a colleague in the presence list.
		/// </summary>
		public List<Command> Actions
		{
			get { return actions; }
		}

		public UserPresenceCollection Users
		{
			get { return users; }
		}

		public UserPresence CurrentUser
		{
			get
			{
				if (users.Count == 0)
					Refresh();
				return users.GetByKey(App.Session.User.ID);
			}
		}

		/// <summary>
		/// Rereads the users; known users keep their objects, so status handlers stay attached.
		/// </summary>
		public void Refresh()
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			using (AdfCommand command = connection.CreateCommand("adfUserPresenceBrowse"))
			{
				connection.Open();
				using (AdfDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = (int)reader["UserID"];
						UserPresenceStatus status = (UserPresenceStatus)(int)reader["Status"];
						UserPresence user = users.GetByKey(id);
						if (user == null)
						{
							users.Add(new UserPresence(id, (string)reader["DisplayName"], reader["Email"] as string, reader["EmployeeID"] as int?, status));
							continue;
						}
						user.DisplayName = (string)reader["DisplayName"];
						user.Email = reader["Email"] as string;
						user.EmployeeId = reader["EmployeeID"] as int?;
						user.Status = status;
					}
				}
			}
		}

		public void SetStatus(UserPresenceStatus status)
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			using (AdfCommand command = connection.CreateCommand("adfUserPresenceSet"))
			{
				command.Parameters.AddWithValue("@Status", (int)status);
				connection.Open();
				command.ExecuteNonQuery();
			}
			CurrentUser.Status = status;
		}

		public class UserPresenceCollection : IEnumerable
		{
			private readonly List<UserPresence> list = new List<UserPresence>();

			internal void Add(UserPresence user)
			{
				list.Add(user);
			}

			public int Count
			{
				get { return list.Count; }
			}

			/// <summary>
			/// Null for an unknown user.
			/// </summary>
			public UserPresence GetByKey(int userID)
			{
				return list.Find(u => u.UserID == userID);
			}

			public IEnumerator GetEnumerator()
			{
				return list.GetEnumerator();
			}
		}
	}
}
