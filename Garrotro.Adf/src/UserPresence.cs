using System;

namespace Garrotro.Adf
{
	/// <summary>
	/// A colleague (application user) and his presence.
	/// </summary>
	public class UserPresence
	{
		private UserPresenceStatus status;

		public event EventHandler StatusChanged;

		public UserPresence(int userID, string displayName, string email, int? employeeId, UserPresenceStatus status)
		{
			UserID = userID;
			DisplayName = displayName;
			Email = email;
			EmployeeId = employeeId;
			this.status = status;
		}

		public int UserID { get; private set; }
		public string DisplayName { get; internal set; }
		public string Email { get; internal set; }
		public int? EmployeeId { get; internal set; }

		public UserPresenceStatus Status
		{
			get { return status; }
			internal set
			{
				if (status == value)
					return;
				status = value;
				if (StatusChanged != null)
					StatusChanged(this, EventArgs.Empty);
			}
		}
	}
}
