namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface ICommonAttendee
    {
        string SmtpAddress { get; }
    }
}
