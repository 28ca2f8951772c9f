namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A ProjectMate user whose employee has a mailbox.
    /// </summary>
    public class User
    {
        public User(int employeeId, string login, string email, SynchronizationMode courtMeetingsSyncMode)
        {
            EmployeeId = employeeId;
            Login = login;
            Email = email;
            CourtMeetingsSyncMode = courtMeetingsSyncMode;
            Actions = new UserActions();
        }

        public int EmployeeId { get; }
        public string Login { get; }
        public string Email { get; }
        public SynchronizationMode CourtMeetingsSyncMode { get; }
        public UserActions Actions { get; }

        public override string ToString()
        {
            return Login + " <" + Email + ">";
        }
    }
}
