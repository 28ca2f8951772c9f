namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The mailbox folder a sync state belongs to.
    /// </summary>
    public enum ObjectType
    {
        Calendar
    }
}
